namespace SyreDex
{
    /// <summary>
    /// UNKNOWN and NONE differ: NONE marks a control without configuration tables, UNKNOWN is the
    /// first member and so the default value.
    /// </summary>
    public enum TableType
    {
        UNKNOWN,
        NONE,                                   //  This control does not support configuration tables
        GPI_INPUTS_CFG, 
        PELVANIX_PARALLEL_INTERFACE_DEVICES,         //  Descriptive Port Name for this PELVANIX parallel port interface, used for GPI Input Configuration ('Port name' component)
        GPI_OUTPUTS_CFG,
        TSI_SYSTEMS,                            //  Identifies TSI devices in the system
        TALLY_MAPS,
        GPI_OUTPUT_CONTROL_EXPRESSIONS,
        MONITOR_STYLE_LIST,
        MONITOR_STYLE,                          //  The header and data values
    };

}
