/*
 * Stores values under three keys as nested Hashtables, built on the inherited top-level table
 * _hash. The first key maps to a table keyed by the second key, which maps to a table keyed by the
 * third key that holds the value. Add creates any missing intermediate tables. Removal works by
 * the third key alone, by second and third key across every first key, or by the full path. Lookup
 * follows the full path, and renaming replaces a third key everywhere.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MultiLevelHashTable
{
    /// <summary>
    /// Level 3 hash table
    /// </summary>
    public class L3Hashtable : L2Hashtable
    {
        public L3Hashtable()
        {
           
        }

        /// <summary>
        /// Add association for 3 level keys
        /// </summary>
        /// <param name="firstLevelKey"></param>
        /// <param name="secondLevelKey"></param>
        /// <param name="thirdLevelKey"></param>
        /// <param name="value"></param>
        public void Add(object firstLevelKey, object secondLevelKey, object thirdLevelKey, object value)
        {
            // Walks the first two keys and creates an empty table for any that is missing. For
            // example, Add("a","b","c",5) on an empty table leaves _hash["a"]["b"]["c"] = 5.
            object[] keyHierachy = { firstLevelKey, secondLevelKey };
            Hashtable currentLevelHash = _hash;
            foreach (object key in keyHierachy)
            {
                if (currentLevelHash.ContainsKey(key))
                    currentLevelHash = (Hashtable)currentLevelHash[key];
                else
                {
                    currentLevelHash[key] = new Hashtable();
                    currentLevelHash = (Hashtable)currentLevelHash[key];
                }
            }
            // Any existing value under the same three keys is replaced.
            currentLevelHash[thirdLevelKey] = value;
        }

        public void RemoveLevel3Key(object thirdLevelKey)
        {
            // Scans every first- and second-level table but changes only the innermost tables.
            // Those are not the tables being enumerated, so the enumerations stay valid.
            IDictionaryEnumerator firstLevelE = _hash.GetEnumerator();
            while (firstLevelE.MoveNext())
            {
                Hashtable nextHashL2 = (Hashtable)firstLevelE.Value;
                if (nextHashL2 != null)
                {
                    IDictionaryEnumerator secondLevelE = nextHashL2.GetEnumerator();
                    while (secondLevelE.MoveNext())
                    {
                        Hashtable nextHashL3 = (Hashtable)secondLevelE.Value;
                        if (nextHashL3 != null)
                        {
                            // Tables left empty are kept.
                            nextHashL3.Remove(thirdLevelKey);
                        }
                    }
                }
            }
        }
        
        public void RemoveLevel3Key(object secondLevelKey, object thirdLevelKey)
        {
            // Applies the removal under every first-level key that has this second key.
            IDictionaryEnumerator firstLevelE = _hash.GetEnumerator();
            while (firstLevelE.MoveNext())
            {
                Hashtable nextHashL2 = (Hashtable)firstLevelE.Value;
                if (nextHashL2 != null)
                {
                    Hashtable hash3 = (Hashtable)nextHashL2[secondLevelKey];
                    if (hash3 != null)
                    {
                        hash3.Remove(thirdLevelKey);
                    }
                }
            }
        }

        public void RemoveLevel3Key(object firstLevelKey, object secondLevelKey, object thirdLevelKey)
        {
            // Follows the exact path; if any level is missing, nothing happens.
            Hashtable hash2 = (Hashtable)_hash[firstLevelKey];
            if (hash2 != null)
            {
                Hashtable hash3 = (Hashtable)hash2[secondLevelKey];
                if (hash3 != null)
                {
                    hash3.Remove(thirdLevelKey);
                }
            }
        }

        public object GetLevel3Value(object firstLevelKey, object secondLevelKey, object thirdLevelKey)
        {
            // A missing first key gives null here, which ends the lookup.
            Hashtable hash2 = (Hashtable)_hash[firstLevelKey];
            if (hash2 != null)
            {
                if (hash2.ContainsKey(secondLevelKey))
                {
                    Hashtable hash3 = (Hashtable)hash2[secondLevelKey];
                    if (hash3.ContainsKey(thirdLevelKey))
                    {
                        return (hash3[thirdLevelKey]);
                    }
                }
            }
            // Null is returned both for a missing path and for a value stored as null.
            return (null);
        }


        public void RenameLevel3Key(Object oldKey, Object newKey)
        {
            // If either key is not a string, the call does nothing.
            if ((oldKey is String) && (newKey is String))
            {
                IDictionaryEnumerator firstLevelE = _hash.GetEnumerator();
                while (firstLevelE.MoveNext())
                {
                    Hashtable nextHashL2 = (Hashtable)firstLevelE.Value;
                    if (nextHashL2 != null)
                    {
                        IDictionaryEnumerator secondLevelE = nextHashL2.GetEnumerator();
                        while (secondLevelE.MoveNext())
                        {
                            Hashtable nextHashL3 = (Hashtable)secondLevelE.Value;
                            // In each innermost table that holds oldKey, the value is moved to
                            // newKey.
                            if ((nextHashL3 != null) && nextHashL3.ContainsKey(oldKey))
                            {
                                // If newKey already exists in the same table, its value is
                                // overwritten by the old key's value; an equal key keeps it.
                                object value = nextHashL3[oldKey];
                                nextHashL3.Remove(oldKey);
                                nextHashL3[newKey] = value;
                            }
                        }
                    }
                }
            }
        } 
    }
}
