/*
 * Drives the main form through the same handlers a user triggers: tree-node clicks, cell edits,
 * menu commands and header clicks. It then checks the tables, tree nodes, name-to-key dictionaries
 * and session flag those handlers change. Each test starts a form with TestForm.Start and usually
 * opens the example data file. It stops the form in a finally block, whether or not an assertion
 * fails. ClickNode, TypeIntoCell and Grid are internal, so the tally map tests reuse them to reach
 * the same grids.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyreDex.Tests
{
    public class TableEditingTests
    {
        // Clicks a tree node as the user does
        internal static void ClickNode(frmMain form, string tree, TreeNode node)
        {
            TreeView treeView = TestForm.Get<TreeView>(form, tree);
            TabControl areas = TestForm.Get<TabControl>(form, "areaSelectionTab");
            // The tree's parent is cast to a tab page of the area tab control, and that page is
            // selected first so the tree is on screen and its nodes get real bounds; the cast
            // throws if the tree sits anywhere else.
            areas.SelectedTab = (TabPage)treeView.Parent;
            node.EnsureVisible();
            // EnsureVisible can scroll or expand the tree, so messages are pumped to let the
            // layout settle before Bounds is read.
            TestForm.Pump(20);
            Rectangle bounds = node.Bounds;
            // The form's handler is called by name with a point two pixels inside the node's left
            // edge and halfway down its height, so the point falls on the node's row.
            TestForm.Call(form, tree + "_MouseClick", treeView, new MouseEventArgs(MouseButtons.Left, 1, bounds.X + 2, bounds.Y + bounds.Height / 2, 0));
        }

        // Types text into a cell and leaves it; false when the value is refused
        internal static bool TypeIntoCell(DataGridView grid, string column, int row, string text)
        {
            grid.Focus();
            // Setting CurrentCell ends any edit still open in another cell before this one is
            // entered.
            grid.CurrentCell = grid[grid.Columns[column].Index, row];
            // BeginEdit(true) selects the editor's whole text, so setting Text replaces the old
            // value rather than adding to it.
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // Marking the cell dirty makes EndEdit treat the typed text as a change and run it
            // through the grid's parsing and validation.
            grid.NotifyCurrentCellDirty(true);
            // EndEdit returns false when validation cancels it, and the cell stays in edit mode
            // holding the rejected text; callers then call CancelEdit to drop it.
            return grid.EndEdit();
        }

        internal static DynamicTableGridView Grid(frmMain form)
        {
            // Reads the form's currentGridView field, which names whichever table grid the form
            // treats as active.
            return TestForm.Get<DynamicTableGridView>(form, "currentGridView");
        }

        [Fact]
        public void EachTreeNodeShowsItsTable()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                TreeView hardware = TestForm.Get<TreeView>(form, "hardwareTree");
                TreeView gpis = TestForm.Get<TreeView>(form, "GPIInputTree");
                TreeView layouts = TestForm.Get<TreeView>(form, "layoutTree");
                // Each entry pairs a tree node with the grid it should bring forward and the exact
                // list that grid must be bound to; Assert.Same below checks reference identity, so
                // a grid bound to a copy of the list would fail.
                var expected = new List<(string tree, TreeNode node, string grid, object table)>
                {
                    ("hardwareTree", hardware.Nodes["PELVANIXDevicesNode"], "ParallelDeviceGridView", Tables.interfaceDevice4212List),
                    ("hardwareTree", hardware.Nodes["TSISystemsNode"], "TSIGridView", TSISystemList.tsiSystemList),
                    ("GPIInputTree", gpis.Nodes["GPIOutCfgNode"].Nodes[1], "GPIOutputCfgGridView", Tables.gpiOutList[1].GPIOutput),
                    ("GPIInputTree", gpis.Nodes["GPIInputCfgNode"].Nodes[0], "GPIInputCfgGridView", Tables.gpiInputList[0].GPIInput),
                    ("GPIInputTree", gpis.Nodes["GPIConfigExprNode"], "GPICfgExprGridView", Tables.gpiCfgControlExprList),
                    ("GPIInputTree", gpis.Nodes["MonitoringStylesNode"], "MonitorStyleListGridView", Tables.gpiMonitoringStyleList),
                    ("GPIInputTree", gpis.Nodes["MonitoringStylesNode"].Nodes[0], "MonitorStyleGridView", Tables.gpiMonitoringStyleList[0].GpiControlStyletruthTable),
                    ("layoutTree", layouts.Nodes["tallyMapsNode"], "monitorWallGridView", Tables.tallyMapList),
                };
                foreach (var step in expected)
                {
                    ClickNode(form, step.tree, step.node);
                    DynamicTableGridView grid = TestForm.Get<DynamicTableGridView>(form, step.grid);
                    // The named grid must also be the one the form records as current.
                    Assert.Same(grid, Grid(form));
                    Assert.Same(step.table, grid.DataSource);
                    // Each grid sits directly on a page of resourceTableTab, and that page must be
                    // the selected one.
                    Assert.Same(grid.Parent, TestForm.Get<TabControl>(form, "resourceTableTab").SelectedTab);
                    // Row count equal to list count means the grid shows no extra row for new
                    // entries.
                    Assert.Equal(((System.Collections.IList)step.table).Count, grid.Rows.Count);
                    // Only visible columns at indexes 1 to 8 are compared, and their headers must
                    // be the style's input names in order.
                    if (step.grid == "MonitorStyleGridView")
                    {
                        // The style's own inputs, under their names
                        Assert.Equal(new[] { "CAM", "VTR" }, grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && c.Index >= 1 && c.Index <= 8).Select(c => c.HeaderText));
                    }
                }
                // Hidden unique ID columns show the entry's key
                ClickNode(form, "hardwareTree", hardware.Nodes["PELVANIXDevicesNode"].Nodes[1]);
                // Column 0 is a hidden key column; clicking the second device's own node must
                // bring up the device grid with row 1 current and that device's PrimaryKey in the
                // cell.
                Assert.Equal(Tables.interfaceDevice4212List[1].PrimaryKey, Grid(form)[0, 1].Value);
                Assert.Equal(1, Grid(form).CurrentCell.RowIndex);
                // A node with no table of its own shows the blank page
                ClickNode(form, "GPIInputTree", gpis.Nodes["GPIInputCfgNode"]);
                // The input folder node itself has no table, so the blank page is selected
                // instead.
                Assert.Same(TestForm.Get<TabPage>(form, "blankTabPage"), TestForm.Get<TabControl>(form, "resourceTableTab").SelectedTab);

                // A plain click on a header, as the tree gets it, leaves the header unselected
                TreeNode header = gpis.Nodes["MonitoringStylesNode"];
                // The point is 40 pixels into the header's bounds, on its text, and a single left
                // click.
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, header.Bounds.X + 40, header.Bounds.Y + 2, 0);
                // OnMouseDown and OnMouseClick are called on the tree in the order the control
                // receives them, so the tree's own selection handling runs.
                TestForm.Call(gpis, "OnMouseDown", click);
                TestForm.Call(gpis, "OnMouseClick", click);
                // NodeIsSelected is called on the tree by name and must report the header as not
                // selected.
                Assert.False((bool)TestForm.Call(gpis, "NodeIsSelected", header));
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void ATypedNameRenamesTheEntryItsHashAndItsNode()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                TreeNode tsiNode = TestForm.Get<TreeView>(form, "hardwareTree").Nodes["TSISystemsNode"];
                ClickNode(form, "hardwareTree", tsiNode);

                // Row 0 of the TSI grid is the entry named Studio A in the example, as the
                // dictionary checks below confirm.
                Assert.True(TypeIntoCell(Grid(form), "TSINameColumn", 0, "Studio Z"));

                // One typed name must reach the list entry, the child tree node's text and the
                // name dictionary.
                Assert.Equal("Studio Z", TSISystemList.tsiSystemList[0].Name);
                Assert.Equal("Studio Z", tsiNode.Nodes[0].Text);
                // The name dictionary is rekeyed, with the new name present and the old one gone.
                Assert.True(form.namePKTables.tsiSystems.ContainsKey("Studio Z"));
                Assert.False(form.namePKTables.tsiSystems.ContainsKey("Studio A"));
                Assert.True(Session.Modified);
                // Messages are pumped before the caption is checked for the asterisk that marks
                // unsaved changes.
                TestForm.Pump(50);
                Assert.Contains("*", form.Text);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void ADuplicateNameABadAddressAndANonNumberAreRefused()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                ClickNode(form, "hardwareTree", TestForm.Get<TreeView>(form, "hardwareTree").Nodes["PELVANIXDevicesNode"]);
                DynamicTableGridView grid = Grid(form);

                // AnswerDialogs returns the dialogs shown while the action ran, and exactly one
                // per refusal is expected. Rack1 already names row 0, so typing it into row 1 is a
                // duplicate.
                Assert.Single(TestForm.AnswerDialogs(() => Assert.False(TypeIntoCell(grid, "ParallelDeviceNameColumn", 1, "Rack1"))));
                Assert.Single(TestForm.AnswerDialogs(() => Assert.False(TypeIntoCell(grid, "ParallelDeviceNameColumn", 1, ""))));
                // 300 is out of range for a dotted address part, so the address is refused.
                Assert.Single(TestForm.AnswerDialogs(() => Assert.False(TypeIntoCell(grid, "ParallelDeviceIPAddressColumn", 1, "10.20.300.1"))));
                // The failed EndEdit left the editor open with bad text; cancelling it keeps that
                // text from reaching the next edit.
                grid.CancelEdit();
                Assert.Equal("Rack2", Tables.interfaceDevice4212List[1].Name);
                Assert.Equal("10.20.0.22", Tables.interfaceDevice4212List[1].ParallelIPAddress);

                ClickNode(form, "GPIInputTree", TestForm.Get<TreeView>(form, "GPIInputTree").Nodes["GPIInputCfgNode"].Nodes[0]);
                // x1 is not a number, so the GPI input address column refuses it.
                Assert.Single(TestForm.AnswerDialogs(() => Assert.False(TypeIntoCell(Grid(form), "GPIInputAddressColumn", 0, "x1"))));
                Grid(form).CancelEdit();
                Assert.Equal("1", Tables.gpiInputList[0].GPIInput[0].Address);
                // None of the refusals changed stored data or set the modified flag.
                Assert.False(Session.Modified);

                // An emptied expression lists nothing any more
                ClickNode(form, "GPIInputTree", TestForm.Get<TreeView>(form, "GPIInputTree").Nodes["GPIConfigExprNode"]);
                // Clearing an expression is accepted, unlike clearing a device name, and it resets
                // the parsed state to list type NONE with no items.
                Assert.True(TypeIntoCell(Grid(form), "GPICfgExpressionColumn", 0, ""));
                Assert.Equal(GPICfgControlExpression.ItemListTypes.NONE, Tables.gpiCfgControlExprList[0].ListType);
                Assert.Equal(0, Tables.gpiCfgControlExprList[0].ExpressionItemCount);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void ANewDeviceGetsItsUnitsAndARemovedOneTakesThemAway()
        {
            frmMain form = TestForm.Start();
            try
            {
                // No file is opened, so the device list starts empty and the row added below is
                // the only device.
                TreeView gpis = TestForm.Get<TreeView>(form, "GPIInputTree");
                ClickNode(form, "hardwareTree", TestForm.Get<TreeView>(form, "hardwareTree").Nodes["PELVANIXDevicesNode"]);
                // Adding a device row also creates one GPI input unit and one output unit bound to
                // that device. It adds the device to discoverableTXIs and adds a node named after
                // it under each GPI folder.
                TestForm.Click(form, "rowsToolStripMenuItem_Click");

                Parallel4212Device device = Tables.interfaceDevice4212List.Single();
                Assert.Same(device, Tables.gpiInputList.Single().InterfaceUnit);
                Assert.Same(device, Tables.gpiOutList.Single().InterfaceUnit);
                Assert.Contains(device, form.discoverableTXIs);
                Assert.Equal(device.Name, gpis.Nodes["GPIInputCfgNode"].Nodes[0].Text);
                Assert.Equal(device.Name, gpis.Nodes["GPIOutCfgNode"].Nodes[0].Text);

                // A cell in row 0 is made current so the remove command has a row to act on.
                Grid(form).CurrentCell = Grid(form)[2, 0];
                TestForm.Click(form, "removeRowToolStripMenuItem_Click");

                // Removal takes away everything the add created: both units, the discoverable
                // entry and the tree nodes.
                Assert.Empty(Tables.interfaceDevice4212List);
                Assert.Empty(Tables.gpiInputList);
                Assert.Empty(Tables.gpiOutList);
                Assert.Empty(form.discoverableTXIs);
                Assert.Empty(gpis.Nodes["GPIInputCfgNode"].Nodes);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void AStyleOutputChangeUpdatesItsBitmapAndAColumnIsRenamed()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                GPICfgControlStyle style = Tables.gpiMonitoringStyleList[0];
                ClickNode(form, "GPIInputTree", TestForm.Get<TreeView>(form, "GPIInputTree").Nodes["MonitoringStylesNode"].Nodes[0]);
                DynamicTableGridView grid = Grid(form);
                // Before any change, row 1 of column 2 shows 1 in the example's first style.
                Assert.Equal("1", grid[2, 1].FormattedValue);

                // Setting Value directly, with no edit, is enough for the output change to be
                // written into the style's ResultBitmap.
                grid[grid.Columns["MonitorStyleOutputColumn"].Index, 0].Value = "ON";
                Assert.Equal(15, style.ResultBitmap[0]);
                // A cleared comment is dropped from the style
                Assert.True(TypeIntoCell(grid, "MonStyleGridViewCommentCol", 3, ""));
                // A cleared comment removes the row's key from CommentList rather than storing an
                // empty string.
                Assert.False(style.CommentList.ContainsKey(3));

                // A double-click on the column's header, as the grid gets it
                Rectangle header = grid.GetCellDisplayRectangle(2, -1, false);
                // The header double-click opens a dialog, which AnswerDialogs closes with OK after
                // putting MIC into its only text box. InputColNameList is indexed by grid column,
                // so entry 2 and column 2's header both change.
                TestForm.AnswerDialogs(() => TestForm.Call(grid, "OnMouseDoubleClick",
                    new MouseEventArgs(MouseButtons.Left, 2, header.X + 5, header.Y + 5, 0)), DialogResult.OK,
                    dialog => dialog.Controls.OfType<TextBox>().Single().Text = "MIC");
                Assert.Equal("MIC", style.InputColNameList[2]);
                Assert.Equal("MIC", grid.Columns[2].HeaderText);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }
    }
}
