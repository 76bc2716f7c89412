/*
 * Exercises the tally map editor: a grid of crosspoints between an input axis and an output axis,
 * with its context menu, strip buttons and drag and drop of GPI tree nodes. It also covers saving
 * and reloading layouts and sending changes to a connected device. Most tests open the example
 * file and show its first layout through the Layouts tree. They then act on the grid by calling
 * its mouse, paint and drag handlers by name with computed coordinates. Results are read back as a
 * crosspoint string from the grid overlay and as each output's list of assigned inputs. Tests that
 * change Config flags save the old value and restore it in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyreDex.Tests
{
    public class TallyMapTests
    {
        // Opens the example and shows its map "Main Matrix": inputs CAM1 (locked), CAM2 down the
        // side, outputs TALLY1, TALLY2 (locked) across the top, CAM1 mapped to TALLY1
        private static frmMain StartOnMap()
        {
            frmMain form = TestForm.Start();
            FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
            ShowMap(form, 0);
            return form;
        }

        // Double-clicks the layout's node in the Layouts tree, as the tree gets the double-click
        private static void ShowMap(frmMain form, int index)
        {
            TreeView layouts = TestForm.Get<TreeView>(form, "layoutTree");
            TreeNode node = layouts.Nodes["tallyMapsNode"].Nodes[index];
            // The node is clicked first so the tree has it selected, then the double-click goes to
            // the tree's own handler two pixels inside the node.
            TableEditingTests.ClickNode(form, "layoutTree", node);
            TestForm.Call(layouts, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, node.Bounds.X + 2, node.Bounds.Y + 2, 0));
        }

        private static TallyMapControl ShownMap(frmMain form)
        {
            // The editor strip's TallyMapControl is the layout currently being edited.
            return TestForm.Get<TallyMapLayoutEditorControlStrip>(form, "tallyMapLayoutEditorControlStrip").TallyMapControl;
        }

        private static void ClickCell(TallyMapControl map, int row, int col, MouseButtons button = MouseButtons.Left)
        {
            // The grid's scroll position is added to the computed point, and the 15-pixel offset
            // places the point inside the cell rather than on its edge; unscrolled, row 1, column
            // 0 becomes x 15, y TALLYMAP_GRID_HEIGHT + 15.
            Point scroll = map.GetGridScrollPos();
            TestForm.Call(map.GridControl, "OnMouseClick", new MouseEventArgs(button, 1,
                col * TallyMapGridOverlay.TALLYMAP_GRID_WIDTH + 15 + scroll.X, row * TallyMapGridOverlay.TALLYMAP_GRID_HEIGHT + 15 + scroll.Y, 0));
        }

        // Right-clicks the cell and chooses the command from the map's menu
        private static void MenuCommand(TallyMapControl map, int row, int col, string text)
        {
            // The right click picks the cell the menu commands then act on.
            ClickCell(map, row, col, MouseButtons.Right);
            ContextMenuStrip menu = map.GetGridOverlay().RightClickMenu;
            // The item is matched on its exact text, ampersand included, and Single throws if no
            // item or several items match.
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
            // The menu is closed so it does not stay open into the next command.
            menu.Close();
        }

        private static void StripButton(frmMain form, string text)
        {
            // Single throws unless exactly one strip item has this text.
            TestForm.Get<TallyMapLayoutEditorControlStrip>(form, "tallyMapLayoutEditorControlStrip").Items
                .Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
        }

        // The grid's crosspoints, a row a part: "x." is a row whose first cell is set
        private static string Crosspoints(TallyMapControl map)
        {
            // Rows come from the overlay's row items and columns from its column items. The same
            // mapping therefore reads transposed after the axes are switched: CAM2 to TALLY1 is
            // ..|x. with inputs down and .x|.. with inputs across.
            TallyMapGridOverlay grid = map.GetGridOverlay();
            return string.Join("|", Enumerable.Range(0, grid.GetRowItems().Count).Select(r =>
                new string(Enumerable.Range(0, grid.GetColumnItems().Count).Select(c => grid.CrosspointSelected(r, c) ? 'x' : '.').ToArray())));
        }

        private static string[] Names(TallyMapAxisOverlay axis)
        {
            // Axis items are cast to GPIOEntry, so an axis holding anything else makes Cast throw.
            return axis.GetItems().Cast<GPIOEntry>().Select(e => e.Name).ToArray();
        }

        private static string[] Inputs(GPIOutputCfg output)
        {
            // Names come back in assignment order, which the select-mode checks rely on.
            return output.GPIInputAssignments.Select(i => i.Name).ToArray();
        }

        // A drag of these GPI tree nodes, made as the tree's ItemDrag makes it
        private static DragEventArgs Drag(IEnumerable<TreeNode> nodes)
        {
            // Each node whose name maps to a known type adds its Tag, text and type to one shared
            // drag object.
            DragDropObject dragObject = new DragDropObject();
            foreach (TreeNode node in nodes)
            {
                DragDropObjectType type = NodeName.ConvertToDragDropType(node.Name);
                if (type != DragDropObjectType.UNKNOWN)
                {
                    dragObject.AddObjectReference(node.Tag, node.Text, type);
                }
            }
            // The data object wraps the drag object itself; Copy is the allowed effect and Effect
            // starts at None, so the OnDragOver under test is what sets it.
            return new DragEventArgs(new DataObject(dragObject), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
        }

        private static TreeNode GPINode(frmMain form, string folder, int unit, int item)
        {
            // unit and item are node indexes: the unit node under the folder, then the entry under
            // that unit.
            return TestForm.Get<TreeView>(form, "GPIInputTree").Nodes[folder].Nodes[unit].Nodes[item];
        }

        private static Bitmap Paint(Control control)
        {
            // OnPaint draws into an offscreen bitmap the size of the control, so pixels can be
            // checked without showing the control; the caller disposes the bitmap.
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                TestForm.Call(control, "OnPaint", new PaintEventArgs(g, new Rectangle(Point.Empty, control.Size)));
            }
            return bitmap;
        }

        [Fact]
        public void ViewAndDoubleClickShowTheMapWithItsAxesAndCrosspoints()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                // Each layout owns its map control; it is fetched before being shown, so the
                // checks below prove the same instance is placed on the map tab.
                TallyMapControl map = Tables.tallyMapList[0].GetTallyMapControl();
                TabControl tabs = TestForm.Get<TabControl>(form, "resourceTableTab");
                TabPage mapTab = TestForm.Get<TabPage>(form, "tallyMapGridTab");
                TableEditingTests.ClickNode(form, "layoutTree", TestForm.Get<TreeView>(form, "layoutTree").Nodes["tallyMapsNode"]);
                DynamicTableGridView names = TableEditingTests.Grid(form);
                // Row 0's View button in the layouts grid is pressed by calling the form's cell
                // content handler.
                TestForm.Call(form, "monitorWallGridView_CellContentClick", names, new DataGridViewCellEventArgs(names.Columns["MonitorWallViewButtonColumn"].Index, 0));

                Assert.Same(mapTab, tabs.SelectedTab);
                Assert.Same(mapTab, map.Parent);
                Assert.Same(map, ShownMap(form));
                // The separate tallyMapWall control stays hidden while a layout is edited on the
                // tab.
                Assert.False(TestForm.Get<TallyMapControl>(form, "tallyMapWall").Visible);
                Assert.Equal(map.ClientRectangle, form.GetLayoutViewRectangle());

                // Showing the same layout again by double-click reuses its control.
                ShowMap(form, 0);
                Assert.Same(mapTab, tabs.SelectedTab);
                Assert.Same(map, ShownMap(form));
                // The form is activated first so the navigate command can move focus into the map.
                form.Activate();
                TestForm.Click(form, "navigateToRightControlToolStripMenuItem_Click");
                Assert.True(map.ContainsFocus);
                Assert.Equal(new[] { "CAM1", "CAM2" }, Names(map.GetInputAxisOverlay()));
                Assert.Equal(new[] { "TALLY1", "TALLY2" }, Names(map.GetOutputAxisOverlay()));
                // Inputs run down the side by default.
                Assert.Equal(TallyMapAxisOverlay.Orientation.VERTICAL, map.GetInputAxisOverlay().AxisOrientation);
                // x.|.. is CAM1 mapped to TALLY1, the example's one crosspoint.
                Assert.Equal("x.|..", Crosspoints(map));
                // The crosspoint is drawn in its cell and not in an empty one
                using (Bitmap grid = Paint(map.GridControl))
                {
                    Assert.NotEqual(grid.GetPixel(15, 15), grid.GetPixel(45, 45));
                }

                // The mouse over a cell selects it and highlights its input and output
                TestForm.Call(map.GridControl, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 15, 45, 0));
                Assert.Equal(1, map.GetGridOverlay().selectedRow);
                Assert.Equal(0, map.GetGridOverlay().selectedCol);
                Assert.Equal(1, TestForm.Get<int>(map.GetInputAxisOverlay(), "_highlightedIndex"));
                Assert.Equal(0, TestForm.Get<int>(map.GetOutputAxisOverlay(), "_highlightedIndex"));
                // Painting again with a cell selected exercises the highlight drawing; the bitmap
                // is only disposed.
                Paint(map.GridControl).Dispose();
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void ClickingACellMapsItsInputToItsOutputAndClickingAgainUnmaps()
        {
            frmMain form = StartOnMap();
            try
            {
                TallyMapControl map = ShownMap(form);
                TreeNode outputs = TestForm.Get<TreeView>(form, "GPIInputTree").Nodes["GPIOutCfgNode"].Nodes[0];

                // With the select mode as configured, the click on CAM2/TALLY1 moves TALLY1 from
                // CAM1 to CAM2, giving ..|x.
                ClickCell(map, 1, 0);
                Assert.Equal("..|x.", Crosspoints(map));
                Assert.True(Session.Modified);
                // Row 0 of the first output unit is TALLY1, and its source columns now name the
                // map and the item.
                TableEditingTests.ClickNode(form, "GPIInputTree", outputs);
                DynamicTableGridView grid = TableEditingTests.Grid(form);
                Assert.Equal("Tally Map", grid["GPIOutSrcDeviceColumn", 0].FormattedValue);
                Assert.Equal("2", grid["GPIOutSrcItemColumn", 0].FormattedValue);

                // Clicking the tree node switched the tab to the output grid, so the layout is
                // shown again before the next click.
                ShowMap(form, 0);
                ClickCell(map, 1, 0);
                Assert.Equal("..|..", Crosspoints(map));
                TableEditingTests.ClickNode(form, "GPIInputTree", outputs);
                // With the crosspoint gone, the source item is empty; grid is still the right
                // object because the same node brings back the same grid.
                Assert.Equal("", grid["GPIOutSrcItemColumn", 0].FormattedValue);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void TheMapMenuSelectsDiagonalVerticalAndHorizontalCrosspointsAndRemovesThemAll()
        {
            // The select mode is a global setting, so it is saved here and restored in finally.
            bool singleSelect = Config.TallyMapSingleSelect;
            frmMain form = StartOnMap();
            try
            {
                // Inputs CAM1, CAM2, VTR1 down; outputs TALLY1, TALLY2 (locked), LAMP1 across, all
                // of them Local before the map takes them
                TallyMapControl map = ShownMap(form);
                Tables.GetGPIOutput("Rack1::TALLY2").ControlSourceDevice = GPIOutputCfg.CTRL_DEV_LOCAL;
                Tables.GetGPIOutput("Rack2::LAMP1").ControlSourceDevice = GPIOutputCfg.CTRL_DEV_LOCAL;
                // Items added straight to the map put VTR1 in row 2 and LAMP1 in column 2.
                map.AddAxisItem(Tables.GetGPIInput("Rack2::VTR1"));
                map.AddAxisItem(Tables.GetGPIOutput("Rack2::LAMP1"));
                Config.TallyMapSingleSelect = false;

                // Diagonal maps row i to column i, but column 1 is the locked TALLY2 and stays
                // unset, giving x..|...|..x.
                MenuCommand(map, 0, 0, "Select &Diagonal Crosspoints");
                Assert.Equal("x..|...|..x", Crosspoints(map));
                // Vertical from column 2 sets every row in that column, so LAMP1 takes all three
                // inputs: x.x|..x|..x.
                MenuCommand(map, 0, 2, "Select &Vertical Crosspoints");
                Assert.Equal("x.x|..x|..x", Crosspoints(map));
                // Horizontal from row 1 sets CAM2 on each unlocked output, columns 0 and 2, and
                // leaves TALLY2 alone.
                MenuCommand(map, 1, 0, "Select &Horizontal Crosspoints");
                Assert.Equal("x.x|x.x|..x", Crosspoints(map));

                // Removed in the default single select mode, outputs with several inputs too
                Config.TallyMapSingleSelect = true;
                // Remove All clears LAMP1's three inputs even with single select on.
                MenuCommand(map, 2, 2, "&Remove All Crosspoints");
                Assert.Equal("...|...|...", Crosspoints(map));
            }
            finally
            {
                Config.TallyMapSingleSelect = singleSelect;
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void SwitchingAndFreezingTheAxesKeepsTheMapping()
        {
            frmMain form = StartOnMap();
            try
            {
                TallyMapControl map = ShownMap(form);
                // Row 1, column 0 maps CAM2 to TALLY1, giving ..|x.
                ClickCell(map, 1, 0);

                StripButton(form, "Switch Input and Output Axis");
                Assert.Equal(TallyMapAxisOverlay.Orientation.HORIZONTAL, map.GetInputAxisOverlay().AxisOrientation);
                // With inputs across, the same crosspoint reads .x|..
                Assert.Equal(".x|..", Crosspoints(map));

                StripButton(form, "Freeze Axes");
                Assert.True(map.FreezeAxisFlag);
                // Freezing leaves the mapping and orientation as they were.
                Assert.Equal(".x|..", Crosspoints(map));

                // The menu's switch still works while the axes are frozen and does not clear the
                // freeze flag.
                MenuCommand(map, 0, 0, "&Switch Input and Output Axis");
                Assert.Equal(TallyMapAxisOverlay.Orientation.VERTICAL, map.GetInputAxisOverlay().AxisOrientation);
                Assert.True(map.FreezeAxisFlag);
                Assert.Equal("..|x.", Crosspoints(map));
                // A click still reaches the cell under it
                ClickCell(map, 1, 0);
                // Row 1, column 0 is CAM2/TALLY1 again, and clicking a set crosspoint unmaps it.
                Assert.Equal("..|..", Crosspoints(map));
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void ANewLayoutTakesTheInputsAndOutputsDroppedOnIt()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                TreeNode layoutsNode = TestForm.Get<TreeView>(form, "layoutTree").Nodes["tallyMapsNode"];
                TableEditingTests.ClickNode(form, "layoutTree", layoutsNode);
                DynamicTableGridView names = TableEditingTests.Grid(form);
                // The current cell is cleared before the add command; the example has one layout,
                // so the list and tree then hold two.
                names.CurrentCell = null;
                TestForm.Click(form, "rowsToolStripMenuItem_Click");

                Assert.Equal(2, Tables.tallyMapList.Count);
                Assert.Equal(2, layoutsNode.Nodes.Count);
                // Row 1's View button shows the new layout, which must be the control owned by
                // tallyMapList[1].
                TestForm.Call(form, "monitorWallGridView_CellContentClick", names, new DataGridViewCellEventArgs(names.Columns["MonitorWallViewButtonColumn"].Index, 1));
                TallyMapControl map = ShownMap(form);
                Assert.Same(Tables.tallyMapList[1].GetTallyMapControl(), map);

                // Two inputs and one output of the first units are dragged together in one drag
                // object.
                DragEventArgs drag = Drag(new[] { GPINode(form, "GPIInputCfgNode", 0, 0), GPINode(form, "GPIInputCfgNode", 0, 1), GPINode(form, "GPIOutCfgNode", 0, 0) });
                TestForm.Call(map, "OnDragOver", drag);
                Assert.Equal(DragDropEffects.Copy, drag.Effect);
                // Dropped on the map itself, the items are sorted by kind: inputs to the input
                // axis and outputs to the output axis.
                TestForm.Call(map, "OnDragDrop", drag);

                Assert.Equal(new[] { "CAM1", "CAM2" }, Names(map.GetInputAxisOverlay()));
                Assert.Equal(new[] { "TALLY1" }, Names(map.GetOutputAxisOverlay()));
                Assert.True(Session.Modified);
                // TALLY1 is mapped to CAM1 on the other layout already
                Assert.Equal("x|.", Crosspoints(map));
                // The click makes CAM2 TALLY1's input, which this layout now shows as .|x.
                ClickCell(map, 1, 0);
                Assert.Equal(".|x", Crosspoints(map));
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void SaveAndReopenKeepLayoutsLocksAndCrosspoints()
        {
            frmMain form = StartOnMap();
            // GetTempFileName creates an empty file, which finally deletes.
            string file = Path.GetTempFileName();
            try
            {
                // Multi select on CAM2/TALLY1 adds CAM2 alongside CAM1.
                MenuCommand(ShownMap(form), 1, 0, "Multi Select Crosspoints");
                StripButton(form, "Switch Input and Output Axis");
                StripButton(form, "Freeze Axes");
                TableEditingTests.ClickNode(form, "layoutTree", TestForm.Get<TreeView>(form, "layoutTree").Nodes["tallyMapsNode"]);
                TestForm.Click(form, "rowsToolStripMenuItem_Click");
                // The added layout's name is not fixed here, so it is found as the one not named
                // Main Matrix.
                string added = Tables.tallyMapList.Single(m => m.Name != "Main Matrix").Name;

                Assert.True(form.SaveSessionFile(file));
                // The New command runs before the file is reopened, so the checks below read what
                // the reload built.
                TestForm.Click(form, "newToolStripMenuItem_Click");
                FileMenuTests.Open(form, file);

                Assert.NotNull(Tables.GetTallyMap(added).GetTallyMapControl());
                TallyMapControl map = Tables.GetTallyMap("Main Matrix").GetTallyMapControl();
                Assert.Equal(TallyMapAxisOverlay.Orientation.HORIZONTAL, map.GetInputAxisOverlay().AxisOrientation);
                Assert.True(map.FreezeAxisFlag);
                // Lock state is kept per axis item: CAM1 and TALLY2 are locked, CAM2 and TALLY1
                // are not.
                Assert.True(map.GetInputAxisOverlay().GetAxisItemProperty(Tables.GetGPIInput("Rack1::CAM1")).IsLocked());
                Assert.False(map.GetInputAxisOverlay().GetAxisItemProperty(Tables.GetGPIInput("Rack1::CAM2")).IsLocked());
                Assert.True(map.GetOutputAxisOverlay().GetAxisItemProperty(Tables.GetGPIOutput("Rack1::TALLY2")).IsLocked());
                Assert.False(map.GetOutputAxisOverlay().GetAxisItemProperty(Tables.GetGPIOutput("Rack1::TALLY1")).IsLocked());
                // TALLY1 keeps both of its inputs
                Assert.Equal(new[] { "CAM1", "CAM2" }, Inputs(Tables.GetGPIOutput("Rack1::TALLY1")));
                // With inputs across, TALLY1's row shows both of its inputs: xx|..
                Assert.Equal("xx|..", Crosspoints(map));
            }
            finally
            {
                TestForm.Stop(form);
                File.Delete(file);
            }
        }

        [Fact]
        public void ALinkTwoLayoutsShareIsSetWhenOpened()
        {
            // A second layout that also holds CAM1, TALLY1 and their link; elements the loader
            // does not know, in the layouts and in this layout, are passed over
            string file = Path.GetTempFileName();
            // The example is rewritten as text: one replace adds a Second entry to tally_maps. The
            // other adds a layout_note and a Second layout holding a note, TALLY1, CAM1 and a
            // crosspoint at 0,0.
            File.WriteAllText(file, File.ReadAllText(TestForm.DataFile("example.tx2"))
                .Replace("</tally_maps>", "<tally_map_entry><name>Second</name></tally_map_entry></tally_maps>")
                .Replace("</tally_map_layouts>", "<layout_note>x</layout_note><tally_map_entry><name>Second</name><note><text>x</text></note>" +
                    "<output_device name=\"Rack1::TALLY1\" type=\"GPIOutputConfiguration\" />" +
                    "<input_device name=\"Rack1::CAM1\" type=\"GPIInputConfiguration\" /><crosspoints y=\"0\" x=\"0\" /></tally_map_entry></tally_map_layouts>"));
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, file);

                // The link in Second matches the one already in the example, so TALLY1 ends up
                // with CAM1 once rather than twice.
                Assert.Equal(new[] { "CAM1" }, Inputs(Tables.GetGPIOutput("Rack1::TALLY1")));
                // Second's one-cell grid shows the link as set.
                Assert.Equal("x", Crosspoints(Tables.GetTallyMap("Second").GetTallyMapControl()));
            }
            finally
            {
                TestForm.Stop(form);
                File.Delete(file);
            }
        }

        [Fact]
        public void ALockedOutputIgnoresClicksAndTheSelectModeDecidesWhetherAClickReplacesOrAdds()
        {
            bool singleSelect = Config.TallyMapSingleSelect;
            frmMain form = StartOnMap();
            try
            {
                TallyMapControl map = ShownMap(form);
                GPIOutputCfg tally1 = Tables.GetGPIOutput("Rack1::TALLY1");
                GPIOutputCfg tally2 = Tables.GetGPIOutput("Rack1::TALLY2");
                // TALLY2 is made Local; it is locked on this map, so the click at row 1, column 1
                // must leave it Local with no inputs.
                tally2.ControlSourceDevice = GPIOutputCfg.CTRL_DEV_LOCAL;
                ClickCell(map, 1, 1);
                Assert.Equal(GPIOutputCfg.CTRL_DEV_LOCAL, tally2.ControlSourceDevice);
                Assert.Empty(tally2.GPIInputAssignments);

                // Single select: a click replaces, the menu's multi select adds, and a click on one
                // of several inputs keeps only that one
                ClickCell(map, 1, 0);
                Assert.Equal(new[] { "CAM2" }, Inputs(tally1));
                MenuCommand(map, 0, 0, "Multi Select Crosspoints");
                Assert.Equal(new[] { "CAM2", "CAM1" }, Inputs(tally1));
                ClickCell(map, 0, 0);
                Assert.Equal(new[] { "CAM1" }, Inputs(tally1));

                // Multi select: a click adds or removes, the menu's single select replaces
                Config.TallyMapSingleSelect = false;
                // With multi select on, a click toggles: CAM2 is appended after CAM1, then
                // clicking CAM1 removes it.
                ClickCell(map, 1, 0);
                Assert.Equal(new[] { "CAM1", "CAM2" }, Inputs(tally1));
                ClickCell(map, 0, 0);
                Assert.Equal(new[] { "CAM2" }, Inputs(tally1));
                // The menu's single select replaces CAM2 with CAM1 even while multi select is on.
                MenuCommand(map, 0, 0, "Single Select Crosspoint");
                Assert.Equal(new[] { "CAM1" }, Inputs(tally1));
            }
            finally
            {
                Config.TallyMapSingleSelect = singleSelect;
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void OnlyNewGPIItemsAreAddedAndAnAxisTakesOnlyItsOwnKind()
        {
            frmMain form = StartOnMap();
            try
            {
                TallyMapControl map = ShownMap(form);
                // A layout dragged from the Layouts tree
                DragEventArgs layout = new DragEventArgs(new DataObject(Tables.tallyMapList[0]), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
                TestForm.Call(map, "OnDragOver", layout);
                Assert.Equal(DragDropEffects.None, layout.Effect);
                TestForm.Call(map, "OnDragDrop", layout);
                Assert.False(Session.Modified);

                // CAM1 is there already; the input axis takes VTR1 and not the output LAMP1
                DragEventArgs mixed = Drag(new[] { GPINode(form, "GPIInputCfgNode", 0, 0), GPINode(form, "GPIInputCfgNode", 1, 0), GPINode(form, "GPIOutCfgNode", 1, 0) });
                // Dropped on the input axis control rather than the map, only GPI inputs are
                // taken, and CAM1 is not added twice.
                TestForm.Call(map.InputAxisControl, "OnDragDrop", mixed);
                Assert.Equal(new[] { "CAM1", "CAM2", "VTR1" }, Names(map.GetInputAxisOverlay()));
                Assert.Equal(new[] { "TALLY1", "TALLY2" }, Names(map.GetOutputAxisOverlay()));
                // VTR1's new row starts unmapped, so the grid reads x.|..|..
                Assert.Equal("x.|..|..", Crosspoints(map));
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void WithIncrementalUpdatesAClickSendsAValidOutputToItsConnectedDevice()
        {
            // The incremental update flag is global, so it is saved and restored in finally.
            bool incremental = Config.IncrementalPELVANIXUpdate;
            // The device object is started before the form connects, and its GetLog later lists
            // the lines it received.
            PelvanixDevice.StandInDevice standIn = new PelvanixDevice.StandInDevice { Output = null };
            standIn.Start();
            frmMain form = StartOnMap();
            try
            {
                TallyMapControl map = ShownMap(form);
                Parallel4212Device rack1 = Tables.interfaceDevice4212List[0];
                // Connecting may show dialogs, which AnswerDialogs answers; WaitFor polls until
                // Rack1's TCP link reports connected.
                TestForm.AnswerDialogs(() =>
                {
                    TestForm.Click(form, "connectPELVANIXMenuItem_Click");
                    Assert.True(TestForm.WaitFor(() => rack1.GetTCPNetwork() != null && rack1.GetTCPNetwork().IsConnected()));
                });
                Config.IncrementalPELVANIXUpdate = true;
                // sent selects the logged lines for GPI output address 0, the first output.
                Func<string[]> sent = () => standIn.GetLog().Where(line => line.Contains("GPI_OUTPUT address=0 ")).ToArray();

                // Mapping CAM2 to TALLY1 must send one line for address 0, and that line must
                // contain items(1)=[1].
                ClickCell(map, 1, 0);
                Assert.True(TestForm.WaitFor(() => sent().Length == 1, 5000));
                Assert.Contains("items(1)=[1]", sent()[0]);

                // VTR1 is an input of Rack2, so TALLY1 is not valid and is not sent
                map.AddAxisItem(Tables.GetGPIInput("Rack2::VTR1"));
                // The mapping is still made locally, but nothing new is sent; the 500 ms pump
                // gives any send time to arrive before counting.
                ClickCell(map, 2, 0);
                Assert.Equal(new[] { "VTR1" }, Inputs(Tables.GetGPIOutput("Rack1::TALLY1")));
                TestForm.Pump(500);
                Assert.Single(sent());
            }
            finally
            {
                Config.IncrementalPELVANIXUpdate = incremental;
                // Closing the form closes the link, so the stopped device is not reported lost
                TestForm.Stop(form);
                standIn.Stop();
            }
        }
    }
}
