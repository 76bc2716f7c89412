using System.Linq;

namespace SyreDex
{
    /// <summary>
    /// Not public, so only types in this assembly can implement or consume it.
    /// </summary>
    interface IMonitorControl
    {
        string ControlDescription { get; set; }     // Description of the encapsulation
        string ControlStyleName { get; set; }       // The style element of the control
        /// <summary>
        /// ControlExpression is write-only; implementations cannot be queried for it through this
        /// interface.
        /// </summary>
        string ControlExpression {set;}           // If read from File/board, replaces the raw rule
    }
}
