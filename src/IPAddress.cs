using System;

namespace SyreDex
{
    /// <summary>
    /// A device address as the user typed it. Only dotted IPv4 text ("192.168.0.10") is valid;
    /// ToString gives the text back unchanged, null included.
    /// </summary>
    public class IPAddress
    {
        private string _address;

        public IPAddress(string address)
        {
            _address = address;
        }

        public bool IsValidAddress()
        {
            if (String.IsNullOrEmpty(_address))
            {
                return false;
            }

            string[] parts = _address.Split('.');
            if (parts.Length != 4)
            {
                return false;
            }
            foreach (string part in parts)
            {
                byte octet;
                // Each part must be 1 to 3 digits from 0 to 255, with no sign or spaces.
                if (part.Length == 0 || part.Length > 3 || !Char.IsDigit(part[0]) ||
                    !Byte.TryParse(part, System.Globalization.NumberStyles.None, null, out octet))
                {
                    return false;
                }
            }
            return true;
        }

        public override string ToString()
        {
            return _address;
        }
    }
}
