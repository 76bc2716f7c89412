using System.Configuration;

namespace SyreDex
{
    /// <summary>
    /// Program-wide settings, read once at start from the appSettings of SyreDex.exe.config.
    /// A missing key keeps the default below; Management > Configuration changes them for this run.
    /// </summary>
    public static class Config
    {
        public static bool GPIIOAddressBeginsAtZero = ReadBool("GPIIOAddressBeginsAtZero", false);
        public static bool GPIInputCfgAckMode = ReadBool("GPIInputCfgAckMode", false);
        public static bool IncrementalPELVANIXUpdate = ReadBool("IncrementalPELVANIXUpdate", false);
        public static bool TallyMapSingleSelect = ReadBool("TallyMapSingleSelect", true);

        // The address that PELVANIX discovery queries are broadcast to.
        public static string DiscoveryBroadcastAddress = ConfigurationManager.AppSettings["DiscoveryBroadcastAddress"] ?? "255.255.255.255";

        private static bool ReadBool(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(ConfigurationManager.AppSettings[key], out value) ? value : defaultValue;
        }
    }
}
