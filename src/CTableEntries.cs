using System.Diagnostics.CodeAnalysis;

namespace SyreDex
{
    #region interfaces
    /// <summary>
    /// Common shape of a configuration table row; PrimaryKey is settable while the displayed and
    /// primary names are read-only through this interface.
    /// </summary>
    public interface ITableEntry
    {
        string PrimaryKey { get; set; }         // The key value of the primary key member
        string DisplayedName { get; }           // The name that is / or can be redefined by the operator
        string PrimaryName { get; }             // The primary
        /// <summary>
        /// ReadOnly has a setter, so callers can flip it; the existing comment says system-set
        /// entries should stay unmodified by the GUI.
        /// </summary>
        bool ReadOnly { get; set; }             // Indicates that this entry is read-only.  When set by the system,
        // it cannot be modified by the GUI and probably should not be paramatable
    }
    public interface IGPIOTableEntry
    {
        // Defines the 1,1 value for each GPI Input and GPI Output entries
        // Given that the TXIP1x16 module only has GPI devices, this is an 
        // attempt to define a generic model
        string Address { get; set; }            // Defines the lowest supported address for the GPI device
    }
    #endregion
}
