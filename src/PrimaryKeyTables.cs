/*
 * Groups eight public hashtables and provides a helper that moves an entry from one key to another
 * inside whichever table it is given.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SyreDex
{
    public class PrimaryKeyTables
    {
        public Hashtable interfaceDevice4212 = new Hashtable();
        public Hashtable gpiOutputs = new Hashtable();
        public Hashtable gpiInputs = new Hashtable();
        public Hashtable tallyMaps = new Hashtable();
        public Hashtable tsiSystems = new Hashtable();
        public Hashtable gpiCtrlExprDefinition = new Hashtable();
        public Hashtable monStyleList = new Hashtable();
        public Hashtable monStyle = new Hashtable();

        public void Rename(Hashtable hash, Object oldKey, Object newKey)
        {
            // The value is stored under newKey first, overwriting any entry already there; if
            // oldKey is absent, the Hashtable indexer yields null, so null is stored under newKey.
            hash[newKey] = hash[oldKey];
            hash.Remove(oldKey);
        }
    }
}
