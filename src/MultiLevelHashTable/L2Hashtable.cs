/*
 * L2Hashtable is a two-level table: an outer Hashtable maps each first-level key to an inner
 * Hashtable, which maps second-level keys to values. The row and column methods treat the first
 * level as the column and the second level as the row, so they swap their arguments before calling
 * the Level1 and Level2 methods. Row-wide operations scan every column.
 */
using System;
using System.Collections;

namespace MultiLevelHashTable
{
	public class L2Hashtable
	{
		/// <summary>
		/// The level-2 methods cast outer values to Hashtable, so a non-Hashtable value stored
		/// through the indexer makes those casts throw InvalidCastException.
		/// </summary>
		protected Hashtable _hash = new Hashtable();
	
		public void Clear()
		{
			_hash.Clear();
		}

		/// <summary>
		/// This gives raw access to the outer table: reading a missing key returns null, and
		/// writing replaces a whole column.
		/// </summary>
		public object this[object key]
		{
			get
			{
				return(this._hash[key]);
			}
			set
			{
				this._hash[key] = value;
			}
		}

		/// <summary>
		/// The inner table is created the first time a first-level key is used; the single-element
		/// loop then descends one level, and the value is set, replacing any value already there.
		/// </summary>
		public void Add(object firstLevelKey, object secondLevelKey, object value){
			object[] arrLKeys = new Object[1];
			arrLKeys[0] = firstLevelKey;
			Hashtable htTemp = _hash;
			foreach(object lKey in arrLKeys){
				if(htTemp.ContainsKey(lKey)){
					htTemp = (Hashtable) htTemp[lKey];
				}else{
					htTemp[lKey] = new Hashtable();
					htTemp = (Hashtable) htTemp[lKey];
				}
			}
			htTemp[secondLevelKey] = value;
		}

		/// <summary>
		/// The result is true only when both keys exist and the stored value equals the argument.
		/// </summary>
		public bool ContainsValue(object firstLevelKey, object secondLevelKey, object value){
			Hashtable htTemp = _hash;
			if(htTemp.ContainsKey(firstLevelKey)){
				htTemp = (Hashtable) htTemp[firstLevelKey];
				if(htTemp.ContainsKey(secondLevelKey)){
					// Compares by value, so an equal boxed int or string built at runtime matches.
					return Equals(htTemp[secondLevelKey], value);
				}
				return false;
			}
			return false;
		}

		public bool ContainsKey(object firstLevelKey){
			return _hash.ContainsKey(firstLevelKey);
		}

		/// <summary>
		/// The second level is checked only after the first-level key is found; otherwise the
		/// result is false.
		/// </summary>
		public bool ContainsKey(object firstLevelKey, object secondLevelKey){
			Hashtable htTemp = _hash;
			if(htTemp.ContainsKey(firstLevelKey)){
				htTemp = (Hashtable) htTemp[firstLevelKey];
				return htTemp.ContainsKey(secondLevelKey);
			}
			return false;					
		}

		/// <summary>
		/// The column is the first-level key and the row is the second, hence the swapped argument
		/// order.
		/// </summary>
		public void RemoveRowColValue(object rowKey, object columnKey){
			this.RemoveLevel2Key(columnKey, rowKey);
		}

		/// <summary>
		/// A missing cell and a stored null both come back as "", so callers cannot tell them apart
		/// from a stored empty string.
		/// </summary>
		public object GetRowColValue(object rowKey, object columnKey){
			object objValue = GetLevel2Value(columnKey, rowKey);
			return (objValue != null) ? objValue : "";
		}

		public object GetLevel1Value(object firstLevelKey){
			if(_hash.ContainsKey(firstLevelKey)){
				return _hash[firstLevelKey];
			}
			return null;
		}

		/// <summary>
		/// Indexing a missing first-level key yields null, so an absent column returns null instead
		/// of throwing.
		/// </summary>
		public object GetLevel2Value(object firstLevelKey, object secondLevelKey){
			Hashtable htTemp = (Hashtable) _hash[firstLevelKey];
			if(htTemp != null && htTemp.ContainsKey(secondLevelKey)){
				return htTemp[secondLevelKey];
			}
			return null;
		}

