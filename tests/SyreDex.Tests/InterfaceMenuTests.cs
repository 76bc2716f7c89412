/*
 * Tests the form's customizable interface. The custom interface dialog writes an ini-style file
 * with a header line and sections for the menu, the tabs and each table, and ApplyCustomInterface
 * reads such files to hide menu items, area tabs, table access and grid columns. Several tests
 * feed hand-written files directly, including unknown names and a file without the header, to
 * check what is applied and what is refused. Further tests cover the column-page button, the
 * zero-based address switch in the configuration dialog, the navigate menu items, the About box
 * and the layout after a resize. Modal dialogs are answered by polling timers or by
 * TestForm.AnswerDialogs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SyreDex.Tests
{
    public class InterfaceMenuTests
    {
        /// <summary>
        /// The header line an interface file needs; the dialog writes it as the first line, and
        /// ApplyCustomInterface refuses a file that lacks it.
        /// </summary>
        private const string HEADER = "[PELVANIX Configuration Editor Custom Interface]";

        // Writes an interface file to a temporary file
        private static string InterfaceFile(params string[] lines)
        {
            // GetTempFileName creates the file, and each caller deletes it in its finally block.
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            return file;
        }

        private static DynamicTableGridView InputGrid()
        {
            return frmMain.GetGridView(GridType.GPI_INPUT_CFG);
        }

        // The names of the input grid's shown columns
        private static string[] ShownColumns()
        {
            // Only visible columns are returned; a hidden column stays in Columns with Visible set
            // to false.
            return InputGrid().Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name).ToArray();
        }

        private static int Column(string name)
        {
            // A hide_columns line lists column indexes, so the tests build those lines from this
            // helper instead of fixed numbers.
            return InputGrid().Columns[name].Index;
        }

        // Opens the example and shows Rack1's GPI inputs
        private static frmMain StartOnInputs()
        {
            frmMain form = TestForm.Start();
            FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
            // Clicking the first unit under GPIInputCfgNode brings that unit's inputs into the
            // grid.
            TableEditingTests.ClickNode(form, "GPIInputTree", TestForm.Get<TreeView>(form, "GPIInputTree").Nodes["GPIInputCfgNode"].Nodes[0]);
            return form;
        }

        private static ToolStripMenuItem Merge(frmMain form)
        {
            return TestForm.Get<ToolStripMenuItem>(form, "mergeToolStripMenuItem");
        }

        [Fact]
        public void CustomizeInterfaceHidesMergeAndAnInputColumnSavesTheFileAndTheWindowFollows()
        {
            frmMain form = TestForm.Start();
            // A fresh name in the temp folder that, unlike GetTempFileName, is not created in
            // advance, so the file only exists if the Save As writes it.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            // customized keeps the first timer from handling the same dialog again while it stays
            // open.
            bool customized = false;
            // Mono does not tick a timer again while its tick runs, so the Save As the dialog opens
            // is answered by a second one
            Timer dialogTimer = new Timer();
            // Both timers are Windows Forms timers, so they tick on the UI thread every 50 ms
            // while the modal dialogs run.
            dialogTimer.Interval = 50;
            dialogTimer.Tick += delegate
            {
                // Only a visible custom interface dialog is handled.
                frmCustomInterface dialog = Application.OpenForms.OfType<frmCustomInterface>().FirstOrDefault(f => f.Visible);
                if (dialog != null && !customized)
                {
                    // Untick Merge and the input grid's Debounce column, save, then OK
                    customized = true;
                    // Merge sits under Menu, then FileMenu, and Debounce sits under the input
                    // table on the first page tree.
                    TestForm.Get<TreeView>(dialog, "menuInterfaceTree").Nodes["Menu"].Nodes["FileMenu"].Nodes["MergeMenu"].Checked = false;
                    TestForm.Get<TreeView>(dialog, "page0Tree").Nodes["GPIInputConfigTable"].Nodes["GPIInputColDebounce"].Checked = false;
                    TestForm.Click(dialog, "saveCustomInterfaceButton_Click");
                    TestForm.Click(dialog, "OKCustomInterfaceButton_Click");
                }
            };
            // answered holds the Save As form already handled, so each one is filled in only once.
            Form answered = null;
            Timer saveAsTimer = new Timer();
            saveAsTimer.Interval = 50;
            saveAsTimer.Tick += delegate
            {
                // Mono's Save As: the file name typed in, then Save
                Form saveAs = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                if (saveAs != null && saveAs != answered)
                {
                    answered = saveAs;
                    // The dialog form's private owner field is the FileDialog, whose private name
                    // box and Save button are reached by reflection to type the file name and
                    // press Save.
                    FileDialog owner = TestForm.Get<FileDialog>(saveAs, "owner");
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).Text = file;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).PerformClick();
                }
            };
            dialogTimer.Start();
            saveAsTimer.Start();
            try
            {
                // The click runs the modal dialog, and both timers do their part before it
                // returns.
                TestForm.Click(form, "customizeInterfaceToolStripMenuItem_Click");

                Assert.True(customized);
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(HEADER, lines[0]);
                Assert.Contains("mergeToolStripMenuItem=False", lines);
                Assert.Contains("openToolStripMenuItem=True", lines);
                // The two lines right after the input table's section give page access and the
                // index of the hidden column.
                int inputs = Array.IndexOf(lines, "[gpi inputs configuration]");
                Assert.Equal(new[] { "access_page=True", "hide_columns=" + Column("GPIInputDebounceColumn") }, lines.Skip(inputs + 1).Take(2));

                // Available false takes the item off the menu rather than only greying it out.
                Assert.False(Merge(form).Available);
                Assert.True(TestForm.Get<ToolStripMenuItem>(form, "openToolStripMenuItem").Available);
                Assert.DoesNotContain("GPIInputDebounceColumn", ShownColumns());
                Assert.Contains("GPIInputTimeoutColumn", ShownColumns());
            }
            finally
            {
                dialogTimer.Dispose();
                saveAsTimer.Dispose();
                TestForm.Stop(form);
                File.Delete(file);
            }
        }

        [Fact]
        public void AnInterfaceFilePassesOverUnknownNamesAndTheNextShowsAgainWhatItHid()
        {
            frmMain form = TestForm.Start();
            // The first file has a comment line before the header, an unknown menu item and an
            // unknown section, and applying it must still succeed.
            string first = InterfaceFile("; made by hand", HEADER, "[menu]", "mergeToolStripMenuItem=False", "noSuchMenuItem=False",
                "[gpi inputs configuration]", "access_page=False", "hide_columns=" + Column("GPIInputDebounceColumn"),
                "[no such table]", "hide_columns=1");
            string second = InterfaceFile(HEADER, "[menu]", "openToolStripMenuItem=False");
            string notOne = InterfaceFile("[menu]", "saveToolStripMenuItem=False");
            try
            {
                Assert.True(form.ApplyCustomInterface(first));
                Assert.False(Merge(form).Available);
                Assert.False(Merge(form).Enabled);
                // access_page=False removes access to the input table.
                Assert.False(InputGrid().AccessToTable);
                Assert.DoesNotContain("GPIInputDebounceColumn", ShownColumns());

                // A file without the header is refused with a message and changes nothing
                bool applied = true;
                Assert.Single(TestForm.AnswerDialogs(() => applied = form.ApplyCustomInterface(notOne)));
                // applied starts true, so this shows that the call really returned false.
                Assert.False(applied);
                // Save stays available and Merge stays hidden, so the refused file changed
                // nothing.
                Assert.True(TestForm.Get<ToolStripMenuItem>(form, "saveToolStripMenuItem").Available);
                Assert.False(Merge(form).Available);

                // The second file names only Open, yet everything the first file hid comes back:
                // each applied file replaces the last instead of adding to it.
                Assert.True(form.ApplyCustomInterface(second));
                Assert.True(Merge(form).Available);
                Assert.True(Merge(form).Enabled);
                Assert.True(InputGrid().AccessToTable);
                Assert.Contains("GPIInputDebounceColumn", ShownColumns());
                Assert.False(TestForm.Get<ToolStripMenuItem>(form, "openToolStripMenuItem").Available);
            }
            finally
            {
                TestForm.Stop(form);
                File.Delete(first);
                File.Delete(second);
                File.Delete(notOne);
            }
        }

        [Fact]
        public void TheTabLinesTheDialogWritesHideTheAreaTabs()
        {
            frmMain form = TestForm.Start();
            // As the dialog writes them, for its two area tabs
            string file = InterfaceFile(HEADER, "[tabs]", "hardwareTabPage=True", "GPIIOConfigTabPage=False");
            try
            {
                TabControl areas = TestForm.Get<TabControl>(form, "areaSelectionTab");
                Assert.True(form.ApplyCustomInterface(file));
                // The page set to False is removed from the area tab control, leaving the hardware
                // and layout pages in their order.
                Assert.Equal(new[] { "hardwareTabPage", "layoutTabPage" }, areas.TabPages.Cast<TabPage>().Select(p => p.Name));
            }
            finally
            {
                TestForm.Stop(form);
                File.Delete(file);
            }
        }

        [Fact]
        public void MoreColumnsStepsThroughTheShownGridsColumnPages()
        {
            frmMain form = StartOnInputs();
            // Two hide_columns lines make two column pages: the first page hides Debounce, and the
            // second hides Name and Timeout.
            string file = InterfaceFile(HEADER, "[gpi inputs configuration]", "access_page=True",
                "hide_columns=" + Column("GPIInputDebounceColumn"), "hide_columns=" + Column("GPIInputNameColumn") + "," + Column("GPIInputTimeoutColumn"));
            try
            {
                Assert.True(form.ApplyCustomInterface(file));
                // all is every column either page can show; Debounce is added back because the
                // first page hides it.
                string[] all = ShownColumns().Concat(new[] { "GPIInputDebounceColumn" }).ToArray();
                Assert.DoesNotContain("GPIInputDebounceColumn", ShownColumns());

                // The first click moves to the second page, which shows Debounce again and hides
                // Name and Timeout.
                TestForm.Click(form, "moreColumnsButton_Click");
                Assert.Equal(all.Except(new[] { "GPIInputNameColumn", "GPIInputTimeoutColumn" }).OrderBy(n => n), ShownColumns().OrderBy(n => n));

                // The next click wraps back to the first page, which hides only Debounce.
                TestForm.Click(form, "moreColumnsButton_Click");
                Assert.Equal(all.Except(new[] { "GPIInputDebounceColumn" }).OrderBy(n => n), ShownColumns().OrderBy(n => n));
            }
            finally
            {
                TestForm.Stop(form);
                File.Delete(file);
            }
        }

        [Fact]
        public void ConfigurationSwitchesToZeroBasedAddressesShownAtOnceAndCancelChangesNothing()
        {
            // The Config values are static, so they are saved here and restored in finally for the
            // other tests.
            bool zeroBased = Config.GPIIOAddressBeginsAtZero, ackMode = Config.GPIInputCfgAckMode;
            bool incremental = Config.IncrementalPELVANIXUpdate, singleSelect = Config.TallyMapSingleSelect;
            frmMain form = StartOnInputs();
            try
            {
                DynamicTableGridView grid = TableEditingTests.Grid(form);
                int address = grid.Columns["GPIInputAddressColumn"].Index;
                // shownTicked starts true so the assertion can show that the check box opened
                // unticked.
                bool shownTicked = true;
                // The callback ticks the zero-based box and presses OK while the dialog is still
                // modal.
                TestForm.AnswerDialogs(() => TestForm.Click(form, "configurationToolStripMenuItem_Click"), DialogResult.OK, dialog =>
                {
                    CheckBox zero = TestForm.Get<CheckBox>(dialog, "addressBeginsAtZeroCheck");
                    shownTicked = zero.Checked;
                    zero.Checked = true;
                    TestForm.Click(dialog, "OKConfigButton_Click");
                });

                Assert.False(shownTicked);
                Assert.True(Config.GPIIOAddressBeginsAtZero);
                // Without a reload, the first two rows' addresses read 0 and 1 and the expression
                // 1,2 becomes 0,1.
                Assert.Equal(new[] { "0", "1" }, new[] { grid[address, 0].FormattedValue, grid[address, 1].FormattedValue });
                Assert.Equal("0,1", Tables.gpiCfgControlExprList[0].Expression);

                // Unticking the box and then cancelling leaves both the setting and the expression
                // as they were.
                TestForm.AnswerDialogs(() => TestForm.Click(form, "configurationToolStripMenuItem_Click"), DialogResult.Cancel,
                    dialog => TestForm.Get<CheckBox>(dialog, "addressBeginsAtZeroCheck").Checked = false);
                Assert.True(Config.GPIIOAddressBeginsAtZero);
                Assert.Equal("0,1", Tables.gpiCfgControlExprList[0].Expression);
            }
            finally
            {
                Config.GPIIOAddressBeginsAtZero = zeroBased;
                Config.GPIInputCfgAckMode = ackMode;
                Config.IncrementalPELVANIXUpdate = incremental;
                Config.TallyMapSingleSelect = singleSelect;
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void TheNavigateItemsMoveTheFocusBetweenTreeTablePanelsAndTabs()
        {
            frmMain form = StartOnInputs();
            try
            {
                form.Activate();
                TreeView tree = TestForm.Get<TreeView>(form, "GPIInputTree");
                tree.Focus();
                // Pump lets the focus change pass through the message loop before it is checked.
                TestForm.Pump(50);
                Assert.True(tree.Focused);
                List<string> focused = new List<string>();
                // Each navigate item is clicked in turn, and the innermost focused control is
                // recorded.
                foreach (string item in new[] { "Right", "Upper", "Lower", "Left", "Upper" })
                {
                    TestForm.Click(form, "navigateTo" + item + "ControlToolStripMenuItem_Click");
                    TestForm.Pump(20);
                    Control control = form.ActiveControl;
                    // Descends through nested container controls to the one that actually holds
                    // focus.
                    while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
                    {
                        control = ((ContainerControl)control).ActiveControl;
                    }
                    focused.Add(control == null ? null : control.Name);
                }

                // Starting from the tree, Right goes to the grid, Upper to the more-columns
                // button, Lower back to the grid, Left to the tree, and Upper from the tree to the
                // area tabs.
                Assert.Equal(new[] { "GPIInputCfgGridView", "moreColumnsButton", "GPIInputCfgGridView", "GPIInputTree", "areaSelectionTab" }, focused);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void AboutShowsTheBuild()
        {
            frmMain form = TestForm.Start();
            try
            {
                string text = null;
                // The message box's private msgbox_text field holds the text it shows.
                TestForm.AnswerDialogs(() => TestForm.Click(form, "aboutToolStripMenuItem_Click"), DialogResult.OK,
                    dialog => text = TestForm.Get<string>(dialog, "msgbox_text"));

                Assert.Contains("Build 2164, 9/19/2014", text);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void ResizingTheWindowKeepsTheTableFillingTheRightHandPanel()
        {
            frmMain form = StartOnInputs();
            try
            {
                SplitterPanel panel = TestForm.Get<SplitContainer>(form, "splitContainerConsole").Panel2;
                TabControl table = TestForm.Get<TabControl>(form, "resourceTableTab");
                // One larger size, then one smaller, so the layout is checked both growing and
                // shrinking.
                foreach (Size size in new[] { new Size(1100, 800), new Size(800, 600) })
                {
                    // The window is set to Normal so that the new Size applies to the window
                    // itself.
                    form.WindowState = FormWindowState.Normal;
                    form.Size = size;
                    TestForm.Pump(50);

                    // The table tab's right and bottom edges meet the panel's client edges.
                    Assert.Equal(panel.ClientSize.Width, table.Right);
                    Assert.Equal(panel.ClientSize.Height, table.Bottom);
                    // The title panel keeps a right margin equal to its Left offset.
                    Assert.Equal(panel.ClientSize.Width - TestForm.Get<Panel>(form, "titlePanel").Left, TestForm.Get<Panel>(form, "titlePanel").Right);
                }
            }
            finally
            {
                TestForm.Stop(form);
            }
        }
    }
}
