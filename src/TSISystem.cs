using System;

namespace SyreDex
{
    /// <summary>
    /// One TSI1000 system: its name and the IP address that outputs sourced from it are sent to.
    /// </summary>
    public class TSISystem : TableEntry, ITableEntry
    {
        private string _ipAddress;

        public string IPAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

    }
}
