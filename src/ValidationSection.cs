using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;

namespace SyreDex
{
    // Used by the encapsulated controls
    public enum ValidationSection { NONE, TSI_SYSTEMS, PELVANIX_DEVICES, GPI_INPUT_CONFIGURATION, GPI_OUTPUT_CONFIGURATION, GPI_OUTPUT_CONTROL_EXPRESSION_CONFIGURATION };
}
