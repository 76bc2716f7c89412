/*
 * GPIOEntry stores a GPIO address as a zero-based string together with a cached nullable integer
 * parsed from it. Address converts to and from the displayed form, which is one higher than the
 * stored value unless Config.GPIIOAddressBeginsAtZero is set.
 */
using System;

namespace SyreDex
{
	public class GPIOEntry : TableEntry, ITableEntry
	{
		private string _zeroBasedAddress;

		public string Address
		{
			get
			{
				// When the flag is false, a stored "0" reads as "1", and a non-numeric stored
				// string (cached as -1) reads as "0".
				return _zeroBasedAddressValue.HasValue ? (_zeroBasedAddressValue + (Config.GPIIOAddressBeginsAtZero ? 0 : 1)).ToString() : null;
			}
			set
			{
				// A null value clears the address; a non-numeric, non-null value is ignored and
				// leaves the address unchanged.
				if (value == null)
				{
					this.ZeroBasedAddress = value;
				}
				else if (Utils.IsNumeric(value))
				{
					var realAddress = Convert.ToInt32(value);
					// When the flag is false, setting "5" stores "4".
					ZeroBasedAddress = (realAddress + (Config.GPIIOAddressBeginsAtZero ? 0 : -1)).ToString();
				}
			}
		}

		public string ZeroBasedAddress
		{
			get
			{
				return _zeroBasedAddress;
			}
			set
			{
				this._zeroBasedAddress = value;
				// A non-numeric stored string keeps its text but maps to the value -1; null clears
				// the address.
				_zeroBasedAddressValue = _zeroBasedAddress == null ? (int?)null : Utils.IsNumeric(_zeroBasedAddress) ? Convert.ToInt32(_zeroBasedAddress) : -1;
			}
		}
		private int? _zeroBasedAddressValue;
	}
}
