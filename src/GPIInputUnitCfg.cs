/*
 * Keeps one parallel interface unit's GPI input table as a binding list open to edit, add and
 * remove, beside two public hashtables, pkGPIInputHash and nameGPIInputHash, that the class only
 * creates empty; the entry's name is the unit's own.
 */
using System.Collections;
using System.ComponentModel;
using System;

namespace SyreDex
{
    /// <summary>
    /// Holds the GPI input settings of one parallel interface unit.
    /// </summary>
    public class GPIInputUnitCfg : TableEntry, ITableEntry
    {
        private BindingList<GPIInputCfg> _gpiInputTable;
        private ParallelInterfaceDevice _unit;
        public Hashtable pkGPIInputHash;
        public Hashtable nameGPIInputHash;

        public GPIInputUnitCfg(ParallelInterfaceDevice unit)
        {
            pkGPIInputHash = new Hashtable();
            nameGPIInputHash = new Hashtable();
            _gpiInputTable = new BindingList<GPIInputCfg>();
            // All three flags are set so that a grid bound to the list can change, add and delete
            // rows.
            _gpiInputTable.AllowEdit = true;
            _gpiInputTable.AllowNew = true;
            _gpiInputTable.AllowRemove = true;
            _unit = unit;
        }

        public override String Name
        {
            get
            {
                // The unit is not checked in the constructor, so a null unit makes this throw when
                // the name is read.
                return (_unit.Name);
            }
        }

        public BindingList<GPIInputCfg> GPIInput
        {
            get { return (_gpiInputTable); }
        }

        public ParallelInterfaceDevice InterfaceUnit
        {
            get { return (_unit); }
        }
    }
}
