namespace SyreDex
{
    public enum LoadDefinitionResult {OK, FILE_MISSING, PARSE_ERROR};

    /// <summary>
    /// Explicit values 0 to 3; the _ALL variants let one answer apply to the remaining items.
    /// </summary>
    public enum DeleteStatus
    {
        YES = 0,
        YES_TO_ALL = 1,
        NO = 2,
        NO_TO_ALL = 3
    };

    /// <summary>
    /// CANCEL is 4, after the per-item and _ALL choices; keep explicit numbers stable if they are
    /// cast to or from int.
    /// </summary>
    public enum DuplicateDialogResultTypes
    {
        REPLACE = 0,
        REPLACE_ALL = 1,
        SKIP = 2,
        SKIP_ALL = 3,
        CANCEL = 4
    };

    public enum ReadStatus
    {
        FINISHED = 0,
        CANCELLED = 1,
        FAILED = 2
    };

    /// <summary>
    /// DONTCARE is 88, not 2, so do not assume values are contiguous or fit a boolean; OFF is 0 and
    /// ON is 1.
    /// </summary>
    public enum TTableValueType
    {
        ON = 1,
        OFF = 0,
        DONTCARE = 88
    };

    // Identifies the behavior of a dynamic column cell
    public enum DynamicColumnCellValidationType
    {
        NONE,       // Just allow generic data
        INPUT,      // This is a GPI Input
        OUTPUT,     // This is a GPI Output
    };

    // Describes the dynamic cell's edit behavior
    public enum DynamicColumnType
    {
        EDITBOX,
        DROPDOWN
    };

    public enum IconStyle
    {
        ASTERISK,
        ERROR,      
        EXCLAMATION,
        HAND,
    }

    // Provides markers for the configuration grids.  
    // Used by virtually all methods to do pre-validation
    // testing (merging grid definitions withthe data)
    public enum GridType
    {
        GPI_INPUT_CFG,
        GPI_OUTPUT_CFG,
        PARALLEL_DEVICE_INTERFACE,
        GPI_OUTPUT_CONTROL_EXPRESSIONS,
        TSI_SYSTEMS,
        LAYOUT_NAMES,
        CUSTOM_CONTROL_STYLE,
        CUSTOM_CONTROL_STYLE_LIST,
    }

    public enum ObjectStretchDirection
    {
        NONE,
        N,
        S,
        E,
        W,
        NE,
        NW,
        SE,
        SW
    }

    public enum DragDropObjectType { UNKNOWN, GPI_INPUTS, GPI_OUTPUTS };

    public enum ColumnInsertPosition { LEFT, RIGHT };

    public enum PasteAsType
    {
        SOURCE,
        DESTINATION,
        INPUT_DEFINITION,
        RESOURCE_INPUT,
        RESOURCE_OUTPUT,
        GPI_INPUT,
        PORT_DEVICE,
        TALLY_AREA,
        STYLE
    };

    /// <summary>
    /// Mixes configuration phases, connection states, outcomes and timeouts in one sequence;
    /// members have no explicit values, so inserting one renumbers everything after it.
    /// </summary>
    public enum ProgressState
    {
        NONE,
        
        GPI_OUTPUT_CONFIGURATION,
        GPI_OUTPUT_CONTROL_EXPRESSION_CONFIGURATION,
        GPI_OUTPUT_MONITORING_STYLE_CONFIGURATION,
        GPI_INPUT_CONFIGURATION,
        DISCONNECTED,
        COMPLETED,
        CANCELLED,
        WAITING_TO_CONNECT,
        CONNECTED,
        TIMEOUT_TO_CONNECT,
        FAILED,
        TIMEOUT_RESPONSE,
        WAIT_FOR_SAVE,
        TIMEOUT_RESPONSE_AFTER_SAVE,
        TIMEOUT_NOT_RESPONDING
    };
}
