/*
 * Runs a dialog in which the user ticks which menu items, tabbed pages and table columns stay
 * visible, and stores those choices in an INI-style text file. Menu and tab choices live in
 * menuInterfaceTree; column choices live in one check-box TreeView per table page, held in
 * pageList, where page0Tree is pageList[0] and further pages are cloned from the last one. The
 * lookup arrays translate tree node names to file keywords, and column nodes to grid column
 * indexes read from the main form's grids at construction. Saving walks the trees and writes
 * [menu], [tabs] and one section per table; opening first resets the dialog through
 * NewCustomInterface, then reads lines and unchecks whatever the file lists, adding table pages as
 * needed. _tablePages, pageList.Count and the tab count minus one are kept in step by the routines
 * that add or remove a page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using CSharpCustomTabControl;
using System.Collections.Generic;

namespace SyreDex
{
	/// <summary>
	/// Tab 0 of customInterfaceTabControl holds the menu tree and tabs 1 to _tablePages hold the
	/// table pages, so pageList[i] is the tree shown on tab i + 1; the click, hover and rename
	/// routines all rely on that offset of one.
	/// </summary>
	public class frmCustomInterface : System.Windows.Forms.Form
	{
        #region declarations
        // --- Structures to associate treeview node names to output keywords ---
        private struct TreeNodeNameStruct
        {
            /// <summary>
            /// Text written to or read from the file: a key such as "newToolStripMenuItem" for
            /// menus and tabs, or a section name such as "tsi1000 systems" for tables.
            /// </summary>
            public string outputKeyword;
            /// <summary>
            /// Must equal the TreeNode.Name set in InitializeComponent, because every tree lookup
            /// here goes through Nodes[name].
            /// </summary>
            public string treeNodeName;
            public TreeNodeNameStruct(string outKey, string nodeName)
            {
                outputKeyword = outKey;
                treeNodeName = nodeName;
            }
        }
        // --- Structure to associate group node names & column numbers with tree names ---
        private struct NodeNameColumnStruct
        {
            /// <summary>
            /// Name of the table node (for example "GPIInputConfigTable") that the column node sits
            /// under; it lets lookups by column index tell tables apart.
            /// </summary>
            public string groupNodeName;
            public string treeNodeName;
            /// <summary>
            /// Position of the column in its grid, as read from the live grid in the constructor;
            /// this is the number written into hide_columns lines.
            /// </summary>
            public int columnIndex;
            public NodeNameColumnStruct(string groupName, string nodeName, int colIdx)
            {
                groupNodeName = groupName;
                treeNodeName = nodeName;
                columnIndex = colIdx;
            }
        }
        // ----------------------------------------------------------------------

        private int _tablePages = 1;
        /// <summary>
        /// Set only by menuInterfaceTree_AfterCheck, so ticking column boxes on table pages does
        /// not mark the customization as changed; NewCustomInterface uses it to decide whether to
        /// offer a save.
        /// </summary>
        private bool _modified = false;

        /// <summary>
        /// Names of the group nodes under the "Menu" root, in the order their items are saved;
        /// loading searches all of them because the file records only item keys, not their group.
        /// </summary>
        private string[] menuNodes = new string[] { "FileMenu", "EditMenu", "InsertMenu",
            "ViewMenu", "ManagementMenu"};

        /// <summary>
        /// Maps each menu item node to its file key; GetOutputKeyword and GetNodeName search it
        /// linearly and use the first match, so keys and node names must stay unique.
        /// </summary>
        private TreeNodeNameStruct[] menuTree = {
                                                new TreeNodeNameStruct("newToolStripMenuItem", "NewMenu"),
                                                new TreeNodeNameStruct("openToolStripMenuItem", "OpenMenu"),
                                                new TreeNodeNameStruct("mergeToolStripMenuItem", "MergeMenu"),
                                                new TreeNodeNameStruct("saveToolStripMenuItem", "SaveMenu"),
                                                new TreeNodeNameStruct("saveAsToolStripMenuItem", "SaveAsMenu"),
                                                new TreeNodeNameStruct("connectPELVANIXMenuItem", "ConnectPELVANIXMenu"),
                                                new TreeNodeNameStruct("sendTSIMenuItem", "UpdatePELVANIXMenu"),
                                                new TreeNodeNameStruct("--MRUMenuItem--", "MRUMenu"),
                                                new TreeNodeNameStruct("exitToolStripMenuItem", "ExitMenu"),
                                                new TreeNodeNameStruct("currentCellToolStripMenuItem", "CurrentCellMenu"),
                                                new TreeNodeNameStruct("copyToolStripMenuItem", "CopyMenu"),
                                                new TreeNodeNameStruct("pasteToolStripMenuItem", "PasteMenu"),
                                                new TreeNodeNameStruct("removeRowToolStripMenuItem", "RemoveRowMenu"),
                                                new TreeNodeNameStruct("removeColumnToolStripMenuItem", "RemoveColumnMenu"),
                                                new TreeNodeNameStruct("selectAllToolStripMenuItem", "SelectAllMenu"),
                                                new TreeNodeNameStruct("columnsToolStripMenuItem", "InsertColumnMenu"),
                                                new TreeNodeNameStruct("rowsToolStripMenuItem", "InsertRowMenu"),
                                                new TreeNodeNameStruct("replicatedRowToolStripMenuItem", "ReplicatedRowMenu"),
                                                new TreeNodeNameStruct("usingCommandWindowToolStripMenuItem", "CmdWindowMenu"),
                                                new TreeNodeNameStruct("navigateToLeftControlToolStripMenuItem", "NavLeftMenu"),
                                                new TreeNodeNameStruct("navigateToRightControlToolStripMenuItem", "NavRightMenu"),
                                                new TreeNodeNameStruct("navigateToUpperControlToolStripMenuItem", "NavUpperMenu"),
                                                new TreeNodeNameStruct("navigateToLowerControlToolStripMenuItem", "NavLowerMenu"),
                                                new TreeNodeNameStruct("configurationToolStripMenuItem", "ConfigMenu"),
                                                new TreeNodeNameStruct("customizeInterfaceToolStripMenuItem", "CustomizeMenu")
                                                };
        /// <summary>
        /// Maps each node under "TabbedPages" to the key written in the [tabs] section.
        /// </summary>
        private TreeNodeNameStruct[] tabPageTree = {
                                                   new TreeNodeNameStruct("hardwareTabPage", "HardwareTab"),
                                                   new TreeNodeNameStruct("GPIIOConfigTabPage", "GPIIOConfigTabPage")
                                                   };
        /// <summary>
        /// Maps each top-level table node to its section name in the file; the order matters,
        /// because the constructor walks it with nodeIdx and the hide_port_config_panel branch
        /// reads tableTree[1] (the TSI systems table) directly.
        /// </summary>
        private TreeNodeNameStruct[] tableTree = {
                                                 new TreeNodeNameStruct("pelvanix interface devices","PELVANIXInterfaceTable"),
                                                 new TreeNodeNameStruct("tsi1000 systems","TSISystemTable"),
                                                 new TreeNodeNameStruct("gpi inputs configuration","GPIInputConfigTable"),
                                                 new TreeNodeNameStruct("gpi outputs configuration","GPIOutputConfigTable"),
                                                 new TreeNodeNameStruct("gpi output control expression configuration",
                                                                        "GPIOutputControlExpressionConfigTable")
                                                 };
        /// <summary>
        /// Built in the constructor rather than here because the indexes come from the grids of the
        /// main form.
        /// </summary>
        private NodeNameColumnStruct[] tableColumnTree;         // table column node name to group node name & column index

        /// <summary>
        /// Index i is the tree on tab i + 1; entries are added at the end and removed in step with
        /// their tabs.
        /// </summary>
        private List<TreeView> pageList = new List<TreeView>(); // List of all the pages
        
        /// <summary>
        /// Full path shown, minus its folder, in the File label; empty means no file, and
        /// NewCustomInterface clears it while LastFile keeps its value.
        /// </summary>
        private string file = "";
        // The file last saved or opened, kept after the dialog resets
        public string LastFile;

        #endregion // declarations

        #region form-routines

        // ------------------------------------------------------------------------------
        // Form Routines
        // ------------------------------------------------------------------------------
        public frmCustomInterface()
        {
            // Must run first, because page0Tree, menuInterfaceTree and the tab control used below
            // are created inside it.
            InitializeComponent();

            _tablePages = 1;                // initially a single table page (page1)

            // page0Tree becomes pageList[0], the first table page and the template that later
            // pages are cloned from.
            pageList.Add(page0Tree);
            // Nodes start expanded and the BeforeCollapse handlers cancel every collapse, so all
            // check boxes stay on screen.
            menuInterfaceTree.ExpandAll();
            page0Tree.ExpandAll();

            // --- Prep arrays to hold node names & column indexes --------------------

            // get column indexes for each group
            DynamicTableGridView dgTSISystems = frmMain.GetGridView(GridType.TSI_SYSTEMS);
            // Each grid's Columns collection is looked up by column name below; those names must
            // exist in the grids for the index reads to succeed.
            DynamicTableGridView dgPELVANIXInterface = frmMain.GetGridView(GridType.PARALLEL_DEVICE_INTERFACE);
            DynamicTableGridView dgGPIInputCfg = frmMain.GetGridView(GridType.GPI_INPUT_CFG);
            DynamicTableGridView dgGPIOutputCfg = frmMain.GetGridView(GridType.GPI_OUTPUT_CFG);
            DynamicTableGridView dgGPIOutputControlExpr = frmMain.GetGridView(GridType.GPI_OUTPUT_CONTROL_EXPRESSIONS);
            int nodeIdx = 0;
            // Each group's first entry uses ++nodeIdx to move to the next tableTree entry, so
            // these blocks must stay in tableTree's order: PELVANIX, TSI, GPI inputs, GPI outputs, then
            // control expressions. The 3+2+9+7+3 = 24 entries match the column nodes under
            // page0Tree. Each index is read from the live grid, so a saved file records the grid's
            // column positions at the time it was saved.
            tableColumnTree = new NodeNameColumnStruct[] {
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "PELVANIXColActive",
                dgPELVANIXInterface.Columns["ParallelDeviceActiveColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "PELVANIXColName",
                dgPELVANIXInterface.Columns["ParallelDeviceNameColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "PELVANIXColIPAddress",
                dgPELVANIXInterface.Columns["ParallelDeviceIPAddressColumn"].Index),
                new NodeNameColumnStruct(tableTree[++nodeIdx].treeNodeName, "TSISystemColName",
                dgTSISystems.Columns["TSINameColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "TSISystemColIPAddress",
                dgTSISystems.Columns["TSIAddressColumn"].Index),
                new NodeNameColumnStruct(tableTree[++nodeIdx].treeNodeName, "GPIInputColName",
                dgGPIInputCfg.Columns["GPIInputNameColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIInputColNumber",
                dgGPIInputCfg.Columns["GPIInputAddressColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIInputColNormalState",
                dgGPIInputCfg.Columns["GPIInputNormalStateColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIInputColStartEvent",
                dgGPIInputCfg.Columns["GPIInputStartEventColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIInputColEndEvent",
                dgGPIInputCfg.Columns["GPIInputEndEventColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIInputColOnTransition",
                dgGPIInputCfg.Columns["GPIInputOnTransitionColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIInputColOffTransition",
                dgGPIInputCfg.Columns["GPIInputOffTransitionColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIInputColEventTimeout",
                dgGPIInputCfg.Columns["GPIInputTimeoutColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIInputColDebounce",
                dgGPIInputCfg.Columns["GPIInputDebounceColumn"].Index),

                new NodeNameColumnStruct(tableTree[++nodeIdx].treeNodeName, "GPIOutputColName",
                dgGPIOutputCfg.Columns["GPIOutNameColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIOutputColNumber",
                dgGPIOutputCfg.Columns["GPIOutAddressColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIOutputColNormalState",
                dgGPIOutputCfg.Columns["GPIOutNormalStateColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIOutputColSourceDevice",
                dgGPIOutputCfg.Columns["GPIOutSrcDeviceColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIOutputColSourceItem",
                dgGPIOutputCfg.Columns["GPIOutSrcItemColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIOutputColMonitoringStyle",
                dgGPIOutputCfg.Columns["GPIOutStyleColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIOutputColPulseTime",
                dgGPIOutputCfg.Columns["GPIOutPulseColumn"].Index),

                new NodeNameColumnStruct(tableTree[++nodeIdx].treeNodeName, "GPIOutCtrlExpColName",
                dgGPIOutputControlExpr.Columns["GPICfgExprNameColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIOutCtrlExpColOperator",
                dgGPIOutputControlExpr.Columns["GPICfgExprOperatorColumn"].Index),
                new NodeNameColumnStruct(tableTree[nodeIdx].treeNodeName, "GPIOutCtrlExpColExpression",
                dgGPIOutputControlExpr.Columns["GPICfgExpressionColumn"].Index),
                };
            // ------------------------------------------------------------------------------

            // initialize to a step which resets to originally visible nodes
            newCustomInterfaceButton_Click(this, null);

            UpdateFileName();
        }

        #endregion // form-routines

        #region process-routines

        // adds a new tab page and treeview with check-boxes
        private void AddNewTablePageButton_Click(object sender, System.EventArgs e)
        {
            // create a new tabpage
            string s = "Table Columns - Page ";
            // The title uses _tablePages + 1 before the count is raised, so with one page the new
            // tab reads "Table Columns - Page 2".
            TabPage newPage = new TabPage(s + (_tablePages + 1).ToString());
            TreeView newTreeView = new TreeView();
            // Added before cloning and before _tablePages is raised, so during the clone the new
            // tree is pageList[_tablePages] and pageList[_tablePages - 1] is still the previous
            // last page.
            pageList.Add(newTreeView);
            
            newPage.Padding = new System.Windows.Forms.Padding(3);
            newPage.UseVisualStyleBackColor = true;
            // An ImageIndex above -1 marks a tab as closable; the mouse handlers look only at tabs
            // with such an index, and UNSELECTED shows the inactive close icon.
            newPage.ImageIndex = (int)CloseButtonStyle.UNSELECTED;
            customInterfaceTabControl.TabPages.Add(newPage);

            // add treeview to the tabpage          
            newPage.Controls.Add(newTreeView);

            // copy nodes from previous page...default to page0, only used if no pages exist
            if (_tablePages >= 1)
                CloneTreeView(pageList[_tablePages - 1], newTreeView);
            else
                CloneTreeView(page0Tree, newTreeView);
            // The clone copies names, tags, texts and check states, so a new page starts with the
            // same visible columns as the page before it.
            newTreeView.ExpandAll();

            // add properties to the treeview
            newTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            newTreeView.CheckBoxes = true;
            newTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            newTreeView.Location = new System.Drawing.Point(3, 3);
            // Uses the count before it is raised, so the second page is named "page1Tree",
            // continuing from page0Tree.
            newTreeView.Name = "page" + _tablePages.ToString() + "Tree";
            newTreeView.ShowPlusMinus = false;
            // Wires the same no-collapse rule used by page0Tree, keeping every column box visible.
            newTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.newTreeView_BeforeCollapse);
            newTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.newTreeView_AfterCheck);
            
            // Raised last, after the tab, tree and list entry all exist, keeping the three counts
            // equal.
            _tablePages++;
        }

        // don't allow collapsing of tree nodes
        private void newTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Cancelling every collapse keeps all nodes on screen, since ShowPlusMinus is off and
            // there is no other way to reopen a branch.
            e.Cancel = true;
        }

        /// <summary>
        /// Does nothing, so check changes on added table pages leave _modified unchanged.
        /// </summary>
        private void newTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
        }

        // iterate recursively over the treenode
        private void IterateTreeNodes(TreeNode originalNode, TreeNode rootNode,
            TreeView newTreeView)
        {
            // Depth-first copy of originalNode's children under rootNode, copying Text, Tag, Name
            // and Checked only; Name matters most, because every later lookup goes through
            // Nodes[name].
            foreach (TreeNode tn in originalNode.Nodes)
            {
                TreeNode newNode = new TreeNode(tn.Text);

                newNode.Tag = tn.Tag;
                newNode.Name = tn.Name;
                newNode.Checked = tn.Checked;

                // The child is attached by selecting the parent and adding to SelectedNode.Nodes,
                // which puts it under rootNode; as a side effect the tree's selection ends on the
                // last parent visited.
                newTreeView.SelectedNode = rootNode;
                newTreeView.SelectedNode.Nodes.Add(newNode);

                // Recurses with the new node as parent, so nesting of any depth is copied.
                IterateTreeNodes(tn, newNode, newTreeView);
            }
        }

        // create a copy of a treeview, recursively calling iteration of treenodes
        private void CloneTreeView(System.Windows.Forms.TreeView oldTreeView,
            System.Windows.Forms.TreeView newTreeView)
        {

            // Copies the top-level nodes itself and hands each one to IterateTreeNodes for its
            // subtree; nodes already in newTreeView are kept and the copies are appended after
            // them.
            foreach (TreeNode tn in oldTreeView.Nodes)
            {
                TreeNode telem = new TreeNode(tn.Text);

                telem.Tag = tn.Tag;
                telem.Name = tn.Name;
                telem.Checked = tn.Checked;

                newTreeView.Nodes.Add(telem);
                IterateTreeNodes(tn, telem, newTreeView);
            }
        }

        #endregion // process-routines

        #region load-save-routines

        #region Support-Routines

        // translates node name into its keyword in the output file
        private string GetOutputKeyword(string nodeName, TreeNodeNameStruct[] treeList)
        {
            // Linear search returning the first match; null when the node name is not in the list,
            // which the save routines report with a message box.
            foreach(TreeNodeNameStruct node in treeList)
            {
                if (node.treeNodeName == nodeName)
                    return node.outputKeyword;
            }
            return null;
        }

        // translates the menu's output keyword
        // INPUT: output keyword, TreeNodeNameStruct[] list
        // RETURNS: node name
        string GetNodeName(string outputKeyword, TreeNodeNameStruct[] treeList)
        {
            // Reverse of GetOutputKeyword: file key to node name, first match wins, null when the
            // key is unknown, in which case the load routine ignores the line.
            foreach (TreeNodeNameStruct node in treeList)
            {
                if (node.outputKeyword == outputKeyword)
                    return node.treeNodeName;
            }
            return null;
        }

        // returns node name based on column index 
        //   groupName used to limit search to that group as different tables use the same indexes
        //   in their fields and columns.  This translate an index to a specific node name
        string GetNodeName(int columnIndex, string groupName, NodeNameColumnStruct[] treeList)
        {
            // Both the group and the index must match, because two tables can share an index:
            // column 1 of the PELVANIX table and column 1 of the TSI table would otherwise give
            // the same node.
            foreach (NodeNameColumnStruct node in treeList)
            {
                if (node.groupNodeName == groupName && node.columnIndex == columnIndex)
                    return (node.treeNodeName);
            }
            return null;
        }

        // returns the column index for the selected node name
        int GetColumnIndex(string nodeName, NodeNameColumnStruct[] treeList)
        {
            // Searches by node name alone, which works because every column node name in
            // tableColumnTree is distinct; returns -1 when the name is absent.
            foreach (NodeNameColumnStruct node in treeList)
            {
                if (node.treeNodeName == nodeName)
                    return (node.columnIndex);
            }
            return -1;
        }

        #endregion // Support-Routines

        // --------------------------------------------------------------------------
        // Save Customized Interface 
        // --------------------------------------------------------------------------
        private void SaveCustomInterface(StreamWriter writer)
        {
            // LoadCustomInterface accepts a file only if this header is its first section, so it
            // must stay the first line and keep this exact text.
            writer.WriteLine("[PELVANIX Configuration Editor Custom Interface]");
            writer.WriteLine("");

            // Sections are written in the order menu, tabs, tables; the loader reads them in any
            // order except that table lines depend on their own section header.
            SaveCustomInterfaceMenus(writer);
            SaveCustomInterfaceTabs(writer);

            SaveTableAndColumns(writer);
        }

        private void SaveCustomInterfaceMenus(StreamWriter writer)
        {
            // Each line under this header reads key=True or key=False, where True means the item
            // is ticked and stays visible.
            writer.WriteLine("[menu]");

            foreach (string startNode in menuNodes)         // loop over all the menu nodes (top-level)
            {
                // TreeNodeCollection's string indexer yields null for a name it does not hold,
                // which the else branch below reports.
                TreeNode menu = menuInterfaceTree.Nodes["Menu"].Nodes[startNode];
                if (menu != null)
                {
                    foreach (TreeNode thisNode in menu.Nodes)   // loop over all menu item nodes
                    {
                        string line = GetOutputKeyword(thisNode.Name, menuTree);            // "outputKeyword"
                        if (line != null)
                        {
                            // bool.ToString gives "True" or "False", the forms bool.Parse reads
                            // back on load; for example "newToolStripMenuItem=True".
                            writer.WriteLine(line + "=" + thisNode.Checked.ToString());     // "outputKeyword" = true/false
                        }
                        else
                        {
                            MessageBox.Show("Could not find matching key.  Unrecognized tree node name: " + thisNode.Name, "No matching key",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    
                }
                else
                {
                     MessageBox.Show("Could not find starting interface node " + startNode,"No matching node", MessageBoxButtons.OK,
                        MessageBoxIcon.Error );
                }

                // A blank line follows each menu group, including one that could not be found, so
                // the groups stay visually separated.
                writer.WriteLine("");
            }
        }

        private void SaveCustomInterfaceTabs(StreamWriter writer)
        {
            // Same layout as the menu section: one key=True/False line per node under
            // "TabbedPages", then a blank line.
            writer.WriteLine("[tabs]");

            // Returns null when no "TabbedPages" node exists, which is reported instead of
            // written.
            TreeNode tabs = menuInterfaceTree.Nodes["TabbedPages"];
            if (tabs != null)
            {
                foreach (TreeNode thisNode in tabs.Nodes)
                {
                    string line = GetOutputKeyword(thisNode.Name, tabPageTree);
                    if (line != null)
                    {
                        writer.WriteLine(line + "=" + thisNode.Checked.ToString());
                    }
                    else
                    {
                        MessageBox.Show("Could not find matching key.  Unrecognized tree node name: " + thisNode.Name , "No matching key",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                MessageBox.Show("Could not find starting Tabs node", "No matching node", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
            
            writer.WriteLine("");
        }

        /// <summary>
        /// Tables form the outer loop and pages the inner loop, so the file is grouped by table.
        /// Each table section has one header, one access_page line, then one hide_columns line per
        /// page in page order. With two pages a section reads "[pelvanix interface devices]",
        /// "access_page=True", "hide_columns=1,2", "hide_columns=". The load side matches
        /// hide_columns lines to pages only by position.
        /// </summary>
        private void SaveTableAndColumns(StreamWriter writer)
        {
            // Tables form the outer loop so each table's lines end up under its own header, as
            // described in the summary.
            foreach (TreeNodeNameStruct table in tableTree)     // loop over Table Names
            {
                // Page 0 writes the header and access_page; every page, including page 0, adds one
                // hide_columns line.
                for (int i = 0; i < _tablePages; i++)           // loop over total tables in this interface
                {
                    // Looks the table up by node name in this page's tree, so a page whose tree
                    // lacks that table writes nothing and shows a message instead.
                    TreeNode tableNode = pageList[i].Nodes[table.treeNodeName];
                    if (tableNode != null)
                    {
                        // it's possible to remove a table page, so have to reset
                        // that table page's outputKeyword with each iteration thru table pages
                        if (i == 0)
                        {
                            // Section names come from tableTree, for example "[tsi1000 systems]"
                            // for TSISystemTable.
                            string line = GetOutputKeyword(table.treeNodeName, tableTree);
                            writer.WriteLine("[" + line + "]");
                            // access_page carries page 0's check state of the table node itself;
                            // other pages' table node states are not written.
                            writer.WriteLine("access_page=" + tableNode.Checked.ToString ( ) );
                        }

                        // generate list of columns which are marked as "hide"
                        // indicated by node unchecked
                        string hideColumnsString = "";
                        // Only direct children of the table node are read, so only one level of
                        // column nodes is saved.
                        foreach (TreeNode node in tableNode.Nodes)      // loop over all columns
                        {
                            // The hide_ flags store the inverse of the check: an unticked box,
                            // meaning hidden, is written as True.
                            if (node.Name == "CommPortConfigPanel")     // hide_port_config_panel for
                            {                                           // page 0 only
                                if (i == 0)
                                    writer.WriteLine("hide_port_config_panel=" + (!node.Checked).ToString());
                            }
                            else if (node.Name == "SourceColDynamic" || // hide_dynamic_columns for page 0 only
                                        node.Name == "SignalColDynamic" || node.Name == "TallyDestColDynamic")
                            {
                                if (i == 0)
                                    writer.WriteLine("hide_dynamic_columns=" + (!node.Checked).ToString());
                            }
                            else if (node.Checked == false)             // lastly, get column index
                            {
                                // Maps the unticked node to its grid column index; for example, if
                                // the unticked GPI input columns have indexes 1 and 8, the line
                                // becomes "hide_columns=1,8".
                                int colIdx = GetColumnIndex(node.Name, tableColumnTree);
                                if (colIdx < 0)
                                {
                                    MessageBox.Show("Could not find column index for node " + node.Name + " in page " + (i+1).ToString(), "No matching node", MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                                }
                                else if (hideColumnsString.Length == 0)
                                    hideColumnsString = hideColumnsString + colIdx;
                                else
                                    hideColumnsString = hideColumnsString + "," + colIdx;
                            }
                        }
                        // DisplayUnitTable appears to use 0 instead of empty string 
                        if (table.treeNodeName == "DisplayUnitTable")
                        {
                            if (String.IsNullOrEmpty(hideColumnsString))
                                hideColumnsString = "0";
                            else
                                hideColumnsString = "0," + hideColumnsString;
                        }
                        // Written even when empty ("hide_columns="), because the loader counts
                        // these lines to decide which page each belongs to.
                        writer.WriteLine("hide_columns=" + hideColumnsString);
                    }
                    else
                    {
                            // Page numbers in messages are shown from 1, matching the tab titles.
                            MessageBox.Show("Could not find starting " + table.treeNodeName + " node in page " + (i+1).ToString(), "No matching node", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only when a section or key line appears before the header section;
        /// exceptions from Parse or Convert are left for the caller to catch. The dialog must
        /// already be reset, since lines here only uncheck nodes or set single states.
        /// </summary>
        private bool LoadCustomInterface(StreamReader reader)
        {
            // Name of the last bracketed header seen; key lines are interpreted according to it.
            string section = "";        // name of the section
            // Counts hide_columns lines within the current section, so it is the index of the page
            // the next hide_columns or access_page line applies to.
            int tableCountIdx = 0;      // index into table pages 
            bool validFile = false;     // indicate if file is valid

            while (!reader.EndOfStream)
            {
                // strip off the trailing blank spaces, always present
                string entry = reader.ReadLine();
                // Trimming lets headers and keys match even with leading or trailing spaces.
                entry = entry.Trim();

                // check if the entry is a section
                if (entry.StartsWith("[") && entry.EndsWith("]"))
                {
                    // Strips the brackets, so "[menu]" gives "menu".
                    section = entry.Substring(1, entry.Length - 2);
                    // The header must be the first section; any other section seen before it
                    // rejects the file.
                    if (section == "PELVANIX Configuration Editor Custom Interface")     // section indicates valid file format
                        validFile = true;
                    else if (validFile == false)                                    // if not present it's not our file
                        return false;

                    // Reset at every header, so in each table section the first hide_columns line
                    // goes to page 1, the next to page 2, and so on; access_page, written right
                    // after the header, lands on page 1.
                    tableCountIdx = 0;      // starting new table page, reset column index
                }
                // leave comment lines alone
                else if (entry.Length > 0 && entry[0] != ';')
                {
                    // A key line before the header also means the file is not one of ours.
                    if (validFile == false)
                        return false;

                    // key-value pair -- split it
                    string[] key_value_pair = entry.Split(new Char[] { '=' });
                    if (key_value_pair.Length == 2)
                    {
                        if (section == "menu")
                        {
                            // Translates the file key back to the node name; unknown keys return
                            // null and the line is ignored.
                            string foundNode = GetNodeName(key_value_pair[0], menuTree);
                            if (foundNode != null)
                            {
                                // The file does not record the group, so each group under "Menu"
                                // is tried in order and the first that holds the node gets the
                                // value.
                                foreach (string startNode in menuNodes)     // could be in any of the button types, search them all
                                {
                                    TreeNode menuNode = menuInterfaceTree.Nodes["Menu"].Nodes[startNode];
                                    if (menuNode.Nodes[foundNode] != null)
                                    {
                                        menuInterfaceTree.Nodes["Menu"].Nodes[startNode].Nodes[foundNode].Checked =
                                            bool.Parse(key_value_pair[1]);
                                        break;
                                    }
                                }
                            }
                                
                        }
                        else if (section == "tabs")
                        {
                            string foundNode = GetNodeName(key_value_pair[0], tabPageTree);
                            if (foundNode != null)
                            {
                                // The value is applied directly to the node named by tabPageTree
                                // under "TabbedPages".
                                menuInterfaceTree.Nodes["TabbedPages"].Nodes[foundNode].Checked =
                                            bool.Parse(key_value_pair[1]);
                            }
                        }
                        else if (key_value_pair[0] == "hide_columns")
                        {
                            // need to add a new custom interface table page, if needed
                            if (tableCountIdx >= _tablePages)
                            {
                                AddNewTablePageButton_Click(this, null);
                                // The new page is cloned from the previous one and would inherit
                                // its unchecked columns, so it is reset to all ticked before this
                                // line applies its own hides.
                                SetNodeChecked(pageList[_tablePages - 1].Nodes, true);
                            }

                            // only add the notes when available
                            if (!String.IsNullOrEmpty(key_value_pair[1]))
                            {
                                // An empty value is skipped above, so "hide_columns=" leaves that
                                // page fully visible.
                                string[] cols = key_value_pair[1].Split(new Char[] { ',' });
                                if (cols.Length >= 1)
                                {
                                    // The section name is mapped back to the table node name;
                                    // sections not in tableTree give null and their columns are
                                    // ignored.
                                    string tableName = GetNodeName(section, tableTree);
                                    if (tableName != null)
                                    {
                                        int[] nodeIdx = new int[cols.Length];
                                        for (int i = 0; i < cols.Length; i++)
                                        {
                                            // Convert.ToInt32 throws on text that is not a number,
                                            // which aborts the load through the caller's catch.
                                            nodeIdx[i] = System.Convert.ToInt32(cols[i].Trim());

                                            TreeView thisTreeView = pageList[tableCountIdx];
                                            TreeNode tableNode = thisTreeView.Nodes[tableName];
                                            if (tableNode != null)
                                            {
                                                // locate node name for this column, uncheck it to hide it
                                                string colName = GetNodeName(nodeIdx[i], tableName, tableColumnTree);
                                                if (colName != null)
                                                {
                                                    // Unchecking marks the column hidden; nothing here
                                                    // checks boxes, so the load relies on the reset
                                                    // having ticked everything first.
                                                    tableNode.Nodes[colName].Checked = false;
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show("Unable to locate group name " + tableName + " in page " + tableCountIdx,
                                                    "Invalid NodeName", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            }
                                        }
                                    }
                                }
                            }
                            // every hide_columns line belongs to the next table page
                            tableCountIdx++;
                        }
                        else if (key_value_pair[0] == "hide_port_config_panel")
                        {
                            // only add the notes when available
                            if (!String.IsNullOrEmpty(key_value_pair[1]))
                            {
                                // Applied to every page and always to the node under tableTree[1]
                                // (the TSI systems table), whatever section the line sits in; True
                                // in the file unticks the box.
                                foreach (TreeView thisTreeView in pageList)
                                {
                                    thisTreeView.Nodes[tableTree[1].treeNodeName].Nodes["CommPortConfigPanel"].Checked =
                                        ! bool.Parse(key_value_pair[1]);
                                }
                            }
                        }
                        else if (key_value_pair[0] == "hide_dynamic_columns")
                        {
                            if (!String.IsNullOrEmpty(key_value_pair[1]))
                            {
                                // The section picks which dynamic column node is changed; the
                                // value is inverted and applied on every page.
                                string tableName = GetNodeName(section, tableTree);
                                if (tableName != null)
                                {
                                    foreach (TreeView thisTreeView in pageList)
                                    {
                                        if (tableName == "InterconnectTable")
                                        {
                                            thisTreeView.Nodes[tableName].Nodes["SignalColDynamic"].Checked = !bool.Parse(key_value_pair[1]);
                                        }
                                        else if (tableName == "SourceTable")
                                        {
                                            thisTreeView.Nodes[tableName].Nodes["SourceColDynamic"].Checked = !bool.Parse(key_value_pair[1]);
                                        }
                                        else if (tableName == "TallyAreaTable")
                                        {
                                            thisTreeView.Nodes[tableName].Nodes["TallyDestColDynamic"].Checked = !bool.Parse(key_value_pair[1]);
                                        }
                                        else
                                        {
                                            // Shown once per page in pageList for a table name not
                                            // in the list above.
                                            MessageBox.Show("Unrecognized group name " + tableName + " used in conjunction with hide_dynamic_column","",
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                }
                            }
                        }
                        // allow hiding of whole table pages
                        else if (key_value_pair[0] == "access_page")
                        {
                            // only add the notes when available
                            if (!String.IsNullOrEmpty(key_value_pair[1]))
                            {
                                string tableName = GetNodeName(section, tableTree);
                                if (tableName != null)
                                {
                                    // Applies to the page at the current count, which is page 1
                                    // when the line follows its header as the save routine writes
                                    // it.
                                    TreeView pageView = pageList[tableCountIdx];
                                    TreeNode tableNode = pageView.Nodes[tableName];
                                    if (tableNode != null)
                                    {
                                        // Not inverted: access_page=True leaves the table node
                                        // ticked.
                                        tableNode.Checked = bool.Parse(key_value_pair[1]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the file was written; cancelling the dialog or an exception
        /// during writing returns false, which NewCustomInterface treats as "not saved".
        /// </summary>
        private bool SaveCustomInterfaceFile()
        {
            // Configure save file dialog box
            SaveFileDialog dlg = new SaveFileDialog();
            // The first filter entry is the default, so the dialog shows .ini files first;
            // DefaultExt with AddExtension appends ".ini" to a name typed without an extension.
            dlg.Filter = "Customized Interface Files (*.ini)|*.ini|All files (*.*)|*.*";
            dlg.OverwritePrompt = true;
            dlg.DefaultExt = "ini";
            dlg.AddExtension = true;

            // Show save file dialog box
            DialogResult result = dlg.ShowDialog();

            // Process save file dialog box results 
            if (result == DialogResult.OK)
            {
                // Save document
                try
                {
                    // This StreamWriter constructor replaces any existing file; OverwritePrompt
                    // has already asked the user.
                    StreamWriter writer = new StreamWriter(dlg.FileName);
                    SaveCustomInterface(writer);
                    writer.Close();
                    // Cleared only after the write and close succeed, so a failed save keeps the
                    // prompt on the next reset.
                    _modified = false;
                    
                    // update the File: label in the dialog
                    LastFile = file = dlg.FileName;
                    UpdateFileName();
                    return true;
                }
                catch (Exception xcpt)
                {
                    MessageBox.Show("Error while opening file for write!  Reason: " + xcpt.Message, "Open",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Trace.WriteException(xcpt);
                }
            }
            return false;
        }
        #endregion // load-save-routines

        #region button-routines

        private void saveCustomInterfaceButton_Click(object sender, System.EventArgs e)
        {
            // The result is not needed here; failures have already been reported inside the call.
            SaveCustomInterfaceFile();
        }

        /// <summary>
        /// Loading needs a reset dialog, because the file lists only hidden items and relies on all
        /// nodes starting ticked with a single table page.
        /// </summary>
        private void openCustomInterfaceButton_Click(object sender, System.EventArgs e)
        {
            // Configure open file dialog box
            OpenFileDialog dlg = new OpenFileDialog();    
            dlg.AddExtension = true;
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.DefaultExt = "ini";
            dlg.Filter = "Customized Interface Files (*.ini)|*.ini|All files (*.*)|*.*";

            // Show open-file dialog box
            DialogResult result = dlg.ShowDialog();

            // Process open-file dialog box results 
            if (result == DialogResult.OK)
            {
                // Open document
                if (this.NewCustomInterface())        // reset everything to default state
                {
                    // Declared outside the try, so a load that throws still closes the file.
                    StreamReader reader = null;
                    try
                    {
                        reader = new StreamReader(dlg.FileName);
                        // A false result turns into an exception so the invalid-file case shares
                        // the error message below.
                        if (LoadCustomInterface(reader) == false)   // load in the custom file
                        {
                            reader.Close();
                            throw new Exception("Not a valid custom interface file for the PELVANIX Configuration Editor");
                        }
                        reader.Close();

                        // update the File: label in the dialog
                        LastFile = file = dlg.FileName;
                        UpdateFileName();
                    }
                    catch (Exception xcpt)
                    {
                        reader?.Close();
                        MessageBox.Show("Error while opening/parsing custom interface file!\nReason: " +
                            xcpt.Message, "Open Custom Interface", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Trace.WriteException(xcpt);
                    }
                    // Loading ticks and unticks menu nodes, whose AfterCheck sets _modified, so it
                    // is cleared here even after a partial or failed load.
                    _modified = false;                    // selecting Open Custom Interface shouldn't dirty the GUI
                }
            }       
        }

        // sets all nodes in the tree to visible
        private void AllVisibleButton_Click(object sender, System.EventArgs e)
        {
            // Index 0 is the menu tab; any other index is a table page, found at SelectedIndex - 1
            // in pageList.
            if (customInterfaceTabControl.SelectedIndex == 0)
            {
                SetNodeChecked(menuInterfaceTree.Nodes["Menu"].Nodes, true);
                SetNodeChecked(menuInterfaceTree.Nodes["TabbedPages"].Nodes, true);

                // set higher level items, doesn't appear to set these automatically
                menuInterfaceTree.Nodes["Menu"].Checked = true;
                menuInterfaceTree.Nodes["TabbedPages"].Checked = true;
            }
            else
            {
                // select the active tch_control
                int tabIdx = customInterfaceTabControl.SelectedIndex;
                // For example, selecting tab 2 works on pageList[1], the second table page.
                TreeView tch_active = pageList[tabIdx - 1];
                SetNodeChecked(tch_active.Nodes, true);
            }
        }

        // safe to recursively check "Hide" on all subnodes
        private void AllHiddenButton_Click(object sender, System.EventArgs e)
        {
            // Same routing as AllVisibleButton_Click, but unticking does not spread to parents at
            // all, so the roots must be cleared explicitly.
            if (customInterfaceTabControl.SelectedIndex == 0)
            {
                SetNodeChecked(menuInterfaceTree.Nodes["Menu"].Nodes, false);
                SetNodeChecked(menuInterfaceTree.Nodes["TabbedPages"].Nodes, false);

                // set higher level items, doesn't appear to set these automatically
                menuInterfaceTree.Nodes["Menu"].Checked = false;
                menuInterfaceTree.Nodes["TabbedPages"].Checked = false;
            }
            else
            {
                // select the active tch_control
                int tabIdx = customInterfaceTabControl.SelectedIndex;
                // Unticks every node on the page, including the table nodes, so the next save
                // writes access_page=False for page 1's tables when this is the first page.
                TreeView tch_active = pageList[tabIdx-1];
                SetNodeChecked(tch_active.Nodes, false);
            }
        }

        #endregion // button-routines

        # region private-routines

        /// <summary>
        /// Post-order walk: a node's children are set before the node itself; each assignment can
        /// raise AfterCheck, which on the menu tree also sets _modified.
        /// </summary>
        private void SetNodeChecked(TreeNodeCollection nodeCollection, bool state)
        {
            foreach (TreeNode tn in nodeCollection)
            {
                SetNodeChecked(tn.Nodes, state);
                tn.Checked = state;
            }
        }
        #endregion // private-routines

        #region tchControlRoutines

        // TREE INTERFACE MENU has 2 choices
        private void menuInterfaceTree_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Keeps the menu tree fully expanded; ShowPlusMinus is off, so a collapsed branch
            // could not be reopened.
            e.Cancel = true;
        }

        private void page0Tree_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Same rule for the first table page as for the cloned pages.
            e.Cancel = true;
        }

        // --------------------------------------------------------------------------
        // Close Dialog
        // --------------------------------------------------------------------------
        private void OKCustomInterfaceButton_Click(object sender, System.EventArgs e)
        {
            // Closing goes through the reset so unsaved changes get the save prompt; if that
            // prompt is cancelled or the save fails, the dialog stays open. The reset also clears
            // the dialog's own state, so only LastFile carries over.
            if (NewCustomInterface())
                this.Close();
        }
        // ----------------------------------------------------------------------------
        // Call back functions used to handle checkboxes
        // ----------------------------------------------------------------------------
        private void page0Tree_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Ticking a leaf ticks its parent, so a visible item never sits under an unticked group;
        /// unticking does not spread. Every check change, including ones made by code, sets
        /// _modified.
        /// </summary>
        private void menuInterfaceTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Checked && e.Node.Nodes.Count == 0 && e.Node.Parent != null)
                e.Node.Parent.Checked = true;
            _modified = true;
        }

        // after adding or removing the number of custom tables, call this to fix up
        // the titles at the tops of the tab pages for the custom interface file manager
        private void UpdateTableTabNames()
        {
            // Renumbers tabs 1 to _tablePages so titles stay consecutive; after closing "Page 2"
            // of three, the old "Page 3" becomes "Page 2".
            for (int i = 0; i < _tablePages; i++)
                customInterfaceTabControl.TabPages[i + 1].Text =
                    "Table Columns - Page " + (i + 1).ToString();

        }

        // display current file name in "File:" label on the bottom of the page
        private void UpdateFileName()
        {
            string fileonly;

            // by default displays none
            if (String.IsNullOrEmpty(file))
            {
                fileLabel.Text = "File: <none>";
                return;
            }

            // find last occurrence of "\" in file
            fileonly = file;
            // Only the backslash separator is searched; a name without one is shown whole.
            int lastSlash = fileonly.LastIndexOf('\\');
            if ( lastSlash >= 0 )
                fileonly = fileonly.Substring(lastSlash+1);

            fileLabel.Text = "File: " + fileonly;
        }

        #endregion // tchControlRoutines

        #region tabControlRoutines

        private void customInterfaceTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The selected tab's close icon switches to SELECTED and every other table tab's to
            // UNSELECTED, so only the current page shows an active close button.
            int tabIndex = customInterfaceTabControl.SelectedIndex;

            // activate this index indicator
            if (customInterfaceTabControl.TabPages[tabIndex].ImageIndex > -1)
                customInterfaceTabControl.TabPages[tabIndex].ImageIndex =
                    (int)CloseButtonStyle.SELECTED;

            // deactivate the close indicator of the other table pages
            for (int i = 0; i < _tablePages; i++)
            {
                // Table pages sit at tab i + 1, so this compares tab positions, not pageList
                // indexes.
                if (i + 1 != tabIndex)
                    customInterfaceTabControl.TabPages[i + 1].ImageIndex = (int)CloseButtonStyle.UNSELECTED;
            }

            // inform user what each check represents
            if (tabIndex == 0)
                notesLabel.Text = "Mark the menu items / tab pages that you want visible with a checkmark";
            else
                notesLabel.Text = "Mark the table columns that you want visible with a checkmark";
        }


        /// <summary>
        /// Returns false when the user cancels the prompt or chooses to save and the save does not
        /// complete; callers stop in that case. Choosing No discards the changes and continues.
        /// </summary>
        private bool NewCustomInterface()
        {
            // first check if the current items have been modified
            if (_modified)
            {
                DialogResult result = MessageBox.Show("Current customization was modified.  Do you wish to save this first?", "Save Customization",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    if (!SaveCustomInterfaceFile())         // may have "Save As..." cancelled
                    {
                        MessageBox.Show("Customized interface was not saved", "Save Customization", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return false;                      // don't continue
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    return false;
                }
            }

            // clean up the tables
            while (_tablePages > 1)         // always holds page one
            {
                _tablePages--;
                pageList.RemoveAt(_tablePages);
                customInterfaceTabControl.Controls.Remove(customInterfaceTabControl.TabPages[_tablePages+1]);
            }
            // Retitles the remaining table tab as "Table Columns - Page 1".
            UpdateTableTabNames();

            // reset all nodes to default state where all nodes are checked by default
            SetNodeChecked(menuInterfaceTree.Nodes["Menu"].Nodes, true);
            SetNodeChecked(menuInterfaceTree.Nodes["TabbedPages"].Nodes, true);

            // set higher level items, doesn't appear to set these automatically
            menuInterfaceTree.Nodes["Menu"].Checked = true;
            menuInterfaceTree.Nodes["TabbedPages"].Checked = true;

            // select first page
            SetNodeChecked(pageList[0].Nodes, true);

            // reset tab control to 1st tab
            customInterfaceTabControl.SelectedIndex = 0;
            // Must follow the SetNodeChecked calls above, whose AfterCheck events set _modified
            // again.
            _modified = false;

            // update the File: label in the dialog
            file = "";       // default filename
            UpdateFileName();

            return true;
        }
        
        /// <summary>
        /// Also called from the constructor with a null EventArgs, which is never read; the result
        /// is not needed because nothing follows the reset.
        /// </summary>
        private void newCustomInterfaceButton_Click(object sender, System.EventArgs e)
        {
            NewCustomInterface();
        }

        // --------------------------------------------------------------------------
        // Page Close buttons 
        // --------------------------------------------------------------------------
        private void customInterfaceTabControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only the selected tab's close icon reacts to the mouse; a tab with ImageIndex -1 has
            // no icon and is left alone.
            int tabIndex = customInterfaceTabControl.SelectedIndex;

            if (customInterfaceTabControl.TabPages[tabIndex].ImageIndex > -1)
            {
                Rectangle tabRect = customInterfaceTabControl.GetTabRect(tabIndex);
                // The button is taken as 14 pixels wide, starting 32 (14 + 14 + 4) pixels left of
                // the tab's right edge; a tab at X 100 with width 120 gives a button from 188 to
                // 202.
                tabRect.X = tabRect.X + tabRect.Width - 14 - 14 - 4;        // x + width - button width - padding
                tabRect.Width = 14;       // button width

                if (tabRect.Contains(e.Location))
                {
                    // Switches to the highlighted icon while the pointer is over the button, and
                    // back to SELECTED when it moves off.
                    customInterfaceTabControl.TabPages[tabIndex].ImageIndex = (int)CloseButtonStyle.HIGHLIGHTED;
                }
                else
                {
                    customInterfaceTabControl.TabPages[tabIndex].ImageIndex = (int)CloseButtonStyle.SELECTED;
                }
            }
        }

        private void customInterfaceTabControl_MouseLeave(object sender, System.EventArgs e)
        {
            // Restores the normal selected icon when the pointer leaves the tab control, so no tab
            // stays highlighted.
            int tabIndex = customInterfaceTabControl.SelectedIndex;
            if (customInterfaceTabControl.TabPages[tabIndex].ImageIndex > -1)
            {
                customInterfaceTabControl.TabPages[tabIndex].ImageIndex = (int)CloseButtonStyle.SELECTED;
            }
        }

        /// <summary>
        /// Uses the same button rectangle as the hover handler, so the click area matches the
        /// highlighted icon.
        /// </summary>
        private void customInterfaceTabControl_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // index of tab for close button
            int tabIndex = customInterfaceTabControl.SelectedIndex;

            // determine if index is position of close button
            if (customInterfaceTabControl.TabPages[tabIndex].ImageIndex > -1)
            {
                Rectangle tabRect = customInterfaceTabControl.GetTabRect(tabIndex);
                tabRect.X = tabRect.X + tabRect.Width - 14 - 14 - 4;        // x + width - button width - padding
                tabRect.Width = 14;       // button width

                if (tabRect.Contains(e.Location))
                {
                    // At least one table page is kept, so the last one cannot be closed.
                    if (_tablePages > 1)          // don't allow deleting first table
                    {
                        _tablePages--;
                        // The tab at tabIndex holds pageList[tabIndex - 1]; both are removed so
                        // the tab and list offsets stay in step.
                        customInterfaceTabControl.Controls.Remove(customInterfaceTabControl.TabPages[tabIndex]);
                        pageList.RemoveAt(tabIndex - 1);
                        // Runs after _tablePages is lowered, so only the remaining tabs are
                        // retitled.
                        UpdateTableTabNames();
                    }
                }
            }
        }
        #endregion // tabControlRoutines
        #region initialization

		/// <summary>
		/// Disposing components releases what InitializeComponent placed in the container, such as
		/// imageList1, before the base form disposes its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the fixed node trees; their Name values must match menuNodes, menuTree,
		/// tabPageTree, tableTree and the column names in tableColumnTree, because all lookups go
		/// by name.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomInterface));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("New");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Open");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Merge");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Save");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Save As");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Connect to PELVANIX System(s)");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Update PELVANIX Configuration");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Most Recently Used Files");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Exit");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("File", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9});
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Cell");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Copy");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Paste");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Remove Row");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Remove Column");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Select All");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Edit", new System.Windows.Forms.TreeNode[] {
            treeNode11,
            treeNode12,
            treeNode13,
            treeNode14,
            treeNode15,
            treeNode16});
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Row");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Column");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Replicated Row");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Use Command Window");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Insert", new System.Windows.Forms.TreeNode[] {
            treeNode18,
            treeNode19,
            treeNode20,
            treeNode21});
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Navigate to Left Control");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Navigate to Right Control");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Navigate to Upper Control");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Navigate to Lower Control");
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("View", new System.Windows.Forms.TreeNode[] {
            treeNode23,
            treeNode24,
            treeNode25,
            treeNode26});
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("Customize Interface");
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("Configuration");
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Management", new System.Windows.Forms.TreeNode[] {
            treeNode28,
            treeNode29});
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("Menu", new System.Windows.Forms.TreeNode[] {
            treeNode10,
            treeNode17,
            treeNode22,
            treeNode27,
            treeNode30});
            System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("Hardware");
            System.Windows.Forms.TreeNode treeNode33 = new System.Windows.Forms.TreeNode("GPIs");
            System.Windows.Forms.TreeNode treeNode34 = new System.Windows.Forms.TreeNode("Tabbed Pages", new System.Windows.Forms.TreeNode[] {
            treeNode32,
            treeNode33});
            System.Windows.Forms.TreeNode treeNode35 = new System.Windows.Forms.TreeNode("Active");
            System.Windows.Forms.TreeNode treeNode36 = new System.Windows.Forms.TreeNode("Name");
            System.Windows.Forms.TreeNode treeNode37 = new System.Windows.Forms.TreeNode("IP Address");
            System.Windows.Forms.TreeNode treeNode38 = new System.Windows.Forms.TreeNode("PELVANIX Interface Devices", new System.Windows.Forms.TreeNode[] {
            treeNode35,
            treeNode36,
            treeNode37});
            System.Windows.Forms.TreeNode treeNode39 = new System.Windows.Forms.TreeNode("Name");
            System.Windows.Forms.TreeNode treeNode40 = new System.Windows.Forms.TreeNode("IP Address");
            System.Windows.Forms.TreeNode treeNode41 = new System.Windows.Forms.TreeNode("TSI1000 Systems", new System.Windows.Forms.TreeNode[] {
            treeNode39,
            treeNode40});
            System.Windows.Forms.TreeNode treeNode42 = new System.Windows.Forms.TreeNode("Name");
            System.Windows.Forms.TreeNode treeNode43 = new System.Windows.Forms.TreeNode("Input Number");
            System.Windows.Forms.TreeNode treeNode44 = new System.Windows.Forms.TreeNode("Normal State");
            System.Windows.Forms.TreeNode treeNode45 = new System.Windows.Forms.TreeNode("Start of Input Event");
            System.Windows.Forms.TreeNode treeNode46 = new System.Windows.Forms.TreeNode("End of Input Event");
            System.Windows.Forms.TreeNode treeNode47 = new System.Windows.Forms.TreeNode("On Transition Count");
            System.Windows.Forms.TreeNode treeNode48 = new System.Windows.Forms.TreeNode("Off Transition Count");
            System.Windows.Forms.TreeNode treeNode49 = new System.Windows.Forms.TreeNode("Event Timeout");
            System.Windows.Forms.TreeNode treeNode50 = new System.Windows.Forms.TreeNode("Debounce Time");
            System.Windows.Forms.TreeNode treeNode51 = new System.Windows.Forms.TreeNode("GPI Input Configuration", new System.Windows.Forms.TreeNode[] {
            treeNode42,
            treeNode43,
            treeNode44,
            treeNode45,
            treeNode46,
            treeNode47,
            treeNode48,
            treeNode49,
            treeNode50});
            System.Windows.Forms.TreeNode treeNode52 = new System.Windows.Forms.TreeNode("Name");
            System.Windows.Forms.TreeNode treeNode53 = new System.Windows.Forms.TreeNode("Output Number");
            System.Windows.Forms.TreeNode treeNode54 = new System.Windows.Forms.TreeNode("Normal State");
            System.Windows.Forms.TreeNode treeNode55 = new System.Windows.Forms.TreeNode("Control Source Device");
            System.Windows.Forms.TreeNode treeNode56 = new System.Windows.Forms.TreeNode("Control Source Item");
            System.Windows.Forms.TreeNode treeNode57 = new System.Windows.Forms.TreeNode("Monitoring Style");
            System.Windows.Forms.TreeNode treeNode58 = new System.Windows.Forms.TreeNode("Pulse Time");
            System.Windows.Forms.TreeNode treeNode59 = new System.Windows.Forms.TreeNode("GPI Output Configuration", new System.Windows.Forms.TreeNode[] {
            treeNode52,
            treeNode53,
            treeNode54,
            treeNode55,
            treeNode56,
            treeNode57,
            treeNode58});
            System.Windows.Forms.TreeNode treeNode60 = new System.Windows.Forms.TreeNode("Name");
            System.Windows.Forms.TreeNode treeNode61 = new System.Windows.Forms.TreeNode("Operator");
            System.Windows.Forms.TreeNode treeNode62 = new System.Windows.Forms.TreeNode("GPI Inputs/Expression");
            System.Windows.Forms.TreeNode treeNode63 = new System.Windows.Forms.TreeNode("GPI Output Control Expression Configuration", new System.Windows.Forms.TreeNode[] {
            treeNode60,
            treeNode61,
            treeNode62});
            this.OKCustomInterfaceButton = new System.Windows.Forms.Button();
            this.AddNewTablePageButton = new System.Windows.Forms.Button();
            this.openCustomInterfaceButton = new System.Windows.Forms.Button();
            this.saveCustomInterfaceButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.newCustomInterfaceButton = new System.Windows.Forms.Button();
            this.AllVisibleButton = new System.Windows.Forms.Button();
            this.AllHiddenButton = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.notesLabel = new System.Windows.Forms.Label();
            this.fileLabel = new System.Windows.Forms.Label();
            this.customInterfaceTabControl = new CSharpCustomTabControl.CustomTabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.menuInterfaceTree = new System.Windows.Forms.TreeView();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.page0Tree = new System.Windows.Forms.TreeView();
            this.groupBox1.SuspendLayout();
            this.customInterfaceTabControl.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKCustomInterfaceButton
            // 
            this.OKCustomInterfaceButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.OKCustomInterfaceButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.OKCustomInterfaceButton.Location = new System.Drawing.Point(157, 516);
            this.OKCustomInterfaceButton.Name = "OKCustomInterfaceButton";
            this.OKCustomInterfaceButton.Size = new System.Drawing.Size(73, 22);
            this.OKCustomInterfaceButton.TabIndex = 4;
            this.OKCustomInterfaceButton.Text = "OK";
            this.OKCustomInterfaceButton.UseVisualStyleBackColor = true;
            this.OKCustomInterfaceButton.Click += new System.EventHandler(this.OKCustomInterfaceButton_Click);
            // 
            // AddNewTablePageButton
            // 
            this.AddNewTablePageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AddNewTablePageButton.Location = new System.Drawing.Point(174, 459);
            this.AddNewTablePageButton.Name = "AddNewTablePageButton";
            this.AddNewTablePageButton.Size = new System.Drawing.Size(128, 21);
            this.AddNewTablePageButton.TabIndex = 7;
            this.AddNewTablePageButton.Text = "Add New Table Page";
            this.AddNewTablePageButton.UseVisualStyleBackColor = true;
            this.AddNewTablePageButton.Click += new System.EventHandler(this.AddNewTablePageButton_Click);
            // 
            // openCustomInterfaceButton
            // 
            this.openCustomInterfaceButton.Location = new System.Drawing.Point(7, 44);
            this.openCustomInterfaceButton.Name = "openCustomInterfaceButton";
            this.openCustomInterfaceButton.Size = new System.Drawing.Size(71, 24);
            this.openCustomInterfaceButton.TabIndex = 8;
            this.openCustomInterfaceButton.Text = "Open";
            this.openCustomInterfaceButton.UseVisualStyleBackColor = true;
            this.openCustomInterfaceButton.Click += new System.EventHandler(this.openCustomInterfaceButton_Click);
            // 
            // saveCustomInterfaceButton
            // 
            this.saveCustomInterfaceButton.Location = new System.Drawing.Point(6, 69);
            this.saveCustomInterfaceButton.Name = "saveCustomInterfaceButton";
            this.saveCustomInterfaceButton.Size = new System.Drawing.Size(71, 24);
            this.saveCustomInterfaceButton.TabIndex = 9;
            this.saveCustomInterfaceButton.Text = "Save As...";
            this.saveCustomInterfaceButton.UseVisualStyleBackColor = true;
            this.saveCustomInterfaceButton.Click += new System.EventHandler(this.saveCustomInterfaceButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(84, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(139, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Open a custom interface file";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(83, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(150, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Save custom interface to a file";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.newCustomInterfaceButton);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.openCustomInterfaceButton);
            this.groupBox1.Controls.Add(this.saveCustomInterfaceButton);
            this.groupBox1.Location = new System.Drawing.Point(18, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(356, 103);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Custom Interface File Management";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(84, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(142, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Create new custom interface";
            // 
            // newCustomInterfaceButton
            // 
            this.newCustomInterfaceButton.Location = new System.Drawing.Point(7, 19);
            this.newCustomInterfaceButton.Name = "newCustomInterfaceButton";
            this.newCustomInterfaceButton.Size = new System.Drawing.Size(71, 24);
            this.newCustomInterfaceButton.TabIndex = 12;
            this.newCustomInterfaceButton.Text = "New";
            this.newCustomInterfaceButton.UseVisualStyleBackColor = true;
            this.newCustomInterfaceButton.Click += new System.EventHandler(this.newCustomInterfaceButton_Click);
            // 
            // AllVisibleButton
            // 
            this.AllVisibleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AllVisibleButton.Location = new System.Drawing.Point(18, 459);
            this.AllVisibleButton.Name = "AllVisibleButton";
            this.AllVisibleButton.Size = new System.Drawing.Size(75, 21);
            this.AllVisibleButton.TabIndex = 13;
            this.AllVisibleButton.Text = "All Visible";
            this.AllVisibleButton.UseVisualStyleBackColor = true;
            this.AllVisibleButton.Click += new System.EventHandler(this.AllVisibleButton_Click);
            // 
            // AllHiddenButton
            // 
            this.AllHiddenButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AllHiddenButton.Location = new System.Drawing.Point(96, 459);
            this.AllHiddenButton.Name = "AllHiddenButton";
            this.AllHiddenButton.Size = new System.Drawing.Size(75, 21);
            this.AllHiddenButton.TabIndex = 14;
            this.AllHiddenButton.Text = "All Hidden";
            this.AllHiddenButton.UseVisualStyleBackColor = true;
            this.AllHiddenButton.Click += new System.EventHandler(this.AllHiddenButton_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "CloseIcon.bmp");
            this.imageList1.Images.SetKeyName(1, "CloseIcon-Inactive.bmp");
            this.imageList1.Images.SetKeyName(2, "CloseIcon-Selected.bmp");
            // 
            // notesLabel
            // 
            this.notesLabel.AutoSize = true;
            this.notesLabel.Location = new System.Drawing.Point(15, 148);
            this.notesLabel.Name = "notesLabel";
            this.notesLabel.Size = new System.Drawing.Size(349, 13);
            this.notesLabel.TabIndex = 16;
            this.notesLabel.Text = "Mark the menu items / tab pages that you want visible with a checkmark";
            // 
            // fileLabel
            // 
            this.fileLabel.AutoSize = true;
            this.fileLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fileLabel.Location = new System.Drawing.Point(15, 125);
            this.fileLabel.Name = "fileLabel";
            this.fileLabel.Size = new System.Drawing.Size(29, 13);
            this.fileLabel.TabIndex = 17;
            this.fileLabel.Text = "File:";
            // 
            // customInterfaceTabControl
            // 
            this.customInterfaceTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customInterfaceTabControl.Controls.Add(this.tabPage3);
            this.customInterfaceTabControl.Controls.Add(this.tabPage4);
            this.customInterfaceTabControl.ImageList = this.imageList1;
            this.customInterfaceTabControl.ItemSize = new System.Drawing.Size(0, 18);
            this.customInterfaceTabControl.Location = new System.Drawing.Point(14, 179);
            this.customInterfaceTabControl.Name = "customInterfaceTabControl";
            this.customInterfaceTabControl.Padding = new System.Drawing.Point(9, 0);
            this.customInterfaceTabControl.SelectedIndex = 0;
            this.customInterfaceTabControl.Size = new System.Drawing.Size(360, 278);
            this.customInterfaceTabControl.TabIndex = 15;
            this.customInterfaceTabControl.MouseLeave += new System.EventHandler(this.customInterfaceTabControl_MouseLeave);
            this.customInterfaceTabControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.customInterfaceTabControl_MouseMove);
            this.customInterfaceTabControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.customInterfaceTabControl_MouseClick);
            this.customInterfaceTabControl.SelectedIndexChanged += new System.EventHandler(this.customInterfaceTabControl_SelectedIndexChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.menuInterfaceTree);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(352, 252);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "Menu / Interface";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // menuInterfaceTree
            // 
            this.menuInterfaceTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.menuInterfaceTree.CheckBoxes = true;
            this.menuInterfaceTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuInterfaceTree.Location = new System.Drawing.Point(3, 3);
            this.menuInterfaceTree.Margin = new System.Windows.Forms.Padding(0);
            this.menuInterfaceTree.Name = "menuInterfaceTree";
            treeNode1.Name = "NewMenu";
            treeNode1.Text = "New";
            treeNode2.Name = "OpenMenu";
            treeNode2.Text = "Open";
            treeNode3.Name = "MergeMenu";
            treeNode3.Text = "Merge";
            treeNode4.Name = "SaveMenu";
            treeNode4.Text = "Save";
            treeNode5.Name = "SaveAsMenu";
            treeNode5.Text = "Save As";
            treeNode6.Name = "ConnectPELVANIXMenu";
            treeNode6.Text = "Connect to PELVANIX System(s)";
            treeNode7.Name = "UpdatePELVANIXMenu";
            treeNode7.Text = "Update PELVANIX Configuration";
            treeNode8.Name = "MRUMenu";
            treeNode8.Text = "Most Recently Used Files";
            treeNode9.Name = "ExitMenu";
            treeNode9.Text = "Exit";
            treeNode10.Name = "FileMenu";
            treeNode10.Text = "File";
            treeNode11.Name = "CurrentCellMenu";
            treeNode11.Text = "Cell";
            treeNode12.Name = "CopyMenu";
            treeNode12.Text = "Copy";
            treeNode13.Name = "PasteMenu";
            treeNode13.Text = "Paste";
            treeNode14.Name = "RemoveRowMenu";
            treeNode14.Text = "Remove Row";
            treeNode15.Name = "RemoveColumnMenu";
            treeNode15.Text = "Remove Column";
            treeNode16.Name = "SelectAllMenu";
            treeNode16.Text = "Select All";
            treeNode17.Name = "EditMenu";
            treeNode17.Text = "Edit";
            treeNode18.Name = "InsertRowMenu";
            treeNode18.Text = "Row";
            treeNode19.Name = "InsertColumnMenu";
            treeNode19.Text = "Column";
            treeNode20.Name = "ReplicatedRowMenu";
            treeNode20.Text = "Replicated Row";
            treeNode21.Name = "CmdWindowMenu";
            treeNode21.Text = "Use Command Window";
            treeNode22.Name = "InsertMenu";
            treeNode22.Text = "Insert";
            treeNode23.Name = "NavLeftMenu";
            treeNode23.Text = "Navigate to Left Control";
            treeNode24.Name = "NavRightMenu";
            treeNode24.Text = "Navigate to Right Control";
            treeNode25.Name = "NavUpperMenu";
            treeNode25.Text = "Navigate to Upper Control";
            treeNode26.Name = "NavLowerMenu";
            treeNode26.Text = "Navigate to Lower Control";
            treeNode27.Name = "ViewMenu";
            treeNode27.Text = "View";
            treeNode28.Name = "CustomizeMenu";
            treeNode28.Text = "Customize Interface";
            treeNode29.Name = "ConfigMenu";
            treeNode29.Text = "Configuration";
            treeNode30.Name = "ManagementMenu";
            treeNode30.Text = "Management";
            treeNode31.Name = "Menu";
            treeNode31.Text = "Menu";
            treeNode32.Name = "HardwareTab";
            treeNode32.Text = "Hardware";
            treeNode33.Name = "GPIIOConfigTabPage";
            treeNode33.Text = "GPIs";
            treeNode34.Name = "TabbedPages";
            treeNode34.Text = "Tabbed Pages";
            this.menuInterfaceTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode31,
            treeNode34});
            this.menuInterfaceTree.ShowPlusMinus = false;
            this.menuInterfaceTree.Size = new System.Drawing.Size(346, 246);
            this.menuInterfaceTree.TabIndex = 8;
            this.menuInterfaceTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.menuInterfaceTree_AfterCheck);
            this.menuInterfaceTree.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.menuInterfaceTree_BeforeCollapse);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.page0Tree);
            this.tabPage4.ImageIndex = 1;
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(352, 252);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Table Columns - Page 1";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // page0Tree
            // 
            this.page0Tree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.page0Tree.CheckBoxes = true;
            this.page0Tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.page0Tree.Location = new System.Drawing.Point(3, 3);
            this.page0Tree.Name = "page0Tree";
            treeNode35.Name = "PELVANIXColActive";
            treeNode35.Text = "Active";
            treeNode36.Name = "PELVANIXColName";
            treeNode36.Text = "Name";
            treeNode37.Name = "PELVANIXColIPAddress";
            treeNode37.Text = "IP Address";
            treeNode38.Name = "PELVANIXInterfaceTable";
            treeNode38.Text = "PELVANIX Interface Devices";
            treeNode39.Name = "TSISystemColName";
            treeNode39.Text = "Name";
            treeNode40.Name = "TSISystemColIPAddress";
            treeNode40.Text = "IP Address";
            treeNode41.Name = "TSISystemTable";
            treeNode41.Text = "TSI1000 Systems";
            treeNode42.Name = "GPIInputColName";
            treeNode42.Text = "Name";
            treeNode43.Name = "GPIInputColNumber";
            treeNode43.Text = "Input Number";
            treeNode44.Name = "GPIInputColNormalState";
            treeNode44.Text = "Normal State";
            treeNode45.Name = "GPIInputColStartEvent";
            treeNode45.Text = "Start of Input Event";
            treeNode46.Name = "GPIInputColEndEvent";
            treeNode46.Text = "End of Input Event";
            treeNode47.Name = "GPIInputColOnTransition";
            treeNode47.Text = "On Transition Count";
            treeNode48.Name = "GPIInputColOffTransition";
            treeNode48.Text = "Off Transition Count";
            treeNode49.Name = "GPIInputColEventTimeout";
            treeNode49.Text = "Event Timeout";
            treeNode50.Name = "GPIInputColDebounce";
            treeNode50.Text = "Debounce Time";
            treeNode51.Name = "GPIInputConfigTable";
            treeNode51.Text = "GPI Input Configuration";
            treeNode52.Name = "GPIOutputColName";
            treeNode52.Text = "Name";
            treeNode53.Name = "GPIOutputColNumber";
            treeNode53.Text = "Output Number";
            treeNode54.Name = "GPIOutputColNormalState";
            treeNode54.Text = "Normal State";
            treeNode55.Name = "GPIOutputColSourceDevice";
            treeNode55.Text = "Control Source Device";
            treeNode56.Name = "GPIOutputColSourceItem";
            treeNode56.Text = "Control Source Item";
            treeNode57.Name = "GPIOutputColMonitoringStyle";
            treeNode57.Text = "Monitoring Style";
            treeNode58.Name = "GPIOutputColPulseTime";
            treeNode58.Text = "Pulse Time";
            treeNode59.Name = "GPIOutputConfigTable";
            treeNode59.Text = "GPI Output Configuration";
            treeNode60.Name = "GPIOutCtrlExpColName";
            treeNode60.Text = "Name";
            treeNode61.Name = "GPIOutCtrlExpColOperator";
            treeNode61.Text = "Operator";
            treeNode62.Name = "GPIOutCtrlExpColExpression";
            treeNode62.Text = "GPI Inputs/Expression";
            treeNode63.Name = "GPIOutputControlExpressionConfigTable";
            treeNode63.Text = "GPI Output Control Expression Configuration";
            this.page0Tree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode38,
            treeNode41,
            treeNode51,
            treeNode59,
            treeNode63});
            this.page0Tree.ShowPlusMinus = false;
            this.page0Tree.Size = new System.Drawing.Size(346, 246);
            this.page0Tree.TabIndex = 7;
            this.page0Tree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.page0Tree_AfterCheck);
            this.page0Tree.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.page0Tree_BeforeCollapse);
            // 
            // frmCustomInterface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 552);
            this.Controls.Add(this.fileLabel);
            this.Controls.Add(this.notesLabel);
            this.Controls.Add(this.customInterfaceTabControl);
            this.Controls.Add(this.AllHiddenButton);
            this.Controls.Add(this.AllVisibleButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.AddNewTablePageButton);
            this.Controls.Add(this.OKCustomInterfaceButton);
            this.Name = "frmCustomInterface";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Custom Interface Manager";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.customInterfaceTabControl.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// Container created in InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button OKCustomInterfaceButton;
        private System.Windows.Forms.Button AddNewTablePageButton;
        private System.Windows.Forms.Button openCustomInterfaceButton;
        private System.Windows.Forms.Button saveCustomInterfaceButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button AllVisibleButton;
        private System.Windows.Forms.Button AllHiddenButton;
        /// <summary>
        /// Tab 0 holds the menu tree; the later tabs are table pages matching pageList.
        /// </summary>
        private CSharpCustomTabControl.CustomTabControl customInterfaceTabControl;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        /// <summary>
        /// Holds the "Menu" and "TabbedPages" roots, which the save, load and button routines look
        /// up by name.
        /// </summary>
        private System.Windows.Forms.TreeView menuInterfaceTree;
        /// <summary>
        /// The first table page's tree and pageList[0]; added pages are cloned from the last page.
        /// </summary>
        private System.Windows.Forms.TreeView page0Tree;
        /// <summary>
        /// Close-button images; the CloseButtonStyle values are used directly as indexes into this
        /// list.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label notesLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button newCustomInterfaceButton;
        /// <summary>
        /// Updated only through UpdateFileName.
        /// </summary>
        private System.Windows.Forms.Label fileLabel;

        // -------------------------------------------------------------------------------
        //  ENUMERATIONS
        // -------------------------------------------------------------------------------
        private enum CloseButtonStyle
        {
            /// <summary>
            /// Index of "CloseIcon.bmp", shown on the selected tab.
            /// </summary>
            SELECTED = 0,
            /// <summary>
            /// Index of the inactive close icon, used for unselected table tabs and for new pages.
            /// </summary>
            UNSELECTED = 1,
            /// <summary>
            /// Index of the highlighted icon, shown while the pointer is over the close button.
            /// </summary>
            HIGHLIGHTED = 2
        }
        #endregion // initialization
    }
}
