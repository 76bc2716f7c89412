/*
 * Runs the editor's main window. Form1_Load creates the shared tables, binds each grid's columns
 * by position and wires the list events, after which any change to a table flows back into the
 * trees through UpdateTrees. Clicking a tree node goes through ShowNodeTable to ShowTable, which
 * keeps one page on resourceTableTab and records the shown grid, its table and its owning unit or
 * style in currentGridView, currentTable and currentTableOwner; the edit, insert, drop and paint
 * handlers all act on those three. Cell edits pass ValidateGridCell and then GridCellValueChanged,
 * which keep the name hashes and the modified flag in step. Session files load on a background
 * thread and are finished on the UI thread by FinishLoad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// The editor's main window: the trees on the left choose a table, the grid on the right shows
    /// and edits it. Creates the tables and the session at load.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Set by the constructor; the static helpers GetGridView, GetGridViewList and
        /// SetModifiedSession reach the form's controls through it, so they need a constructed
        /// frmMain.
        /// </summary>
        public static frmMain mainFormControl;
        /// <summary>
        /// Every change that this class makes to discoverableTXIs, in NewSession, AddDeviceUnits
        /// and RemoveDeviceUnits, is made while holding this lock.
        /// </summary>
        public static object discoverablePELVANIXLock = new object();
        /// <summary>
        /// One dialog shared by every load; LoadSessionFile clears its "to all" flags before each
        /// load so earlier answers do not carry over.
        /// </summary>
        public static frmDuplicateEntry duplicateDialog;

        // Devices that discovery reports the state of
        public List<Parallel4212Device> discoverableTXIs = new List<Parallel4212Device>();
        /// <summary>
        /// Both key tables are created fresh in Form1_Load. namePKTables supplies the name hashes
        /// of the top-level tables through GetNameHash and is kept up to date on renames in
        /// GridCellValueChanged.
        /// </summary>
        public PrimaryKeyTables uniqueIDPKTables;
        public PrimaryKeyTables namePKTables;

        /// <summary>
        /// Created in Form1_Load with this form; its FinishedLoad event is raised on the loading
        /// thread.
        /// </summary>
        private Session session;
        private Thread loadThread;
        /// <summary>
        /// True from LoadSessionFile until FinishLoad; while it is set, AddDeviceUnits does
        /// nothing, and FinishLoad calls it once the whole file is in.
        /// </summary>
        private bool sessionLoading = false;
        /// <summary>
        /// Read in FinishLoad: an open takes the file's name and leaves the session unmodified, a
        /// merge keeps the old name and marks the session modified.
        /// </summary>
        private bool mergingSession = false;

        // The grid shown on resourceTableTab and the table bound to it
        private DynamicTableGridView currentGridView;
        /// <summary>
        /// Held as object and cast to IList where rows are indexed; it is null on the blank page
        /// and on the tally map page, where no grid is shown.
        /// </summary>
        private object currentTable;
        // The unit or style whose table is shown
        private object currentTableOwner;
        /// <summary>
        /// The cell's value from before an edit, set by ValidateGridCell and by paste, then read
        /// and cleared by GridCellValueChanged to find the old name in the name hash.
        /// </summary>
        private object cellOldValue;
        /// <summary>
        /// The style grid's input column last chosen by a header click, 1 to 8, or -1 for none;
        /// ShowMonitoringStyle resets it to -1.
        /// </summary>
        private int selectedStyleColumn = -1;

        // What was dropped on a grid, and on which row
        private DragDropObject droppedObject;
        /// <summary>
        /// The row under the pointer at the last drop on a grid; the drop menu's handlers apply the
        /// dropped inputs from this row down.
        /// </summary>
        private int dropRowIndex = -1;
        /// <summary>
        /// Set when a handled shortcut was pressed with Alt, so that releasing Alt afterwards is
        /// swallowed in frmMain_KeyUp.
        /// </summary>
        private bool altShortcutHandled = false;

        private const string TITLE = "PELVANIX Configuration Editor";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mergeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem connectPELVANIXMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendTSIMenuItem;
        private System.Windows.Forms.ToolStripMenuItem maintenanceModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem validateConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem currentCellToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem removeRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeColumnToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem columnsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replicatedRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem usingCommandWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem navigateToLeftControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem navigateToRightControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem navigateToUpperControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem navigateToLowerControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem managementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customizeInterfaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ContextMenuStrip inOutContextMenu;
        private System.Windows.Forms.ToolStripMenuItem RenameInOutMenuItem;
        private System.Windows.Forms.ContextMenuStrip layoutContextMenu;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uMDToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem NoDisplayMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Quad16x9MenuItem;
        private System.Windows.Forms.ToolStripMenuItem Display16x9MenuItem;
        private System.Windows.Forms.ToolStripMenuItem DisplaySingle4x3MenuItem;
        private System.Windows.Forms.ToolStripMenuItem DisplayDual4x3MenuItem;
        private System.Windows.Forms.ToolStripMenuItem DisplayTriple4x3MenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip dropTargetMenu;
        private System.Windows.Forms.ToolStripMenuItem assignAsParametersToThisRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem assignAsSingleParameterToEveryRowToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveDialog;
        private System.Windows.Forms.SplitContainer splitContainerConsole;
        private System.Windows.Forms.TabControl areaSelectionTab;
        private System.Windows.Forms.TabPage hardwareTabPage;
        private SyreDex.MultiselectTreeView hardwareTree;
        private System.Windows.Forms.TabPage GPIIOConfigTabPage;
        private SyreDex.MultiselectTreeView GPIInputTree;
        private System.Windows.Forms.TabPage layoutTabPage;
        private SyreDex.MultiselectTreeView layoutTree;
        private System.Windows.Forms.Panel tableControlPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private Glass.GlassButton tableHelpButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Glass.GlassButton moreColumnsButton;
        private System.Windows.Forms.Panel titlePanel;
        private Glass.GlassButton commitButton;
        private System.Windows.Forms.TabControl resourceTableTab;
        private System.Windows.Forms.TabPage GPIOutputCfgTab;
        private SyreDex.DynamicTableGridView GPIOutputCfgGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIOutUniqueIDColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIOutNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIOutAddressColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn GPIOutNormalStateColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn GPIOutSrcDeviceColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIOutSrcItemColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn GPIOutStyleColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIOutPulseColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIOutPeriodColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIOutFillerColumn;
        private System.Windows.Forms.TabPage monitorWallTab;
        private SyreDex.DynamicTableGridView monitorWallGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonitorWallUniqueIDColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonitorWallNameColumn;
        private System.Windows.Forms.DataGridViewButtonColumn MonitorWallViewButtonColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonitorWallFilterColumn;
        private System.Windows.Forms.TabPage ParallelInterfaceTab;
        private SyreDex.DynamicTableGridView ParallelDeviceGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParallelDeviceUniqueIDColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ParallelDeviceActiveColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParallelDeviceNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParallelDeviceIPAddressColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParallelDeviceFillerColumn;
        private System.Windows.Forms.TabPage GPICtrlExpressionTab;
        private SyreDex.DynamicTableGridView GPICfgExprGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPICfgExprUniqueIDColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPICfgExprNameColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn GPICfgExprOperatorColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPICfgExpressionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPICfgExprFillerColumn;
        private System.Windows.Forms.TabPage blankTabPage;
        private System.Windows.Forms.TabPage TSISystemsTab;
        private SyreDex.DynamicTableGridView TSIGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn TSIUniqueIDColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TSINameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TSIAddressColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TSIFillerColumn;
        private System.Windows.Forms.TabPage GPIInputCfgTab;
        private SyreDex.DynamicTableGridView GPIInputCfgGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIInputUniqueIDColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIInputNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIInputAddressColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn GPIInputNormalStateColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn GPIInputStartEventColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn GPIInputEndEventColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIInputOnTransitionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIInputOffTransitionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIInputTimeoutColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIInputDebounceColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn GPIInputRetriggerColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn GPIInputFillerColumn;
        private System.Windows.Forms.TabPage tallyMapGridTab;
        private SyreDex.TallyMapControl tallyMapWall;
        private SyreDex.TallyMapLayoutEditorControlStrip tallyMapLayoutEditorControlStrip;
        private System.Windows.Forms.TabPage MonitorStyleListTab;
        private SyreDex.DynamicTableGridView MonitorStyleListGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonitorStyleListUniqueIdColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonitoringStyleNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonitoringStyleDescripColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonStyleListGridViewFillerCol;
        private System.Windows.Forms.TabPage MonitorStyle;
        private SyreDex.DynamicTableGridView MonitorStyleGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonitorStyleUniqueIdColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonStyleGridViewInput1Col;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonStyleGridViewInput2Col;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonStyleGridViewInput3Col;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonStyleGridViewInput4Col;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonStyleGridViewInput5Col;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonStyleGridViewInput6Col;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonStyleGridViewInput7Col;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonStyleGridViewInput8Col;
        private System.Windows.Forms.DataGridViewComboBoxColumn MonitorStyleOutputColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonStyleGridViewCommentCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonStyleFillerColumn;

        public frmMain()
        {
            // Assigned before InitializeComponent, so the static helpers can reach this form from
            // the start.
            mainFormControl = this;
            duplicateDialog = new frmDuplicateEntry();
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Start and the table lists

        private void Form1_Load(object sender, EventArgs e)
        {
            // The tables are created here rather than by the designer, so everything reading
            // Tables must run after Load; UpdateTrees and AddDeviceUnits return early while the
            // device list is still null.
            Tables.gpiCfgControlExprList = new BindingList<GPICfgControlExpression>();
            Tables.interfaceDevice4212List = new BindingList<Parallel4212Device>();
            Tables.gpiOutList = new BindingList<GPIOutputUnitCfg>();
            Tables.gpiInputList = new BindingList<GPIInputUnitCfg>();
            Tables.tallyMapList = new BindingList<TallyMap>();
            Tables.gpiMonitoringStyleList = new BindingList<GPICfgControlStyle>();
            TSISystemList.tsiSystemList = new BindingList<TSISystem>();
            uniqueIDPKTables = new PrimaryKeyTables();
            namePKTables = new PrimaryKeyTables();

            // The session is created after the tables it fills, and FinishedLoad is hooked before
            // any file can be opened.
            session = new Session(this);
            session.FinishedLoad += new Session.SessionEndEventHandler(session_FinishedLoad);
            ResetControlStyleList();

            // The input and expression drop-down lists are fixed; the output lists are rebuilt
            // from the current tables by UpdateOutputComboItems, here and whenever the output grid
            // is shown.
            GPIInputStartEventColumn.Items.AddRange(GPIInputCfg.startEventList);
            GPIInputEndEventColumn.Items.AddRange(GPIInputCfg.endEventList);
            GPIInputRetriggerColumn.Items.AddRange(GPIInputCfg.retriggerList);
            GPICfgExprOperatorColumn.Items.AddRange(GPICfgControlExpression.operatorList);
            UpdateOutputComboItems();

            // Columns are bound in the designer's order; the hidden unique ID columns show the key
            BindColumns(TSIGridView, "PrimaryKey", "Name", "IPAddress");
            // Columns are matched to properties by position: for ParallelDeviceGridView, column 0
            // gets PrimaryKey, 1 Active, 2 Name and 3 ParallelIPAddress, and the filler column
            // after them stays unbound. Adding a designer column means adding its property name at
            // the same place.
            BindColumns(ParallelDeviceGridView, "PrimaryKey", "Active", "Name", "ParallelIPAddress");
            BindColumns(GPIInputCfgGridView, "PrimaryKey", "Name", "Address", "DefaultState", "StartEventName", "EndEventName",
                "OnTransitionCount", "OffTransitionCount", "EventTimeOut", "DebounceTime", "RetriggerMode");
            BindColumns(GPIOutputCfgGridView, "PrimaryKey", "Name", "Address", "DefaultState", "ControlSourceDevice",
                "ControlSourceItem", "ControlStyleName", "PulseTime", "Period");
            BindColumns(GPICfgExprGridView, "PrimaryKey", "Name", "Operator", "Expression");
            BindColumns(monitorWallGridView, "PrimaryKey", "Name");
            BindColumns(MonitorStyleListGridView, "PrimaryKey", "Name", "Discription");
            BindColumns(MonitorStyleGridView, "PrimaryKey", "Input1", "Input2", "Input3", "Input4", "Input5", "Input6",
                "Input7", "Input8", "Output1", "Comment");
            // GetGridViewList gives one grid for each GridType value, so every grid that has a
            // GridType gets these settings.
            foreach (DynamicTableGridView grid in GetGridViewList())
            {
                // Rows come and go only through the Insert and Remove commands, which keep the
                // tables' hashes in step
                grid.AllowUserToAddRows = false;
                grid.AllowUserToDeleteRows = false;
            }
            // Only the output and expression grids accept drops; grid_DragEnter and grid_DragDrop
            // then check what was dropped and where.
            GPIOutputCfgGridView.AllowDrop = true;
            GPICfgExprGridView.AllowDrop = true;
            GPIOutputCfgGridView.DragEnter += new DragEventHandler(grid_DragEnter);
            GPICfgExprGridView.DragEnter += new DragEventHandler(grid_DragEnter);
            GPIOutputCfgGridView.DragDrop += new DragEventHandler(grid_DragDrop);
            GPICfgExprGridView.DragDrop += new DragEventHandler(grid_DragDrop);

            // The three trees are owner-drawn by DrawTreeNode, and their top-level nodes are
            // registered as header nodes, which are drawn as bands with their own +/- glyph.
            foreach (MultiselectTreeView tree in new MultiselectTreeView[] { hardwareTree, GPIInputTree, layoutTree })
            {
                tree.DrawMode = TreeViewDrawMode.OwnerDrawAll;
                // The +/- of the node that opened or closed is drawn again
                tree.AfterExpand += delegate (object s, TreeViewEventArgs a) { ((Control)s).Invalidate(); };
                tree.AfterCollapse += delegate (object s, TreeViewEventArgs a) { ((Control)s).Invalidate(); };
                foreach (TreeNode n in tree.Nodes)
                {
                    tree.AddHeaderNode(n);
                }
            }

            // Any change to one of these lists refreshes the trees through table_ListChanged;
            // device adds and deletes also create or remove the device's units there.
            Tables.interfaceDevice4212List.ListChanged += new ListChangedEventHandler(table_ListChanged);
            TSISystemList.tsiSystemList.ListChanged += new ListChangedEventHandler(table_ListChanged);
            Tables.gpiOutList.ListChanged += new ListChangedEventHandler(table_ListChanged);
            Tables.gpiInputList.ListChanged += new ListChangedEventHandler(table_ListChanged);
            Tables.gpiMonitoringStyleList.ListChanged += new ListChangedEventHandler(table_ListChanged);
            Tables.tallyMapList.ListChanged += new ListChangedEventHandler(table_ListChanged);

            // Starts on the blank page with the title unmarked; StartNetwork is called last, once
            // the tables and the device list exist.
            ShowTable(blankTabPage, null, null, null);
            SetModifiedSession(false);
            StartNetwork();
        }

        private static void BindColumns(DynamicTableGridView grid, params string[] propertyNames)
        {
            // With AutoGenerateColumns off, the grid shows only the designer's columns, whatever
            // properties the bound entries have.
            grid.AutoGenerateColumns = false;
            for (int i = 0; i < propertyNames.Length; i++)
            {
                grid.Columns[i].DataPropertyName = propertyNames[i];
            }
        }

        /// <summary>
        /// The control styles offered to outputs: the hard-coded ones, then the custom styles.
        /// </summary>
        private static void ResetControlStyleList()
        {
            // Clearing first drops the custom style names added since the last reset, so a new
            // session starts with only the hard-coded styles.
            GPIOutputCfg.controlStyleList.Clear();
            GPIOutputCfg.controlStyleList.AddRange(GPIOutputCfg.HardcodedControlStyleList);
        }

        /// <summary>
        /// The output grid's drop-down lists: every source device (the fixed ones, then each PELVANIX
        /// device and TSI system) and every control style.
        /// </summary>
        private void UpdateOutputComboItems()
        {
            // The source device list is rebuilt from scratch each time, so removed devices and TSI
            // systems drop out and renamed ones show under their new names.
            GPIOutSrcDeviceColumn.Items.Clear();
            GPIOutSrcDeviceColumn.Items.AddRange(new object[] { GPIOutputCfg.CTRL_DEV_NONE, GPIOutputCfg.CTRL_DEV_LOCAL,
                GPIOutputCfg.CTRL_DEV_ALL, GPIOutputCfg.CTRL_DEV_TIMER, GPIOutputCfg.CTRL_DEV_SERIAL, GPIOutputCfg.CTRL_DEV_NETWORK,
                GPIOutputCfg.CTRL_DEV_REMOTE, GPIOutputCfg.CTRL_DEV_SWR_IN, GPIOutputCfg.CTRL_DEV_TALLYMAP });
            foreach (Parallel4212Device device in Tables.interfaceDevice4212List)
            {
                GPIOutSrcDeviceColumn.Items.Add(GPIOutputCfg.CTRL_DEV_PELVANIX_PREFIX + " " + device.Name);
            }
            foreach (TSISystem tsi in TSISystemList.tsiSystemList)
            {
                GPIOutSrcDeviceColumn.Items.Add(GPIOutputCfg.CTRL_DEV_TSI_PREFIX + " " + tsi.Name);
            }
            GPIOutStyleColumn.Items.Clear();
            // Distinct keeps a style name that is in the list twice from showing twice in the
            // drop-down.
            GPIOutStyleColumn.Items.AddRange(GPIOutputCfg.controlStyleList.Distinct().ToArray());
            // A loaded value that is in no list is still shown
            foreach (GPIOutputUnitCfg unit in Tables.gpiOutList)
            {
                foreach (GPIOutputCfg output in unit.GPIOutput)
                {
                    // A combo box cell whose value is not among its column's Items raises
                    // DataError, so each value already in use is added even when no device or
                    // style matches it.
                    if (!String.IsNullOrEmpty(output.ControlSourceDevice) && !GPIOutSrcDeviceColumn.Items.Contains(output.ControlSourceDevice))
                    {
                        GPIOutSrcDeviceColumn.Items.Add(output.ControlSourceDevice);
                    }
                    if (!String.IsNullOrEmpty(output.ControlStyleName) && !GPIOutStyleColumn.Items.Contains(output.ControlStyleName))
                    {
                        GPIOutStyleColumn.Items.Add(output.ControlStyleName);
                    }
                }
            }
        }

        public static DynamicTableGridView GetGridView(GridType gridType)
        {
            // A GridType that matches no case gives null.
            switch (gridType)
            {
                case GridType.GPI_INPUT_CFG:
                    return mainFormControl.GPIInputCfgGridView;
                case GridType.GPI_OUTPUT_CFG:
                    return mainFormControl.GPIOutputCfgGridView;
                case GridType.PARALLEL_DEVICE_INTERFACE:
                    return mainFormControl.ParallelDeviceGridView;
                case GridType.GPI_OUTPUT_CONTROL_EXPRESSIONS:
                    return mainFormControl.GPICfgExprGridView;
                case GridType.TSI_SYSTEMS:
                    return mainFormControl.TSIGridView;
                case GridType.LAYOUT_NAMES:
                    return mainFormControl.monitorWallGridView;
                case GridType.CUSTOM_CONTROL_STYLE:
                    return mainFormControl.MonitorStyleGridView;
                case GridType.CUSTOM_CONTROL_STYLE_LIST:
                    return mainFormControl.MonitorStyleListGridView;
            }
            return null;
        }

        public static List<DynamicTableGridView> GetGridViewList()
        {
            List<DynamicTableGridView> grids = new List<DynamicTableGridView>();
            // Grids come in the order of the GridType values, one for each value.
            foreach (GridType gridType in Enum.GetValues(typeof(GridType)))
            {
                grids.Add(GetGridView(gridType));
            }
            return grids;
        }

        /// <summary>
        /// Marks the session modified or not and shows it in the title. May be called from any
        /// thread.
        /// </summary>
        public static void SetModifiedSession(bool modified)
        {
            // The flag is set at once on the calling thread; only the title update is posted to
            // the UI thread.
            Session.Modified = modified;
            // BeginInvoke needs a window handle; before the handle exists, only the flag changes
            // and the title is left as it is.
            if (mainFormControl != null && mainFormControl.IsHandleCreated)
            {
                // BeginInvoke posts the call rather than waiting for it, so a background thread
                // calling this is not blocked by the UI thread.
                mainFormControl.BeginInvoke(new MethodInvoker(mainFormControl.UpdateTitle));
            }
        }

        private void UpdateTitle()
        {
            string title = TITLE;
            if (!String.IsNullOrEmpty(Session.Filename))
            {
                title += " - " + System.IO.Path.GetFileName(Session.Filename);
            }
            // For example, a file named site.cfg with unsaved changes gives "PELVANIX
            // Configuration Editor - site.cfg *".
            this.Text = title + (Session.Modified ? " *" : "");
        }

        #endregion

        #region File menu

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewSession();
        }

        private void NewSession()
        {
            // The blank page goes up first so that no grid is still bound to the lists while they
            // are cleared.
            ShowTable(blankTabPage, null, null, null);
            Tables.Clear(Tables.tallyMapList);
            Tables.Clear(Tables.gpiCfgControlExprList);
            Tables.Clear(Tables.gpiOutList);
            Tables.Clear(Tables.gpiInputList);
            Tables.Clear(Tables.gpiMonitoringStyleList);
            Tables.Clear(Tables.interfaceDevice4212List);
            Tables.Clear(TSISystemList.tsiSystemList);
            ResetControlStyleList();
            lock (discoverablePELVANIXLock)
            {
                discoverableTXIs.Clear();
            }
            // The tables are cleared, the discoverable devices dropped under their lock and the
            // session reset before the title and trees are updated, so the trees are rebuilt from
            // empty lists.
            Session.Reset();
            SetModifiedSession(false);
            UpdateTrees();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            // Open and Merge reuse the save dialog's filter, so all three dialogs offer the same
            // file types.
            openDialog.Filter = saveDialog.Filter;
            openDialog.Title = "Open PELVANIX Configuration";
            if (openDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Open first empties the current session, whereas Merge keeps it and loads the
                // file's entries on top.
                NewSession();
                LoadSessionFile(openDialog.FileName, false);
            }
        }

        private void mergeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = saveDialog.Filter;
            openDialog.Title = "Merge PELVANIX Configuration";
            if (openDialog.ShowDialog(this) == DialogResult.OK)
            {
                LoadSessionFile(openDialog.FileName, true);
            }
        }

        /// <summary>
        /// Loads a session file on its own thread; Session marshals each table add onto this
        /// thread. With merge, the file's entries are added to those already loaded.
        /// </summary>
        public void LoadSessionFile(string file, bool merge)
        {
            // The grids are unbound before the load so that the entries added by the loading
            // thread do not reach a bound grid while it is loading.
            ShowTable(blankTabPage, null, null, null);
            sessionLoading = true;
            mergingSession = merge;
            duplicateDialog.ApplyReplaceToAll = false;
            duplicateDialog.ApplySkipToAll = false;
            loadThread = new Thread(delegate () { session.LoadSession(file); });
            // A background thread does not keep the process alive, so the application can exit
            // while a load is still running.
            loadThread.IsBackground = true;
            loadThread.Start();
        }

        // Raised on the loading thread
        private void session_FinishedLoad(object sender, SessionEventArgs e)
        {
            // FinishedLoad arrives on the loading thread; BeginInvoke moves the finishing steps
            // onto the UI thread, which owns the controls they touch.
            BeginInvoke(new Action<SessionEventArgs>(FinishLoad), e);
        }

        private void FinishLoad(SessionEventArgs e)
        {
            if (e.Status == ReadStatus.FINISHED)
            {
                // Only an open takes the file's name for later saves; after a merge, Save still
                // writes to the session's earlier file, or asks for one when there is none.
                if (!mergingSession)
                {
                    Session.Filename = e.Filename;
                }
                // A finished open leaves the session unmodified; a finished merge marks it
                // modified, since it now differs from both files.
                SetModifiedSession(mergingSession);
            }
            // Cleared whether or not the load finished, so that device units are created and the
            // trees shown for whatever was loaded before a failure.
            sessionLoading = false;
            AddDeviceUnits();
            UpdateTrees();
            if (e.Status != ReadStatus.FINISHED)
            {
                MessageBox.Show(this, "Unable to load " + e.Filename + "\n\n" + (e.Exception != null ? e.Exception.Message : ""),
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no file name yet, Save behaves as Save As.
            if (String.IsNullOrEmpty(Session.Filename))
            {
                saveAsToolStripMenuItem_Click(sender, e);
            }
            else
            {
                SaveSessionFile(Session.Filename);
            }
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveDialog.ShowDialog(this) == DialogResult.OK)
            {
                SaveSessionFile(saveDialog.FileName);
            }
        }

        public bool SaveSessionFile(string file)
        {
            // Ends an open cell edit first, so the value being typed is validated and is in the
            // table before it is written.
            EndGridEdit();
            if (!session.SaveSession(file))
            {
                MessageBox.Show(this, "Unable to save " + file, TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            Session.Filename = file;
            SetModifiedSession(false);
            return true;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Session.Modified)
            {
                DialogResult answer = MessageBox.Show(this, "Save changes to the configuration?", TITLE,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (answer == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                if (answer == DialogResult.Yes)
                {
                    // Save may fail or its Save As dialog may be cancelled; either way the session
                    // is still modified and the close is cancelled below.
                    saveToolStripMenuItem_Click(sender, e);
                    if (Session.Modified)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            // Reached only when the form is really closing: nothing was modified, the user chose
            // No, or the save succeeded.
            ShutdownNetwork();
        }

        /// <summary>
        /// Offsets the GPI input numbers of each expression whose list is of GPI inputs; sessions
        /// store them zero-based.
        /// </summary>
        public void AdjustGPIControlExpressionInputListOffsetInTable(BindingList<GPICfgControlExpression> list, int offset)
        {
            foreach (GPICfgControlExpression expression in list)
            {
                // Expressions of any other list type are left untouched.
                if (expression.ListType == GPICfgControlExpression.ItemListTypes.GPI_INPUTS)
                {
                    expression.Expression = Utils.OffsetGPIInputStringValues(expression.Expression, offset);
                }
            }
        }

        #endregion

        #region Trees

        private void table_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Mono's grid raises no RowsAdded for rows that come from its table
            if (sender == Tables.interfaceDevice4212List && e.ListChangedType == ListChangedType.ItemAdded)
            {
                AddDeviceUnits();
            }
            else if (sender == Tables.interfaceDevice4212List && e.ListChangedType == ListChangedType.ItemDeleted)
            {
                RemoveDeviceUnits();
            }
            UpdateTrees();
        }

        /// <summary>
        /// Brings the trees in step with the tables: devices and TSI systems under Hardware, each
        /// unit with its outputs or inputs and each monitoring style under GPIs, each tally map under
        /// Layouts.
        /// </summary>
        public void UpdateTrees()
        {
            // Can be called before Form1_Load has created the tables, and then does nothing.
            if (Tables.interfaceDevice4212List == null)
            {
                return;
            }
            // Table changes can come from other threads, for example the session loader; the call
            // is re-posted to the UI thread, which owns the trees.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateTrees));
                return;
            }
            UpdateTreeNodes(hardwareTree.Nodes["PELVANIXDevicesNode"], Tables.interfaceDevice4212List, null);
            UpdateTreeNodes(hardwareTree.Nodes["TSISystemsNode"], TSISystemList.tsiSystemList, null);
            // Each unit's node is filled after its header has been brought up to date, so the loop
            // walks the current unit nodes, each tagged with its unit.
            UpdateTreeNodes(GPIInputTree.Nodes["GPIOutCfgNode"], Tables.gpiOutList, null);
            foreach (TreeNode unitNode in GPIInputTree.Nodes["GPIOutCfgNode"].Nodes)
            {
                UpdateTreeNodes(unitNode, ((GPIOutputUnitCfg)unitNode.Tag).GPIOutput, NodeName.GPI_OUTPUT_NODE);
            }
            UpdateTreeNodes(GPIInputTree.Nodes["GPIInputCfgNode"], Tables.gpiInputList, null);
            foreach (TreeNode unitNode in GPIInputTree.Nodes["GPIInputCfgNode"].Nodes)
            {
                UpdateTreeNodes(unitNode, ((GPIInputUnitCfg)unitNode.Tag).GPIInput, NodeName.GPI_INPUT_NODE);
            }
            UpdateTreeNodes(GPIInputTree.Nodes["MonitoringStylesNode"], Tables.gpiMonitoringStyleList, null);
            UpdateTreeNodes(layoutTree.Nodes["tallyMapsNode"], Tables.tallyMapList, null);
            // A tally map that has just left its list is taken off the layout tab here, in the
            // same pass.
            HideRemovedTallyMap();
            hardwareTree.Invalidate();
        }

        private void UpdateTreeNodes(TreeNode parent, IList table, string nodeName)
        {
            // Fast path: when the child nodes are tagged with exactly the table's entries, as the
            // same objects in the same order, only texts that changed are rewritten. For example,
            // a rename in a 3-row table changes one node's text, while an insert or removal gives
            // a count mismatch and rebuilds every node.
            bool sameEntries = parent.Nodes.Count == table.Count;
            for (int i = 0; sameEntries && i < table.Count; i++)
            {
                sameEntries = parent.Nodes[i].Tag == table[i];
            }
            if (sameEntries)
            {
                for (int i = 0; i < table.Count; i++)
                {
                    // A null name shows as an empty node, for example a row whose name is not set
                    // yet.
                    string name = ((TableEntry)table[i]).Name ?? "";
                    if (parent.Nodes[i].Text != name)
                    {
                        parent.Nodes[i].Text = name;
                    }
                }
                return;
            }
            // Rebuilt, keeping the selection of entries that are still there
            MultiselectTreeView tree = (MultiselectTreeView)parent.TreeView;
            List<object> selectedEntries = new List<object>();
            // The selection is copied before unselecting, since UnselectNode changes the tree's
            // selected list while it is being walked.
            foreach (TreeNode n in tree.GetSelectedNodes().ToArray())
            {
                if (n.Parent == parent)
                {
                    selectedEntries.Add(n.Tag);
                    tree.UnselectNode(n);
                }
            }
            parent.Nodes.Clear();
            foreach (TableEntry entry in table)
            {
                // The node key is nodeName; for inputs it is the name that GPIInputTree_ItemDrag
                // turns into a drag type, so top-level entries, added with null, are not
                // draggable.
                TreeNode n = parent.Nodes.Add(nodeName, entry.Name ?? "");
                n.Tag = entry;
                if (selectedEntries.Contains(entry))
                {
                    tree.SelectNode(n);
                }
            }
            // Only top-level headers are expanded after a rebuild; unit nodes keep whatever state
            // their rebuilt nodes start with.
            if (parent.Parent == null)
            {
                parent.Expand();
            }
        }

        private void hardwareTree_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            DrawTreeNode(sender, e);
        }

        private void GPIInputTree_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            DrawTreeNode(sender, e);
        }

        private void layoutTree_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            DrawTreeNode(sender, e);
        }

        /// <summary>
        /// Header nodes are drawn as a shaded band with their +/- glyph, whose place is kept in the
        /// HeaderNode for the tree's hit test; other nodes are indented text, highlighted when
        /// selected. A device also shows its discovered state.
        /// </summary>
        private void DrawTreeNode(object sender, DrawTreeNodeEventArgs e)
        {
            MultiselectTreeView tree = (MultiselectTreeView)sender;
            // Nodes that are scrolled out of view or collapsed can arrive with zero height; they
            // are not drawn, and the gradient brush below cannot be built for an empty rectangle.
            if (e.Bounds.Height <= 0)
            {
                return;
            }
            // The row spans the whole client width, not just the node's text bounds, so the band
            // and the highlight fill the line.
            Rectangle row = new Rectangle(0, e.Bounds.Y, tree.ClientSize.Width, e.Bounds.Height);
            HeaderNode header = tree.GetHeaderNode(e.Node);
            if (header != null)
            {
                using (LinearGradientBrush band = new LinearGradientBrush(row, Color.LightSteelBlue, Color.White, LinearGradientMode.Horizontal))
                using (Font bold = new Font(tree.Font, FontStyle.Bold))
                {
                    e.Graphics.FillRectangle(band, row);
                    // Centres the 9-pixel glyph vertically: a 17-pixel row gives (17 - 9) / 2 = 4,
                    // so the glyph spans row.Y + 4 to row.Y + 13. The tree's hit test reads
                    // GlyphPosition, so it must be set before the row is clicked.
                    header.GlyphTopMargin = (row.Height - 9) / 2;
                    header.GlyphPosition = new Rectangle(4, row.Y + header.GlyphTopMargin, 9, 9);
                    if (e.Node.Nodes.Count > 0)
                    {
                        Rectangle glyph = header.GlyphPosition;
                        e.Graphics.FillRectangle(Brushes.White, glyph);
                        e.Graphics.DrawRectangle(Pens.DimGray, glyph);
                        // The horizontal bar across the middle of the glyph is always drawn; a
                        // collapsed header adds the vertical bar to make a plus.
                        e.Graphics.DrawLine(Pens.Black, glyph.Left + 2, glyph.Top + 4, glyph.Right - 2, glyph.Top + 4);
                        if (!e.Node.IsExpanded)
                        {
                            e.Graphics.DrawLine(Pens.Black, glyph.Left + 4, glyph.Top + 2, glyph.Left + 4, glyph.Bottom - 2);
                        }
                    }
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, bold, new Point(18, row.Y + 2), Color.Black);
                }
                return;
            }
            // A node's own colours win; the selection highlight is expected to come through these
            // colours, since only they are read here.
            Color back = e.Node.BackColor.IsEmpty ? tree.BackColor : e.Node.BackColor;
            Color fore = e.Node.ForeColor.IsEmpty ? tree.ForeColor : e.Node.ForeColor;
            using (SolidBrush backBrush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(backBrush, row);
            }
            // Each level indents 14 pixels from 18: a unit at level 1 starts at 32, with its +/-
            // drawn 12 pixels to the left, at 20.
            int x = 18 + 14 * e.Node.Level;
            if (e.Node.Nodes.Count > 0)
            {
                TextRenderer.DrawText(e.Graphics, e.Node.IsExpanded ? "-" : "+", tree.Font, new Point(x - 12, row.Y + 2), fore);
            }
            TextRenderer.DrawText(e.Graphics, e.Node.Text, tree.Font, new Point(x, row.Y + 2), fore);
            Parallel4212Device device = e.Node.Tag as Parallel4212Device;
            if (device != null)
            {
                int width = TextRenderer.MeasureText(e.Node.Text, tree.Font).Width;
                // The device's status is drawn 6 pixels after its name in dim grey on a plain
                // background, and in the node's own text colour when the node has its own back
                // colour.
                TextRenderer.DrawText(e.Graphics, DeviceStatusText(device), tree.Font, new Point(x + width + 6, row.Y + 2),
                    back == tree.BackColor ? Color.DimGray : fore);
            }
        }

        #endregion

        #region Choosing the table

        private void hardwareTree_MouseDown(object sender, MouseEventArgs e)
        {
            ((Control)sender).Focus();
        }

        private void hardwareTree_MouseClick(object sender, MouseEventArgs e)
        {
            // GetNodeAt gives null over empty space, which ShowNodeTable ignores, so the shown
            // table stays.
            ShowNodeTable(hardwareTree.GetNodeAt(e.X, e.Y));
        }

        private void hardwareTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowNodeTable(hardwareTree.GetNodeAt(e.X, e.Y));
        }

        private void GPIInputTree_MouseDown(object sender, MouseEventArgs e)
        {
            ((Control)sender).Focus();
        }

        private void GPIInputTree_MouseClick(object sender, MouseEventArgs e)
        {
            ShowNodeTable(GPIInputTree.GetNodeAt(e.X, e.Y));
        }

        // The tree itself opens or closes a unit on double-click
        private void GPIInputTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowNodeTable(GPIInputTree.GetNodeAt(e.X, e.Y));
        }

        private void layoutTree_MouseDown(object sender, MouseEventArgs e)
        {
            ((Control)sender).Focus();
        }

        private void layoutTree_MouseClick(object sender, MouseEventArgs e)
        {
            ShowNodeTable(layoutTree.GetNodeAt(e.X, e.Y));
        }

        private void areaSelectionTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching the left-hand tab shows the table of that tree's selected node; with
            // nothing selected there, the previous table stays on show.
            ShowNodeTable(GetSelectedTreeNode());
        }

        private void areaSelectionTab_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ShowNodeTable(GetSelectedTreeNode());
                e.Handled = true;
            }
        }

        private MultiselectTreeView GetCurrentTree()
        {
            if (areaSelectionTab.SelectedTab == GPIIOConfigTabPage)
            {
                return GPIInputTree;
            }
            if (areaSelectionTab.SelectedTab == layoutTabPage)
            {
                return layoutTree;
            }
            // Any tab other than GPI and Layouts counts as the hardware tab.
            return hardwareTree;
        }

        private TreeNode GetSelectedTreeNode()
        {
            List<TreeNode> selected = GetCurrentTree().GetSelectedNodes();
            // The last node in the tree's selected list, or null when nothing is selected.
            return selected.Count > 0 ? selected[selected.Count - 1] : null;
        }

        /// <summary>
        /// Shows the table of a tree node on resourceTableTab: a header its table, a unit its
        /// outputs or inputs, a style its truth table, an entry its table with its row chosen. A
        /// node with no table shows the blank page.
        /// </summary>
        public void ShowNodeTable(TreeNode node)
        {
            if (node == null)
            {
                return;
            }
            // An open editor is committed before the grid is unbound or replaced.
            EndGridEdit();
            TreeNode top = node;
            // The table family is decided by the node's top-level header, whose Name is matched
            // below; deeper nodes only pick the unit, style or row.
            while (top.Parent != null)
            {
                top = top.Parent;
            }
            object entry = node.Tag;
            // An input or output node shows its unit's table: node moves up to the unit, while
            // entry keeps the input or output so that its row is chosen afterwards.
            if (node.Tag is GPIInputCfg || node.Tag is GPIOutputCfg)
            {
                node = node.Parent;
            }
            switch (top.Name)
            {
                case "PELVANIXDevicesNode":
                    ShowTable(ParallelInterfaceTab, ParallelDeviceGridView, Tables.interfaceDevice4212List, null);
                    break;
                case "TSISystemsNode":
                    ShowTable(TSISystemsTab, TSIGridView, TSISystemList.tsiSystemList, null);
                    break;
                case "GPIOutCfgNode":
                    if (node.Tag is GPIOutputUnitCfg)
                    {
                        ShowTable(GPIOutputCfgTab, GPIOutputCfgGridView, ((GPIOutputUnitCfg)node.Tag).GPIOutput, node.Tag);
                    }
                    else
                    {
                        ShowTable(blankTabPage, null, null, null);
                    }
                    break;
                case "GPIInputCfgNode":
                    if (node.Tag is GPIInputUnitCfg)
                    {
                        ShowTable(GPIInputCfgTab, GPIInputCfgGridView, ((GPIInputUnitCfg)node.Tag).GPIInput, node.Tag);
                    }
                    else
                    {
                        ShowTable(blankTabPage, null, null, null);
                    }
                    break;
                case "GPIConfigExprNode":
                    ShowTable(GPICtrlExpressionTab, GPICfgExprGridView, Tables.gpiCfgControlExprList, null);
                    break;
                case "MonitoringStylesNode":
                    if (node.Tag is GPICfgControlStyle)
                    {
                        ShowMonitoringStyle((GPICfgControlStyle)node.Tag);
                        // A style node shows the style's own truth table, in which the style is
                        // not a row, so no row is chosen.
                        entry = null;
                    }
                    else
                    {
                        ShowTable(MonitorStyleListTab, MonitorStyleListGridView, Tables.gpiMonitoringStyleList, null);
                    }
                    break;
                case "tallyMapsNode":
                    ShowTable(monitorWallTab, monitorWallGridView, Tables.tallyMapList, null);
                    break;
            }
            if (entry != null && currentTable != null)
            {
                // IndexOf gives -1 for an entry that is not in the shown table, such as a header
                // or unit tag, and SelectTableRow ignores it.
                SelectTableRow(((IList)currentTable).IndexOf(entry));
            }
        }

        /// <summary>
        /// Puts one page on resourceTableTab and binds its grid to the table.
        /// </summary>
        private void ShowTable(TabPage page, DynamicTableGridView grid, object table, object owner)
        {
            if (currentGridView != null && currentGridView != grid)
            {
                // Only the shown grid stays bound; the one being left is unbound, so list changes
                // no longer reach a grid that is off screen.
                currentGridView.DataSource = null;
            }
            if (grid == GPIOutputCfgGridView)
            {
                // The drop-down items are refreshed before binding, so every current device and
                // style value has an item when the rows appear.
                UpdateOutputComboItems();
            }
            currentGridView = grid;
            currentTable = table;
            currentTableOwner = owner;
            if (grid != null && grid.DataSource != table)
            {
                grid.DataSource = table;
                // A new binding drops the drag-selected group of the old rows.
                grid.selectedCellGroupStart = grid.selectedCellGroupEnd = null;
            }
            if (resourceTableTab.TabPages.Count != 1 || resourceTableTab.TabPages[0] != page)
            {
                // The page goes on before the others come off: Mono moves the focus of a removed
                // page into the tab control, which must not be empty then
                if (!resourceTableTab.TabPages.Contains(page))
                {
                    resourceTableTab.TabPages.Add(page);
                }
                resourceTableTab.SelectedTab = page;
                foreach (TabPage other in resourceTableTab.TabPages.Cast<TabPage>().Where(p => p != page).ToList())
                {
                    resourceTableTab.TabPages.Remove(other);
                }
            }
            resourceTableTab.Visible = true;
            // The More Columns button is shown only on pages that have a grid.
            moreColumnsButton.Visible = grid != null;
            // The title panel is repainted because its text comes from the new page and owner.
            titlePanel.Invalidate();
            tableControlPanel.Invalidate();
        }

        private void ShowMonitoringStyle(GPICfgControlStyle style)
        {
            selectedStyleColumn = -1;
            // Unbinding first makes ShowTable rebind even when the same truth table is shown again
            // after a column count change, since ShowTable skips binding when the DataSource is
            // already the table.
            MonitorStyleGridView.DataSource = null;
            ShowTable(MonitorStyle, MonitorStyleGridView, style.GpiControlStyletruthTable, style);
            // Only the style's own inputs are shown, under their names
            for (int i = 1; i <= 8; i++)
            {
                DataGridViewColumn column = MonitorStyleGridView.Columns[i];
                // Columns 1 to 8 are the inputs; with TruthTblColCount 3, only Input1 to Input3
                // are shown, under the style's own names when it has them.
                column.Visible = i <= style.TruthTblColCount;
                column.HeaderText = style.InputColNameList.ContainsKey(i) ? style.InputColNameList[i] : "Input" + i;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        private void SelectTableRow(int rowIndex)
        {
            if (currentGridView == null || rowIndex < 0 || rowIndex >= currentGridView.Rows.Count)
            {
                return;
            }
            // The first visible column is used, because the grid refuses a hidden cell, such as
            // the hidden unique ID, as the current cell.
            foreach (DataGridViewColumn column in currentGridView.Columns)
            {
                if (column.Visible)
                {
                    currentGridView.CurrentCell = currentGridView[column.Index, rowIndex];
                    break;
                }
            }
        }

        private void EndGridEdit()
        {
            // Commits the editor's value through the normal validation and value-changed events;
            // when no cell is being edited, nothing happens.
            if (currentGridView != null && currentGridView.IsCurrentCellInEditMode)
            {
                currentGridView.EndEdit();
            }
        }

        #endregion

        #region Editing the tables

        /// <summary>
        /// Checks a value typed or pasted into a cell; returns why it is refused, or null.
        /// </summary>
        private string ValidateCellValue(DynamicTableGridView grid, int columnIndex, int rowIndex, string value)
        {
            // Rows and columns outside the bound table, such as header cells, are accepted without
            // checks.
            if (rowIndex < 0 || columnIndex < 0 || !(grid.DataSource is IList) || rowIndex >= ((IList)grid.DataSource).Count)
            {
                return null;
            }
            DataGridViewColumn column = grid.Columns[columnIndex];
            TableEntry entry = (TableEntry)((IList)grid.DataSource)[rowIndex];
            if (column.DataPropertyName == "Name")
            {
                // A name of only spaces counts as empty.
                if (String.IsNullOrEmpty(value) || value.Trim().Length == 0)
                {
                    return "A name is required.";
                }
                Hashtable nameHash = GetNameHash(grid.DataSource);
                // Keeping the entry's own name is allowed, so re-typing an unchanged name is not
                // reported as a duplicate; with no name hash, uniqueness is not checked.
                if (value != entry.Name && nameHash != null && nameHash.ContainsKey(value))
                {
                    return "The name " + value + " is already used in " + Tables.TableDescription(grid.DataSource) + ".";
                }
            }
            else if (column.DataPropertyName == "IPAddress" || column.DataPropertyName == "ParallelIPAddress")
            {
                if (!new IPAddress(value).IsValidAddress())
                {
                    return value + " is not a valid IP address.";
                }
            }
            else if (column == GPIInputAddressColumn || column == GPIOutAddressColumn || column == GPIOutPulseColumn ||
                column == GPIOutPeriodColumn || column == GPIInputOnTransitionColumn || column == GPIInputOffTransitionColumn ||
                column == GPIInputTimeoutColumn || column == GPIInputDebounceColumn)
            {
                // Empty is allowed for these number columns; anything else must pass
                // Utils.IsNumeric.
                if (!String.IsNullOrEmpty(value) && !Utils.IsNumeric(value))
                {
                    return column.HeaderText + " must be a number.";
                }
            }
            return null;
        }

        /// <summary>
        /// The name hash of a table: the unit's own for outputs and inputs.
        /// </summary>
        private Hashtable GetNameHash(object table)
        {
            // Outputs and inputs keep their names per unit, so the hash is taken from the shown
            // owner, and is null when the owner is not a unit of the matching kind.
            if (table is BindingList<GPIOutputCfg>)
            {
                return currentTableOwner is GPIOutputUnitCfg ? ((GPIOutputUnitCfg)currentTableOwner).nameGPIOutputHash : null;
            }
            if (table is BindingList<GPIInputCfg>)
            {
                return currentTableOwner is GPIInputUnitCfg ? ((GPIInputUnitCfg)currentTableOwner).nameGPIInputHash : null;
            }
            if (table == Tables.interfaceDevice4212List) return namePKTables.interfaceDevice4212;
            if (table == TSISystemList.tsiSystemList) return namePKTables.tsiSystems;
            if (table == Tables.tallyMapList) return namePKTables.tallyMaps;
            if (table == Tables.gpiCfgControlExprList) return namePKTables.gpiCtrlExprDefinition;
            if (table == Tables.gpiMonitoringStyleList) return namePKTables.monStyleList;
            return null;
        }

        private void ValidateGridCell(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DynamicTableGridView grid = (DynamicTableGridView)sender;
            // CellValidating also fires when the current cell is left without editing; only an
            // edit in progress is checked, and only then is the old value recorded.
            if (!grid.IsCurrentCellInEditMode)
            {
                return;
            }
            if (grid.CellContentValidate)
            {
                string value = e.FormattedValue == null ? null : e.FormattedValue.ToString();
                string reason = ValidateCellValue(grid, e.ColumnIndex, e.RowIndex, value);
                if (reason != null)
                {
                    // CancelEdit puts back the value the cell had, and e.Cancel keeps the focus on
                    // the cell until a valid value or Esc.
                    grid.CancelEdit();
                    e.Cancel = true;
                    MessageBox.Show(this, reason, TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            // The value from before the edit is kept for GridCellValueChanged, which needs the old
            // name to move it in the name hash.
            cellOldValue = grid[e.ColumnIndex, e.RowIndex].Value;
        }

        /// <summary>
        /// After an edit: a new name is moved in the table's name hash and the trees; the session
        /// is modified.
        /// </summary>
        private void GridCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DynamicTableGridView grid = (DynamicTableGridView)sender;
            if (e.RowIndex < 0 || !(grid.DataSource is IList) || e.RowIndex >= ((IList)grid.DataSource).Count)
            {
                return;
            }
            TableEntry entry = (TableEntry)((IList)grid.DataSource)[e.RowIndex];
            if (grid.Columns[e.ColumnIndex].DataPropertyName == "Name")
            {
                Hashtable nameHash = GetNameHash(grid.DataSource);
                // cellOldValue is null when the change did not come through ValidateGridCell or
                // paste; the hash is then left alone, but the trees are still refreshed.
                string oldName = cellOldValue as string;
                if (nameHash != null && oldName != null && oldName != entry.Name)
                {
                    // The key is moved only when it belongs to this very entry, so that another
                    // entry's key under the same name is never touched.
                    if (nameHash[oldName] is Tables.NameKey && ((Tables.NameKey)nameHash[oldName]).Entry == entry)
                    {
                        ((Tables.NameKey)nameHash[oldName]).Name = entry.Name;
                        namePKTables.Rename(nameHash, oldName, entry.Name);
                    }
                }
                UpdateTrees();
            }
            // Cleared so that a later change with no validation before it does not reuse this old
            // value.
            cellOldValue = null;
            SetModifiedSession(true);
        }

        // Drop-down and check box edits are committed at once
        private void CommitDirtyCell(object sender, EventArgs e)
        {
            DynamicTableGridView grid = (DynamicTableGridView)sender;
            // A drop-down or check box change normally waits until the cell is left; committing
            // while it is dirty makes CellValueChanged fire, and the session become modified, on
            // the click itself.
            if (grid.IsCurrentCellDirty && (grid.CurrentCell is DataGridViewComboBoxCell || grid.CurrentCell is DataGridViewCheckBoxCell))
            {
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void TSIGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            ValidateGridCell(sender, e);
        }

        private void TSIGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            GridCellValueChanged(sender, e);
        }

        private void TSIGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            CommitDirtyCell(sender, e);
        }

        private void ParallelDeviceGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            ValidateGridCell(sender, e);
        }

        private void ParallelDeviceGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            GridCellValueChanged(sender, e);
        }

        private void ParallelDeviceGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            CommitDirtyCell(sender, e);
        }

        private void ParallelDeviceGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            AddDeviceUnits();
        }

        private void ParallelDeviceGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            RemoveDeviceUnits();
        }

        /// <summary>
        /// A new device gets its input and output units and a place among the discoverable devices.
        /// </summary>
        private void AddDeviceUnits()
        {
            // Does nothing during a load; FinishLoad calls it once the whole file is in, so a
            // loaded device's own units are not joined by extra empty ones first.
            if (sessionLoading || Tables.interfaceDevice4212List == null)
            {
                return;
            }
            foreach (Parallel4212Device device in Tables.interfaceDevice4212List)
            {
                // Units are matched to their device by reference, so each device gets at most one
                // input unit and one output unit however often this runs.
                if (!Tables.gpiInputList.Any(unit => unit.InterfaceUnit == device))
                {
                    Tables.Add(Tables.gpiInputList, new GPIInputUnitCfg(device));
                }
                if (!Tables.gpiOutList.Any(unit => unit.InterfaceUnit == device))
                {
                    Tables.Add(Tables.gpiOutList, new GPIOutputUnitCfg(device));
                }
                lock (discoverablePELVANIXLock)
                {
                    if (!discoverableTXIs.Contains(device))
                    {
                        discoverableTXIs.Add(device);
                    }
                }
            }
        }

        /// <summary>
        /// A removed device takes its units and its place among the discoverable devices with it.
        /// </summary>
        private void RemoveDeviceUnits()
        {
            if (Tables.interfaceDevice4212List == null)
            {
                return;
            }
            // Units whose device is no longer in the device list are collected into a list first,
            // then removed, so that gpiInputList is not changed while it is being walked.
            foreach (GPIInputUnitCfg unit in Tables.gpiInputList.Where(u => !Tables.interfaceDevice4212List.Contains(u.InterfaceUnit)).ToList())
            {
                Tables.Remove(Tables.gpiInputList, unit);
            }
            foreach (GPIOutputUnitCfg unit in Tables.gpiOutList.Where(u => !Tables.interfaceDevice4212List.Contains(u.InterfaceUnit)).ToList())
            {
                Tables.Remove(Tables.gpiOutList, unit);
            }
            lock (discoverablePELVANIXLock)
            {
                // Drops every discoverable device that has left the device list.
                discoverableTXIs.RemoveAll(device => !Tables.interfaceDevice4212List.Contains(device));
            }
        }

        private void GPIInputCfgGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            ValidateGridCell(sender, e);
        }

        private void GPIInputCfgGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            GridCellValueChanged(sender, e);
        }

        private void GPIInputCfgGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            CommitDirtyCell(sender, e);
        }

        private void GPIInputCfgGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            UpdateTrees();
        }

        private void GPIOutCfgGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            ValidateGridCell(sender, e);
        }

        private void GPIOutCfgGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            GridCellValueChanged(sender, e);
        }

        private void GPIOutCfgGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            CommitDirtyCell(sender, e);
        }

        private void GPIOutCfgGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            UpdateTrees();
        }

        private void GPICfgExprGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            ValidateGridCell(sender, e);
        }

        private void GPICfgExprGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            GridCellValueChanged(sender, e);
        }

        private void GPICfgExprGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            CommitDirtyCell(sender, e);
        }

        private void GPICfgExprGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            UpdateTrees();
        }

        private void MonitorStyleListGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            ValidateGridCell(sender, e);
        }

        /// <summary>
        /// A renamed style leaves the list of control styles under its old name.
        /// </summary>
        private void MonitorStyleListGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Runs before GridCellValueChanged, which clears cellOldValue; the old style name must
            // leave the control style list while it is still known.
            if (e.RowIndex >= 0 && MonitorStyleListGridView.Columns[e.ColumnIndex].DataPropertyName == "Name" && cellOldValue is string)
            {
                GPIOutputCfg.controlStyleList.Remove((string)cellOldValue);
            }
            GridCellValueChanged(sender, e);
        }

        private void MonitorStyleListGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            if (Tables.gpiMonitoringStyleList == null)
            {
                return;
            }
            // Names of removed styles leave the list of control styles
            for (int i = GPIOutputCfg.controlStyleList.Count - 1; i > GPIOutputCfg.HARDCODE_STYLE_LAST_INDEX; i--)
            {
                // A name that resolves to no style left in the tables is dropped; names that still
                // resolve stay.
                if (Tables.GetGPIOutCfgControlStyle(GPIOutputCfg.controlStyleList[i]) == null)
                {
                    GPIOutputCfg.controlStyleList.RemoveAt(i);
                }
            }
        }

        // Truth-table inputs are shown as 1 and 0
        private void MonitorStyleGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only input columns 1 to 8 holding a value name are reformatted; for example ON shows
            // as 1, OFF as 0 and DONTCARE as X, and any other value shows as stored.
            if (e.ColumnIndex >= 1 && e.ColumnIndex <= 8 && e.Value is string)
            {
                if ((string)e.Value == TTableValueType.ON.ToString())
                {
                    e.Value = "1";
                    e.FormattingApplied = true;
                }
                else if ((string)e.Value == TTableValueType.OFF.ToString())
                {
                    e.Value = "0";
                    e.FormattingApplied = true;
                }
                else if ((string)e.Value == TTableValueType.DONTCARE.ToString())
                {
                    e.Value = "X";
                    e.FormattingApplied = true;
                }
            }
        }

        /// <summary>
        /// A changed output or comment updates the style's bitmaps and comment list.
        /// </summary>
        private void MonitorStyleGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            GPICfgControlStyle style = currentTableOwner as GPICfgControlStyle;
            if (e.RowIndex < 0 || style == null)
            {
                return;
            }
            // Any change of a row updates the style's bitmaps and comment list from its truth
            // table.
            style.UpdateBitMaps(false);
            style.UpdateCommentList();
            SetModifiedSession(true);
        }

        private void MonitorStyleGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Column 0 and the output and comment columns are not input columns and cannot be
            // chosen.
            if (e.ColumnIndex < 1 || e.ColumnIndex > 8)
            {
                return;
            }
            selectedStyleColumn = e.ColumnIndex;
            MonitorStyleGridView.ClearSelection();
            foreach (DataGridViewRow row in MonitorStyleGridView.Rows)
            {
                // Every cell of the clicked input column is selected, and the column is remembered
                // for Insert Columns and Remove Column.
                row.Cells[e.ColumnIndex].Selected = true;
            }
        }

        private void MonitorStyleGridView_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            GPICfgControlStyle style = currentTableOwner as GPICfgControlStyle;
            if (style == null || e.ColumnIndex < 1 || e.ColumnIndex > 8)
            {
                return;
            }
            DataGridViewColumn column = MonitorStyleGridView.Columns[e.ColumnIndex];
            string name = new InputBox().Show(this, "Rename Input", "Input name:", column.HeaderText);
            if (!String.IsNullOrEmpty(name) && name != column.HeaderText)
            {
                // Input names are keyed by column index, which is the input number 1 to 8; an
                // empty or unchanged answer changes nothing.
                style.InputColNameList[e.ColumnIndex] = name;
                column.HeaderText = name;
                // Mono does not repaint a header whose text changed
                MonitorStyleGridView.Invalidate();
                SetModifiedSession(true);
            }
        }

        #endregion

        #region Edit menu

        private void currentCellToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the current cell's editor with its text selected, as pressing F2 in the grid
            // would.
            if (currentGridView != null && currentGridView.CurrentCell != null)
            {
                currentGridView.Focus();
                currentGridView.BeginEdit(true);
            }
        }

        /// <summary>
        /// The cells to copy: the drag-selected group, else the current cell.
        /// </summary>
        private Rectangle GetCopyArea()
        {
            Rectangle area = currentGridView.GetSelectedCellGroup();
            // The drag group wins; with neither a group nor a current cell, the area is empty and
            // nothing is copied.
            if (area.IsEmpty && currentGridView.CurrentCell != null)
            {
                area = new Rectangle(currentGridView.CurrentCell.ColumnIndex, currentGridView.CurrentCell.RowIndex, 1, 1);
            }
            return area;
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (currentGridView == null)
            {
                return;
            }
            Rectangle area = GetCopyArea();
            List<string> lines = new List<string>();
            for (int row = area.Top; row < area.Bottom; row++)
            {
                List<string> cells = new List<string>();
                for (int col = area.Left; col < area.Right; col++)
                {
                    // Hidden columns, such as the unique ID, are left out, so the text pastes back
                    // into the visible columns in order.
                    if (currentGridView.Columns[col].Visible)
                    {
                        object value = currentGridView[col, row].FormattedValue;
                        cells.Add(value == null ? "" : value.ToString());
                    }
                }
                lines.Add(String.Join("\t", cells.ToArray()));
            }
            // An empty area leaves the clipboard untouched.
            if (lines.Count > 0)
            {
                Clipboard.SetText(String.Join("\r\n", lines.ToArray()));
            }
        }

        /// <summary>
        /// Pastes the clipboard's rows and tab-separated cells from the current cell on; each value
        /// is checked as a typed one, and the first refused value stops the paste.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing is pasted without a current cell to start from, into a grid whose
            // AccessToTable is off, or when the clipboard holds no text.
            if (currentGridView == null || currentGridView.CurrentCell == null || !currentGridView.AccessToTable || !Clipboard.ContainsText())
            {
                return;
            }
            // An open editor would write its old text back over the pasted value when it closes
            EndGridEdit();
            // Line ends are made uniform and trailing ones dropped, so text copied with a final
            // newline does not end with an empty row.
            string[] lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            int startColumn = currentGridView.CurrentCell.ColumnIndex;
            int row = currentGridView.CurrentCell.RowIndex;
            foreach (string line in lines)
            {
                // Rows are never added by a paste; lines beyond the last row are dropped.
                if (row >= currentGridView.Rows.Count)
                {
                    break;
                }
                int col = startColumn;
                foreach (string value in line.Split('\t'))
                {
                    // Hidden columns are skipped, so values land only in visible columns: from
                    // column 1, "A\tB" fills the next two visible columns.
                    while (col < currentGridView.Columns.Count && !currentGridView.Columns[col].Visible)
                    {
                        col++;
                    }
                    if (col >= currentGridView.Columns.Count)
                    {
                        break;
                    }
                    DataGridViewCell cell = currentGridView[col, row];
                    // A read-only or unbound cell keeps its value but still uses up one pasted
                    // value, so the following values stay lined up with their columns.
                    if (!cell.ReadOnly && !String.IsNullOrEmpty(currentGridView.Columns[col].DataPropertyName))
                    {
                        string reason = currentGridView.CellContentValidate ? ValidateCellValue(currentGridView, col, row, value) : null;
                        if (reason != null)
                        {
                            MessageBox.Show(this, reason, TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            // Values pasted before the refused one stay in the table.
                            return;
                        }
                        // Recorded just before the write, so the value-changed handler sees this
                        // cell's old value, for example the old name to move in the name hash.
                        cellOldValue = cell.Value;
                        cell.Value = value;
                    }
                    col++;
                }
                row++;
            }
            currentGridView.Refresh();
        }

        /// <summary>
        /// Removes the rows of the selected cells from the table.
        /// </summary>
        private void removeRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Truth-table rows are not removed here.
            if (currentGridView == null || currentGridView == MonitorStyleGridView || !currentGridView.AccessToTable)
            {
                return;
            }
            EndGridEdit();
            List<int> rows = new List<int>();
            foreach (DataGridViewCell cell in currentGridView.SelectedCells)
            {
                if (!rows.Contains(cell.RowIndex))
                {
                    rows.Add(cell.RowIndex);
                }
            }
            if (rows.Count == 0 && currentGridView.CurrentCell != null)
            {
                rows.Add(currentGridView.CurrentCell.RowIndex);
            }
            // Rows are removed from the highest index down, so each removal leaves the indexes
            // still to be removed in place; rows 2 and 5 are removed as 5 and then 2.
            rows.Sort();
            rows.Reverse();
            foreach (int row in rows)
            {
                Tables.RemoveAt(currentTable, row);
            }
            if (rows.Count > 0)
            {
                UpdateTrees();
                SetModifiedSession(true);
            }
        }

        /// <summary>
        /// Takes the selected input column, else the last, out of the shown monitoring style.
        /// </summary>
        private void removeColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GPICfgControlStyle style = currentTableOwner as GPICfgControlStyle;
            // At least one input column always remains.
            if (currentGridView != MonitorStyleGridView || style == null || style.TruthTblColCount <= 1)
            {
                return;
            }
            // The selected input column is removed when it is among the shown ones; otherwise the
            // last one is, for example column 4 of 4.
            int position = selectedStyleColumn >= 1 && selectedStyleColumn <= style.TruthTblColCount ? selectedStyleColumn : style.TruthTblColCount;
            ShiftInputColumnNames(style, position, -1);
            style.TruthTblColCount -= 1;
            ShowMonitoringStyle(style);
            SetModifiedSession(true);
        }

        /// <summary>
        /// Moves the style's input column names to make room for inserted columns at position
        /// (shift > 0), or to close up a removed one (shift -1).
        /// </summary>
        private static void ShiftInputColumnNames(GPICfgControlStyle style, int position, int shift)
        {
            Dictionary<int, string> names = new Dictionary<int, string>();
            for (int i = 1; i <= 8; i++)
            {
                // For i at or past position, the name is taken from i - shift: removing at 2 gives
                // names[2] = old[3], ..., names[8] = old[9], which is missing and so becomes
                // "Input8".
                int from = i < position ? i : i - shift;
                string name;
                // && binds tighter than ||: new columns, those from position to position + shift -
                // 1, get default names without a lookup. For example, inserting 2 at 3 gives
                // "Input3" and "Input4", while old names 3 to 6 move to 5 to 8.
                if (shift > 0 && i >= position && i < position + shift || !style.InputColNameList.TryGetValue(from, out name))
                {
                    name = "Input" + i;
                }
                names[i] = name;
            }
            style.InputColNameList = names;
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (currentGridView == null || currentGridView.Rows.Count == 0)
            {
                return;
            }
            // The group runs from the first to the last visible column and across every row, so
            // Copy afterwards takes the whole visible table.
            int first = -1, last = -1;
            foreach (DataGridViewColumn column in currentGridView.Columns)
            {
                if (column.Visible)
                {
                    if (first < 0)
                    {
                        first = column.Index;
                    }
                    last = column.Index;
                }
            }
            currentGridView.selectedCellGroupStart = currentGridView[first, 0];
            currentGridView.selectedCellGroupEnd = currentGridView[last, currentGridView.Rows.Count - 1];
            currentGridView.SelectAll();
        }

        #endregion

        #region Insert menu

        /// <summary>
        /// A new entry of the shown table's type, named name or, when that is taken, the next
        /// free name in its sequence.
        /// </summary>
        private TableEntry NewTableEntry(string name)
        {
            TableEntry entry = null;
            if (currentTable == TSISystemList.tsiSystemList)
            {
                entry = new TSISystem();
            }
            else if (currentTable == Tables.interfaceDevice4212List)
            {
                entry = new Parallel4212Device();
            }
            else if (currentTable == Tables.gpiCfgControlExprList)
            {
                entry = new GPICfgControlExpression();
            }
            else if (currentTable == Tables.gpiMonitoringStyleList)
            {
                entry = new GPICfgControlStyle();
            }
            else if (currentTable == Tables.tallyMapList)
            {
                entry = NewTallyMap();
            }
            else if (currentTableOwner is GPIInputUnitCfg)
            {
                // A new input takes the next free address in its unit and default states for its
                // state, start event, end event and retrigger settings.
                GPIInputCfg input = new GPIInputCfg((GPIInputUnitCfg)currentTableOwner);
                input.ZeroBasedAddress = NextZeroBasedAddress(((GPIInputUnitCfg)currentTableOwner).GPIInput.Cast<GPIOEntry>());
                input.DefaultStateIdx = GPIInputCfg.NORMAL_STATE_OFF;
                input.StartEventStateIdx = GPIInputCfg.START_EVT_FOLLOW_STATE;
                input.EndEventStateIdx = GPIInputCfg.END_EVT_REVERT_AFTER_TIMEOUT;
                input.RetriggerIdx = GPIInputCfg.RETRIGGER_NONE;
                entry = input;
            }
            else if (currentTableOwner is GPIOutputUnitCfg)
            {
                GPIOutputCfg output = new GPIOutputCfg((GPIOutputUnitCfg)currentTableOwner);
                output.ZeroBasedAddress = NextZeroBasedAddress(((GPIOutputUnitCfg)currentTableOwner).GPIOutput.Cast<GPIOEntry>());
                output.DefaultStateIdx = GPIOutputCfg.NORMAL_STATE_OFF;
                entry = output;
            }
            if (entry != null)
            {
                Hashtable nameHash = GetNameHash(currentTable);
                if (String.IsNullOrEmpty(name))
                {
                    // With no name given, the grid's prefix key or the table's prefix, plus 1, is
                    // tried first, and then stepped with TextSequenceIncrement until the name is
                    // free in the table's name hash.
                    name = (currentGridView.PrefixKey ?? GetTablePrefix()) + "1";
                }
                while (nameHash.ContainsKey(name))
                {
                    name = Utils.TextSequenceIncrement(name);
                }
                entry.Name = name;
            }
            return entry;
        }

        private string GetTablePrefix()
        {
            if (currentTable == TSISystemList.tsiSystemList) return "TSI";
            if (currentTable == Tables.interfaceDevice4212List) return "PELVANIX";
            if (currentTable == Tables.gpiCfgControlExprList) return "EXPR";
            if (currentTable == Tables.gpiMonitoringStyleList) return "STYLE";
            if (currentTableOwner is GPIInputUnitCfg) return "IN";
            return "OUT";
        }

        private static string NextZeroBasedAddress(IEnumerable<GPIOEntry> entries)
        {
            int next = 0;
            foreach (GPIOEntry entry in entries)
            {
                // The next address is one past the highest numeric one, and addresses that are not
                // numbers are ignored: "0", "3" and "x" give "4", and an empty unit gives "0".
                if (Utils.IsNumeric(entry.ZeroBasedAddress))
                {
                    next = Math.Max(next, Convert.ToInt32(entry.ZeroBasedAddress) + 1);
                }
            }
            return next.ToString();
        }

        /// <summary>
        /// Inserts the entry at rowIndex through Tables, so the hashes follow; outputs and inputs
        /// use their unit's own hashes.
        /// </summary>
        private bool InsertTableEntry(int rowIndex, TableEntry entry)
        {
            bool inserted;
            if (currentTableOwner is GPIInputUnitCfg)
            {
                GPIInputUnitCfg unit = (GPIInputUnitCfg)currentTableOwner;
                // Inputs and outputs are keyed per unit, so the unit's own key and name hashes are
                // passed; the top-level tables use the form taking only the table.
                inserted = Tables.Insert(rowIndex, currentTable, unit.pkGPIInputHash, unit.nameGPIInputHash, entry);
            }
            else if (currentTableOwner is GPIOutputUnitCfg)
            {
                GPIOutputUnitCfg unit = (GPIOutputUnitCfg)currentTableOwner;
                inserted = Tables.Insert(rowIndex, currentTable, unit.pkGPIOutputHash, unit.nameGPIOutputHash, entry);
            }
            else
            {
                inserted = Tables.Insert(rowIndex, currentTable, entry);
            }
            if (inserted)
            {
                UpdateTrees();
                // On success the new row becomes the current row and the session is marked
                // modified; a refused insert changes nothing here.
                SelectTableRow(rowIndex);
                SetModifiedSession(true);
            }
            return inserted;
        }

        private bool CanInsertRows()
        {
            return currentGridView != null && currentGridView != MonitorStyleGridView && currentGridView.AccessToTable;
        }

        private int CurrentRowIndex()
        {
            // The new row goes in at the current row, pushing it down; with no current cell, at
            // the end of the table.
            return currentGridView.CurrentCell != null ? currentGridView.CurrentCell.RowIndex : ((IList)currentTable).Count;
        }

        private void rowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CanInsertRows())
            {
                return;
            }
            EndGridEdit();
            InsertTableEntry(CurrentRowIndex(), NewTableEntry(null));
        }

        /// <summary>
        /// Inserts a copy of the current row's values under the next name in its sequence.
        /// </summary>
        private void replicatedRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CanInsertRows() || currentGridView.CurrentCell == null)
            {
                return;
            }
            EndGridEdit();
            int row = currentGridView.CurrentCell.RowIndex;
            TableEntry source = (TableEntry)((IList)currentTable)[row];
            // The copy is named from the source, and NewTableEntry steps the name further until it
            // is free.
            TableEntry copy = NewTableEntry(Utils.TextSequenceIncrement(source.Name));
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(source);
            foreach (DataGridViewColumn column in currentGridView.Columns)
            {
                PropertyDescriptor property = String.IsNullOrEmpty(column.DataPropertyName) ? null : properties[column.DataPropertyName];
                // Every bound, writable property is copied except Name and PrimaryKey, which must
                // stay unique to the new row.
                if (property != null && !property.IsReadOnly && column.DataPropertyName != "Name" && column.DataPropertyName != "PrimaryKey")
                {
                    property.SetValue(copy, property.GetValue(source));
                }
            }
            // The copy goes just below its source row.
            InsertTableEntry(row + 1, copy);
        }

        /// <summary>
        /// Inserts one entry for each name that the command window gives, e.g. CAM[1-4].
        /// </summary>
        private void usingCommandWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CanInsertRows())
            {
                return;
            }
            EndGridEdit();
            frmCmdLine commandWindow = new frmCmdLine();
            commandWindow.StartPosition = FormStartPosition.Manual;
            commandWindow.Location = currentGridView.PointToScreen(new Point(20, 20));
            // The window starts with the grid's prefix key as its command, or empty when there is
            // none.
            commandWindow.SetCurrentCommand(currentGridView.PrefixKey ?? "");
            if (commandWindow.ShowDialog(this) == DialogResult.OK && commandWindow.commandResult != null)
            {
                int row = CurrentRowIndex();
                foreach (string name in commandWindow.commandResult)
                {
                    // The row index moves on only after a successful insert, so the entries keep
                    // the order of the names and a refused name leaves no gap.
                    if (InsertTableEntry(row, NewTableEntry(name)))
                    {
                        row++;
                    }
                }
            }
        }

        /// <summary>
        /// Adds input columns to the shown monitoring style, beside the selected column or at the
        /// end, up to the truth table's 8 inputs.
        /// </summary>
        private void columnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GPICfgControlStyle style = currentTableOwner as GPICfgControlStyle;
            // The truth table holds at most 8 inputs.
            if (currentGridView != MonitorStyleGridView || style == null || style.TruthTblColCount >= 8)
            {
                return;
            }
            frmColumnInsert columnInsert = new frmColumnInsert(IconStyle.ASTERISK);
            columnInsert.MinimumAllowed = 1;
            // The dialog allows from 1 up to the columns still free: a style with 5 inputs allows
            // 1 to 3.
            columnInsert.MaximumAllowed = 8 - style.TruthTblColCount;
            columnInsert.ColumnInsertPosition = ColumnInsertPosition.RIGHT;
            if (columnInsert.ShowDialog(this) == DialogResult.OK)
            {
                int count = columnInsert.GetNumberOfColumns();
                int position = style.TruthTblColCount + 1;
                if (selectedStyleColumn >= 1 && selectedStyleColumn <= style.TruthTblColCount)
                {
                    // With no column chosen, columns are added at the end. With column 2 chosen,
                    // Left inserts at 2 and Right at 3; Right is the preset choice.
                    position = columnInsert.ColumnInsertPosition == ColumnInsertPosition.LEFT ? selectedStyleColumn : selectedStyleColumn + 1;
                }
                ShiftInputColumnNames(style, position, count);
                style.TruthTblColCount += count;
                ShowMonitoringStyle(style);
                SetModifiedSession(true);
            }
        }

        #endregion

        #region Dropping GPI inputs on a grid

        private void GPIInputTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            List<TreeNode> nodes = new List<TreeNode>(GPIInputTree.GetSelectedNodes());
            // A drag that starts on a selected node carries the whole selection; one that starts
            // on any other node carries that node alone.
            if (!nodes.Contains((TreeNode)e.Item))
            {
                nodes = new List<TreeNode> { (TreeNode)e.Item };
            }
            DragDropObject dragObject = new DragDropObject();
            foreach (TreeNode node in nodes)
            {
                DragDropObjectType type = NodeName.ConvertToDragDropType(node.Name);
                // Nodes whose names have no drag type, such as headers and units, are left out,
                // and a drag with nothing left never starts.
                if (type != DragDropObjectType.UNKNOWN)
                {
                    dragObject.AddObjectReference(node.Tag, node.Text, type);
                }
            }
            if (dragObject.ObjectCount > 0)
            {
                GPIInputTree.DoDragDrop(dragObject, DragDropEffects.Copy);
            }
        }

        private void grid_DragEnter(object sender, DragEventArgs e)
        {
            DragDropObject dragObject = e.Data.GetData(typeof(DragDropObject)) as DragDropObject;
            // Only a drag whose first reference is of GPI inputs can be dropped.
            e.Effect = dragObject != null && dragObject[0].type == DragDropObjectType.GPI_INPUTS ? DragDropEffects.Copy : DragDropEffects.None;
        }

        // Asks how the inputs dropped on a row are assigned
        private void grid_DragDrop(object sender, DragEventArgs e)
        {
            DynamicTableGridView grid = (DynamicTableGridView)sender;
            Point p = grid.PointToClient(new Point(e.X, e.Y));
            int row = grid.HitTest(p.X, p.Y).RowIndex;
            DragDropObject dragObject = e.Data.GetData(typeof(DragDropObject)) as DragDropObject;
            // A drop counts only on the shown grid and on a row; the inputs and the row are kept
            // for the two drop menu commands.
            if (grid == currentGridView && row >= 0 && dragObject != null)
            {
                droppedObject = dragObject;
                dropRowIndex = row;
                dropTargetMenu.Show(grid, p);
            }
        }

        private List<GPIInputCfg> GetDroppedInputs()
        {
            List<GPIInputCfg> inputs = new List<GPIInputCfg>();
            if (droppedObject != null)
            {
                foreach (TargetReferenceObject reference in droppedObject.Reference)
                {
                    if (reference.reference is GPIInputCfg)
                    {
                        inputs.Add((GPIInputCfg)reference.reference);
                    }
                }
            }
            return inputs;
        }

        /// <summary>
        /// Makes a list of inputs the parameters of an output (its local source items) or of an
        /// expression.
        /// </summary>
        private void AssignInputList(object entry, string inputList)
        {
            GPIOutputCfg output = entry as GPIOutputCfg;
            if (output != null)
            {
                // Unless the output already takes its source from CTRL_DEV_LOCAL or CTRL_DEV_ALL,
                // the source device becomes CTRL_DEV_LOCAL, and the list becomes its source items.
                if (output.ControlSourceDevice != GPIOutputCfg.CTRL_DEV_LOCAL && output.ControlSourceDevice != GPIOutputCfg.CTRL_DEV_ALL)
                {
                    output.ControlSourceDevice = GPIOutputCfg.CTRL_DEV_LOCAL;
                }
                output.ControlSourceItem = inputList;
            }
            else if (entry is GPICfgControlExpression)
            {
                ((GPICfgControlExpression)entry).Expression = inputList;
            }
        }

        private void assignAsParametersToThisRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<GPIInputCfg> inputs = GetDroppedInputs();
            // The row index is checked again because the table may have changed between the drop
            // and the menu choice.
            if (inputs.Count > 0 && dropRowIndex < ((IList)currentTable).Count)
            {
                // The addresses are joined with commas in drop order: inputs at 1, 2 and 5 give
                // "1,2,5".
                AssignInputList(((IList)currentTable)[dropRowIndex], String.Join(",", inputs.Select(input => input.Address).ToArray()));
                currentGridView.Refresh();
                SetModifiedSession(true);
            }
        }

        private void assignAsSingleParameterToEveryRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<GPIInputCfg> inputs = GetDroppedInputs();
            // The dropped inputs are spread one per row from the drop row down, stopping at the
            // table's end: 3 inputs on row 4 of a 6-row table fill rows 4 and 5, and the third is
            // dropped.
            for (int i = 0; i < inputs.Count && dropRowIndex + i < ((IList)currentTable).Count; i++)
            {
                AssignInputList(((IList)currentTable)[dropRowIndex + i], inputs[i].Address);
            }
            if (inputs.Count > 0)
            {
                currentGridView.Refresh();
                SetModifiedSession(true);
            }
        }

        #endregion

        #region Keys, layout and painting

        // The shortcuts that the menus show only as text
        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C and Ctrl+V are left to the cell's editor while a cell is being edited.
            bool editing = currentGridView != null && currentGridView.IsCurrentCellInEditMode;
            if (e.Control && e.KeyCode == Keys.C && !editing)
            {
                copyToolStripMenuItem_Click(sender, e);
            }
            else if (e.Control && e.KeyCode == Keys.V && !editing)
            {
                pasteToolStripMenuItem_Click(sender, e);
            }
            else if (e.Control && e.KeyCode == Keys.Enter)
            {
                replicatedRowToolStripMenuItem_Click(sender, e);
            }
            else if (e.Alt && e.KeyCode == Keys.Left)
            {
                navigateToLeftControlToolStripMenuItem_Click(sender, e);
            }
            else if (e.Alt && e.KeyCode == Keys.Right)
            {
                navigateToRightControlToolStripMenuItem_Click(sender, e);
            }
            else if (e.Alt && e.KeyCode == Keys.Up)
            {
                navigateToUpperControlToolStripMenuItem_Click(sender, e);
            }
            else if (e.Alt && e.KeyCode == Keys.Down)
            {
                navigateToLowerControlToolStripMenuItem_Click(sender, e);
            }
            else
            {
                // Other keys are left untouched for the focused control.
                return;
            }
            // Remembered so that frmMain_KeyUp can swallow the Alt release that would otherwise
            // open the menu.
            altShortcutHandled = e.Alt;
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        // Mono moves the focus on Alt+arrow before the form's KeyDown sees it
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            // Only Alt alone with an arrow is taken; other key combinations go through normal
            // handling.
            if ((keyData & Keys.Modifiers) == Keys.Alt && (key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down))
            {
                frmMain_KeyDown(this, new KeyEventArgs(keyData));
                // Returning true marks the key as handled, so the base class does not process it
                // further.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        // Releasing Alt after Alt+arrow does not open the menu
        private void frmMain_KeyUp(object sender, KeyEventArgs e)
        {
            // Keys.Menu is the Alt key; the flag is cleared once the release has been swallowed,
            // so the next plain Alt still opens the menu.
            if (altShortcutHandled && e.KeyCode == Keys.Menu)
            {
                altShortcutHandled = false;
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            LayoutTablePanels();
        }

        private void splitContainerConsole_SplitterMoved(object sender, SplitterEventArgs e)
        {
            LayoutTablePanels();
        }

        /// <summary>
        /// The title, the table controls and the table fill the width of the right-hand panel, the
        /// table its height.
        /// </summary>
        private void LayoutTablePanels()
        {
            Size panel = splitContainerConsole.Panel2.ClientSize;
            // The title and control panels keep equal margins on both sides, taken from their left
            // offset; the table reaches the right edge.
            titlePanel.Width = panel.Width - 2 * titlePanel.Left;
            tableControlPanel.Width = panel.Width - 2 * tableControlPanel.Left;
            resourceTableTab.Width = panel.Width - resourceTableTab.Left;
            // The table's height is kept at zero or more when the panel is shorter than the
            // table's top.
            resourceTableTab.Height = Math.Max(0, panel.Height - resourceTableTab.Top);
        }

        private void titlePanel_Paint(object sender, PaintEventArgs e)
        {
            PaintPanelBackground(titlePanel, e.Graphics);
            string title = "";
            // The blank page has no title; on any other page the title is the page's text, with
            // the owner's name after it when there is an owner.
            if (resourceTableTab.TabPages.Count > 0 && resourceTableTab.TabPages[0] != blankTabPage)
            {
                title = resourceTableTab.TabPages[0].Text;
                if (currentTableOwner is TableEntry)
                {
                    title += " - " + ((TableEntry)currentTableOwner).Name;
                }
            }
            using (Font titleFont = new Font("Arial", 14, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, title, titleFont, new Point(8, 10), Color.Black);
            }
        }

        private void tableControlPanel_Paint(object sender, PaintEventArgs e)
        {
            PaintPanelBackground(tableControlPanel, e.Graphics);
        }

        private static void PaintPanelBackground(Control panel, Graphics g)
        {
            Rectangle rect = panel.ClientRectangle;
            // LinearGradientBrush cannot be built for an empty rectangle, so a panel of zero size
            // is not painted.
            if (rect.Width > 0 && rect.Height > 0)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.LightSteelBlue, Color.GhostWhite, LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, rect);
                }
            }
        }

        #endregion

        #region Tally map layouts

        // A new layout gets its map control, as a loaded one does
        private TallyMap NewTallyMap()
        {
            TallyMap map = new TallyMap();
            TallyMapControl control = new TallyMapControl();
            // The control is set up in the same order for new and loaded maps: initialised, tied
            // to its map, laid out, then its axis frozen and its total size computed.
            control.InitializeControl();
            map.AssociateTallyMapControl(control);
            control.Initialize(map, TallyMapAxisOverlay.Orientation.VERTICAL, 75, 75, control.Width, control.Height);
            control.AddTallyControlsToLayout();
            control.FreezeAxis(true);
            control.UpdateTotalControlSize();
            return map;
        }

        /// <summary>
        /// Shows a map's control on the Tally Map Layout tab, in place of the designer's placeholder,
        /// with the editor strip for it.
        /// </summary>
        public void ShowTallyMap(TallyMap map)
        {
            TallyMapControl control = map.GetTallyMapControl();
            // The controls are swapped only when another map is asked for; showing the same map
            // again only brings its tab to the front.
            if (tallyMapLayoutEditorControlStrip.TallyMapControl != control)
            {
                HideTallyMap();
                // The map control takes the designer placeholder's place and anchoring, and the
                // placeholder is hidden while a map is shown.
                control.Bounds = tallyMapWall.Bounds;
                control.Anchor = tallyMapWall.Anchor;
                tallyMapWall.Visible = false;
                tallyMapGridTab.Controls.Add(control);
                tallyMapLayoutEditorControlStrip.TallyMapControl = control;
            }
            // No grid or table goes with this page, so the row editing commands do nothing here;
            // the map is the owner, which puts its name in the title.
            ShowTable(tallyMapGridTab, null, null, map);
        }

        private void HideTallyMap()
        {
            if (tallyMapLayoutEditorControlStrip.TallyMapControl != null)
            {
                // The placeholder comes back whenever no map control is shown.
                tallyMapGridTab.Controls.Remove(tallyMapLayoutEditorControlStrip.TallyMapControl);
                tallyMapLayoutEditorControlStrip.TallyMapControl = null;
                tallyMapWall.Visible = true;
            }
        }

        private void monitorWallGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            ValidateGridCell(sender, e);
        }

        private void monitorWallGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            GridCellValueChanged(sender, e);
        }

        private void monitorWallGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            CommitDirtyCell(sender, e);
        }

        private void monitorWallGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            HideRemovedTallyMap();
        }

        // A removed layout is no longer shown
        private void HideRemovedTallyMap()
        {
            TallyMapControl shown = tallyMapLayoutEditorControlStrip.TallyMapControl;
            // Also called from UpdateTrees, so a map removed by any route leaves the layout tab.
            if (shown != null && Tables.tallyMapList != null && !Tables.tallyMapList.Contains(shown.TallyMap))
            {
                HideTallyMap();
            }
        }

        // The View button
        private void monitorWallGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the View button column of a table row opens its map.
            if (e.RowIndex >= 0 && e.ColumnIndex == MonitorWallViewButtonColumn.Index && e.RowIndex < Tables.tallyMapList.Count)
            {
                ShowTallyMap(Tables.tallyMapList[e.RowIndex]);
            }
        }

        private void layoutTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag is TallyMap)
            {
                ShowTallyMap((TallyMap)e.Node.Tag);
            }
        }

        private void layoutTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TallyMap map = ((TreeNode)e.Item).Tag as TallyMap;
            if (map != null)
            {
                // The map object itself is dragged, not the tree node.
                layoutTree.DoDragDrop(map, DragDropEffects.Copy);
            }
        }

        // The visible area of the shown map
        public Rectangle GetLayoutViewRectangle()
        {
            // With no map shown, the designer placeholder's area is given.
            return (tallyMapLayoutEditorControlStrip.TallyMapControl ?? tallyMapWall).ClientRectangle;
        }

        #endregion
    }
}
