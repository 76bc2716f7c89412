/*
 * Exercises the main form's File menu and session loading against the example session data.
 * Opening fills the static tables and the trees, New empties them, Save writes a file that reopens
 * with the same values, Merge adds a second file while keeping the loaded session's filename, and
 * a file that is not a session is refused. Each test starts a form through TestForm and stops it
 * in a finally block, because the tables and Session are static and would otherwise carry over
 * into the next test. Open is shared with the other test classes so that every test waits for
 * loading to finish in the same way.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyreDex.Tests
{
    public class FileMenuTests
    {
        internal static void Open(frmMain form, string file, bool merge = false)
        {
            form.LoadSessionFile(file, merge);
            // Waits until the form's private sessionLoading field reads false, so assertions only
            // run after loading has finished; the assertion fails if WaitFor gives up first.
            Assert.True(TestForm.WaitFor(() => !TestForm.Get<bool>(form, "sessionLoading")));
        }

        /// <summary>
        /// Looks up a top-level node by its key in the TreeView held in the named form field; the
        /// TreeNodeCollection string indexer returns null when no node has that key.
        /// </summary>
        private static TreeNode Node(frmMain form, string tree, string name)
        {
            return TestForm.Get<TreeView>(form, tree).Nodes[name];
        }

        [Fact]
        public void OpenFillsTheTablesAndTrees()
        {
            frmMain form = TestForm.Start();
            try
            {
                Open(form, TestForm.DataFile("example.tx2"));

                // The expected counts follow the content of example.tx2: two systems, two devices,
                // and so on.
                Assert.Equal(2, TSISystemList.tsiSystemList.Count);
                Assert.Equal(2, Tables.interfaceDevice4212List.Count);
                // Sum counts the inputs across all input units, not the number of units.
                Assert.Equal(3, Tables.gpiInputList.Sum(unit => unit.GPIInput.Count));
                Assert.Single(Tables.gpiCfgControlExprList);
                Assert.Single(Tables.gpiMonitoringStyleList);
                Assert.Single(Tables.tallyMapList);
                // The device nodes keep the file's order, Rack1 then Rack2.
                Assert.Equal(new[] { "Rack1", "Rack2" }, Node(form, "hardwareTree", "PELVANIXDevicesNode").Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(2, Node(form, "hardwareTree", "TSISystemsNode").Nodes.Count);
                // The first unit under GPIInputCfgNode is the one whose inputs StartOnInputs
                // shows; it holds two of the three inputs counted above.
                Assert.Equal(2, Node(form, "GPIInputTree", "GPIInputCfgNode").Nodes[0].Nodes.Count);
                Assert.Equal("Either Camera", Node(form, "GPIInputTree", "MonitoringStylesNode").Nodes[0].Text);
                Assert.Equal("Main Matrix", Node(form, "layoutTree", "tallyMapsNode").Nodes[0].Text);
                // Expressions are stored zero-based and shown one-based
                Assert.Equal("1,2", Tables.gpiCfgControlExprList[0].Expression);
                // Only the ending of Filename is checked because the rest of the path depends on
                // where the data files lie; the window title also carries the name.
                Assert.EndsWith("example.tx2", Session.Filename);
                Assert.Contains("example.tx2", form.Text);
                // Loading a file leaves the session unmodified.
                Assert.False(Session.Modified);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void NewEmptiesEveryTable()
        {
            frmMain form = TestForm.Start();
            try
            {
                Open(form, TestForm.DataFile("example.tx2"));
                // With a grid cell focused, as after a click on it
                TableEditingTests.ClickNode(form, "hardwareTree", Node(form, "hardwareTree", "PELVANIXDevicesNode"));
                form.Activate();
                TableEditingTests.Grid(form).Focus();
                // New is sent while the grid has focus, and every table must still come out empty.
                TestForm.Click(form, "newToolStripMenuItem_Click");

                Assert.Empty(TSISystemList.tsiSystemList);
                Assert.Empty(Tables.interfaceDevice4212List);
                Assert.Empty(Tables.gpiInputList);
                Assert.Empty(Tables.gpiOutList);
                Assert.Empty(Tables.gpiCfgControlExprList);
                Assert.Empty(Tables.gpiMonitoringStyleList);
                Assert.Empty(Tables.tallyMapList);
                // New also clears the form's discovery list and its name-key tables, not only the
                // static lists.
                Assert.Empty(form.discoverableTXIs);
                Assert.Empty(form.namePKTables.interfaceDevice4212);
                // The control style list goes back to the hardcoded one rather than staying empty.
                Assert.Equal(GPIOutputCfg.HardcodedControlStyleList, GPIOutputCfg.controlStyleList);
                Assert.Empty(Node(form, "hardwareTree", "PELVANIXDevicesNode").Nodes);
                // After New, Filename is the empty string rather than null.
                Assert.Equal("", Session.Filename);
                Assert.False(Session.Modified);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void SaveWritesAFileThatOpensAgainTheSame()
        {
            frmMain form = TestForm.Start();
            // GetTempFileName creates an empty file that serves as the save target; the finally
            // block deletes it.
            string file = Path.GetTempFileName();
            try
            {
                Open(form, TestForm.DataFile("example.tx2"));
                // Modified is set first so the next assertion can show that a successful save
                // clears it.
                SyreDex.Session.Modified = true;
                Assert.True(form.SaveSessionFile(file));
                Assert.False(Session.Modified);
                // New between the save and the reopen makes sure every value checked below comes
                // from the saved file, not from what the first open left in the tables.
                TestForm.Click(form, "newToolStripMenuItem_Click");
                Open(form, file);

                Assert.Equal(file, Session.Filename);
                Assert.Equal(new[] { "Studio A", "Studio B" }, TSISystemList.tsiSystemList.Select(t => t.Name));
                Assert.Equal("10.20.0.12", TSISystemList.tsiSystemList[1].IPAddress);
                // Inputs and outputs are found by a device::name key.
                GPIInputCfg vtr = Tables.GetGPIInput("Rack2::VTR1");
                Assert.Equal("5", vtr.Address);
                // Index 2 of retriggerList is the retrigger mode expected for VTR1, so the choice
                // must survive the round trip by position.
                Assert.Equal(GPIInputCfg.retriggerList[2], vtr.RetriggerMode);
                GPIOutputCfg lamp = Tables.GetGPIOutput("Rack2::LAMP1");
                Assert.Equal("(PELVANIX) Rack1", lamp.ControlSourceDevice);
                Assert.Equal("1,2", Tables.gpiCfgControlExprList[0].Expression);
                GPICfgControlStyle style = Tables.gpiMonitoringStyleList[0];
                Assert.Equal(2, style.TruthTblColCount);
                // The result bitmap and a row comment show that the monitoring style's truth table
                // was saved and read back.
                Assert.Equal(14, style.ResultBitmap[0]);
                Assert.Equal("both on air", style.GpiControlStyletruthTable[3].Comment);
                TallyMapGridOverlay grid = Tables.tallyMapList[0].GetTallyMapControl().GetGridOverlay();
                // A selected crosspoint at (0,0) in the tally map's grid overlay shows that the
                // map's selection was saved.
                Assert.True(grid.CrosspointSelected(0, 0));
            }
            finally
            {
                TestForm.Stop(form);
                File.Delete(file);
            }
        }

        [Fact]
        public void SaveKeepsAllSourceItemsAndOutputsWithoutAnEarlierSource()
        {
            frmMain form = TestForm.Start();
            string file = Path.GetTempFileName();
            try
            {
                Open(form, TestForm.DataFile("example.tx2"));
                GPIOutputCfg tally2 = Tables.GetGPIOutput("Rack1::TALLY2");
                // TALLY2 is switched to take its control from all devices with the source items
                // 1,2.
                tally2.ControlSourceDevice = GPIOutputCfg.CTRL_DEV_ALL;
                tally2.ControlSourceItem = "1,2";
                tally2.BackupOriginalSettings();
                // NEW is built from the second output unit and added to that unit's list together
                // with its key and name hash tables; it has no control source device.
                GPIOutputCfg added = new GPIOutputCfg(Tables.gpiOutList[1]);
                added.Name = "NEW";
                added.ZeroBasedAddress = "5";
                added.ControlSourceDevice = GPIOutputCfg.CTRL_DEV_NONE;
                Tables.Add(Tables.gpiOutList[1].GPIOutput, Tables.gpiOutList[1].pkGPIOutputHash, Tables.gpiOutList[1].nameGPIOutputHash, added);

                // Two save-and-reopen rounds, so a value that is only lost when a file written by
                // the program is read again would still show up.
                for (int i = 0; i < 2; i++)
                {
                    Assert.True(form.SaveSessionFile(file));
                    TestForm.Click(form, "newToolStripMenuItem_Click");
                    Open(form, file);
                }

                Assert.Equal("1,2", Tables.GetGPIOutput("Rack1::TALLY2").ControlSourceItem);
                // An output without a control source comes back with its device read as the text
                // None.
                Assert.Equal("None", Tables.GetGPIOutput("Rack2::NEW").ControlSourceDevice);
            }
            finally
            {
                TestForm.Stop(form);
                File.Delete(file);
            }
        }

        [Fact]
        public void MergeAddsTheFileWithoutShiftingWhatIsLoaded()
        {
            frmMain form = TestForm.Start();
            try
            {
                Open(form, TestForm.DataFile("example.tx2"));
                // Skip-to-all is switched on before merging; the assertion after the merge shows
                // that merging resets it.
                frmMain.duplicateDialog.ApplySkipToAll = true;
                Open(form, TestForm.DataFile("merge.tx2"), true);

                Assert.False(frmMain.duplicateDialog.ApplySkipToAll);
                // The merge adds one system and one device to the two already loaded.
                Assert.Equal(3, TSISystemList.tsiSystemList.Count);
                Assert.Equal(3, Tables.interfaceDevice4212List.Count);
                // The merged expression is appended after the loaded one, whose text stays 1,2.
                Assert.Equal(new[] { "1,2", "3,4" }, Tables.gpiCfgControlExprList.Select(x => x.Expression));
                Assert.Equal(3, Node(form, "hardwareTree", "PELVANIXDevicesNode").Nodes.Count);
                // The filename stays the first file's, and the session counts as modified because
                // the merged content is not yet saved.
                Assert.EndsWith("example.tx2", Session.Filename);
                Assert.True(Session.Modified);
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void AFileThatIsNotASessionIsRefusedWithAMessage()
        {
            frmMain form = TestForm.Start();
            try
            {
                // AnswerDialogs answers every dialog shown during the call and returns them;
                // exactly one message is expected for the refused file.
                var dialogs = TestForm.AnswerDialogs(() => Open(form, TestForm.DataFile("notasession.tx2")));

                Assert.Single(dialogs);
                Assert.Empty(Tables.interfaceDevice4212List);
                // Filename may be null at this point, so null is folded to the empty string before
                // comparing.
                Assert.Equal("", Session.Filename ?? "");
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void ExitAsksToSaveAModifiedSession()
        {
            frmMain form = TestForm.Start();
            // The session is marked modified so that Exit asks whether to save.
            frmMain.SetModifiedSession(true);

            // Cancel leaves the form shown, while No closes it without saving and hides it.
            var dialogs = TestForm.AnswerDialogs(() => TestForm.Click(form, "exitToolStripMenuItem_Click"), DialogResult.Cancel);
            Assert.Single(dialogs);
            Assert.True(form.Visible);

            dialogs = TestForm.AnswerDialogs(() => TestForm.Click(form, "exitToolStripMenuItem_Click"), DialogResult.No);
            Assert.Single(dialogs);
            Assert.False(form.Visible);
            // The closed form is disposed here directly instead of being passed to TestForm.Stop
            // in a finally block.
            form.Dispose();
        }

        [Fact]
        public void ADuplicateKeyAsksTheDuplicateDialog()
        {
            frmMain form = TestForm.Start();
            try
            {
                TSISystem first = new TSISystem { Name = "Studio A", IPAddress = "10.0.0.1" };
                Tables.Add(TSISystemList.tsiSystemList, first);
                TSISystem sameKey = new TSISystem();
                // CopyTo gives the second system the same key as the first, and afterwards only
                // the address differs.
                first.CopyTo(sameKey);
                sameKey.IPAddress = "10.0.0.2";

                frmMain.duplicateDialog.ApplyToCurrentTable = false;
                // The dialog's Skip handler is invoked, and the list keeps the first object.
                var dialogs = TestForm.AnswerDialogs(() => Tables.Add(TSISystemList.tsiSystemList, sameKey), DialogResult.OK,
                    dialog => TestForm.Call(dialog, "skipButton_Click", dialog, EventArgs.Empty));
                Assert.Single(dialogs);
                Assert.Same(first, TSISystemList.tsiSystemList.Single());

                // Replace All puts the new object in place of the old one and switches on
                // ApplyReplaceToAll.
                TestForm.AnswerDialogs(() => Tables.Add(TSISystemList.tsiSystemList, sameKey), DialogResult.OK,
                    dialog => TestForm.Call(dialog, "replaceAllButton_Click", dialog, EventArgs.Empty));
                Assert.Same(sameKey, TSISystemList.tsiSystemList.Single());
                Assert.True(frmMain.duplicateDialog.ApplyReplaceToAll);
            }
            finally
            {
                // The duplicate dialog is static, so ApplyReplaceToAll is reset to keep later
                // additions in other tests from being replaced without asking.
                frmMain.duplicateDialog.ApplyReplaceToAll = false;
                TestForm.Stop(form);
            }
        }
    }
}
