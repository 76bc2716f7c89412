/*
 * Holds a network's name and type as strings behind unchecked read-write properties.
 */
using System;

namespace SyreDex
{
    public class TSINetwork
    {
        /// <summary>
        /// Both fields stay null until their properties are assigned.
        /// </summary>
        private String networkName;
        private String networkType;

        public String Name
        {
            get { return networkName; }
            set { networkName = value; }
        }

        public String NetworkType
        {
            get { return networkType; }
            set { networkType = value; }
        }
    }
}