		/// <summary>
		/// Removing a row deletes that second-level key from every column; removing a column drops
		/// the whole inner table.
		/// </summary>
		public void RemoveRowKey(object rowKey)
		{
			this.RemoveLevel2Key(rowKey);
		}

		public void RemoveColKey(object colKey)
		{
			this.RemoveLevel1Key(colKey);
		}

		public void RemoveLevel1Key(object key){
			_hash.Remove(key);
		}

		/// <summary>
		/// Only the inner tables are modified while the outer table is being enumerated, so the
		/// enumeration stays valid; null column entries are skipped.
		/// </summary>
		public void RemoveLevel2Key(object secondLevelKey){
			System.Collections.IDictionaryEnumerator ide = _hash.GetEnumerator();
			while(ide.MoveNext())
			{
				Hashtable htTemp = (Hashtable) ide.Value;
				htTemp?.Remove(secondLevelKey);
			}
		}

		public void RemoveLevel2Key(object firstLevelKey, object secondLevelKey){
			Hashtable htTemp = (Hashtable) _hash[firstLevelKey];
			htTemp?.Remove(secondLevelKey);
		}

		/// <summary>
		/// This counts the columns that hold a non-null value for the row, treating an empty string
		/// as absent: columns A="x", B="" and C=0 give 2.
		/// </summary>
		public int GetValueCountForRow(object rowKey)
		{
			int nCount = 0;
			System.Collections.IDictionaryEnumerator ide = _hash.GetEnumerator();
			while(ide.MoveNext())
			{
				Hashtable htTemp = (Hashtable) ide.Value;
				if((htTemp != null) && (htTemp.ContainsKey(rowKey)) && (htTemp[rowKey] != null))
				{
					if((htTemp[rowKey] is string) == true)
					{
						if(string.IsNullOrEmpty((string) htTemp[rowKey]) == false)
						{
							nCount++;
						}
					}
					else
					{
						nCount++;
					}
				}
			}

			return nCount;
		}

		public void RenameRowKey(object oldRowKey, object newRowKey)
		{
			this.RenameLevel2Key(oldRowKey, newRowKey);
		}

		public void RenameColKey(object oldColKey, object newColKey)
		{
			this.RenameLevel1Key(oldColKey, newColKey);
		}

		/// <summary>
		/// Only string keys are renamed; other key types are silently ignored. Renaming onto an
		/// existing key replaces that column's table; renaming a key to itself keeps it.
		/// </summary>
		public void RenameLevel1Key(object oldKey, object newKey)
		{
			if((oldKey is string) && (newKey is string))
			{
				if(_hash.ContainsKey(oldKey))
				{
					object column = _hash[oldKey];
					_hash.Remove(oldKey);
					_hash[newKey] = column;
					System.Diagnostics.Trace.Write("Dynamic column: Rename col from " + oldKey + " -> " + newKey);
				}
			} 
		}

		/// <summary>
		/// Only string keys are handled. In each column that has oldKey, the value is moved to
		/// newKey, overwriting any value already there. The trace line is written even when no
		/// column held oldKey.
		/// </summary>
		public void RenameLevel2Key(object oldKey, object newKey)
		{
			if((oldKey is string) && (newKey is string))
			{
				System.Collections.IDictionaryEnumerator ide = _hash.GetEnumerator();
				while(ide.MoveNext())
				{
					Hashtable htTemp = (Hashtable) ide.Value;
					if((htTemp != null) && (htTemp.ContainsKey(oldKey)))
					{
						object value = htTemp[oldKey];
						htTemp.Remove(oldKey);
						htTemp[newKey] = value;
					}
				}

				System.Diagnostics.Trace.Write("Dynamic table: Renamed row key from " + oldKey + " to " + newKey);
			}
		}

	}
}
