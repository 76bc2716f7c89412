/*
 * Keeps one static BindingList of TSISystem objects and provides lookup by Name and a membership
 * check; the list must be assigned before either method is called.
 */
using System.ComponentModel;

namespace SyreDex
{
	public class TSISystemList
	{
		public static BindingList<TSISystem> tsiSystemList;

		/// <summary>
		/// This returns the first system whose Name matches exactly, or null if none does.
		/// </summary>
		public static TSISystem GetTSISystem(string tsiName)
		{
			for (var i = 0; i < tsiSystemList.Count; i++)
			{
				if (tsiSystemList[i].Name == tsiName)
				{
					return tsiSystemList[i];
				}
			}
			return null;
		}

		public static bool Contains(TSISystem tsi)
		{
			return tsiSystemList.Contains(tsi);
		}
	}
}
