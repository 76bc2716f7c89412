namespace SyreDex
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("PELVANIX Interface Devices");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("TSI1000 Systems");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Output Configuration");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Input Configuration");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Output Control Expressions");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Monitoring Styles");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("GPIO Matrixes");
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mergeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.connectPELVANIXMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendTSIMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maintenanceModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.validateConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.currentCellToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.removeRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replicatedRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.usingCommandWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.navigateToLeftControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.navigateToRightControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.navigateToUpperControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.navigateToLowerControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.managementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customizeInterfaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.inOutContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RenameInOutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layoutContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uMDToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.NoDisplayMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Quad16x9MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Display16x9MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisplaySingle4x3MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisplayDual4x3MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisplayTriple4x3MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dropTargetMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.assignAsParametersToThisRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.assignAsSingleParameterToEveryRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveDialog = new System.Windows.Forms.SaveFileDialog();
            this.splitContainerConsole = new System.Windows.Forms.SplitContainer();
            this.areaSelectionTab = new System.Windows.Forms.TabControl();
            this.hardwareTabPage = new System.Windows.Forms.TabPage();
            this.hardwareTree = new SyreDex.MultiselectTreeView();
            this.GPIIOConfigTabPage = new System.Windows.Forms.TabPage();
            this.GPIInputTree = new SyreDex.MultiselectTreeView();
            this.layoutTabPage = new System.Windows.Forms.TabPage();
            this.layoutTree = new SyreDex.MultiselectTreeView();
            this.tableControlPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.tableHelpButton = new Glass.GlassButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.moreColumnsButton = new Glass.GlassButton();
            this.titlePanel = new System.Windows.Forms.Panel();
            this.commitButton = new Glass.GlassButton();
            this.resourceTableTab = new System.Windows.Forms.TabControl();
            this.GPIOutputCfgTab = new System.Windows.Forms.TabPage();
            this.GPIOutputCfgGridView = new SyreDex.DynamicTableGridView(this.components);
            this.GPIOutUniqueIDColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIOutNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIOutAddressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIOutNormalStateColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.GPIOutSrcDeviceColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.GPIOutSrcItemColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIOutStyleColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.GPIOutPulseColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIOutPeriodColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIOutFillerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.monitorWallTab = new System.Windows.Forms.TabPage();
            this.monitorWallGridView = new SyreDex.DynamicTableGridView(this.components);
            this.MonitorWallUniqueIDColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonitorWallNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonitorWallViewButtonColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.MonitorWallFilterColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParallelInterfaceTab = new System.Windows.Forms.TabPage();
            this.ParallelDeviceGridView = new SyreDex.DynamicTableGridView(this.components);
            this.ParallelDeviceUniqueIDColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParallelDeviceActiveColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ParallelDeviceNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParallelDeviceIPAddressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParallelDeviceFillerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPICtrlExpressionTab = new System.Windows.Forms.TabPage();
            this.GPICfgExprGridView = new SyreDex.DynamicTableGridView(this.components);
            this.GPICfgExprUniqueIDColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPICfgExprNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPICfgExprOperatorColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.GPICfgExpressionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPICfgExprFillerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.blankTabPage = new System.Windows.Forms.TabPage();
            this.TSISystemsTab = new System.Windows.Forms.TabPage();
            this.TSIGridView = new SyreDex.DynamicTableGridView(this.components);
            this.TSIUniqueIDColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TSINameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TSIAddressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TSIFillerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIInputCfgTab = new System.Windows.Forms.TabPage();
            this.GPIInputCfgGridView = new SyreDex.DynamicTableGridView(this.components);
            this.GPIInputUniqueIDColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIInputNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIInputAddressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIInputNormalStateColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.GPIInputStartEventColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.GPIInputEndEventColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.GPIInputOnTransitionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIInputOffTransitionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIInputTimeoutColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIInputDebounceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GPIInputRetriggerColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.GPIInputFillerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tallyMapGridTab = new System.Windows.Forms.TabPage();
            this.tallyMapWall = new SyreDex.TallyMapControl();
            this.tallyMapLayoutEditorControlStrip = new SyreDex.TallyMapLayoutEditorControlStrip();
            this.MonitorStyleListTab = new System.Windows.Forms.TabPage();
            this.MonitorStyleListGridView = new SyreDex.DynamicTableGridView(this.components);
            this.MonitorStyleListUniqueIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonitoringStyleNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonitoringStyleDescripColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonStyleListGridViewFillerCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonitorStyle = new System.Windows.Forms.TabPage();
            this.MonitorStyleGridView = new SyreDex.DynamicTableGridView(this.components);
            this.MonitorStyleUniqueIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonStyleGridViewInput1Col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonStyleGridViewInput2Col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonStyleGridViewInput3Col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonStyleGridViewInput4Col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonStyleGridViewInput5Col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonStyleGridViewInput6Col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonStyleGridViewInput7Col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonStyleGridViewInput8Col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonitorStyleOutputColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.MonStyleGridViewCommentCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonStyleFillerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mainMenu.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.inOutContextMenu.SuspendLayout();
            this.layoutContextMenu.SuspendLayout();
            this.dropTargetMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerConsole)).BeginInit();
            this.splitContainerConsole.Panel1.SuspendLayout();
            this.splitContainerConsole.Panel2.SuspendLayout();
            this.splitContainerConsole.SuspendLayout();
            this.areaSelectionTab.SuspendLayout();
            this.hardwareTabPage.SuspendLayout();
            this.GPIIOConfigTabPage.SuspendLayout();
            this.layoutTabPage.SuspendLayout();
            this.tableControlPanel.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.titlePanel.SuspendLayout();
            this.resourceTableTab.SuspendLayout();
            this.GPIOutputCfgTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GPIOutputCfgGridView)).BeginInit();
            this.monitorWallTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.monitorWallGridView)).BeginInit();
            this.ParallelInterfaceTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ParallelDeviceGridView)).BeginInit();
            this.GPICtrlExpressionTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GPICfgExprGridView)).BeginInit();
            this.TSISystemsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TSIGridView)).BeginInit();
            this.GPIInputCfgTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GPIInputCfgGridView)).BeginInit();
            this.tallyMapGridTab.SuspendLayout();
            this.MonitorStyleListTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MonitorStyleListGridView)).BeginInit();
            this.MonitorStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MonitorStyleGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.BackColor = System.Drawing.SystemColors.Control;
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editStripMenuItem,
            this.insertToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.managementToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(1020, 24);
            this.mainMenu.TabIndex = 1;
            this.mainMenu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripSeparator3,
            this.mergeToolStripMenuItem,
            this.toolStripSeparator2,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator1,
            this.connectPELVANIXMenuItem,
            this.sendTSIMenuItem,
            this.maintenanceModeToolStripMenuItem,
            this.toolStripMenuItem2,
            this.validateConfigurationToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(232, 6);
            // 
            // mergeToolStripMenuItem
            // 
            this.mergeToolStripMenuItem.Name = "mergeToolStripMenuItem";
            this.mergeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.mergeToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.mergeToolStripMenuItem.Text = "&Merge";
            this.mergeToolStripMenuItem.Click += new System.EventHandler(this.mergeToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(232, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(232, 6);
            // 
            // connectPELVANIXMenuItem
            // 
            this.connectPELVANIXMenuItem.Name = "connectPELVANIXMenuItem";
            this.connectPELVANIXMenuItem.Size = new System.Drawing.Size(235, 22);
            this.connectPELVANIXMenuItem.Text = "&Connect to PELVANIX";
            this.connectPELVANIXMenuItem.Click += new System.EventHandler(this.connectPELVANIXMenuItem_Click);
            // 
            // sendTSIMenuItem
            // 
            this.sendTSIMenuItem.Name = "sendTSIMenuItem";
            this.sendTSIMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.sendTSIMenuItem.Size = new System.Drawing.Size(235, 22);
            this.sendTSIMenuItem.Text = "&Update PELVANIX Configuration";
            this.sendTSIMenuItem.Click += new System.EventHandler(this.sendTSIMenuItem_Click);
            // 
            // maintenanceModeToolStripMenuItem
            // 
            this.maintenanceModeToolStripMenuItem.Name = "maintenanceModeToolStripMenuItem";
            this.maintenanceModeToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.maintenanceModeToolStripMenuItem.Text = "&PELVANIX Maintenance Operations";
            this.maintenanceModeToolStripMenuItem.Click += new System.EventHandler(this.maintenanceModeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(232, 6);
            // 
            // validateConfigurationToolStripMenuItem
            // 
            this.validateConfigurationToolStripMenuItem.Name = "validateConfigurationToolStripMenuItem";
            this.validateConfigurationToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.validateConfigurationToolStripMenuItem.Text = "&Validate Configuration";
            this.validateConfigurationToolStripMenuItem.Click += new System.EventHandler(this.validateConfigurationToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(232, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editStripMenuItem
            // 
            this.editStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.currentCellToolStripMenuItem,
            this.toolStripMenuItem8,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripMenuItem4,
            this.removeRowToolStripMenuItem,
            this.removeColumnToolStripMenuItem,
            this.toolStripMenuItem7,
            this.selectAllToolStripMenuItem});
            this.editStripMenuItem.Name = "editStripMenuItem";
            this.editStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.editStripMenuItem.Text = "&Edit";
            // 
            // currentCellToolStripMenuItem
            // 
            this.currentCellToolStripMenuItem.Name = "currentCellToolStripMenuItem";
            this.currentCellToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.currentCellToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.currentCellToolStripMenuItem.Text = "C&ell";
            this.currentCellToolStripMenuItem.Click += new System.EventHandler(this.currentCellToolStripMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(181, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+C";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+V";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(181, 6);
            // 
            // removeRowToolStripMenuItem
            // 
            this.removeRowToolStripMenuItem.Name = "removeRowToolStripMenuItem";
            this.removeRowToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete)));
            this.removeRowToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.removeRowToolStripMenuItem.Text = "Remove &Row";
            this.removeRowToolStripMenuItem.Click += new System.EventHandler(this.removeRowToolStripMenuItem_Click);
            // 
            // removeColumnToolStripMenuItem
            // 
            this.removeColumnToolStripMenuItem.Name = "removeColumnToolStripMenuItem";
            this.removeColumnToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.removeColumnToolStripMenuItem.Text = "Remove Colu&mn";
            this.removeColumnToolStripMenuItem.Click += new System.EventHandler(this.removeColumnToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(181, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.selectAllToolStripMenuItem.Text = "Select &All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // insertToolStripMenuItem
            // 
            this.insertToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rowsToolStripMenuItem,
            this.columnsToolStripMenuItem,
            this.replicatedRowToolStripMenuItem,
            this.toolStripMenuItem6,
            this.usingCommandWindowToolStripMenuItem});
            this.insertToolStripMenuItem.Name = "insertToolStripMenuItem";
            this.insertToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.insertToolStripMenuItem.Text = "&Insert";
            // 
            // rowsToolStripMenuItem
            // 
            this.rowsToolStripMenuItem.Name = "rowsToolStripMenuItem";
            this.rowsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.rowsToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.rowsToolStripMenuItem.Text = "&Row";
            this.rowsToolStripMenuItem.Click += new System.EventHandler(this.rowsToolStripMenuItem_Click);
            // 
            // columnsToolStripMenuItem
            // 
            this.columnsToolStripMenuItem.Name = "columnsToolStripMenuItem";
            this.columnsToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.columnsToolStripMenuItem.Text = "&Column";
            this.columnsToolStripMenuItem.Click += new System.EventHandler(this.columnsToolStripMenuItem_Click);
            // 
            // replicatedRowToolStripMenuItem
            // 
            this.replicatedRowToolStripMenuItem.Name = "replicatedRowToolStripMenuItem";
            this.replicatedRowToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Enter";
            this.replicatedRowToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.replicatedRowToolStripMenuItem.Text = "R&eplicated Row";
            this.replicatedRowToolStripMenuItem.Click += new System.EventHandler(this.replicatedRowToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(219, 6);
            // 
            // usingCommandWindowToolStripMenuItem
            // 
            this.usingCommandWindowToolStripMenuItem.Name = "usingCommandWindowToolStripMenuItem";
            this.usingCommandWindowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.usingCommandWindowToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.usingCommandWindowToolStripMenuItem.Text = "&Using Command Window...";
            this.usingCommandWindowToolStripMenuItem.Click += new System.EventHandler(this.usingCommandWindowToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.navigateToLeftControlToolStripMenuItem,
            this.navigateToRightControlToolStripMenuItem,
            this.navigateToUpperControlToolStripMenuItem,
            this.navigateToLowerControlToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // navigateToLeftControlToolStripMenuItem
            // 
            this.navigateToLeftControlToolStripMenuItem.Name = "navigateToLeftControlToolStripMenuItem";
            this.navigateToLeftControlToolStripMenuItem.ShortcutKeyDisplayString = "Alt+Left";
            this.navigateToLeftControlToolStripMenuItem.Size = new System.Drawing.Size(255, 22);
            this.navigateToLeftControlToolStripMenuItem.Text = "Navigate to L&eft Control";
            this.navigateToLeftControlToolStripMenuItem.Click += new System.EventHandler(this.navigateToLeftControlToolStripMenuItem_Click);
            // 
            // navigateToRightControlToolStripMenuItem
            // 
            this.navigateToRightControlToolStripMenuItem.Name = "navigateToRightControlToolStripMenuItem";
            this.navigateToRightControlToolStripMenuItem.ShortcutKeyDisplayString = "Alt+Right";
            this.navigateToRightControlToolStripMenuItem.Size = new System.Drawing.Size(255, 22);
            this.navigateToRightControlToolStripMenuItem.Text = "Navigate to &Right Control";
            this.navigateToRightControlToolStripMenuItem.Click += new System.EventHandler(this.navigateToRightControlToolStripMenuItem_Click);
            // 
            // navigateToUpperControlToolStripMenuItem
            // 
            this.navigateToUpperControlToolStripMenuItem.Name = "navigateToUpperControlToolStripMenuItem";
            this.navigateToUpperControlToolStripMenuItem.ShortcutKeyDisplayString = "Alt+Up";
            this.navigateToUpperControlToolStripMenuItem.Size = new System.Drawing.Size(255, 22);
            this.navigateToUpperControlToolStripMenuItem.Text = "Navigate to &Upper Control";
            this.navigateToUpperControlToolStripMenuItem.Click += new System.EventHandler(this.navigateToUpperControlToolStripMenuItem_Click);
            // 
            // navigateToLowerControlToolStripMenuItem
            // 
            this.navigateToLowerControlToolStripMenuItem.Name = "navigateToLowerControlToolStripMenuItem";
            this.navigateToLowerControlToolStripMenuItem.ShortcutKeyDisplayString = "Alt+Down";
            this.navigateToLowerControlToolStripMenuItem.Size = new System.Drawing.Size(255, 22);
            this.navigateToLowerControlToolStripMenuItem.Text = "Navigate to &Lower Control";
            this.navigateToLowerControlToolStripMenuItem.Click += new System.EventHandler(this.navigateToLowerControlToolStripMenuItem_Click);
            // 
            // managementToolStripMenuItem
            // 
            this.managementToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.customizeInterfaceToolStripMenuItem,
            this.configurationToolStripMenuItem});
            this.managementToolStripMenuItem.Name = "managementToolStripMenuItem";
            this.managementToolStripMenuItem.Size = new System.Drawing.Size(81, 20);
            this.managementToolStripMenuItem.Text = "&Management";
            // 
            // customizeInterfaceToolStripMenuItem
            // 
            this.customizeInterfaceToolStripMenuItem.Name = "customizeInterfaceToolStripMenuItem";
            this.customizeInterfaceToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.customizeInterfaceToolStripMenuItem.Text = "Customize &Interface";
            this.customizeInterfaceToolStripMenuItem.Click += new System.EventHandler(this.customizeInterfaceToolStripMenuItem_Click);
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.configurationToolStripMenuItem.Text = "&Configuration";
            this.configurationToolStripMenuItem.Click += new System.EventHandler(this.configurationToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpMenuItem,
            this.toolStripMenuItem5,
            this.aboutMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(233, 22);
            this.helpMenuItem.Text = "Help";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(230, 6);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Size = new System.Drawing.Size(233, 22);
            this.aboutMenuItem.Text = "&About PELVANIX Configuration Editor...";
            this.aboutMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.AutoSize = false;
            this.statusStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(55)))), ((int)(((byte)(70)))));
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 806);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1020, 30);
            this.statusStrip.TabIndex = 2;
            // 
            // statusLabel
            // 
            this.statusLabel.ForeColor = System.Drawing.Color.White;
            this.statusLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 25);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(3, 6);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(259, 36);
            this.label10.TabIndex = 2;
            this.label10.Text = "Switcher / Router";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(3, 6);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(237, 36);
            this.label11.TabIndex = 3;
            this.label11.Text = "Display Devices";
            // 
            // inOutContextMenu
            // 
            this.inOutContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RenameInOutMenuItem});
            this.inOutContextMenu.Name = "inOutContextMenu";
            this.inOutContextMenu.ShowImageMargin = false;
            this.inOutContextMenu.Size = new System.Drawing.Size(89, 26);
            // 
            // RenameInOutMenuItem
            // 
            this.RenameInOutMenuItem.Name = "RenameInOutMenuItem";
            this.RenameInOutMenuItem.Size = new System.Drawing.Size(88, 22);
            this.RenameInOutMenuItem.Text = "Rename";
            // 
            // layoutContextMenu
            // 
            this.layoutContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.removeToolStripMenuItem});
            this.layoutContextMenu.Name = "layoutContextMenu";
            this.layoutContextMenu.Size = new System.Drawing.Size(114, 48);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uMDToolStripMenuItem1});
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.addToolStripMenuItem.Text = "Add";
            // 
            // uMDToolStripMenuItem1
            // 
            this.uMDToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NoDisplayMenuItem,
            this.Quad16x9MenuItem,
            this.Display16x9MenuItem,
            this.DisplaySingle4x3MenuItem,
            this.DisplayDual4x3MenuItem,
            this.DisplayTriple4x3MenuItem});
            this.uMDToolStripMenuItem1.Name = "uMDToolStripMenuItem1";
            this.uMDToolStripMenuItem1.Size = new System.Drawing.Size(130, 22);
            this.uMDToolStripMenuItem1.Text = "Display Unit";
            // 
            // NoDisplayMenuItem
            // 
            this.NoDisplayMenuItem.Name = "NoDisplayMenuItem";
            this.NoDisplayMenuItem.Size = new System.Drawing.Size(164, 22);
            this.NoDisplayMenuItem.Text = "No Display";
            // 
            // Quad16x9MenuItem
            // 
            this.Quad16x9MenuItem.Name = "Quad16x9MenuItem";
            this.Quad16x9MenuItem.Size = new System.Drawing.Size(164, 22);
            this.Quad16x9MenuItem.Text = "Quad 16:9 Display";
            // 
            // Display16x9MenuItem
            // 
            this.Display16x9MenuItem.Name = "Display16x9MenuItem";
            this.Display16x9MenuItem.Size = new System.Drawing.Size(164, 22);
            this.Display16x9MenuItem.Text = "Single 16:9 Display";
            // 
            // DisplaySingle4x3MenuItem
            // 
            this.DisplaySingle4x3MenuItem.Name = "DisplaySingle4x3MenuItem";
            this.DisplaySingle4x3MenuItem.Size = new System.Drawing.Size(164, 22);
            this.DisplaySingle4x3MenuItem.Text = "Single 4:3 Display";
            // 
            // DisplayDual4x3MenuItem
            // 
            this.DisplayDual4x3MenuItem.Name = "DisplayDual4x3MenuItem";
            this.DisplayDual4x3MenuItem.Size = new System.Drawing.Size(164, 22);
            this.DisplayDual4x3MenuItem.Text = "Dual 4:3 Displays";
            // 
            // DisplayTriple4x3MenuItem
            // 
            this.DisplayTriple4x3MenuItem.Name = "DisplayTriple4x3MenuItem";
            this.DisplayTriple4x3MenuItem.Size = new System.Drawing.Size(164, 22);
            this.DisplayTriple4x3MenuItem.Text = "Triple 4:3 Displays";
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            // 
            // dropTargetMenu
            // 
            this.dropTargetMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.assignAsParametersToThisRowToolStripMenuItem,
            this.assignAsSingleParameterToEveryRowToolStripMenuItem});
            this.dropTargetMenu.Name = "dropTargetMenu";
            this.dropTargetMenu.ShowImageMargin = false;
            this.dropTargetMenu.Size = new System.Drawing.Size(240, 48);
            // 
            // assignAsParametersToThisRowToolStripMenuItem
            // 
            this.assignAsParametersToThisRowToolStripMenuItem.Name = "assignAsParametersToThisRowToolStripMenuItem";
            this.assignAsParametersToThisRowToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.assignAsParametersToThisRowToolStripMenuItem.Text = "Assign as parameters to single row only";
            this.assignAsParametersToThisRowToolStripMenuItem.Click += new System.EventHandler(this.assignAsParametersToThisRowToolStripMenuItem_Click);
            // 
            // assignAsSingleParameterToEveryRowToolStripMenuItem
            // 
            this.assignAsSingleParameterToEveryRowToolStripMenuItem.Name = "assignAsSingleParameterToEveryRowToolStripMenuItem";
            this.assignAsSingleParameterToEveryRowToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.assignAsSingleParameterToEveryRowToolStripMenuItem.Text = "Assign a single parameter to each row";
            this.assignAsSingleParameterToEveryRowToolStripMenuItem.Click += new System.EventHandler(this.assignAsSingleParameterToEveryRowToolStripMenuItem_Click);
            // 
            // saveDialog
            // 
            this.saveDialog.DefaultExt = "tx2";
            this.saveDialog.Filter = "PELVANIX Configuration Session (*.tx2)|*.tx2|All files (*.*)|*.*";
            this.saveDialog.Title = "Save PELVANIX Configuration";
            // 
            // splitContainerConsole
            // 
            this.splitContainerConsole.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainerConsole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerConsole.Location = new System.Drawing.Point(0, 24);
            this.splitContainerConsole.Name = "splitContainerConsole";
            // 
            // splitContainerConsole.Panel1
            // 
            this.splitContainerConsole.Panel1.Controls.Add(this.areaSelectionTab);
            // 
            // splitContainerConsole.Panel2
            // 
            this.splitContainerConsole.Panel2.Controls.Add(this.tableControlPanel);
            this.splitContainerConsole.Panel2.Controls.Add(this.titlePanel);
            this.splitContainerConsole.Panel2.Controls.Add(this.resourceTableTab);
            this.splitContainerConsole.Size = new System.Drawing.Size(1020, 782);
            this.splitContainerConsole.SplitterDistance = 232;
            this.splitContainerConsole.SplitterIncrement = 10;
            this.splitContainerConsole.SplitterWidth = 6;
            this.splitContainerConsole.TabIndex = 7;
            this.splitContainerConsole.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainerConsole_SplitterMoved);
            // 
            // areaSelectionTab
            // 
            this.areaSelectionTab.Controls.Add(this.hardwareTabPage);
            this.areaSelectionTab.Controls.Add(this.GPIIOConfigTabPage);
            this.areaSelectionTab.Controls.Add(this.layoutTabPage);
            this.areaSelectionTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.areaSelectionTab.Location = new System.Drawing.Point(0, 0);
            this.areaSelectionTab.Name = "areaSelectionTab";
            this.areaSelectionTab.SelectedIndex = 0;
            this.areaSelectionTab.Size = new System.Drawing.Size(230, 780);
            this.areaSelectionTab.TabIndex = 5;
            this.areaSelectionTab.SelectedIndexChanged += new System.EventHandler(this.areaSelectionTab_SelectedIndexChanged);
            this.areaSelectionTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.areaSelectionTab_KeyDown);
            // 
            // hardwareTabPage
            // 
            this.hardwareTabPage.Controls.Add(this.hardwareTree);
            this.hardwareTabPage.Location = new System.Drawing.Point(4, 22);
            this.hardwareTabPage.Name = "hardwareTabPage";
            this.hardwareTabPage.Size = new System.Drawing.Size(222, 754);
            this.hardwareTabPage.TabIndex = 0;
            this.hardwareTabPage.Text = "Hardware";
            this.hardwareTabPage.UseVisualStyleBackColor = true;
            // 
            // hardwareTree
            // 
            this.hardwareTree.AllowDrop = true;
            this.hardwareTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hardwareTree.FullRowSelect = true;
            this.hardwareTree.ItemHeight = 20;
            this.hardwareTree.Location = new System.Drawing.Point(0, 0);
            this.hardwareTree.Name = "hardwareTree";
            treeNode1.Name = "PELVANIXDevicesNode";
            treeNode1.Text = "PELVANIX Interface Devices";
            treeNode2.Name = "TSISystemsNode";
            treeNode2.Text = "TSI1000 Systems";
            this.hardwareTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.hardwareTree.ShowLines = false;
            this.hardwareTree.ShowPlusMinus = false;
            this.hardwareTree.Size = new System.Drawing.Size(222, 754);
            this.hardwareTree.TabIndex = 3;
            this.hardwareTree.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.hardwareTree_DrawNode);
            this.hardwareTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.hardwareTree_MouseClick);
            this.hardwareTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.hardwareTree_MouseDoubleClick);
            this.hardwareTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.hardwareTree_MouseDown);
            // 
            // GPIIOConfigTabPage
            // 
            this.GPIIOConfigTabPage.BackColor = System.Drawing.Color.Transparent;
            this.GPIIOConfigTabPage.Controls.Add(this.GPIInputTree);
            this.GPIIOConfigTabPage.Location = new System.Drawing.Point(4, 22);
            this.GPIIOConfigTabPage.Name = "GPIIOConfigTabPage";
            this.GPIIOConfigTabPage.Size = new System.Drawing.Size(222, 754);
            this.GPIIOConfigTabPage.TabIndex = 3;
            this.GPIIOConfigTabPage.Text = "GPIs";
            this.GPIIOConfigTabPage.UseVisualStyleBackColor = true;
            // 
            // GPIInputTree
            // 
            this.GPIInputTree.AllowDrop = true;
            this.GPIInputTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GPIInputTree.FullRowSelect = true;
            this.GPIInputTree.HideSelection = false;
            this.GPIInputTree.ItemHeight = 20;
            this.GPIInputTree.Location = new System.Drawing.Point(0, 0);
            this.GPIInputTree.Name = "GPIInputTree";
            treeNode3.Name = "GPIOutCfgNode";
            treeNode3.Text = "Output Configuration";
            treeNode4.Name = "GPIInputCfgNode";
            treeNode4.Text = "Input Configuration";
            treeNode5.Name = "GPIConfigExprNode";
            treeNode5.Text = "Output Control Expressions";
            treeNode6.Name = "MonitoringStylesNode";
            treeNode6.Text = "Monitoring Styles";
            this.GPIInputTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6});
            this.GPIInputTree.ShowLines = false;
            this.GPIInputTree.ShowPlusMinus = false;
            this.GPIInputTree.Size = new System.Drawing.Size(222, 754);
            this.GPIInputTree.TabIndex = 1;
            this.GPIInputTree.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.GPIInputTree_DrawNode);
            this.GPIInputTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.GPIInputTree_ItemDrag);
            this.GPIInputTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.GPIInputTree_MouseClick);
            this.GPIInputTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.GPIInputTree_MouseDoubleClick);
            this.GPIInputTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GPIInputTree_MouseDown);
            // 
            // layoutTabPage
            // 
            this.layoutTabPage.Controls.Add(this.layoutTree);
            this.layoutTabPage.Location = new System.Drawing.Point(4, 22);
            this.layoutTabPage.Name = "layoutTabPage";
            this.layoutTabPage.Size = new System.Drawing.Size(222, 754);
            this.layoutTabPage.TabIndex = 5;
            this.layoutTabPage.Text = "Layouts";
            this.layoutTabPage.UseVisualStyleBackColor = true;
            // 
            // layoutTree
            // 
            this.layoutTree.AllowDrop = true;
            this.layoutTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutTree.FullRowSelect = true;
            this.layoutTree.ItemHeight = 20;
            this.layoutTree.Location = new System.Drawing.Point(0, 0);
            this.layoutTree.Name = "layoutTree";
            treeNode7.Name = "tallyMapsNode";
            treeNode7.Text = "GPIO Matrixes";
            this.layoutTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode7});
            this.layoutTree.ShowLines = false;
            this.layoutTree.ShowPlusMinus = false;
            this.layoutTree.Size = new System.Drawing.Size(222, 754);
            this.layoutTree.TabIndex = 4;
            this.layoutTree.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.layoutTree_DrawNode);
            this.layoutTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.layoutTree_ItemDrag);
            this.layoutTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.layoutTree_NodeMouseDoubleClick);
            this.layoutTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.layoutTree_MouseClick);
            this.layoutTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.layoutTree_MouseDown);
            // 
            // tableControlPanel
            // 
            this.tableControlPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tableControlPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableControlPanel.Controls.Add(this.flowLayoutPanel2);
            this.tableControlPanel.Controls.Add(this.flowLayoutPanel1);
            this.tableControlPanel.Location = new System.Drawing.Point(4, 45);
            this.tableControlPanel.Name = "tableControlPanel";
            this.tableControlPanel.Size = new System.Drawing.Size(772, 35);
            this.tableControlPanel.TabIndex = 20;
            this.tableControlPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.tableControlPanel_Paint);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel2.Controls.Add(this.tableHelpButton);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(710, 2);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(61, 30);
            this.flowLayoutPanel2.TabIndex = 18;
            // 
            // tableHelpButton
            // 
            this.tableHelpButton.BackColor = System.Drawing.Color.MidnightBlue;
            this.tableHelpButton.ForeColor = System.Drawing.Color.Lavender;
            this.tableHelpButton.GlowColor = System.Drawing.Color.LightSteelBlue;
            this.tableHelpButton.Location = new System.Drawing.Point(3, 3);
            this.tableHelpButton.Name = "tableHelpButton";
            this.tableHelpButton.OuterBorderColor = System.Drawing.Color.Black;
            this.tableHelpButton.ShowInnerBorder = false;
            this.tableHelpButton.Size = new System.Drawing.Size(54, 23);
            this.tableHelpButton.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.moreColumnsButton);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(6, 2);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(698, 29);
            this.flowLayoutPanel1.TabIndex = 17;
            this.flowLayoutPanel1.SetFlowBreak(this.moreColumnsButton, true);
            // 
            // moreColumnsButton
            // 
            this.moreColumnsButton.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.moreColumnsButton.InnerBorderColor = System.Drawing.Color.Transparent;
            this.moreColumnsButton.Location = new System.Drawing.Point(3, 3);
            this.moreColumnsButton.Name = "moreColumnsButton";
            this.moreColumnsButton.OuterBorderColor = System.Drawing.Color.Black;
            this.moreColumnsButton.Size = new System.Drawing.Size(145, 23);
            this.moreColumnsButton.TabIndex = 0;
            this.moreColumnsButton.Text = "More Columns >";
            this.moreColumnsButton.Click += new System.EventHandler(this.moreColumnsButton_Click);
            // 
            // titlePanel
            // 
            this.titlePanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.titlePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.titlePanel.Controls.Add(this.commitButton);
            this.titlePanel.Location = new System.Drawing.Point(4, 3);
            this.titlePanel.Name = "titlePanel";
            this.titlePanel.Size = new System.Drawing.Size(772, 48);
            this.titlePanel.TabIndex = 19;
            this.titlePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.titlePanel_Paint);
            // 
            // commitButton
            // 
            this.commitButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.commitButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(74)))), ((int)(((byte)(74)))));
            this.commitButton.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.commitButton.ForeColor = System.Drawing.Color.Black;
            this.commitButton.GlowColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(78)))), ((int)(((byte)(78)))));
            this.commitButton.Image = global::SyreDex.Properties.Resources.update_arrow;
            this.commitButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.commitButton.InnerBorderColor = System.Drawing.Color.DimGray;
            this.commitButton.Location = new System.Drawing.Point(501, 3);
            this.commitButton.Name = "commitButton";
            this.commitButton.ShineColor = System.Drawing.Color.IndianRed;
            this.commitButton.Size = new System.Drawing.Size(266, 35);
            this.commitButton.TabIndex = 0;
            this.commitButton.Text = "Commit Updates to PELVANIX Device(s)";
            this.commitButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.commitButton.Visible = false;
            this.commitButton.Click += new System.EventHandler(this.commitButton_Click);
            // 
            // resourceTableTab
            // 
            this.resourceTableTab.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.resourceTableTab.Controls.Add(this.GPIOutputCfgTab);
            this.resourceTableTab.Controls.Add(this.monitorWallTab);
            this.resourceTableTab.Controls.Add(this.ParallelInterfaceTab);
            this.resourceTableTab.Controls.Add(this.GPICtrlExpressionTab);
            this.resourceTableTab.Controls.Add(this.blankTabPage);
            this.resourceTableTab.Controls.Add(this.TSISystemsTab);
            this.resourceTableTab.Controls.Add(this.GPIInputCfgTab);
            this.resourceTableTab.Controls.Add(this.tallyMapGridTab);
            this.resourceTableTab.Controls.Add(this.MonitorStyleListTab);
            this.resourceTableTab.Controls.Add(this.MonitorStyle);
            this.resourceTableTab.ItemSize = new System.Drawing.Size(90, 18);
            this.resourceTableTab.Location = new System.Drawing.Point(3, 83);
            this.resourceTableTab.Multiline = true;
            this.resourceTableTab.Name = "resourceTableTab";
            this.resourceTableTab.SelectedIndex = 0;
            this.resourceTableTab.Size = new System.Drawing.Size(780, 694);
            this.resourceTableTab.TabIndex = 17;
            this.resourceTableTab.Visible = false;
            // 
            // GPIOutputCfgTab
            // 
            this.GPIOutputCfgTab.BackColor = System.Drawing.SystemColors.Window;
            this.GPIOutputCfgTab.Controls.Add(this.GPIOutputCfgGridView);
            this.GPIOutputCfgTab.Location = new System.Drawing.Point(4, 4);
            this.GPIOutputCfgTab.Name = "GPIOutputCfgTab";
            this.GPIOutputCfgTab.Size = new System.Drawing.Size(772, 650);
            this.GPIOutputCfgTab.TabIndex = 5;
            this.GPIOutputCfgTab.Text = "GPI Outputs";
            this.GPIOutputCfgTab.UseVisualStyleBackColor = true;
            // 
            // GPIOutputCfgGridView
            // 
            this.GPIOutputCfgGridView.AccessToTable = true;
            this.GPIOutputCfgGridView.AllDynamicColumnsVisible = true;
            this.GPIOutputCfgGridView.AllowUserToResizeRows = false;
            this.GPIOutputCfgGridView.CellContentOnChange = true;
            this.GPIOutputCfgGridView.CellContentValidate = true;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GPIOutputCfgGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.GPIOutputCfgGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GPIOutputCfgGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GPIOutUniqueIDColumn,
            this.GPIOutNameColumn,
            this.GPIOutAddressColumn,
            this.GPIOutNormalStateColumn,
            this.GPIOutSrcDeviceColumn,
            this.GPIOutSrcItemColumn,
            this.GPIOutStyleColumn,
            this.GPIOutPulseColumn,
            this.GPIOutPeriodColumn,
            this.GPIOutFillerColumn});
            this.GPIOutputCfgGridView.ColumnVisibilityOverride = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GPIOutputCfgGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.GPIOutputCfgGridView.DeleteColumnIndex = -1;
            this.GPIOutputCfgGridView.DescriptionColumnIndex = -1;
            this.GPIOutputCfgGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GPIOutputCfgGridView.DynamicColumnIndex = -1;
            this.GPIOutputCfgGridView.DynamicColumnPrefix = null;
            this.GPIOutputCfgGridView.DynamicColumnType = SyreDex.DynamicColumnType.EDITBOX;
            this.GPIOutputCfgGridView.EndDragCell = null;
            this.GPIOutputCfgGridView.FillerColumn = null;
            this.GPIOutputCfgGridView.Location = new System.Drawing.Point(0, 0);
            this.GPIOutputCfgGridView.MultiSelect = false;
            this.GPIOutputCfgGridView.Name = "GPIOutputCfgGridView";
            this.GPIOutputCfgGridView.ParentTreeListNode = null;
            this.GPIOutputCfgGridView.PassiveValidate = true;
            this.GPIOutputCfgGridView.PasteCellValidationType = SyreDex.DynamicColumnCellValidationType.NONE;
            this.GPIOutputCfgGridView.PrefixKey = null;
            this.GPIOutputCfgGridView.PrimaryColumnIndex = 0;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GPIOutputCfgGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.GPIOutputCfgGridView.RowHeadersVisible = false;
            this.GPIOutputCfgGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.GPIOutputCfgGridView.Size = new System.Drawing.Size(772, 650);
            this.GPIOutputCfgGridView.StartDragCell = null;
            this.GPIOutputCfgGridView.TabIndex = 7;
            this.GPIOutputCfgGridView.UpdateTree = true;
            this.GPIOutputCfgGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GPIOutCfgGridView_CellValidating);
            this.GPIOutputCfgGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GPIOutCfgGridView_CellValueChanged);
            this.GPIOutputCfgGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.GPIOutCfgGridView_CurrentCellDirtyStateChanged);
            this.GPIOutputCfgGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.GPIOutCfgGridView_RowsRemoved);
            // 
            // GPIOutUniqueIDColumn
            // 
            this.GPIOutUniqueIDColumn.HeaderText = "Unique ID";
            this.GPIOutUniqueIDColumn.Name = "GPIOutUniqueIDColumn";
            this.GPIOutUniqueIDColumn.Visible = false;
            // 
            // GPIOutNameColumn
            // 
            this.GPIOutNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIOutNameColumn.HeaderText = "Output Name";
            this.GPIOutNameColumn.MaxInputLength = 16;
            this.GPIOutNameColumn.Name = "GPIOutNameColumn";
            this.GPIOutNameColumn.Width = 150;
            // 
            // GPIOutAddressColumn
            // 
            this.GPIOutAddressColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIOutAddressColumn.HeaderText = "Output Number";
            this.GPIOutAddressColumn.Name = "GPIOutAddressColumn";
            this.GPIOutAddressColumn.Width = 75;
            // 
            // GPIOutNormalStateColumn
            // 
            this.GPIOutNormalStateColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIOutNormalStateColumn.HeaderText = "Normal State";
            this.GPIOutNormalStateColumn.Items.AddRange(new object[] {
            "OFF",
            "ON"});
            this.GPIOutNormalStateColumn.Name = "GPIOutNormalStateColumn";
            this.GPIOutNormalStateColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.GPIOutNormalStateColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // GPIOutSrcDeviceColumn
            // 
            this.GPIOutSrcDeviceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.GPIOutSrcDeviceColumn.HeaderText = "Control Source Device";
            this.GPIOutSrcDeviceColumn.Name = "GPIOutSrcDeviceColumn";
            this.GPIOutSrcDeviceColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.GPIOutSrcDeviceColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.GPIOutSrcDeviceColumn.Width = 127;
            // 
            // GPIOutSrcItemColumn
            // 
            this.GPIOutSrcItemColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIOutSrcItemColumn.HeaderText = "Control Source Item";
            this.GPIOutSrcItemColumn.Name = "GPIOutSrcItemColumn";
            // 
            // GPIOutStyleColumn
            // 
            this.GPIOutStyleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIOutStyleColumn.HeaderText = "Monitoring Style";
            this.GPIOutStyleColumn.Name = "GPIOutStyleColumn";
            this.GPIOutStyleColumn.Width = 280;
            // 
            // GPIOutPulseColumn
            // 
            this.GPIOutPulseColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIOutPulseColumn.HeaderText = "Pulse Time (ms)";
            this.GPIOutPulseColumn.Name = "GPIOutPulseColumn";
            // 
            // GPIOutPeriodColumn
            // 
            this.GPIOutPeriodColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIOutPeriodColumn.HeaderText = "Period (ms)";
            this.GPIOutPeriodColumn.Name = "GPIOutPeriodColumn";
            // 
            // GPIOutFillerColumn
            // 
            this.GPIOutFillerColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIOutFillerColumn.HeaderText = "";
            this.GPIOutFillerColumn.Name = "GPIOutFillerColumn";
            this.GPIOutFillerColumn.ReadOnly = true;
            // 
            // monitorWallTab
            // 
            this.monitorWallTab.Controls.Add(this.monitorWallGridView);
            this.monitorWallTab.Location = new System.Drawing.Point(4, 4);
            this.monitorWallTab.Name = "monitorWallTab";
            this.monitorWallTab.Size = new System.Drawing.Size(772, 650);
            this.monitorWallTab.TabIndex = 8;
            this.monitorWallTab.Text = "Layout Names";
            this.monitorWallTab.UseVisualStyleBackColor = true;
            // 
            // monitorWallGridView
            // 
            this.monitorWallGridView.AccessToTable = true;
            this.monitorWallGridView.AllDynamicColumnsVisible = true;
            this.monitorWallGridView.AllowUserToResizeRows = false;
            this.monitorWallGridView.CellContentOnChange = true;
            this.monitorWallGridView.CellContentValidate = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.monitorWallGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.monitorWallGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.monitorWallGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MonitorWallUniqueIDColumn,
            this.MonitorWallNameColumn,
            this.MonitorWallViewButtonColumn,
            this.MonitorWallFilterColumn});
            this.monitorWallGridView.ColumnVisibilityOverride = false;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.monitorWallGridView.DefaultCellStyle = dataGridViewCellStyle5;
            this.monitorWallGridView.DeleteColumnIndex = -1;
            this.monitorWallGridView.DescriptionColumnIndex = -1;
            this.monitorWallGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.monitorWallGridView.DynamicColumnIndex = -1;
            this.monitorWallGridView.DynamicColumnPrefix = null;
            this.monitorWallGridView.DynamicColumnType = SyreDex.DynamicColumnType.EDITBOX;
            this.monitorWallGridView.EndDragCell = null;
            this.monitorWallGridView.FillerColumn = null;
            this.monitorWallGridView.Location = new System.Drawing.Point(0, 0);
            this.monitorWallGridView.Name = "monitorWallGridView";
            this.monitorWallGridView.ParentTreeListNode = null;
            this.monitorWallGridView.PassiveValidate = true;
            this.monitorWallGridView.PasteCellValidationType = SyreDex.DynamicColumnCellValidationType.NONE;
            this.monitorWallGridView.PrefixKey = "MONITOR_WALL_";
            this.monitorWallGridView.PrimaryColumnIndex = 0;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.monitorWallGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.monitorWallGridView.RowHeadersVisible = false;
            this.monitorWallGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.monitorWallGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.monitorWallGridView.Size = new System.Drawing.Size(772, 668);
            this.monitorWallGridView.StartDragCell = null;
            this.monitorWallGridView.TabIndex = 4;
            this.monitorWallGridView.UpdateTree = true;
            this.monitorWallGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.monitorWallGridView_CellContentClick);
            this.monitorWallGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.monitorWallGridView_CellValidating);
            this.monitorWallGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.monitorWallGridView_CellValueChanged);
            this.monitorWallGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.monitorWallGridView_CurrentCellDirtyStateChanged);
            this.monitorWallGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.monitorWallGridView_RowsRemoved);
            // 
            // MonitorWallUniqueIDColumn
            // 
            this.MonitorWallUniqueIDColumn.HeaderText = "Unique ID";
            this.MonitorWallUniqueIDColumn.Name = "MonitorWallUniqueIDColumn";
            this.MonitorWallUniqueIDColumn.Visible = false;
            // 
            // MonitorWallNameColumn
            // 
            this.MonitorWallNameColumn.HeaderText = "Name";
            this.MonitorWallNameColumn.Name = "MonitorWallNameColumn";
            this.MonitorWallNameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MonitorWallNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.MonitorWallNameColumn.Width = 150;
            // 
            // MonitorWallViewButtonColumn
            // 
            this.MonitorWallViewButtonColumn.HeaderText = "Status";
            this.MonitorWallViewButtonColumn.Name = "MonitorWallViewButtonColumn";
            this.MonitorWallViewButtonColumn.ReadOnly = true;
            this.MonitorWallViewButtonColumn.Text = "View";
            this.MonitorWallViewButtonColumn.UseColumnTextForButtonValue = true;
            this.MonitorWallViewButtonColumn.Width = 75;
            // 
            // MonitorWallFilterColumn
            // 
            this.MonitorWallFilterColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MonitorWallFilterColumn.HeaderText = "";
            this.MonitorWallFilterColumn.Name = "MonitorWallFilterColumn";
            this.MonitorWallFilterColumn.ReadOnly = true;
            // 
            // ParallelInterfaceTab
            // 
            this.ParallelInterfaceTab.Controls.Add(this.ParallelDeviceGridView);
            this.ParallelInterfaceTab.Location = new System.Drawing.Point(4, 4);
            this.ParallelInterfaceTab.Name = "ParallelInterfaceTab";
            this.ParallelInterfaceTab.Size = new System.Drawing.Size(772, 650);
            this.ParallelInterfaceTab.TabIndex = 9;
            this.ParallelInterfaceTab.Text = "Parallel Interface";
            this.ParallelInterfaceTab.UseVisualStyleBackColor = true;
            // 
            // ParallelDeviceGridView
            // 
            this.ParallelDeviceGridView.AccessToTable = true;
            this.ParallelDeviceGridView.AllDynamicColumnsVisible = true;
            this.ParallelDeviceGridView.AllowUserToResizeRows = false;
            this.ParallelDeviceGridView.CellContentOnChange = true;
            this.ParallelDeviceGridView.CellContentValidate = true;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ParallelDeviceGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.ParallelDeviceGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ParallelDeviceGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ParallelDeviceUniqueIDColumn,
            this.ParallelDeviceActiveColumn,
            this.ParallelDeviceNameColumn,
            this.ParallelDeviceIPAddressColumn,
            this.ParallelDeviceFillerColumn});
            this.ParallelDeviceGridView.ColumnVisibilityOverride = false;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ParallelDeviceGridView.DefaultCellStyle = dataGridViewCellStyle8;
            this.ParallelDeviceGridView.DeleteColumnIndex = -1;
            this.ParallelDeviceGridView.DescriptionColumnIndex = -1;
            this.ParallelDeviceGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ParallelDeviceGridView.DynamicColumnIndex = -1;
            this.ParallelDeviceGridView.DynamicColumnPrefix = null;
            this.ParallelDeviceGridView.DynamicColumnType = SyreDex.DynamicColumnType.EDITBOX;
            this.ParallelDeviceGridView.EndDragCell = null;
            this.ParallelDeviceGridView.FillerColumn = null;
            this.ParallelDeviceGridView.Location = new System.Drawing.Point(0, 0);
            this.ParallelDeviceGridView.MultiSelect = false;
            this.ParallelDeviceGridView.Name = "ParallelDeviceGridView";
            this.ParallelDeviceGridView.ParentTreeListNode = null;
            this.ParallelDeviceGridView.PassiveValidate = true;
            this.ParallelDeviceGridView.PasteCellValidationType = SyreDex.DynamicColumnCellValidationType.NONE;
            this.ParallelDeviceGridView.PrefixKey = null;
            this.ParallelDeviceGridView.PrimaryColumnIndex = 0;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ParallelDeviceGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.ParallelDeviceGridView.RowHeadersVisible = false;
            this.ParallelDeviceGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.ParallelDeviceGridView.Size = new System.Drawing.Size(772, 650);
            this.ParallelDeviceGridView.StartDragCell = null;
            this.ParallelDeviceGridView.TabIndex = 3;
            this.ParallelDeviceGridView.UpdateTree = true;
            this.ParallelDeviceGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.ParallelDeviceGridView_CellValidating);
            this.ParallelDeviceGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.ParallelDeviceGridView_CellValueChanged);
            this.ParallelDeviceGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.ParallelDeviceGridView_CurrentCellDirtyStateChanged);
            this.ParallelDeviceGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.ParallelDeviceGridView_RowsAdded);
            this.ParallelDeviceGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.ParallelDeviceGridView_RowsRemoved);
            // 
            // ParallelDeviceUniqueIDColumn
            // 
            this.ParallelDeviceUniqueIDColumn.HeaderText = "Unique ID";
            this.ParallelDeviceUniqueIDColumn.Name = "ParallelDeviceUniqueIDColumn";
            this.ParallelDeviceUniqueIDColumn.Visible = false;
            // 
            // ParallelDeviceActiveColumn
            // 
            this.ParallelDeviceActiveColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ParallelDeviceActiveColumn.HeaderText = "Active";
            this.ParallelDeviceActiveColumn.Name = "ParallelDeviceActiveColumn";
            this.ParallelDeviceActiveColumn.Width = 43;
            // 
            // ParallelDeviceNameColumn
            // 
            this.ParallelDeviceNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ParallelDeviceNameColumn.HeaderText = "Name";
            this.ParallelDeviceNameColumn.Name = "ParallelDeviceNameColumn";
            this.ParallelDeviceNameColumn.Width = 200;
            // 
            // ParallelDeviceIPAddressColumn
            // 
            this.ParallelDeviceIPAddressColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ParallelDeviceIPAddressColumn.HeaderText = "IP Address";
            this.ParallelDeviceIPAddressColumn.Name = "ParallelDeviceIPAddressColumn";
            // 
            // ParallelDeviceFillerColumn
            // 
            this.ParallelDeviceFillerColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ParallelDeviceFillerColumn.HeaderText = "";
            this.ParallelDeviceFillerColumn.Name = "ParallelDeviceFillerColumn";
            this.ParallelDeviceFillerColumn.ReadOnly = true;
            // 
            // GPICtrlExpressionTab
            // 
            this.GPICtrlExpressionTab.Controls.Add(this.GPICfgExprGridView);
            this.GPICtrlExpressionTab.Location = new System.Drawing.Point(4, 4);
            this.GPICtrlExpressionTab.Name = "GPICtrlExpressionTab";
            this.GPICtrlExpressionTab.Size = new System.Drawing.Size(772, 650);
            this.GPICtrlExpressionTab.TabIndex = 10;
            this.GPICtrlExpressionTab.Text = "GPI Ctrl Express";
            this.GPICtrlExpressionTab.UseVisualStyleBackColor = true;
            // 
            // GPICfgExprGridView
            // 
            this.GPICfgExprGridView.AccessToTable = true;
            this.GPICfgExprGridView.AllDynamicColumnsVisible = true;
            this.GPICfgExprGridView.AllowUserToResizeRows = false;
            this.GPICfgExprGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.GPICfgExprGridView.CellContentOnChange = true;
            this.GPICfgExprGridView.CellContentValidate = true;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GPICfgExprGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.GPICfgExprGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GPICfgExprGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GPICfgExprUniqueIDColumn,
            this.GPICfgExprNameColumn,
            this.GPICfgExprOperatorColumn,
            this.GPICfgExpressionColumn,
            this.GPICfgExprFillerColumn});
            this.GPICfgExprGridView.ColumnVisibilityOverride = false;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GPICfgExprGridView.DefaultCellStyle = dataGridViewCellStyle11;
            this.GPICfgExprGridView.DeleteColumnIndex = -1;
            this.GPICfgExprGridView.DescriptionColumnIndex = -1;
            this.GPICfgExprGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GPICfgExprGridView.DynamicColumnIndex = -1;
            this.GPICfgExprGridView.DynamicColumnPrefix = null;
            this.GPICfgExprGridView.DynamicColumnType = SyreDex.DynamicColumnType.EDITBOX;
            this.GPICfgExprGridView.EndDragCell = null;
            this.GPICfgExprGridView.FillerColumn = null;
            this.GPICfgExprGridView.Location = new System.Drawing.Point(0, 0);
            this.GPICfgExprGridView.MultiSelect = false;
            this.GPICfgExprGridView.Name = "GPICfgExprGridView";
            this.GPICfgExprGridView.ParentTreeListNode = null;
            this.GPICfgExprGridView.PassiveValidate = true;
            this.GPICfgExprGridView.PasteCellValidationType = SyreDex.DynamicColumnCellValidationType.NONE;
            this.GPICfgExprGridView.PrefixKey = null;
            this.GPICfgExprGridView.PrimaryColumnIndex = 0;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GPICfgExprGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.GPICfgExprGridView.RowHeadersVisible = false;
            this.GPICfgExprGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.GPICfgExprGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.GPICfgExprGridView.Size = new System.Drawing.Size(772, 668);
            this.GPICfgExprGridView.StartDragCell = null;
            this.GPICfgExprGridView.TabIndex = 2;
            this.GPICfgExprGridView.UpdateTree = true;
            this.GPICfgExprGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GPICfgExprGridView_CellValidating);
            this.GPICfgExprGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GPICfgExprGridView_CellValueChanged);
            this.GPICfgExprGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.GPICfgExprGridView_CurrentCellDirtyStateChanged);
            this.GPICfgExprGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.GPICfgExprGridView_RowsRemoved);
            // 
            // GPICfgExprUniqueIDColumn
            // 
            this.GPICfgExprUniqueIDColumn.HeaderText = "Unique ID";
            this.GPICfgExprUniqueIDColumn.Name = "GPICfgExprUniqueIDColumn";
            this.GPICfgExprUniqueIDColumn.Visible = false;
            // 
            // GPICfgExprNameColumn
            // 
            this.GPICfgExprNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPICfgExprNameColumn.HeaderText = "Name";
            this.GPICfgExprNameColumn.Name = "GPICfgExprNameColumn";
            this.GPICfgExprNameColumn.Width = 150;
            // 
            // GPICfgExprOperatorColumn
            // 
            this.GPICfgExprOperatorColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPICfgExprOperatorColumn.HeaderText = "Operator";
            this.GPICfgExprOperatorColumn.Name = "GPICfgExprOperatorColumn";
            this.GPICfgExprOperatorColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.GPICfgExprOperatorColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.GPICfgExprOperatorColumn.Width = 75;
            // 
            // GPICfgExpressionColumn
            // 
            this.GPICfgExpressionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPICfgExpressionColumn.HeaderText = "GPI Inputs / Expression";
            this.GPICfgExpressionColumn.Name = "GPICfgExpressionColumn";
            this.GPICfgExpressionColumn.Width = 300;
            // 
            // GPICfgExprFillerColumn
            // 
            this.GPICfgExprFillerColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.GPICfgExprFillerColumn.HeaderText = "";
            this.GPICfgExprFillerColumn.Name = "GPICfgExprFillerColumn";
            this.GPICfgExprFillerColumn.ReadOnly = true;
            // 
            // blankTabPage
            // 
            this.blankTabPage.Location = new System.Drawing.Point(4, 4);
            this.blankTabPage.Name = "blankTabPage";
            this.blankTabPage.Size = new System.Drawing.Size(772, 650);
            this.blankTabPage.TabIndex = 17;
            this.blankTabPage.Text = "BlankPage";
            this.blankTabPage.UseVisualStyleBackColor = true;
            // 
            // TSISystemsTab
            // 
            this.TSISystemsTab.Controls.Add(this.TSIGridView);
            this.TSISystemsTab.Location = new System.Drawing.Point(4, 4);
            this.TSISystemsTab.Name = "TSISystemsTab";
            this.TSISystemsTab.Size = new System.Drawing.Size(772, 650);
            this.TSISystemsTab.TabIndex = 18;
            this.TSISystemsTab.Text = "TSI1000s";
            this.TSISystemsTab.UseVisualStyleBackColor = true;
            // 
            // TSIGridView
            // 
            this.TSIGridView.AccessToTable = true;
            this.TSIGridView.AllDynamicColumnsVisible = true;
            this.TSIGridView.AllowUserToResizeRows = false;
            this.TSIGridView.CellContentOnChange = true;
            this.TSIGridView.CellContentValidate = true;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.TSIGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.TSIGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TSIGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TSIUniqueIDColumn,
            this.TSINameColumn,
            this.TSIAddressColumn,
            this.TSIFillerColumn});
            this.TSIGridView.ColumnVisibilityOverride = false;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.TSIGridView.DefaultCellStyle = dataGridViewCellStyle14;
            this.TSIGridView.DeleteColumnIndex = -1;
            this.TSIGridView.DescriptionColumnIndex = -1;
            this.TSIGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TSIGridView.DynamicColumnIndex = -1;
            this.TSIGridView.DynamicColumnPrefix = null;
            this.TSIGridView.DynamicColumnType = SyreDex.DynamicColumnType.EDITBOX;
            this.TSIGridView.EndDragCell = null;
            this.TSIGridView.FillerColumn = null;
            this.TSIGridView.Location = new System.Drawing.Point(0, 0);
            this.TSIGridView.MultiSelect = false;
            this.TSIGridView.Name = "TSIGridView";
            this.TSIGridView.ParentTreeListNode = null;
            this.TSIGridView.PassiveValidate = true;
            this.TSIGridView.PasteCellValidationType = SyreDex.DynamicColumnCellValidationType.NONE;
            this.TSIGridView.PrefixKey = null;
            this.TSIGridView.PrimaryColumnIndex = 0;
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.TSIGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle15;
            this.TSIGridView.RowHeadersVisible = false;
            this.TSIGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.TSIGridView.Size = new System.Drawing.Size(772, 650);
            this.TSIGridView.StartDragCell = null;
            this.TSIGridView.TabIndex = 2;
            this.TSIGridView.UpdateTree = true;
            this.TSIGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.TSIGridView_CellValidating);
            this.TSIGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.TSIGridView_CellValueChanged);
            this.TSIGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.TSIGridView_CurrentCellDirtyStateChanged);
            // 
            // TSIUniqueIDColumn
            // 
            this.TSIUniqueIDColumn.HeaderText = "Unique ID";
            this.TSIUniqueIDColumn.Name = "TSIUniqueIDColumn";
            this.TSIUniqueIDColumn.Visible = false;
            // 
            // TSINameColumn
            // 
            this.TSINameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TSINameColumn.HeaderText = "TSI Name";
            this.TSINameColumn.Name = "TSINameColumn";
            this.TSINameColumn.Width = 200;
            // 
            // TSIAddressColumn
            // 
            this.TSIAddressColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TSIAddressColumn.HeaderText = "IP Address";
            this.TSIAddressColumn.Name = "TSIAddressColumn";
            // 
            // TSIFillerColumn
            // 
            this.TSIFillerColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.TSIFillerColumn.HeaderText = "";
            this.TSIFillerColumn.Name = "TSIFillerColumn";
            this.TSIFillerColumn.ReadOnly = true;
            // 
            // GPIInputCfgTab
            // 
            this.GPIInputCfgTab.Controls.Add(this.GPIInputCfgGridView);
            this.GPIInputCfgTab.Location = new System.Drawing.Point(4, 4);
            this.GPIInputCfgTab.Name = "GPIInputCfgTab";
            this.GPIInputCfgTab.Size = new System.Drawing.Size(772, 650);
            this.GPIInputCfgTab.TabIndex = 19;
            this.GPIInputCfgTab.Text = "GPI Inputs";
            this.GPIInputCfgTab.UseVisualStyleBackColor = true;
            // 
            // GPIInputCfgGridView
            // 
            this.GPIInputCfgGridView.AccessToTable = true;
            this.GPIInputCfgGridView.AllDynamicColumnsVisible = true;
            this.GPIInputCfgGridView.AllowDrop = true;
            this.GPIInputCfgGridView.AllowUserToResizeRows = false;
            this.GPIInputCfgGridView.CellContentOnChange = true;
            this.GPIInputCfgGridView.CellContentValidate = true;
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle16.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle16.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle16.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GPIInputCfgGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle16;
            this.GPIInputCfgGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GPIInputCfgGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GPIInputUniqueIDColumn,
            this.GPIInputNameColumn,
            this.GPIInputAddressColumn,
            this.GPIInputNormalStateColumn,
            this.GPIInputStartEventColumn,
            this.GPIInputEndEventColumn,
            this.GPIInputOnTransitionColumn,
            this.GPIInputOffTransitionColumn,
            this.GPIInputTimeoutColumn,
            this.GPIInputDebounceColumn,
            this.GPIInputRetriggerColumn,
            this.GPIInputFillerColumn});
            this.GPIInputCfgGridView.ColumnVisibilityOverride = false;
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle17.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle17.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GPIInputCfgGridView.DefaultCellStyle = dataGridViewCellStyle17;
            this.GPIInputCfgGridView.DeleteColumnIndex = -1;
            this.GPIInputCfgGridView.DescriptionColumnIndex = -1;
            this.GPIInputCfgGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GPIInputCfgGridView.DynamicColumnIndex = -1;
            this.GPIInputCfgGridView.DynamicColumnPrefix = null;
            this.GPIInputCfgGridView.DynamicColumnType = SyreDex.DynamicColumnType.EDITBOX;
            this.GPIInputCfgGridView.EndDragCell = null;
            this.GPIInputCfgGridView.FillerColumn = null;
            this.GPIInputCfgGridView.Location = new System.Drawing.Point(0, 0);
            this.GPIInputCfgGridView.MultiSelect = false;
            this.GPIInputCfgGridView.Name = "GPIInputCfgGridView";
            this.GPIInputCfgGridView.ParentTreeListNode = null;
            this.GPIInputCfgGridView.PassiveValidate = true;
            this.GPIInputCfgGridView.PasteCellValidationType = SyreDex.DynamicColumnCellValidationType.NONE;
            this.GPIInputCfgGridView.PrefixKey = null;
            this.GPIInputCfgGridView.PrimaryColumnIndex = 0;
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GPIInputCfgGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle18;
            this.GPIInputCfgGridView.RowHeadersVisible = false;
            this.GPIInputCfgGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.GPIInputCfgGridView.Size = new System.Drawing.Size(772, 650);
            this.GPIInputCfgGridView.StartDragCell = null;
            this.GPIInputCfgGridView.TabIndex = 7;
            this.GPIInputCfgGridView.UpdateTree = true;
            this.GPIInputCfgGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.GPIInputCfgGridView_CellValidating);
            this.GPIInputCfgGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.GPIInputCfgGridView_CellValueChanged);
            this.GPIInputCfgGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.GPIInputCfgGridView_CurrentCellDirtyStateChanged);
            this.GPIInputCfgGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.GPIInputCfgGridView_RowsRemoved);
            // 
            // GPIInputUniqueIDColumn
            // 
            this.GPIInputUniqueIDColumn.HeaderText = "Unique ID";
            this.GPIInputUniqueIDColumn.Name = "GPIInputUniqueIDColumn";
            this.GPIInputUniqueIDColumn.Visible = false;
            // 
            // GPIInputNameColumn
            // 
            this.GPIInputNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIInputNameColumn.HeaderText = "Input Name";
            this.GPIInputNameColumn.MaxInputLength = 16;
            this.GPIInputNameColumn.Name = "GPIInputNameColumn";
            this.GPIInputNameColumn.Width = 150;
            // 
            // GPIInputAddressColumn
            // 
            this.GPIInputAddressColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIInputAddressColumn.HeaderText = "Input Number";
            this.GPIInputAddressColumn.Name = "GPIInputAddressColumn";
            this.GPIInputAddressColumn.Width = 75;
            // 
            // GPIInputNormalStateColumn
            // 
            this.GPIInputNormalStateColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIInputNormalStateColumn.HeaderText = "Normal State";
            this.GPIInputNormalStateColumn.Items.AddRange(new object[] {
            "OFF",
            "ON"});
            this.GPIInputNormalStateColumn.Name = "GPIInputNormalStateColumn";
            this.GPIInputNormalStateColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.GPIInputNormalStateColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // GPIInputStartEventColumn
            // 
            this.GPIInputStartEventColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIInputStartEventColumn.HeaderText = "Report Input As \"Active\" ...";
            this.GPIInputStartEventColumn.Name = "GPIInputStartEventColumn";
            this.GPIInputStartEventColumn.Width = 250;
            // 
            // GPIInputEndEventColumn
            // 
            this.GPIInputEndEventColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIInputEndEventColumn.HeaderText = "Report Input As \"Inactive\" ...";
            this.GPIInputEndEventColumn.Name = "GPIInputEndEventColumn";
            this.GPIInputEndEventColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.GPIInputEndEventColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.GPIInputEndEventColumn.Width = 250;
            // 
            // GPIInputOnTransitionColumn
            // 
            this.GPIInputOnTransitionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIInputOnTransitionColumn.HeaderText = "# of ON Transition(s) to Trigger Report";
            this.GPIInputOnTransitionColumn.Name = "GPIInputOnTransitionColumn";
            this.GPIInputOnTransitionColumn.Width = 135;
            // 
            // GPIInputOffTransitionColumn
            // 
            this.GPIInputOffTransitionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIInputOffTransitionColumn.HeaderText = "# of OFF Transition(s) to Trigger Report";
            this.GPIInputOffTransitionColumn.Name = "GPIInputOffTransitionColumn";
            this.GPIInputOffTransitionColumn.Width = 135;
            // 
            // GPIInputTimeoutColumn
            // 
            this.GPIInputTimeoutColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIInputTimeoutColumn.HeaderText = "Timeout (ms)";
            this.GPIInputTimeoutColumn.Name = "GPIInputTimeoutColumn";
            // 
            // GPIInputDebounceColumn
            // 
            this.GPIInputDebounceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIInputDebounceColumn.HeaderText = "Debounce Time (ms)";
            this.GPIInputDebounceColumn.Name = "GPIInputDebounceColumn";
            // 
            // GPIInputRetriggerColumn
            // 
            this.GPIInputRetriggerColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIInputRetriggerColumn.HeaderText = "Retrigger Mode";
            this.GPIInputRetriggerColumn.Name = "GPIInputRetriggerColumn";
            this.GPIInputRetriggerColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.GPIInputRetriggerColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.GPIInputRetriggerColumn.Width = 200;
            // 
            // GPIInputFillerColumn
            // 
            this.GPIInputFillerColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GPIInputFillerColumn.HeaderText = "";
            this.GPIInputFillerColumn.Name = "GPIInputFillerColumn";
            this.GPIInputFillerColumn.ReadOnly = true;
            // 
            // tallyMapGridTab
            // 
            this.tallyMapGridTab.BackColor = System.Drawing.Color.Black;
            this.tallyMapGridTab.Controls.Add(this.tallyMapWall);
            this.tallyMapGridTab.Controls.Add(this.tallyMapLayoutEditorControlStrip);
            this.tallyMapGridTab.Location = new System.Drawing.Point(4, 4);
            this.tallyMapGridTab.Name = "tallyMapGridTab";
            this.tallyMapGridTab.Size = new System.Drawing.Size(772, 650);
            this.tallyMapGridTab.TabIndex = 24;
            this.tallyMapGridTab.Text = "Tally Map Layout";
            // 
            // tallyMapWall
            // 
            this.tallyMapWall.AllowDrop = true;
            this.tallyMapWall.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tallyMapWall.AutoScroll = true;
            this.tallyMapWall.AutoScrollMinSize = new System.Drawing.Size(772, 641);
            this.tallyMapWall.BackColor = System.Drawing.Color.Black;
            this.tallyMapWall.BackgroundImage = global::SyreDex.Properties.Resources.layout_tile;
            this.tallyMapWall.Cursor = System.Windows.Forms.Cursors.Default;
            this.tallyMapWall.FlipAxisLayout = false;
            this.tallyMapWall.FreezeAxisFlag = false;
            this.tallyMapWall.FullScreenLayout = false;
            this.tallyMapWall.GridControl = null;
            this.tallyMapWall.InputAxisControl = null;
            this.tallyMapWall.LayoutSource = null;
            this.tallyMapWall.Location = new System.Drawing.Point(0, 40);
            this.tallyMapWall.Name = "tallyMapWall";
            this.tallyMapWall.OutputAxisControl = null;
            this.tallyMapWall.PanLayout = false;
            this.tallyMapWall.Size = new System.Drawing.Size(772, 641);
            this.tallyMapWall.TabIndex = 1;
            this.tallyMapWall.Text = "Tally Map Layout";
            // 
            // tallyMapLayoutEditorControlStrip
            // 
            this.tallyMapLayoutEditorControlStrip.BackColor = System.Drawing.Color.Black;
            this.tallyMapLayoutEditorControlStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this.tallyMapLayoutEditorControlStrip.Location = new System.Drawing.Point(0, 0);
            this.tallyMapLayoutEditorControlStrip.Name = "tallyMapLayoutEditorControlStrip";
            this.tallyMapLayoutEditorControlStrip.Size = new System.Drawing.Size(772, 41);
            this.tallyMapLayoutEditorControlStrip.TabIndex = 0;
            // 
            // MonitorStyleListTab
            // 
            this.MonitorStyleListTab.Controls.Add(this.MonitorStyleListGridView);
            this.MonitorStyleListTab.Location = new System.Drawing.Point(4, 4);
            this.MonitorStyleListTab.Name = "MonitorStyleListTab";
            this.MonitorStyleListTab.Size = new System.Drawing.Size(772, 650);
            this.MonitorStyleListTab.TabIndex = 25;
            this.MonitorStyleListTab.Text = "MonitorStyleList";
            this.MonitorStyleListTab.UseVisualStyleBackColor = true;
            // 
            // MonitorStyleListGridView
            // 
            this.MonitorStyleListGridView.AccessToTable = true;
            this.MonitorStyleListGridView.AllDynamicColumnsVisible = true;
            this.MonitorStyleListGridView.AllowUserToResizeRows = false;
            this.MonitorStyleListGridView.CellContentOnChange = true;
            this.MonitorStyleListGridView.CellContentValidate = true;
            this.MonitorStyleListGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MonitorStyleListGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MonitorStyleListUniqueIdColumn,
            this.MonitoringStyleNameColumn,
            this.MonitoringStyleDescripColumn,
            this.MonStyleListGridViewFillerCol});
            this.MonitorStyleListGridView.ColumnVisibilityOverride = false;
            this.MonitorStyleListGridView.DeleteColumnIndex = -1;
            this.MonitorStyleListGridView.DescriptionColumnIndex = -1;
            this.MonitorStyleListGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MonitorStyleListGridView.DynamicColumnIndex = -1;
            this.MonitorStyleListGridView.DynamicColumnPrefix = null;
            this.MonitorStyleListGridView.DynamicColumnType = SyreDex.DynamicColumnType.EDITBOX;
            this.MonitorStyleListGridView.EndDragCell = null;
            this.MonitorStyleListGridView.FillerColumn = null;
            this.MonitorStyleListGridView.Location = new System.Drawing.Point(0, 0);
            this.MonitorStyleListGridView.Name = "MonitorStyleListGridView";
            this.MonitorStyleListGridView.ParentTreeListNode = null;
            this.MonitorStyleListGridView.PassiveValidate = true;
            this.MonitorStyleListGridView.PasteCellValidationType = SyreDex.DynamicColumnCellValidationType.NONE;
            this.MonitorStyleListGridView.PrefixKey = null;
            this.MonitorStyleListGridView.PrimaryColumnIndex = -1;
            this.MonitorStyleListGridView.RowHeadersVisible = false;
            this.MonitorStyleListGridView.Size = new System.Drawing.Size(772, 650);
            this.MonitorStyleListGridView.StartDragCell = null;
            this.MonitorStyleListGridView.TabIndex = 0;
            this.MonitorStyleListGridView.UpdateTree = true;
            this.MonitorStyleListGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.MonitorStyleListGridView_CellValidating);
            this.MonitorStyleListGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.MonitorStyleListGridView_CellValueChanged);
            this.MonitorStyleListGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.MonitorStyleListGridView_RowsRemoved);
            // 
            // MonitorStyleListUniqueIdColumn
            // 
            this.MonitorStyleListUniqueIdColumn.HeaderText = "ID";
            this.MonitorStyleListUniqueIdColumn.Name = "MonitorStyleListUniqueIdColumn";
            this.MonitorStyleListUniqueIdColumn.Visible = false;
            // 
            // MonitoringStyleNameColumn
            // 
            this.MonitoringStyleNameColumn.HeaderText = "Name";
            this.MonitoringStyleNameColumn.Name = "MonitoringStyleNameColumn";
            // 
            // MonitoringStyleDescripColumn
            // 
            this.MonitoringStyleDescripColumn.HeaderText = "Description";
            this.MonitoringStyleDescripColumn.Name = "MonitoringStyleDescripColumn";
            // 
            // MonStyleListGridViewFillerCol
            // 
            this.MonStyleListGridViewFillerCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MonStyleListGridViewFillerCol.HeaderText = "";
            this.MonStyleListGridViewFillerCol.Name = "MonStyleListGridViewFillerCol";
            // 
            // MonitorStyle
            // 
            this.MonitorStyle.Controls.Add(this.MonitorStyleGridView);
            this.MonitorStyle.Location = new System.Drawing.Point(4, 4);
            this.MonitorStyle.Name = "MonitorStyle";
            this.MonitorStyle.Size = new System.Drawing.Size(772, 650);
            this.MonitorStyle.TabIndex = 26;
            this.MonitorStyle.Text = "Monitoring Style";
            this.MonitorStyle.UseVisualStyleBackColor = true;
            // 
            // MonitorStyleGridView
            // 
            this.MonitorStyleGridView.AccessToTable = true;
            this.MonitorStyleGridView.AllDynamicColumnsVisible = true;
            this.MonitorStyleGridView.AllowUserToResizeRows = false;
            this.MonitorStyleGridView.CellContentOnChange = true;
            this.MonitorStyleGridView.CellContentValidate = true;
            this.MonitorStyleGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MonitorStyleGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MonitorStyleUniqueIdColumn,
            this.MonStyleGridViewInput1Col,
            this.MonStyleGridViewInput2Col,
            this.MonStyleGridViewInput3Col,
            this.MonStyleGridViewInput4Col,
            this.MonStyleGridViewInput5Col,
            this.MonStyleGridViewInput6Col,
            this.MonStyleGridViewInput7Col,
            this.MonStyleGridViewInput8Col,
            this.MonitorStyleOutputColumn,
            this.MonStyleGridViewCommentCol,
            this.MonStyleFillerColumn});
            this.MonitorStyleGridView.ColumnVisibilityOverride = false;
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.MonitorStyleGridView.DefaultCellStyle = dataGridViewCellStyle19;
            this.MonitorStyleGridView.DeleteColumnIndex = -1;
            this.MonitorStyleGridView.DescriptionColumnIndex = -1;
            this.MonitorStyleGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MonitorStyleGridView.DynamicColumnIndex = -1;
            this.MonitorStyleGridView.DynamicColumnPrefix = null;
            this.MonitorStyleGridView.DynamicColumnType = SyreDex.DynamicColumnType.EDITBOX;
            this.MonitorStyleGridView.EndDragCell = null;
            this.MonitorStyleGridView.FillerColumn = null;
            this.MonitorStyleGridView.Location = new System.Drawing.Point(0, 0);
            this.MonitorStyleGridView.Name = "MonitorStyleGridView";
            this.MonitorStyleGridView.ParentTreeListNode = null;
            this.MonitorStyleGridView.PassiveValidate = true;
            this.MonitorStyleGridView.PasteCellValidationType = SyreDex.DynamicColumnCellValidationType.NONE;
            this.MonitorStyleGridView.PrefixKey = null;
            this.MonitorStyleGridView.PrimaryColumnIndex = -1;
            this.MonitorStyleGridView.RowHeadersVisible = false;
            this.MonitorStyleGridView.Size = new System.Drawing.Size(772, 650);
            this.MonitorStyleGridView.StartDragCell = null;
            this.MonitorStyleGridView.TabIndex = 0;
            this.MonitorStyleGridView.UpdateTree = true;
            this.MonitorStyleGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.MonitorStyleGridView_CellFormatting);
            this.MonitorStyleGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.MonitorStyleGridView_CellValueChanged);
            this.MonitorStyleGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.MonitorStyleGridView_ColumnHeaderMouseClick);
            this.MonitorStyleGridView.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.MonitorStyleGridView_ColumnHeaderMouseDoubleClick);
            // 
            // MonitorStyleUniqueIdColumn
            // 
            this.MonitorStyleUniqueIdColumn.HeaderText = "ID";
            this.MonitorStyleUniqueIdColumn.Name = "MonitorStyleUniqueIdColumn";
            this.MonitorStyleUniqueIdColumn.Visible = false;
            // 
            // MonStyleGridViewInput1Col
            // 
            this.MonStyleGridViewInput1Col.HeaderText = "Input1";
            this.MonStyleGridViewInput1Col.Name = "MonStyleGridViewInput1Col";
            this.MonStyleGridViewInput1Col.ReadOnly = true;
            // 
            // MonStyleGridViewInput2Col
            // 
            this.MonStyleGridViewInput2Col.HeaderText = "Input2";
            this.MonStyleGridViewInput2Col.Name = "MonStyleGridViewInput2Col";
            this.MonStyleGridViewInput2Col.ReadOnly = true;
            // 
            // MonStyleGridViewInput3Col
            // 
            this.MonStyleGridViewInput3Col.HeaderText = "Input3";
            this.MonStyleGridViewInput3Col.Name = "MonStyleGridViewInput3Col";
            this.MonStyleGridViewInput3Col.ReadOnly = true;
            // 
            // MonStyleGridViewInput4Col
            // 
            this.MonStyleGridViewInput4Col.HeaderText = "Input4";
            this.MonStyleGridViewInput4Col.Name = "MonStyleGridViewInput4Col";
            this.MonStyleGridViewInput4Col.ReadOnly = true;
            // 
            // MonStyleGridViewInput5Col
            // 
            this.MonStyleGridViewInput5Col.HeaderText = "Input5";
            this.MonStyleGridViewInput5Col.Name = "MonStyleGridViewInput5Col";
            this.MonStyleGridViewInput5Col.ReadOnly = true;
            // 
            // MonStyleGridViewInput6Col
            // 
            this.MonStyleGridViewInput6Col.HeaderText = "Input6";
            this.MonStyleGridViewInput6Col.Name = "MonStyleGridViewInput6Col";
            this.MonStyleGridViewInput6Col.ReadOnly = true;
            // 
            // MonStyleGridViewInput7Col
            // 
            this.MonStyleGridViewInput7Col.HeaderText = "Input7";
            this.MonStyleGridViewInput7Col.Name = "MonStyleGridViewInput7Col";
            this.MonStyleGridViewInput7Col.ReadOnly = true;
            // 
            // MonStyleGridViewInput8Col
            // 
            this.MonStyleGridViewInput8Col.HeaderText = "Input8";
            this.MonStyleGridViewInput8Col.Name = "MonStyleGridViewInput8Col";
            this.MonStyleGridViewInput8Col.ReadOnly = true;
            // 
            // MonitorStyleOutputColumn
            // 
            this.MonitorStyleOutputColumn.HeaderText = "Output";
            this.MonitorStyleOutputColumn.Items.AddRange(new object[] {
            "ON",
            "OFF",
            "NO CHANGE"});
            this.MonitorStyleOutputColumn.Name = "MonitorStyleOutputColumn";
            this.MonitorStyleOutputColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MonitorStyleOutputColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // MonStyleGridViewCommentCol
            // 
            this.MonStyleGridViewCommentCol.HeaderText = "Comments";
            this.MonStyleGridViewCommentCol.Name = "MonStyleGridViewCommentCol";
            this.MonStyleGridViewCommentCol.Width = 300;
            // 
            // MonStyleFillerColumn
            // 
            this.MonStyleFillerColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MonStyleFillerColumn.HeaderText = "";
            this.MonStyleFillerColumn.Name = "MonStyleFillerColumn";
            this.MonStyleFillerColumn.ReadOnly = true;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1020, 836);
            this.Controls.Add(this.splitContainerConsole);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainMenu);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.MainMenuStrip = this.mainMenu;
            this.Name = "frmMain";
            this.Text = "PELVANIX Configuration Editor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.inOutContextMenu.ResumeLayout(false);
            this.layoutContextMenu.ResumeLayout(false);
            this.dropTargetMenu.ResumeLayout(false);
            this.splitContainerConsole.Panel1.ResumeLayout(false);
            this.splitContainerConsole.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerConsole)).EndInit();
            this.splitContainerConsole.ResumeLayout(false);
            this.areaSelectionTab.ResumeLayout(false);
            this.hardwareTabPage.ResumeLayout(false);
            this.GPIIOConfigTabPage.ResumeLayout(false);
            this.layoutTabPage.ResumeLayout(false);
            this.tableControlPanel.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.titlePanel.ResumeLayout(false);
            this.resourceTableTab.ResumeLayout(false);
            this.GPIOutputCfgTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GPIOutputCfgGridView)).EndInit();
            this.monitorWallTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.monitorWallGridView)).EndInit();
            this.ParallelInterfaceTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ParallelDeviceGridView)).EndInit();
            this.GPICtrlExpressionTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GPICfgExprGridView)).EndInit();
            this.TSISystemsTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TSIGridView)).EndInit();
            this.GPIInputCfgTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GPIInputCfgGridView)).EndInit();
            this.tallyMapGridTab.ResumeLayout(false);
            this.MonitorStyleListTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MonitorStyleListGridView)).EndInit();
            this.MonitorStyle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MonitorStyleGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
