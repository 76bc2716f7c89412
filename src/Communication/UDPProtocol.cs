/*
 * Defines nineteen integer field identifiers as constants, numbered consecutively from 0x01 to
 * 0x13 with no gaps or repeats.
 */
namespace SyreDex.Communication
{
    internal class UDPProtocol
    {
        /// <summary>
        /// Each code is distinct, so any code that matches on these values can tell every field
        /// apart; a new field would need a number not already used here, such as 0x14.
        /// </summary>
        public const int FLD_VENDOR = 0x01;
        public const int FLD_APPNAME = 0x02;
        public const int FLD_SOFTWARE_VER = 0x03;
        public const int FLD_HARDWARE_VER = 0x04;
        public const int FLD_SERIAL = 0x05;
        public const int FLD_IPADDRESS = 0x06;
        public const int FLD_SAVED_IPADDRESS = 0x07;
        public const int FLD_SUBNET_MASK = 0x08;
        public const int FLD_GATEWAY = 0x09;
        public const int FLD_DHCP_SERVER = 0x0A;
        public const int FLD_DNS_SERVER = 0x0B;
        public const int FLD_DHCP_HOSTNAME = 0x0C;
        public const int FLD_MAC_ADDRESS = 0x0D;
        public const int FLD_DIP_SETTINGS = 0x0E;
        public const int FLD_UNIT_ID = 0x0F;
        public const int FLD_NET_INFO = 0x10;
        public const int FLD_DISK_INFO = 0x11;
        public const int FLD_FILE_CONTROL = 0x12;
        public const int FLD_CONFIG_STATUS = 0x13;
    }
}
