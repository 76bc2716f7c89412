/*
 * Exercises uploading a loaded session to devices end to end. Each test starts StandInDevice
 * listeners, opens example.tx2 into the static Tables, connects through the main form's menu
 * handler, and then runs an upload, commit or maintenance handler on the test's thread. Upload
 * watches the modal progress form from a Forms timer that ticks inside that form's message loop,
 * and Records reads back what each StandInDevice logged. Because Tables and Session are static,
 * the form, the listeners and any temporary file are released in finally blocks. The last test
 * calls UploadManager's private heartbeat wait against a listener that never replies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using PelvanixDevice;
using SyreDex.Communication;
using Xunit;

namespace SyreDex.Tests
{
    public class UploadTests
    {
        // Opens the example and connects its active device, Rack1, through File > Connect to PELVANIX
        private static Parallel4212Device OpenAndConnect(frmMain form)
        {
            FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
            // Rack1 is the first device of the list the file loaded; the assertion fails the test
            // unless its transaction opens within 5 s.
            Parallel4212Device rack1 = Tables.interfaceDevice4212List[0];
            TestForm.Click(form, "connectPELVANIXMenuItem_Click");
            Assert.True(TestForm.WaitFor(() => rack1.GetTransactionState() == TransactionState.TRANSACTION_OPEN, 5000));
            return rack1;
        }

        /// <summary>
        /// Calls the handler, which shows the upload progress modally and returns once it has
        /// closed and the upload threads have ended; every 20 ms onTick sees the progress form. The
        /// form is closed as the user closes it once its Close button is enabled (closeEnabled), or
        /// else after limit ms. Returns the upload's entries.
        /// </summary>
        private static List<UploadEntry> Upload(frmMain form, string handler, Action<frmUploadProgress> onTick, out bool closeEnabled, int limit = 15000)
        {
            // Stays null if a visible progress form is never seen, and in that case the callers'
            // Single throws.
            List<UploadEntry> entries = null;
            bool enabled = false;
            DateTime end = DateTime.Now.AddMilliseconds(limit);
            // A Forms timer, so its ticks run on this thread while the handler's modal progress
            // form pumps messages; the handler call below blocks until that form closes.
            Timer timer = new Timer();
            timer.Interval = 20;
            timer.Tick += delegate
            {
                // Ticks that come before the form appears, or after it has closed, do nothing.
                frmUploadProgress progress = Application.OpenForms.OfType<frmUploadProgress>().FirstOrDefault(f => f.Visible);
                if (progress == null)
                {
                    return;
                }
                entries = TestForm.Get<List<UploadEntry>>(progress, "_uploadEntryList");
                if (onTick != null)
                {
                    onTick(progress);
                }
                // Read on every tick, so closeEnabled reports the button's state at the last tick
                // that saw the form; if the form closes itself first, it stays false.
                enabled = TestForm.Get<Button>(progress, "CloseUploadStatusButton").Enabled;
                if (enabled || DateTime.Now > end)
                {
                    // Calls the handler directly, so once the limit has passed the form is closed
                    // even while the button is still disabled.
                    TestForm.Click(progress, "CloseUploadStatusButton_Click");
                }
            };
            timer.Start();
            try
            {
                TestForm.Click(form, handler);
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            closeEnabled = enabled;
            return entries;
        }

        // The state and percent the progress grid shows in its first row
        private static string Shown(frmUploadProgress progress)
        {
            DataGridView grid = TestForm.Get<DataGridView>(progress, "uploadDataGridView");
            // Column 1 holds the state text and column 2 the percent, so a row waiting on the save
            // reads, for example, "Waiting for PELVANIX Save to Complete... 40".
            return grid[1, 0].FormattedValue + " " + grid[2, 0].Value;
        }

        // The decoded records of this kind the stand-in received, from the kind on
        private static string[] Records(StandInDevice standIn, string kind)
        {
            // Each matching line is cut at the kind's first occurrence, so a record reads like
            // "GPI_INPUT address=0 ..." and callers can take fixed offsets from it.
            return standIn.GetLog().Where(l => l.Contains("TCP from") && l.Contains(kind)).Select(l => l.Substring(l.IndexOf(kind))).ToArray();
        }

        [Fact]
        public void UpdateSendsTheSessionWithRisingProgressToCompleted()
        {
            // The save takes 2.5 s, so the bar moves on while the upload waits for it
            StandInDevice standIn = new StandInDevice { Output = null, SaveDelay = 2500 };
            standIn.Start();
            frmMain form = TestForm.Start();
            try
            {
                OpenAndConnect(form);
                List<string> shown = new List<string>();
                bool closeEnabled;
                // The tick stores the first grid row every 20 ms, giving the sequence of states
                // and percents the user would see.
                UploadEntry entry = Upload(form, "sendTSIMenuItem_Click", progress => shown.Add(Shown(progress)), out closeEnabled).Single();

                // The form closed itself
                Assert.False(closeEnabled);
                Assert.Equal("Completed", entry.ProgressStateString);
                const string WAITING = "Waiting for PELVANIX Save to Complete... ";
                // Distinct keeps first occurrences in order, so the percents shown while waiting
                // for the save must take at least two values and never fall: 20, 40, 60 passes,
                // while 40, 20 fails.
                int[] percents = shown.Where(s => s.StartsWith(WAITING)).Select(s => int.Parse(s.Substring(WAITING.Length))).Distinct().ToArray();
                Assert.True(percents.Length >= 2);
                Assert.Equal(percents.OrderBy(p => p), percents);

                // Only Rack1's inputs and outputs, addresses zero-based; TALLY1 follows the tally map
                Assert.Equal(new[] { "DEVICE_COMMAND=SET_DEFAULT_CFG" }, Records(standIn, "DEVICE_COMMAND="));
                // "GPI_INPUT " is 10 characters long, so Substring(10, 27) skips it and keeps
                // "address=0 default=0 start=1", which is exactly 27 characters.
                Assert.Equal(new[] { "address=0 default=0 start=1", "address=1 default=0 start=1" },
                    Records(standIn, "GPI_INPUT ").Select(r => r.Substring(10, 27)));
                Assert.Equal(new[]
                {
                    "GPI_OUTPUT address=0 style=3 default=0 timerPeriod=0 pulseTimeout=1 source=\"Local\" listType=1 items(1)=[0]",
                    "GPI_OUTPUT address=1 style=9 default=0 timerPeriod=1000 pulseTimeout=200 source=\"Timer\" listType=0 items(0)=[]"
                }, Records(standIn, "GPI_OUTPUT "));
                Assert.Equal(new[] { "EXPRESSION name=\"BOTH CAMS\" operator=3 listType=1 items(2)=[0,1]" }, Records(standIn, "EXPRESSION "));
                Assert.Equal(new[] { "STYLE add index=129 columns=2 result=0E dontcare=00" }, Records(standIn, "STYLE add"));
            }
            finally
            {
                standIn.Stop();
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void TwoDevicesAreConnectedAndEachGetsItsOwnRecords()
        {
            // Two listeners: alpha at the address StandInDevice uses when none is set, and bravo
            // at 127.0.0.3.
            StandInDevice alpha = new StandInDevice { Output = null };
            StandInDevice bravo = new StandInDevice { Output = null, Address = "127.0.0.3" };
            alpha.Start();
            bravo.Start();
            // Rack3, also active, has no device behind it
            string file = System.IO.Path.GetTempFileName();
            // The example is copied to a temporary file with a third, active device entry added
            // before the closing interface_device tag; GetTempFileName creates the file,
            // WriteAllText overwrites it, and finally deletes it.
            System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(TestForm.DataFile("example.tx2")).Replace("</interface_device>",
                "<interface_device_entry><active>true</active><name>Rack3</name><ip_address>127.0.0.4</ip_address></interface_device_entry></interface_device>"));
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, file);
                List<Parallel4212Device> racks = Tables.interfaceDevice4212List.ToList();
                // Rack2 is pointed at bravo and made active only after the file has loaded.
                racks[1].ParallelIPAddress = "127.0.0.3";
                racks[1].Active = true;
                List<string> messages = new List<string>();
                // Every dialog opened during the connect is answered OK after its message text has
                // been stored; the wait keeps pumping until a message arrives, for up to 8 s.
                TestForm.AnswerDialogs(() =>
                {
                    TestForm.Click(form, "connectPELVANIXMenuItem_Click");
                    Assert.True(TestForm.WaitFor(() => messages.Count > 0, 8000));
                }, DialogResult.OK, dialog => messages.Add(TestForm.Get<string>(dialog, "msgbox_text")));

                Assert.Equal(new[] { "Rack3 (127.0.0.4) did not answer the connect request." }, messages);
                // Ordering by Name makes the comparison independent of the order in which the
                // connections completed.
                Assert.Equal(new[] { racks[0], racks[1] }, form.currentPELVANIXConnections.OrderBy(d => d.Name));
                bool closeEnabled;
                // Every entry must reach COMPLETED; the assertions below then show that each
                // listener received only its own rack's inputs: alpha gets addresses 0 and 1, and
                // bravo gets address 4.
                Assert.All(Upload(form, "sendTSIMenuItem_Click", null, out closeEnabled), e => Assert.Equal(ProgressState.COMPLETED, e.UploadState));
                // Substring(10, 9) skips "GPI_INPUT " and keeps only the address field, for
                // example "address=0".
                Assert.Equal(new[] { "address=0", "address=1" }, Records(alpha, "GPI_INPUT ").Select(r => r.Substring(10, 9)));
                Assert.Equal(new[] { "address=4" }, Records(bravo, "GPI_INPUT ").Select(r => r.Substring(10, 9)));
            }
            finally
            {
                alpha.Stop();
                bravo.Stop();
                TestForm.Stop(form);
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void CancelStopsTheUploadAndShowsItCancelled()
        {
            StandInDevice standIn = new StandInDevice { Output = null };
            standIn.Start();
            frmMain form = TestForm.Start();
            try
            {
                OpenAndConnect(form);
                // 100 inputs take 2.5 s to send, 25 ms each
                GPIInputUnitCfg unit = Tables.gpiInputList[0];
                // Adds 98 inputs, IN3 to IN100, to the first input unit, so the input stage lasts
                // long enough for a tick to catch it partway through.
                for (int i = 3; i <= 100; i++)
                {
                    unit.GPIInput.Add(new GPIInputCfg(unit) { Name = "IN" + i, Address = i.ToString() });
                }
                bool cancelled = false;
                // Starts as true, so the assertion below passes only if the branch ran and read
                // CancelState as false after the click on the name.
                bool cancelledByName = true;
                bool closeEnabled;
                UploadEntry entry = Upload(form, "sendTSIMenuItem_Click", progress =>
                {
                    UploadEntry e = TestForm.Get<List<UploadEntry>>(progress, "_uploadEntryList")[0];
                    // The cancelled flag makes this run once, at the first tick that sees inputs
                    // being sent with at least 10% done.
                    if (!cancelled && e.UploadState == ProgressState.GPI_INPUT_CONFIGURATION && e.PercentCompleted >= 10)
                    {
                        DataGridView grid = TestForm.Get<DataGridView>(progress, "uploadDataGridView");
                        // A click on the name does nothing, one on the row's Cancel button cancels
                        TestForm.Call(progress, "uploadDataGridView_CellContentClick", grid, new DataGridViewCellEventArgs(0, 0));
                        cancelledByName = e.CancelState;
                        TestForm.Call(progress, "uploadDataGridView_CellContentClick", grid, new DataGridViewCellEventArgs(4, 0));
                        cancelled = true;
                    }
                }, out closeEnabled).Single();

                Assert.True(cancelled);
                Assert.False(cancelledByName);
                // After a cancel the form stays open with its Close button enabled instead of
                // closing itself.
                Assert.True(closeEnabled);
                Assert.Equal("Cancelled", entry.ProgressStateString);
                // Some inputs went out before the cancel, and sending stopped well short of all of
                // them; no output records follow.
                Assert.InRange(Records(standIn, "GPI_INPUT ").Length, 10, 90);
                Assert.Empty(Records(standIn, "GPI_OUTPUT "));
            }
            finally
            {
                standIn.Stop();
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void CancelAllDuringTheSaveWaitEndsItCancelledAtOnce()
        {
            // NeverConfirmSave keeps the upload in WAIT_FOR_SAVE until something else ends it.
            StandInDevice standIn = new StandInDevice { Output = null, NeverConfirmSave = true };
            standIn.Start();
            frmMain form = TestForm.Start();
            try
            {
                OpenAndConnect(form);
                // DateTime.MaxValue marks that no cancel has happened yet; if the cancel never
                // happens, the elapsed time below is negative and InRange fails.
                DateTime cancelledAt = DateTime.MaxValue;
                bool closeEnabled;
                UploadEntry entry = Upload(form, "sendTSIMenuItem_Click", progress =>
                {
                    UploadEntry e = TestForm.Get<List<UploadEntry>>(progress, "_uploadEntryList")[0];
                    if (cancelledAt == DateTime.MaxValue && e.UploadState == ProgressState.WAIT_FOR_SAVE)
                    {
                        cancelledAt = DateTime.Now;
                        TestForm.Click(progress, "CancelAllUploadButton_Click");
                    }
                }, out closeEnabled).Single();

                Assert.True(closeEnabled);
                Assert.Equal("Cancelled", entry.ProgressStateString);
                // Allows at most 3 s from the Cancel All click until the form has closed and the
                // handler has returned.
                Assert.InRange((DateTime.Now - cancelledAt).TotalSeconds, 0, 3);
            }
            finally
            {
                standIn.Stop();
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void ASaveNeverConfirmedEndsNotRespondingWithCloseEnabled()
        {
            StandInDevice standIn = new StandInDevice { Output = null, NeverConfirmSave = true };
            standIn.Start();
            frmMain form = TestForm.Start();
            try
            {
                OpenAndConnect(form);
                bool closeEnabled;
                // A 75 s limit keeps the tick from closing the form before the upload itself gives
                // up waiting on the save.
                UploadEntry entry = Upload(form, "sendTSIMenuItem_Click", null, out closeEnabled, 75000).Single();

                Assert.True(closeEnabled);
                Assert.Equal(ProgressState.TIMEOUT_NOT_RESPONDING, entry.UploadState);
                Assert.Equal("PELVANIX Not Responding", entry.ProgressStateString);
                // A timed-out entry shows 100 percent, and Close is enabled for the user.
                Assert.Equal(100, entry.PercentCompleted);
            }
            finally
            {
                standIn.Stop();
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void AfterAnUpdateATallyMapChangeShowsCommitAndACommitSendsItAndHidesIt()
        {
            StandInDevice standIn = new StandInDevice { Output = null };
            standIn.Start();
            frmMain form = TestForm.Start();
            try
            {
                OpenAndConnect(form);
                // Fetched once; its Visible property is then polled through WaitFor after each
                // upload and each edit.
                Control commit = TestForm.Get<Control>(form, "commitButton");
                bool closeEnabled;
                Assert.Equal(ProgressState.COMPLETED, Upload(form, "sendTSIMenuItem_Click", null, out closeEnabled).Single().UploadState);
                // Right after a full update there is nothing to commit, so the button must be
                // hidden within 2 s.
                Assert.True(TestForm.WaitFor(() => !commit.Visible, 2000));

                // CAM2 onto TALLY1 in the shown map
                TreeView layouts = TestForm.Get<TreeView>(form, "layoutTree");
                TreeNode node = layouts.Nodes["tallyMapsNode"].Nodes[0];
                TableEditingTests.ClickNode(form, "layoutTree", node);
                // Selects and then double-clicks the first tally map node, as the user would,
                // before that map's control is fetched.
                TestForm.Call(form, "layoutTree_NodeMouseDoubleClick", layouts, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
                TallyMapControl map = Tables.tallyMapList[0].GetTallyMapControl();
                System.Drawing.Point scroll = map.GetGridScrollPos();
                // The click point lies 15 px in from the left and 15 px below
                // TALLYMAP_GRID_HEIGHT, offset by the grid's current scroll position.
                TestForm.Call(map.GridControl, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1,
                    15 + scroll.X, TallyMapGridOverlay.TALLYMAP_GRID_HEIGHT + 15 + scroll.Y, 0));
                Assert.True(TestForm.WaitFor(() => commit.Visible, 2000));

                // commitButton_Click opens the same progress form as an update, so Upload watches
                // and closes it in the same way.
                UploadEntry entry = Upload(form, "commitButton_Click", null, out closeEnabled).Single();

                Assert.Equal(ProgressState.COMPLETED, entry.UploadState);
                Assert.True(TestForm.WaitFor(() => !commit.Visible, 2000));
                Assert.False(Session.NeedsCommit);
                // Uses Contains rather than Equal because the log holds the records of both the
                // update and the commit; TALLY1 now carries items [1], where the update sent [0].
                Assert.Contains("GPI_OUTPUT address=0 style=3 default=0 timerPeriod=0 pulseTimeout=1 source=\"Local\" listType=1 items(1)=[1]", Records(standIn, "GPI_OUTPUT "));
            }
            finally
            {
                standIn.Stop();
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void MaintenanceResetIsSentToTheConnectedDevice()
        {
            StandInDevice standIn = new StandInDevice { Output = null };
            standIn.Start();
            frmMain form = TestForm.Start();
            try
            {
                Parallel4212Device rack1 = OpenAndConnect(form);
                string status = null;
                object[] devices = null;
                // The dialog is answered Cancel only after onShown has read its device list,
                // clicked Reset and read the status label, all while the dialog is still open.
                TestForm.AnswerDialogs(() => TestForm.Click(form, "maintenanceModeToolStripMenuItem_Click"), DialogResult.Cancel, dialog =>
                {
                    devices = TestForm.Get<ComboBox>(dialog, "deviceComboBox").Items.Cast<object>().ToArray();
                    TestForm.Click(dialog, "ResetButton_Click");
                    status = TestForm.Get<Label>(dialog, "statusLabel").Text;
                });

                Assert.Equal(new object[] { rack1 }, devices);
                Assert.Equal("Reset sent to Rack1 (127.0.0.2).", status);
                // The reset reaches the listener asynchronously, so the record is awaited before
                // the exact comparison.
                Assert.True(TestForm.WaitFor(() => Records(standIn, "DEVICE_COMMAND=").Length > 0, 2000));
                Assert.Equal(new[] { "DEVICE_COMMAND=RESET" }, Records(standIn, "DEVICE_COMMAND="));
            }
            finally
            {
                standIn.Stop();
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void WithoutAConnectionUpdateAndMaintenanceSaySoAndAFailedResetIsReported()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                // With no device connected, each handler must show exactly one dialog, which is
                // answered OK.
                Assert.Single(TestForm.AnswerDialogs(() => TestForm.Click(form, "sendTSIMenuItem_Click")));
                Assert.Single(TestForm.AnswerDialogs(() => TestForm.Click(form, "maintenanceModeToolStripMenuItem_Click")));

                // Built directly around the unconnected Rack1 so that its Reset path can be run;
                // using disposes the form afterwards.
                using (frmMaintenance maintenance = new frmMaintenance(new List<Parallel4212Device> { Tables.interfaceDevice4212List[0] }))
                {
                    Assert.Single(TestForm.AnswerDialogs(() => TestForm.Click(maintenance, "ResetButton_Click")));
                    Assert.Equal("Reset could not be sent to Rack1 (127.0.0.2).", TestForm.Get<Label>(maintenance, "statusLabel").Text);
                }
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void OneDeviceFinishingDoesNotStopAnotherStillConnecting()
        {
            // Not started yet, so Rack2's connect below finds nothing listening.
            StandInDevice standIn = new StandInDevice { Output = null };
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                Parallel4212Device rack1 = Tables.interfaceDevice4212List[0];
                Parallel4212Device rack2 = Tables.interfaceDevice4212List[1];
                rack2.Active = true;
                // Rack2 is given the same address that Rack1 and the listener use.
                rack2.ParallelIPAddress = "127.0.0.2";
                // Rack2 asks while nothing answers, then stops listening, so it waits until it times
                // out 5 s from now, as a device that is off does
                rack2.Connect();
                TestForm.Pump(300);
                rack2.CommLayerShutdown();
                standIn.Start();
                // Rack1 connects once the listener is up and must open within 2 s, while Rack2 is
                // still waiting.
                rack1.Connect();
                Assert.True(TestForm.WaitFor(() => rack1.GetTransactionState() == TransactionState.TRANSACTION_OPEN, 2000));
                Assert.Equal(TransactionState.WAITING_TRANSACTION_OPEN, rack2.GetTransactionState());

                bool closeEnabled;
                // The 10 s limit leaves time for Rack2's 5 s timeout to end its entry.
                List<UploadEntry> entries = Upload(form, "sendTSIMenuItem_Click", null, out closeEnabled, 10000);

                Assert.True(closeEnabled);
                // Entries follow the rack order: Rack1 completes, while Rack2 ends as Connect
                // Timeout.
                Assert.Equal(new[] { "Completed", "Connect Timeout" }, entries.Select(e => e.ProgressStateString));
            }
            finally
            {
                standIn.Stop();
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void AnOutputFromAPELVANIXDeviceSendsItsAddressAndOneWithoutASourceIsSentToo()
        {
            StandInDevice standIn = new StandInDevice { Output = null };
            standIn.Start();
            frmMain form = TestForm.Start();
            try
            {
                OpenAndConnect(form);
                GPIOutputCfg tally1 = Tables.GetGPIOutput("Rack1::TALLY1");
                GPIOutputCfg tally2 = Tables.GetGPIOutput("Rack1::TALLY2");
                // TALLY1 loses its source, and TALLY2 is given the source "(PELVANIX) Rack1".
                tally1.ControlSourceDevice = null;
                tally2.ControlSourceDevice = "(PELVANIX) Rack1";
                bool closeEnabled;
                Assert.Equal(ProgressState.COMPLETED, Upload(form, "sendTSIMenuItem_Click", null, out closeEnabled).Single().UploadState);

                // The device by its address; an output sourced from a device keeps no items
                Assert.Equal(new[]
                {
                    "GPI_OUTPUT address=0 style=3 default=0 timerPeriod=0 pulseTimeout=1 source=\"\" listType=0 items(0)=[]",
                    "GPI_OUTPUT address=1 style=9 default=0 timerPeriod=0 pulseTimeout=200 source=\"127.0.0.2\" listType=1 items(0)=[]"
                }, Records(standIn, "GPI_OUTPUT "));
            }
            finally
            {
                standIn.Stop();
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void WaitingForAHeartbeatFailsWhenNoReplyComes()
        {
            // A peer that accepts the link and never answers
            TcpListener silent = new TcpListener(System.Net.IPAddress.Parse("127.0.0.2"), 0);
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint
            // below; the listener never accepts, yet the connect completes through its backlog.
            silent.Start();
            Parallel4212Device device = new Parallel4212Device();
            TCPNetwork tcp = new TCPNetwork(device);
            try
            {
                tcp.Connect("127.0.0.2", ((System.Net.IPEndPoint)silent.LocalEndpoint).Port);
                Assert.True(TestForm.WaitFor(() => tcp.IsConnected(), 2000));
                // The connected TCPNetwork is placed in the device's private field, so the
                // heartbeat goes over it without the device's own connect.
                typeof(Parallel4212Device).GetField("_tcpNetwork", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(device, tcp);

                DateTime start = DateTime.Now;
                // Calls the private static method with the device and a 500 ms wait, and requires
                // it to return false.
                Assert.False((bool)typeof(UploadManager).GetMethod("SendAndWaitForHeartBeat", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { device, 500 }));
                // At least 450 ms shows that it waited for a reply rather than failing at once,
                // leaving room for the coarse resolution of DateTime.Now.
                Assert.True((DateTime.Now - start).TotalMilliseconds >= 450);
            }
            finally
            {
                // Releases the link and the port even when an assertion has failed.
                tcp.Shutdown();
                silent.Stop();
            }
        }
    }
}
