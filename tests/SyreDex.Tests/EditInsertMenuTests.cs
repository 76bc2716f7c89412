/*
 * Drives the main form through the Edit and Insert menu handlers, keyboard shortcuts, clipboard,
 * command window and drag and drop, then checks the resulting tables, tree nodes and grid. Most
 * tests open example.tx2 and select Rack1's inputs, CAM1 and CAM2, which are the starting point of
 * the name lists and counts expected below. Handlers are called by name through TestForm, dialogs
 * are answered through TestForm.AnswerDialogs, and each test stops the form in a finally block so
 * that a failed assertion does not leave it running.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyreDex.Tests
{
    public class EditInsertMenuTests
    {
        // Opens the example and shows Rack1's GPI inputs
        private static frmMain StartOnInputs()
        {
            frmMain form = TestForm.Start();
            FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
            TableEditingTests.ClickNode(form, "GPIInputTree", TestForm.Get<TreeView>(form, "GPIInputTree").Nodes["GPIInputCfgNode"].Nodes[0]);
            return form;
        }

        /// <summary>
        /// Names of the first input unit's inputs in table order, which is the order the name
        /// assertions compare against.
        /// </summary>
        private static string[] InputNames()
        {
            return Tables.gpiInputList[0].GPIInput.Select(i => i.Name).ToArray();
        }

        /// <summary>
        /// Two inserts with the current cell on row 1 each put a new row at index 1, so CAM1, CAM2
        /// becomes CAM1, IN1, CAM2 and then CAM1, IN2, IN1, CAM2. Replicating row 3 (CAM2) appends
        /// a copy at index 4. The copy is named CAM3, carries end event endEventList[1] and timeout
        /// 500, belongs to the same unit and is registered in its name hash. The unit's tree node
        /// then has five children.
        /// </summary>
        [Fact]
        public void InsertRowAndReplicatedRowAddUniquelyNamedInputs()
        {
            frmMain form = StartOnInputs();
            try
            {
                DynamicTableGridView grid = TableEditingTests.Grid(form);
                grid.CurrentCell = grid[1, 1];
                TestForm.Click(form, "rowsToolStripMenuItem_Click");
                TestForm.Click(form, "rowsToolStripMenuItem_Click");
                Assert.Equal(new[] { "CAM1", "IN2", "IN1", "CAM2" }, InputNames());

                grid.CurrentCell = grid[1, 3];
                TestForm.Click(form, "replicatedRowToolStripMenuItem_Click");
                GPIInputCfg copy = Tables.gpiInputList[0].GPIInput[4];
                Assert.Equal("CAM3", copy.Name);
                Assert.Equal(GPIInputCfg.endEventList[1], copy.EndEventName);
                Assert.Equal("500", copy.EventTimeOut);
                Assert.Same(Tables.gpiInputList[0], copy.GPIInputUnit);
                Assert.True(Tables.gpiInputList[0].nameGPIInputHash.ContainsKey("CAM3"));
                Assert.Equal(5, TestForm.Get<TreeView>(form, "GPIInputTree").Nodes["GPIInputCfgNode"].Nodes[0].Nodes.Count);
                Assert.True(Session.Modified);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        /// <summary>
        /// These shortcuts are reached only through frmMain_KeyDown, so the test calls it directly
        /// with each key combination. Ctrl+Enter on row 0 is expected to add CAM3 at index 1.
        /// Ctrl+C on row 2, which is then CAM2, puts that name on the clipboard.
        /// </summary>
        [Fact]
        public void TheShortcutsShownOnlyAsTextReachTheirHandlers()
        {
            frmMain form = StartOnInputs();
            try
            {
                DynamicTableGridView grid = TableEditingTests.Grid(form);
                grid.CurrentCell = grid[1, 0];
                TestForm.Call(form, "frmMain_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.Enter));
                Assert.Equal(new[] { "CAM1", "CAM3", "CAM2" }, InputNames());

                grid.CurrentCell = grid[1, 2];
                TestForm.Call(form, "frmMain_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.C));
                Assert.Equal("CAM2", Clipboard.GetText());
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        /// <summary>
        /// "MIC1-4" confirmed with OK adds four inputs to the two already there, giving 6. The same
        /// dialog closed with Cancel for "VTR1-2" must add nothing, so the count stays at 6.
        /// </summary>
        [Fact]
        public void TheCommandWindowInsertsOneEntryPerName()
        {
            frmMain form = StartOnInputs();
            try
            {
                TestForm.AnswerDialogs(() => TestForm.Click(form, "usingCommandWindowToolStripMenuItem_Click"), DialogResult.OK,
                    dialog => TestForm.Call(dialog, "SetCurrentCommand", "MIC1-4"));
                Assert.Equal(6, Tables.gpiInputList[0].GPIInput.Count);

                TestForm.AnswerDialogs(() => TestForm.Click(form, "usingCommandWindowToolStripMenuItem_Click"), DialogResult.Cancel,
                    dialog => TestForm.Call(dialog, "SetCurrentCommand", "VTR1-2"));
                Assert.Equal(6, Tables.gpiInputList[0].GPIInput.Count);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        /// <summary>
        /// The copied block spans two rows and two columns, starting at the timeout column. It is
        /// written with tabs between cells and CRLF between rows. Pasting "750\t30" at row 1 fills
        /// the timeout cell and the cell to its right, which hold EventTimeOut and DebounceTime of
        /// the second input.
        /// </summary>
        [Fact]
        public void CopyAndPasteMoveABlockAndABadPastedValueIsRefused()
        {
            frmMain form = StartOnInputs();
            try
            {
                DynamicTableGridView grid = TableEditingTests.Grid(form);
                int timeout = grid.Columns["GPIInputTimeoutColumn"].Index;
                grid.selectedCellGroupStart = grid[timeout, 0];
                grid.selectedCellGroupEnd = grid[timeout + 1, 1];
                TestForm.Click(form, "copyToolStripMenuItem_Click");
                Assert.Equal("500\t20\r\n500\t20", Clipboard.GetText());

                Clipboard.SetText("750\t30");
                grid.CurrentCell = grid[timeout, 1];
                // An editor open at the paste does not write its old text back when it closes
                grid.BeginEdit(true);
                TestForm.Click(form, "pasteToolStripMenuItem_Click");
                grid.EndEdit();
                Assert.Equal("750", Tables.gpiInputList[0].GPIInput[1].EventTimeOut);
                Assert.Equal("30", Tables.gpiInputList[0].GPIInput[1].DebounceTime);

                // Pasting CAM1 into row 1's name would duplicate row 0's name, so exactly one
                // dialog is expected and the name stays CAM2.
                Clipboard.SetText("CAM1");
                grid.CurrentCell = grid[grid.Columns["GPIInputNameColumn"].Index, 1];
                Assert.Single(TestForm.AnswerDialogs(() => TestForm.Click(form, "pasteToolStripMenuItem_Click")));
                Assert.Equal("CAM2", Tables.gpiInputList[0].GPIInput[1].Name);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        /// <summary>
        /// Removing row 0 must drop CAM1 from the input list, from the unit's name hash and from
        /// the tree, leaving a single child node.
        /// </summary>
        [Fact]
        public void RemoveRowRemovesTheSelectedRowsAndTheirNodes()
        {
            frmMain form = StartOnInputs();
            string file = Path.GetTempFileName();
            try
            {
                DynamicTableGridView grid = TableEditingTests.Grid(form);
                grid.CurrentCell = grid[1, 0];
                TestForm.Click(form, "removeRowToolStripMenuItem_Click");

                Assert.Equal(new[] { "CAM2" }, InputNames());
                Assert.False(Tables.gpiInputList[0].nameGPIInputHash.ContainsKey("CAM1"));
                Assert.Single(TestForm.Get<TreeView>(form, "GPIInputTree").Nodes["GPIInputCfgNode"].Nodes[0].Nodes);

                // Of two outputs loaded as TALLY1, the second is renamed TALLY3 and removed: the
                // first is found again by its name and the removed name by none
                File.WriteAllText(file, File.ReadAllText(TestForm.DataFile("example.tx2")).Replace(">TALLY2<", ">TALLY1<"));
                TestForm.Click(form, "newToolStripMenuItem_Click");
                FileMenuTests.Open(form, file);
                TableEditingTests.ClickNode(form, "GPIInputTree", TestForm.Get<TreeView>(form, "GPIInputTree").Nodes["GPIOutCfgNode"].Nodes[0]);
                // TypeIntoCell's result is asserted so that a refused rename fails here rather
                // than at the lookups below.
                Assert.True(TableEditingTests.TypeIntoCell(grid = TableEditingTests.Grid(form), "GPIOutNameColumn", 1, "TALLY3"));
                grid.CurrentCell = grid[2, 1];
                TestForm.Click(form, "removeRowToolStripMenuItem_Click");

                // Single() also requires that exactly one output remains in the first output unit,
                // and that output must be the one the TALLY1 lookup finds.
                Assert.Same(Tables.gpiOutList[0].GPIOutput.Single(), Tables.GetGPIOutput("Rack1::TALLY1"));
                Assert.Null(Tables.GetGPIOutput("Rack1::TALLY3"));
            }
            finally
            {
                TestForm.Stop(form);
                File.Delete(file);
            }
        }

        /// <summary>
        /// The header click on column 1 selects CAM's column before each menu command. Inserting 2
        /// columns raises the count from 2 to 4 and gives 16 rows (2 to the 4th). Input2 and Input3
        /// sit after CAM and before VTR, both in the style's names (indexed from 1) and in the grid
        /// headers. Removing column 1 then takes CAM away, leaving 3 columns and 8 rows (2 to the
        /// 3rd).
        /// </summary>
        [Fact]
        public void InsertColumnAddsStyleInputsAndRemoveColumnTakesOneAway()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                GPICfgControlStyle style = Tables.gpiMonitoringStyleList[0];
                TableEditingTests.ClickNode(form, "GPIInputTree", TestForm.Get<TreeView>(form, "GPIInputTree").Nodes["MonitoringStylesNode"].Nodes[0]);
                DynamicTableGridView grid = TableEditingTests.Grid(form);
                TestForm.Call(form, "MonitorStyleGridView_ColumnHeaderMouseClick", grid,
                    new DataGridViewCellMouseEventArgs(1, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));

                TestForm.AnswerDialogs(() => TestForm.Click(form, "columnsToolStripMenuItem_Click"), DialogResult.OK,
                    dialog => dialog.Controls.OfType<NumericUpDown>().Single().Value = 2);
                Assert.Equal(4, style.TruthTblColCount);
                Assert.Equal(16, grid.Rows.Count);
                Assert.Equal(new[] { "CAM", "Input2", "Input3", "VTR" }, Enumerable.Range(1, 4).Select(i => style.InputColNameList[i]));
                // Grid columns 1 to 8 are filtered by visibility, so only the four shown headers
                // are compared.
                Assert.Equal(new[] { "CAM", "Input2", "Input3", "VTR" }, Enumerable.Range(1, 8).Where(i => grid.Columns[i].Visible).Select(i => grid.Columns[i].HeaderText));

                TestForm.Call(form, "MonitorStyleGridView_ColumnHeaderMouseClick", grid,
                    new DataGridViewCellMouseEventArgs(1, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                TestForm.Click(form, "removeColumnToolStripMenuItem_Click");
                Assert.Equal(3, style.TruthTblColCount);
                Assert.Equal(8, grid.Rows.Count);
                Assert.Equal(new[] { "Input2", "Input3", "VTR" }, Enumerable.Range(1, 3).Select(i => style.InputColNameList[i]));
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        /// <summary>
        /// Both inputs of the first unit are dropped at a point inside row 1 of the first output
        /// table. The point is converted to screen coordinates because DragEventArgs carries screen
        /// positions. "Assign as parameters to this row" gives TALLY2 both inputs as local items
        /// "1,2", with two assignments. The second drop lands on row 0. "Single parameter to every
        /// row" then hands out one input per row in order: row 0 gets "1" and row 1 gets "2", which
        /// replaces its earlier "1,2".
        /// </summary>
        [Fact]
        public void DroppedInputsBecomeTheSourceItemsOfOutputRows()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                TableEditingTests.ClickNode(form, "GPIInputTree", TestForm.Get<TreeView>(form, "GPIInputTree").Nodes["GPIOutCfgNode"].Nodes[0]);
                DynamicTableGridView grid = TableEditingTests.Grid(form);
                DragDropObject dropped = new DragDropObject();
                foreach (GPIInputCfg input in Tables.gpiInputList[0].GPIInput)
                {
                    dropped.AddObjectReference(input, input.Name, DragDropObjectType.GPI_INPUTS);
                }
                Rectangle row = grid.GetRowDisplayRectangle(1, false);
                Point screen = grid.PointToScreen(new Point(row.X + 5, row.Y + row.Height / 2));
                TestForm.Call(form, "grid_DragDrop", grid, new DragEventArgs(new DataObject(dropped), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                TestForm.Click(form, "assignAsParametersToThisRowToolStripMenuItem_Click");

                GPIOutputCfg tally2 = Tables.gpiOutList[0].GPIOutput[1];
                Assert.Equal(GPIOutputCfg.CTRL_DEV_LOCAL, tally2.ControlSourceDevice);
                Assert.Equal("1,2", tally2.ControlSourceItem);
                Assert.Equal(2, tally2.GPIInputAssignments.Count);

                Point first = grid.PointToScreen(new Point(row.X + 5, grid.GetRowDisplayRectangle(0, false).Y + 5));
                TestForm.Call(form, "grid_DragDrop", grid, new DragEventArgs(new DataObject(dropped), 0, first.X, first.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                TestForm.Click(form, "assignAsSingleParameterToEveryRowToolStripMenuItem_Click");
                Assert.Equal("1", Tables.gpiOutList[0].GPIOutput[0].ControlSourceItem);
                Assert.Equal("2", tally2.ControlSourceItem);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }
    }
}
