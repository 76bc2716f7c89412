/*
 * Holds the application's configuration lists as static BindingLists and keeps a primary-key
 * Hashtable and a name Hashtable in step with each list. GetAssociatedHashTable finds a list's two
 * hashes: for the shared lists it reads them from the main form's PrimaryKeyTables, and for
 * per-unit GPI output or input lists it takes them from the unit of their first item. Add, Insert,
 * Remove, RemoveAt and Clear change a list together with its hashes. When a key already exists,
 * Add and Insert ask the shared duplicate dialog, whose apply-to-all flags and LastTable let one
 * answer cover many entries. The Get helpers find entries by exact name.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace SyreDex
{
    /// <summary>
    /// All members are static, so every caller shares one set of lists and one duplicate dialog
    /// state.
    /// </summary>
    public class Tables
    {
        /// <summary>
        /// These lists are assigned outside this class. The lookups below enumerate them directly,
        /// so they fail while a list is still null.
        /// </summary>
        public static BindingList<GPICfgControlExpression> gpiCfgControlExprList;
        public static BindingList<Parallel4212Device> interfaceDevice4212List;
        public static BindingList<GPIOutputUnitCfg> gpiOutList;
        public static BindingList<GPIInputUnitCfg> gpiInputList;
        public static BindingList<TallyMap> tallyMapList;
        public static BindingList<GPICfgControlStyle> gpiMonitoringStyleList;

        static Hashtable accessedHashTable = new Hashtable();  // allows easy scanning through PK and name HTs even

        // from statics (regardless of which table these hashes are built into.)

        public static void ResetAccessedNameHashTables()
        {
            // Each key is cast to a Hashtable, so anything registered here must be a hash table
            // stored as a key; the values are never read.
            IDictionaryEnumerator acsEnum = accessedHashTable.GetEnumerator();
            while (acsEnum.MoveNext())
            {
                Hashtable ht = (Hashtable)acsEnum.Key;

                IDictionaryEnumerator enumerator = ht.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // Only NameKey values are touched, and only their OwnerID is cleared. Entries
                    // and names stay in place.
                    if (enumerator.Value is Tables.NameKey)
                    {
                        Tables.NameKey nameKeyEntry = (Tables.NameKey)enumerator.Value;
                        nameKeyEntry.OwnerID = null;  // no ower accessing
                    }
                }
            }
            // After the reset the register is empty, so a later reset touches only hashes
            // registered after this one.
            accessedHashTable.Clear();
        }


        public static string TableDescription(object table)
        {
            // A flat array of pairs (list, label), scanned in steps of two and matched by
            // reference. A null argument matches the first list that is still null.
            object[] tableDescriptions = new object[] {TSISystemList.tsiSystemList, "TSI Systems",
                                                       interfaceDevice4212List, "PELVANIX Interfaces",
                                                       gpiOutList, "GPI Output Units",
                                                       gpiInputList, "GPI Input Units",
                                                       tallyMapList, "Tally Map Layouts",
                                                       gpiCfgControlExprList, "GPI Control Expressions",
                                                       gpiMonitoringStyleList, "Monitoring Styles"};

            object knownTable = null;
            string displayableType = "<unknown>";

            for (int i = 0; i < tableDescriptions.Length; i += 2)
            {
                if (table == tableDescriptions[i])
                {
                    knownTable = tableDescriptions[i];
                    displayableType = (string)tableDescriptions[i + 1];
                    break;
                }
            }

            // should we get here, check the table, if it's one of the generic unit (GPIOutput/InputUnit), return that
            if (knownTable == null)
            {
                // Per-unit output and input lists are not in the array, because each unit owns its
                // own list, so they are recognised by element type instead.
                if (table is BindingList<GPIOutputCfg>)
                    return "GPI Outputs";
                if (table is BindingList<GPIInputCfg>)
                    return "GPI Inputs";
            }

            return displayableType;
        }

        /// <summary>
        /// One row of the lookup in GetAssociatedHashTable: a list with its primary-key hash and
        /// its name hash.
        /// </summary>
        private class TableHashes
        {
            public object Table;
            public Hashtable PkHash;
            public Hashtable NameHash;
        }

        /// <summary>
        /// Returned by GetAssociatedHashTable; both fields are null for an unrecognised list.
        /// Callers test only PrimaryKey before going on.
        /// </summary>
        public class KeyHTStruct
        {
            public Hashtable PrimaryKey;
            public Hashtable Name;
        }

        private static KeyHTStruct GetAssociatedHashTable(object table)
        {
            Hashtable pkHash = null;
            Hashtable nameHash = null;

            // Both PrimaryKeyTables objects are read from the main form on every call, so that
            // form must be set up before any table operation runs.
            PrimaryKeyTables pkTables = SyreDex.frmMain.mainFormControl.uniqueIDPKTables;
            PrimaryKeyTables nameTables = SyreDex.frmMain.mainFormControl.namePKTables;

            // The table is rebuilt on each call from the current static fields, and the first list
            // that matches by reference wins.
            TableHashes[] entries = new TableHashes[] {   new TableHashes() {
                                        Table = interfaceDevice4212List, PkHash = pkTables.interfaceDevice4212, NameHash = nameTables.interfaceDevice4212 },
                                    new TableHashes() {
                                        Table = gpiOutList, PkHash = pkTables.gpiOutputs, NameHash = nameTables.gpiOutputs },
                                    new TableHashes() {
                                        Table = gpiInputList, PkHash = pkTables.gpiInputs, NameHash = nameTables.gpiInputs },
                                    new TableHashes() {
                                        Table = tallyMapList, PkHash = pkTables.tallyMaps, NameHash = nameTables.tallyMaps },
                                    new TableHashes() {
                                        Table = TSISystemList.tsiSystemList, PkHash = pkTables.tsiSystems, NameHash = nameTables.tsiSystems },
                                    new TableHashes() {
                                        Table = gpiCfgControlExprList, PkHash = pkTables.gpiCtrlExprDefinition, NameHash = nameTables.gpiCtrlExprDefinition },
                                    new TableHashes() {
                                        Table = gpiMonitoringStyleList, PkHash = pkTables.monStyleList, NameHash = nameTables.monStyleList}
                                  };

            foreach (TableHashes entry in entries)
            {
                if (table == entry.Table)
                {
                    pkHash = entry.PkHash;
                    nameHash = entry.NameHash;
                    break;
                }
            }

            // above table will fail on GPIOut/InputUnitCfg tables so check these separately

            if (pkHash == null && ((IList)table).Count > 0)  // [0] -> ok with groups with at least one item
            {
                // The first item's unit supplies both hashes. An empty per-unit list, or one whose
                // first item has no unit, gives nulls, which Clear, Add and Insert report as an
                // unrecognised type and refuse.
                if (table is BindingList<GPIOutputCfg>)
                {
                    GPIOutputUnitCfg tableEntry = ((BindingList<GPIOutputCfg>)table)[0].GPIOutputUnit;
                    if (tableEntry != null)
                    {
                        pkHash = tableEntry.pkGPIOutputHash;
                        nameHash = tableEntry.nameGPIOutputHash;
                    }
                }
                else if (table is BindingList<GPIInputCfg>)
                {
                    GPIInputUnitCfg tableEntry = ((BindingList<GPIInputCfg>)table)[0].GPIInputUnit;
                    if (tableEntry != null)
                    {
                        pkHash = tableEntry.pkGPIInputHash;
                        nameHash = tableEntry.nameGPIInputHash;
                    }
                }
            }

            KeyHTStruct ret = new KeyHTStruct();
            ret.PrimaryKey = pkHash;
            ret.Name = nameHash;

            return ret;
        }

        public static bool Clear(object table)
        {
            // For an unrecognised list nothing is cleared and false is returned. Otherwise the
            // list and both of its hashes are emptied together.
            KeyHTStruct keyStruct = GetAssociatedHashTable(table);
            if (keyStruct.PrimaryKey == null)
            {
                Trace.Write("Cannot clear table.  Unrecognized object type " + table.GetType().ToString());
                return false;
            }

            IList tableList = (IList)table;
            tableList.Clear();

            (keyStruct.PrimaryKey).Clear();
            keyStruct.Name.Clear();

            Trace.Write("Cleared tables and PK hash for " + table.ToString());

            return true;
        }

        public static bool Add(object table, object entryToAdd)
        {
            KeyHTStruct keyStruct = GetAssociatedHashTable(table);

            if (keyStruct.PrimaryKey == null)
            {
                Trace.Write("Cannot add table.  Unrecognized object type " + table.GetType().ToString());
                return false;
            }

            // Forwards to the overload that takes explicit hashes, so callers holding their own
            // hashes can skip the lookup.
            return Tables.Add(table, keyStruct.PrimaryKey, keyStruct.Name, entryToAdd);

        }

        public static bool Insert(int rowIndex, object table, object entryToAdd)
        {
            KeyHTStruct keyStruct = GetAssociatedHashTable(table);

            if (keyStruct.PrimaryKey == null)
            {
                Trace.Write("Cannot insert to table.  Unrecognized object type " + table.GetType().ToString());

                return false;
            }

            // Like Add, the lookup decides whether the list is known before anything changes.
            return Tables.Insert(rowIndex, table, keyStruct.PrimaryKey, keyStruct.Name, entryToAdd);
        }

        public static bool Add(object table, Hashtable hashTable, Hashtable nameHash, object entryToAdd)
        {
            // The entry must implement ITableEntry, or the cast throws before the list is touched.
            // The duplicate path also casts both entries to TableEntry for the dialog.
            ITableEntry parsedEntry = (ITableEntry)entryToAdd;

            IList tableList = (IList)table;

            DuplicateDialogResultTypes dialogResult = DuplicateDialogResultTypes.CANCEL;

            // Only a non-empty key already in the hash counts as a duplicate. Entries with a null
            // or empty key are always appended and never hashed.
            if (!string.IsNullOrEmpty(parsedEntry.PrimaryKey) && hashTable.ContainsKey(parsedEntry.PrimaryKey))
            {
                // A standing Replace All or Skip All answer from earlier on the dialog is taken
                // first.
                if (frmMain.duplicateDialog.ApplyReplaceToAll)
                {
                    dialogResult = DuplicateDialogResultTypes.REPLACE_ALL;
                }
                else if (frmMain.duplicateDialog.ApplySkipToAll)
                {
                    dialogResult = DuplicateDialogResultTypes.SKIP_ALL;
                }

                // The dialog is shown when no standing answer applies, or when ApplyToCurrentTable
                // is set and this list differs from the last one shown. For example, after Skip
                // All with ApplyToCurrentTable on list A, duplicates in A are skipped silently,
                // but the first duplicate in list B brings the dialog back and makes B the new
                // LastTable.
                if ((dialogResult != DuplicateDialogResultTypes.REPLACE_ALL &&
                     dialogResult != DuplicateDialogResultTypes.SKIP_ALL) ||
                    (frmMain.duplicateDialog.ApplyToCurrentTable &&
                     table != frmMain.duplicateDialog.LastTable))
                {
                    frmMain.duplicateDialog.SetDuplicateDescriptionText(Tables.TableDescription(table),
                                                                        parsedEntry.PrimaryName);

                    frmMain.duplicateDialog.PopulateEntryInfo(((TableEntry)hashTable[parsedEntry.PrimaryKey]).EntryInfo,
                                                              ((TableEntry)entryToAdd).EntryInfo);

                    frmMain.duplicateDialog.LastTable = table;
                    frmMain.duplicateDialog.ShowDialog();

                    // The answer is read from the dialog after ShowDialog returns, so it holds
                    // whatever the user picked for this entry.
                    dialogResult = frmMain.duplicateDialog.DuplicateDialogResult;
                }

                if (dialogResult == DuplicateDialogResultTypes.REPLACE ||
                    dialogResult == DuplicateDialogResultTypes.REPLACE_ALL)
                {
                    // The list slot is found by the reference of the entry held in the key hash.
                    // When that entry is not in the list, nothing is replaced and true is still
                    // returned.
                    int idx = tableList.IndexOf(hashTable[parsedEntry.PrimaryKey]);
                    if (idx < 0)
                    {
                        Trace.Write("Unable to replace item - item in bindTable cannot be found (row is filtered?)");
                    }
                    else
                    {
                        tableList[idx] = entryToAdd;
                        // The replaced entry's name goes first, then the new entry takes its own
                        // name, over any other entry that held it.
                        nameHash.Remove(((ITableEntry)hashTable[parsedEntry.PrimaryKey]).PrimaryName);
                        // The key now maps to the new entry. The old entry is no longer in the
                        // list or either hash.
                        hashTable[parsedEntry.PrimaryKey] = entryToAdd;
                        NameKey nameKeyTable = new NameKey {Name = parsedEntry.PrimaryName, Entry = entryToAdd};
                        nameHash[parsedEntry.PrimaryName] = nameKeyTable;
                    }
                }
                else
                {
                    if (dialogResult == DuplicateDialogResultTypes.SKIP ||
                        dialogResult == DuplicateDialogResultTypes.SKIP_ALL)
                    {
                        // Skip reports success with nothing changed. Any other answer, Cancel
                        // included, returns false.
                        return true;
                    }

                    // else cancel
                    return false;
                }
            }
            else
            {
                tableList.Add(entryToAdd);
                if (!string.IsNullOrEmpty(parsedEntry.PrimaryKey))  // some have numeric keys also - string form has to be unique
                {
                    // Adding key 7 named Cam1 while key 3 already holds that name points the name
                    // at key 7. Key 3 stays in the key hash but can no longer be found by name.
                    hashTable[parsedEntry.PrimaryKey] = entryToAdd;
                    NameKey nameKeyTable = new NameKey {Name = parsedEntry.PrimaryName, Entry = entryToAdd};

                    nameHash[parsedEntry.PrimaryName] = nameKeyTable;  // add or replace name

                    Trace.Write("Added PK hash, key = " + parsedEntry.PrimaryKey + " for table " + table.ToString());
                }
            }

            return true;
        }

        public static bool Insert(int rowIndex, object table, Hashtable hashTable, Hashtable nameHash, object entryToAdd)
        {
            ITableEntry parsedEntry = (ITableEntry)entryToAdd;

            IList tableList = (IList)table;

            DuplicateDialogResultTypes dialogResult = DuplicateDialogResultTypes.CANCEL;

            // The duplicate handling below is the same as in Add; only the placement of a new
            // entry differs.
            if (!string.IsNullOrEmpty(parsedEntry.PrimaryKey) && hashTable.ContainsKey(parsedEntry.PrimaryKey))
            {
                if (frmMain.duplicateDialog.ApplyReplaceToAll)
                {
                    dialogResult = DuplicateDialogResultTypes.REPLACE_ALL;
                }
                else if (frmMain.duplicateDialog.ApplySkipToAll)
                {
                    dialogResult = DuplicateDialogResultTypes.SKIP_ALL;
                }

                if ((dialogResult != DuplicateDialogResultTypes.REPLACE_ALL &&
                     dialogResult != DuplicateDialogResultTypes.SKIP_ALL) ||
                    (frmMain.duplicateDialog.ApplyToCurrentTable &&
                     table != frmMain.duplicateDialog.LastTable))
                {
                    frmMain.duplicateDialog.SetDuplicateDescriptionText(Tables.TableDescription(table),
                                                                        parsedEntry.PrimaryName);

                    frmMain.duplicateDialog.PopulateEntryInfo(((TableEntry)hashTable[parsedEntry.PrimaryKey]).EntryInfo,
                                                              ((TableEntry)entryToAdd).EntryInfo);

                    frmMain.duplicateDialog.LastTable = table;
                    frmMain.duplicateDialog.ShowDialog();

                    dialogResult = frmMain.duplicateDialog.DuplicateDialogResult;
                }

                if (dialogResult == DuplicateDialogResultTypes.REPLACE ||
                    dialogResult == DuplicateDialogResultTypes.REPLACE_ALL)
                {
                    int idx = tableList.IndexOf(hashTable[parsedEntry.PrimaryKey]);
                    // The replaced entry keeps its old row; rowIndex is used only for entries that
                    // are new.
                    tableList[idx] = entryToAdd;
                    nameHash.Remove(((ITableEntry)hashTable[parsedEntry.PrimaryKey]).PrimaryName);
                    hashTable[parsedEntry.PrimaryKey] = entryToAdd;
                    NameKey nameKeyTable = new NameKey {Name = parsedEntry.PrimaryName, Entry = entryToAdd};
                    nameHash[parsedEntry.PrimaryName] = nameKeyTable;
                }
                else
                {
                    if (dialogResult == DuplicateDialogResultTypes.SKIP ||
                        dialogResult == DuplicateDialogResultTypes.SKIP_ALL)
                    {
                        return true;
                    }

                    // else cancel
                    return false;
                }
            }
            else
            {
                // BindingList.Insert throws when rowIndex is negative or greater than Count, and
                // that happens before any hash is changed.
                tableList.Insert(rowIndex, entryToAdd);
                // Unlike Add, this tests only for null. An entry with an empty-string key is
                // hashed here but would not be hashed by Add.
                if (parsedEntry.PrimaryKey != null && parsedEntry.PrimaryName != null)
                {
                    hashTable[parsedEntry.PrimaryKey] = entryToAdd;
                    NameKey nameKeyTable = new NameKey {Name = parsedEntry.PrimaryName, Entry = entryToAdd};
                    nameHash[parsedEntry.PrimaryName] = nameKeyTable;  // add or replace name

                    Trace.Write("Added PK hash, key = " + parsedEntry.PrimaryKey + " for table " + table.ToString());
                }
            }

            return true;
        }

        /// <summary>
        /// An empty list is left alone and true is returned, even when the entry is unknown.
        /// </summary>
        public static bool Remove(object table, object entryToRemove)
        {
            Hashtable hashTable = null;
            Hashtable nameHash = null;
            // Per-unit lists are resolved here directly from their first item's unit. Any other
            // list goes through GetAssociatedHashTable.
            if (((IList)table).Count > 0)
            {
                // Per-unit lists take both hashes from the unit of their first item, if it has one.
                if (table is BindingList<GPIOutputCfg>)
                {
                    GPIOutputUnitCfg parentTable = ((BindingList<GPIOutputCfg>)table)[0].GPIOutputUnit;
                    if (parentTable != null)
                    {
                        hashTable = parentTable.pkGPIOutputHash;
                        nameHash = parentTable.nameGPIOutputHash;
                    }
                }
                else if (table is BindingList<GPIInputCfg>)
                {
                    GPIInputUnitCfg parentTable = ((BindingList<GPIInputCfg>)table)[0].GPIInputUnit;
                    if (parentTable != null)
                    {
                        hashTable = parentTable.pkGPIInputHash;
                        nameHash = parentTable.nameGPIInputHash;
                    }
                }
                else
                {
                    KeyHTStruct keyStruct = GetAssociatedHashTable(table);
                    if (keyStruct.PrimaryKey == null)
                    {
                        Trace.Write("Cannot remove table.  Unrecognized object type " + table.GetType().ToString());
                        return false;
                    }

                    hashTable = keyStruct.PrimaryKey;
                    nameHash = keyStruct.Name;
                }

                // The entry must implement ITableEntry. Entries without a key skip both hashes and
                // are only removed from the list.
                ITableEntry parsedEntry = (ITableEntry) entryToRemove;

                if (!string.IsNullOrEmpty(parsedEntry.PrimaryKey))
                {
                    if (hashTable != null)
                    {
                        hashTable.Remove(parsedEntry.PrimaryKey);
                        Trace.Write("Removed PK hash, key = " + parsedEntry.PrimaryKey + " for table " +
                                    table.ToString());
                    }

                    if (nameHash != null)
                    {
                        // After dropping the name, the first other entry whose name is not yet
                        // indexed, such as one that shared the removed name, is indexed under its
                        // own name.
                        nameHash.Remove(parsedEntry.PrimaryName);
                        // Example: entries A and B both named X, with the name hash pointing X at
                        // A. Removing A drops X, and the loop then finds B, whose name is no
                        // longer indexed, and indexes X to B. At most one entry is re-indexed per
                        // call.
                        foreach (ITableEntry testedEntry in (IList)table)
                        {
                            if (parsedEntry != testedEntry)
                            {
                                if (!nameHash.ContainsKey(testedEntry.PrimaryName))
                                {
                                    nameHash[testedEntry.PrimaryName] = new NameKey {Name = testedEntry.PrimaryName, Entry = testedEntry};
                                    break;
                                }
                            }
                        }

                    }
                }

                IList tableList = (IList) table;
                // The list is changed last, after the hashes. Removing an entry that is not in the
                // list leaves the list as it was.
                tableList.Remove(entryToRemove);
            }

            return true;
        }


        /// <summary>
        /// An empty list returns true with nothing done. An index at or beyond Count returns false.
        /// A negative index throws when the slot is read.
        /// </summary>
        public static bool RemoveAt(object table, int idx)
        {
            Hashtable hashTable = null;
            Hashtable nameHash = null;
            if (((IList)table).Count > 0)
            {
                if (table is BindingList<GPIOutputCfg>)
                {
                    GPIOutputUnitCfg parentTable = ((BindingList<GPIOutputCfg>)table)[0].GPIOutputUnit;
                    if (parentTable != null)
                    {
                        hashTable = parentTable.pkGPIOutputHash;
                        nameHash = parentTable.nameGPIOutputHash;
                    }
                }
                else if (table is BindingList<GPIInputCfg>)
                {
                    GPIInputUnitCfg parentTable = ((BindingList<GPIInputCfg>)table)[0].GPIInputUnit;
                    if (parentTable != null)
                    {
                        hashTable = parentTable.pkGPIInputHash;
                        nameHash = parentTable.nameGPIInputHash;
                    }
                }
                else
                {
                    KeyHTStruct keyStruct = GetAssociatedHashTable(table);
                    if (keyStruct.PrimaryKey == null)
                    {
                        Trace.Write("Cannot remove table.  Unrecognized object type " + table.GetType().ToString());
                        return false;
                    }

                    hashTable = keyStruct.PrimaryKey;
                    nameHash = keyStruct.Name;
                }

                IList tableList = (IList) table;
                if (idx < tableList.Count)
                {
                    // The entry is read from the slot before any hash changes, so the key and name
                    // come from the row that is about to go.
                    object entryToRemove = tableList[idx];
                    ITableEntry parsedEntry = (ITableEntry)entryToRemove;

                    if (!string.IsNullOrEmpty(parsedEntry.PrimaryKey))
                    {
                        if (hashTable != null)
                        {
                            hashTable.Remove(parsedEntry.PrimaryKey);

                            Trace.Write("Removed PK hash, key = " + parsedEntry.PrimaryKey + " for table " +
                                        table.ToString());
                        }
                        // Unlike Remove, this skips the name update when the removed entry has no
                        // name.
                        if (nameHash != null && !string.IsNullOrEmpty(parsedEntry.PrimaryName))
                        {
                            nameHash.Remove(parsedEntry.PrimaryName);
                            foreach (ITableEntry testedEntry in (IList) table)
                            {
                                if (parsedEntry != testedEntry)
                                {
                                    if (!nameHash.ContainsKey(testedEntry.PrimaryName))
                                    {
                                        nameHash[testedEntry.PrimaryName] = new NameKey {Name = testedEntry.PrimaryName, Entry = testedEntry};
                                        break;
                                    }
                                }
                            }

                        }
                    }
                    // The row is removed after the hashes are updated, mirroring Remove.
                    tableList.RemoveAt(idx);
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        public static TallyMap GetTallyMap(string tallyMapName)
        {
            // Names are compared exactly and case-sensitively, and the first match is returned;
            // this is the same for the other name lookups below.
            foreach (TallyMap tm in tallyMapList)
            {
                if (tm.Name == tallyMapName)
                {
                    return tm;
                }
            }
            return null;
        }

        public static GPICfgControlExpression GetGPIOutputCfgExpression(string gpiOutExpName)
        {
            foreach (GPICfgControlExpression exp in gpiCfgControlExprList)
            {
                if (exp.Name == gpiOutExpName)
                {
                    return exp;
                }
            }
            return null;
        }


        public static GPIOutputCfg GetGPIOutput(string gpioTarget)
        {
            // The target is split at the first "::". For example, "Rack A::12" looks for unit
            // "Rack A" and then the name "12" in that unit's name hash. A string with no
            // separator, or one that starts with it, returns null.
            int pos = gpioTarget.IndexOf("::");
            if (pos > 0)
            {
                // Interface::Device(id)

                string interfaceDevice = gpioTarget.Substring(0, pos);
                string deviceIDStr = gpioTarget.Substring(pos + 2);

                // Units that share a name are all tried, and the first whose hash holds the name
                // wins.
                foreach (GPIOutputUnitCfg tableEntry in gpiOutList)
                {
                    if (tableEntry.Name == interfaceDevice)
                    {
                        if (tableEntry.nameGPIOutputHash.ContainsKey(deviceIDStr))
                        {
                            // Every writer of the name hashes stores a NameKey.
                            NameKey nameKeyTable = (NameKey)tableEntry.nameGPIOutputHash[deviceIDStr];
                            return (GPIOutputCfg)(nameKeyTable.Entry);
                        }
                    }
                }
            }
            return null;
        }

        public static GPIInputCfg GetGPIInput(string gpioTarget)
        {
            int pos = gpioTarget.IndexOf("::");
            if (pos > 0)
            {
                // Interface::Device(id)

                string interfaceDevice = gpioTarget.Substring(0, pos);
                // Same split as GetGPIOutput, applied to input units and their name hashes.
                string deviceIDStr = gpioTarget.Substring(pos + 2);

                foreach (GPIInputUnitCfg tableEntry in gpiInputList)
                {
                    if (tableEntry.Name == interfaceDevice)
                    {
                        if (tableEntry.nameGPIInputHash.ContainsKey(deviceIDStr))
                        {
                            NameKey nameKeyTable = (NameKey)tableEntry.nameGPIInputHash[deviceIDStr];
                            return (GPIInputCfg)(nameKeyTable.Entry);
                        }
                    }
                }
            }
            return null;
        }

        public static GPICfgControlStyle GetGPIOutCfgControlStyle(string styleName)
        {
            foreach (GPICfgControlStyle tableEntry in gpiMonitoringStyleList)
            {
                if (tableEntry.Name == styleName)
                {
                    return tableEntry;
                }
            }
            return null;
        }

        public static GPIOutputUnitCfg GetGPIOutputCfgUnit(string gpiOutputDevice)
        {
            foreach (GPIOutputUnitCfg unit in gpiOutList)
            {
                if (unit.Name == gpiOutputDevice)
                {
                    return unit;
                }
            }
            return null;
        }

        public static GPIInputUnitCfg GetGPIInputCfgUnit(string gpiInputDevice)
        {
            foreach (GPIInputUnitCfg unit in gpiInputList)
            {
                if (unit.Name == gpiInputDevice)
                {
                    return unit;
                }
            }
            return null;
        }

        public static int TotalCountOfInterfaceDevice(string interfaceName)
        {
            int count = 0;

            // Names in the device list may repeat, and each match adds one.
            foreach (Parallel4212Device device in interfaceDevice4212List)
            {
                if (device.Name == interfaceName)
                {
                    count++;
                }
            }
            return count;
        }

        public static ParallelInterfaceDevice GetFirstInterfaceDevice(string interfaceName)
        {
            ParallelInterfaceDevice device;

            // Only the 4212 device list is searched; a null result passes straight through.
            device = Get4212InterfaceDevice(interfaceName);
            if (device != null)
            {
                return device;
            }

            return null;
        }

        public static ParallelInterfaceDevice Get4212InterfaceDevice(string interfaceName)
        {
            foreach (ParallelInterfaceDevice device in interfaceDevice4212List)
            {
                if (device.Name == interfaceName)
                {
                    return device;
                }
            }

            return null;
        }

        /// <summary>
        /// The value type stored in every name hash. Entry is the list item itself, Name repeats
        /// the hash key, and ResetAccessedNameHashTables clears OwnerID.
        /// </summary>
        public class NameKey
        {
            public string Name;
            public string OwnerID;
            public object Entry;
        }
    }
}
