/*
 * Numbers the UMD layout object kinds.
 */
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace SyreDex
{
    #region Layout Components
    /// <summary>
    /// UMD_SINGLE_16x9 takes 0 and UMD_NONE takes 1 implicitly, so no member has the value 2.
    /// </summary>
    public enum LayoutObjectType { UMD_SINGLE_16x9, UMD_NONE, UMD_TRIPLE_4x3 = 3, UMD_DUAL_4x3 = 4, UMD_SINGLE_4x3 = 5, UMD_QUAD_16x9 = 6, UMD_VXV16_4x3 = 7 };
    #endregion
}
