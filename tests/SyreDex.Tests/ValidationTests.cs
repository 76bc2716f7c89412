/*
 * Tests the main form's session validation: the whole-session check run from its menu item, and
 * the check of a single GPI output. The menu handler blocks in a modal dialog, so the Validate
 * helper drives that dialog from a WinForms timer whose ticks run inside the modal loop. Each test
 * starts a form and opens the example file. It then alters values in the static Tables lists and
 * checks either the tab, table, column and row each listed error leads to, or the grid columns an
 * output's errors name. Each test stops its form in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyreDex.Tests
{
    public class ValidationTests
    {
        /// <summary>
        /// Runs Validate Configuration as its menu item does. While the handler waits in its dialog,
        /// a timer hands the dialog to onErrors once it lists errors, then closes it with its OK
        /// button; message boxes are answered. A dialog still open after 10 s is closed. Returns
        /// the number of message boxes.
        /// </summary>
        private static int Validate(frmMain form, Action<frmSessionValidate> onErrors = null)
        {
            int messages = 0;
            Exception failure = null;
            // The deadline is fixed once, before the click; after it passes, any tick that finds
            // the dialog still open closes it.
            DateTime end = DateTime.Now.AddSeconds(10);
            Timer timer = new Timer();
            // Every 50 ms while the dialog's modal loop pumps messages, the handler checks every
            // open form.
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // OpenForms is copied first because closing a form during the loop changes that
                // collection.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    frmSessionValidate dialog = f as frmSessionValidate;
                    // Any other visible modal form counts as one message box and is closed.
                    if (dialog == null && f.Modal && f.Visible)
                    {
                        messages++;
                        f.Close();
                    }
                    else if (dialog != null && TestForm.Get<Button>(dialog, "showErrorDetailsButton").Visible)
                    {
                        // Stopping the timer while onErrors and the OK click run keeps later ticks
                        // from handling the same dialog again. Restarting it afterwards lets a
                        // message box that follows still be answered.
                        timer.Stop();
                        try
                        {
                            onErrors?.Invoke(dialog);
                        }
                        catch (Exception e)
                        {
                            // An assert that fails inside the tick is stored rather than thrown,
                            // so OK is still clicked and the handler can return.
                            failure = e;
                        }
                        TestForm.Get<Button>(dialog, "OKButton").PerformClick();
                        timer.Start();
                    }
                    else if (dialog != null && DateTime.Now > end)
                    {
                        dialog.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                // This call returns only once the dialog and any message boxes have been closed by
                // the ticks above.
                TestForm.Click(form, "validateConfigurationToolStripMenuItem_Click");
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            if (failure != null)
            {
                // Rethrowing through ExceptionDispatchInfo keeps the stack trace of the failed
                // assert from onErrors.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
            }
            return messages;
        }

        [Fact]
        public void EachErrorFoundShowsItsCellAndValuesAreCheckedAgainAfterwards()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                // Each of these three changes should yield one error, and the expected list below
                // gives the tab, table, column and row each error should lead to.
                Tables.interfaceDevice4212List[1].Name = "Rack1";
                Tables.gpiInputList[1].GPIInput[0].Address = null;
                Tables.gpiOutList[0].GPIOutput[1].ControlSourceDevice = null;

                var shown = new List<(string tab, object table, string column, int row)>();
                // No message box is expected, because when errors are found the dialog lists them
                // instead.
                Assert.Equal(0, Validate(form, dialog =>
                {
                    DataGridView errors = TestForm.Get<DataGridView>(dialog, "errorGridView");
                    Assert.Equal(3, errors.Rows.Count);
                    // After the details are shown, selecting each error row moves the main form's
                    // grid to the faulty cell, which is recorded for the comparison below.
                    TestForm.Get<Button>(dialog, "showErrorDetailsButton").PerformClick();
                    for (int i = 0; i < errors.Rows.Count; i++)
                    {
                        errors.CurrentCell = errors[0, i];
                        DataGridViewCell cell = TableEditingTests.Grid(form).CurrentCell;
                        shown.Add((TestForm.Get<TabControl>(form, "areaSelectionTab").SelectedTab.Name, TestForm.Get<object>(form, "currentTable"),
                            cell.OwningColumn.Name, cell.RowIndex));
                    }
                }));

                Assert.Equal(new List<(string, object, string, int)>
                {
                    ("hardwareTabPage", Tables.interfaceDevice4212List, "ParallelDeviceNameColumn", 1),
                    ("GPIIOConfigTabPage", Tables.gpiInputList[1].GPIInput, "GPIInputAddressColumn", 0),
                    ("GPIIOConfigTabPage", Tables.gpiOutList[0].GPIOutput, "GPIOutSrcDeviceColumn", 1),
                }, shown);

                // Closing gives the grids back their checks of typed values
                Assert.All(frmMain.GetGridViewList(), grid => Assert.True(grid.CellContentValidate));
                // With the PELVANIX devices node selected, the grid shows interfaceDevice4212List.
                // An invalid IP there is refused with one dialog, and after CancelEdit the stored
                // address is unchanged.
                TableEditingTests.ClickNode(form, "hardwareTree", TestForm.Get<TreeView>(form, "hardwareTree").Nodes["PELVANIXDevicesNode"]);
                Assert.Single(TestForm.AnswerDialogs(() => Assert.False(TableEditingTests.TypeIntoCell(TableEditingTests.Grid(form), "ParallelDeviceIPAddressColumn", 0, "bad.ip"))));
                TableEditingTests.Grid(form).CancelEdit();
                Assert.Equal("127.0.0.2", Tables.interfaceDevice4212List[0].ParallelIPAddress);
            }
            finally
            {
                // Stopping in finally closes the form even after a failed assert, so the next test
                // can start its own.
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void ACleanSessionReportsNoErrors()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));

                // The dialog closes itself and a message box says no errors were found
                Assert.Equal(1, Validate(form));
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void AnOutputNeedsASourceThatExistsItsOwnInputsAndForATimerItsTimes()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                DynamicTableGridView grid = TestForm.Get<DynamicTableGridView>(form, "GPIOutputCfgGridView");
                GPIOutputCfg tally1 = Tables.GetGPIOutput("Rack1::TALLY1");
                // Maps each error's column index to its grid column name, in the order the errors
                // are listed.
                Func<string[]> errorColumns = () => form.ValidateGPIOutput(tally1).GetErrorList().Select(e => grid.Columns[e._errColIdx].Name).ToArray();

                // As the tally map sets it: an input of the output's own device
                tally1.ControlSourceDevice = GPIOutputCfg.CTRL_DEV_TALLYMAP;
                tally1.ControlSourceItem = "2";
                // An item of "2" is accepted with the tally map as source.
                Assert.True(form.ValidateGPIOutput(tally1).IsValid);

                // Adding "7" to the item list is reported against the item column only.
                tally1.ControlSourceItem = "2,7";
                Assert.Equal(new[] { "GPIOutSrcItemColumn" }, errorColumns());
                tally1.ControlSourceDevice = null;
                Assert.Equal(new[] { "GPIOutSrcDeviceColumn" }, errorColumns());
                // A PELVANIX device name that is not in the session is reported against the device
                // column.
                tally1.ControlSourceDevice = GPIOutputCfg.CTRL_DEV_PELVANIX_PREFIX + " Rack9";
                Assert.Equal(new[] { "GPIOutSrcDeviceColumn" }, errorColumns());
                tally1.ControlSourceDevice = GPIOutputCfg.CTRL_DEV_TIMER;
                // A timer source with these values reports two errors: pulse, then period.
                Assert.Equal(new[] { "GPIOutPulseColumn", "GPIOutPeriodColumn" }, errorColumns());
            }
            finally
            {
                TestForm.Stop(form);
            }
        }
    }
}
