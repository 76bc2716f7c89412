/*
 * Collects the items of a drag-and-drop operation in the order they were added. Each item pairs an
 * object with a target string and a DragDropObjectType.
 */
using System;
using System.Collections.Generic;

namespace SyreDex
{
    public class TargetReferenceObject
    {
        public Object reference;
        public String target;
        public DragDropObjectType type;
    }

    public class DragDropObject
    {
        private List<TargetReferenceObject> _reference = new List<TargetReferenceObject>();

        public DragDropObject()
        {
        }

        public List<TargetReferenceObject> Reference
        {
            get { return _reference; }
        }

        public TargetReferenceObject this[int idx]
        {
            get
            {
                // An index past the end returns a new empty entry that is not added to the list. A
                // negative index goes to List and throws ArgumentOutOfRangeException.
                if (idx >= _reference.Count)
                {
                    return (new TargetReferenceObject());
                }
                else
                {
                    return (_reference[idx]);
                }
            }
        }
        
        public int ObjectCount
        {
            get
            {
                return (_reference.Count);
            }
        }

        public void AddObjectReference(Object reference, String target, DragDropObjectType ddType)
        {
            TargetReferenceObject obj = new TargetReferenceObject();
            obj.reference = reference;
            obj.target = target;
            obj.type = ddType;
            // Duplicate items are kept as separate entries.
            _reference.Add(obj);
        }
    }
}
