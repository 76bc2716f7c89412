/*
 * Tests device discovery, connecting and disconnecting through the Connect menu item, loss of the
 * link, timeouts, and framing in TCPNetwork. Most tests start a StandInDevice before the form and
 * open the example session, so that Rack1 finds something to answer it, and stop both in finally.
 * Status reads a device's state through the form's private DeviceStatusText, and ConnectAndAnswer
 * clicks the Connect item inside TestForm.AnswerDialogs so that every message box is answered and
 * returned. The last test drives TCPNetwork alone against a local TcpListener.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using PelvanixDevice;
using SyreDex.Communication;
using Xunit;

namespace SyreDex.Tests
{
    public class NetworkTests
    {
        private static string Status(frmMain form, Parallel4212Device device)
        {
            // DeviceStatusText is private, so it is called by reflection through TestForm.Call.
            return (string)TestForm.Call(form, "DeviceStatusText", device);
        }

        private static string MenuText(frmMain form)
        {
            return TestForm.Get<ToolStripMenuItem>(form, "connectPELVANIXMenuItem").Text;
        }

        // Clicks Connect to PELVANIX, then runs then, or else waits for a message box; every message
        // box is answered and returned
        private static List<string> ConnectAndAnswer(frmMain form, System.Action then = null)
        {
            // answered is set by the dialog callback, so when no then action is given the call
            // waits for the first message box.
            bool answered = false;
            return TestForm.AnswerDialogs(() =>
            {
                TestForm.Click(form, "connectPELVANIXMenuItem_Click");
                if (then != null)
                {
                    then();
                }
                else
                {
                    Assert.True(TestForm.WaitFor(() => answered));
                }
            }, DialogResult.OK, dialog => answered = true);
        }

        [Fact]
        public void DiscoveryShowsTheDeviceOnlineAndOfflineAfterTwoMissedQueries()
        {
            StandInDevice standIn = new StandInDevice { Output = null };
            string broadcast = Config.DiscoveryBroadcastAddress;
            // Discovery is sent to a local address during the test, and the old address is
            // restored in finally.
            Config.DiscoveryBroadcastAddress = "127.0.0.2";
            standIn.Start();
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                Parallel4212Device rack1 = Tables.interfaceDevice4212List[0];

                // Waits up to 12 seconds for the device to be reported online.
                Assert.True(TestForm.WaitFor(() => Status(form, rack1) == "(online)", 12000));

                standIn.Stop();
                // onlineAfterOneMiss records whether the status still read online while one query
                // had gone unanswered.
                bool onlineAfterOneMiss = false;
                Assert.True(TestForm.WaitFor(() =>
                {
                    // The |= keeps the flag true across later polls once it has been seen.
                    onlineAfterOneMiss |= rack1.PELVANIXQueryCount == 1 && Status(form, rack1) == "(online)";
                    return Status(form, rack1) == "(offline)";
                }, 12000));
                // The status must therefore turn offline only after the second missed query, not
                // the first.
                Assert.True(onlineAfterOneMiss);
            }
            finally
            {
                standIn.Stop();
                Config.DiscoveryBroadcastAddress = broadcast;
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void ConnectOpensTheTransactionAndTheLinkAndASecondClickClosesThem()
        {
            StandInDevice standIn = new StandInDevice { Output = null };
            standIn.Start();
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                Parallel4212Device rack1 = Tables.interfaceDevice4212List[0];

                // Connecting counts as done once the transaction is open, the TCP link is
                // connected and the menu text has switched to Disconnect.
                var dialogs = ConnectAndAnswer(form, () => Assert.True(TestForm.WaitFor(() =>
                    rack1.GetTransactionState() == TransactionState.TRANSACTION_OPEN && rack1.GetTCPNetwork().IsConnected() &&
                    MenuText(form) == "&Disconnect from PELVANIX")));
                // Rack2 is not active
                Assert.Equal(new[] { rack1 }, form.currentPELVANIXConnections);

                // A second click disconnects: the connection list empties and the device drops its
                // TCP link.
                dialogs.AddRange(ConnectAndAnswer(form, () => Assert.True(TestForm.WaitFor(() =>
                    form.currentPELVANIXConnections.Count == 0 && rack1.GetTCPNetwork() == null))));
                Assert.Equal(TransactionState.TRANSACTION_CLOSE, rack1.GetTransactionState());
                Assert.Equal("&Connect to PELVANIX", MenuText(form));
                // Neither click shows a message box.
                Assert.Empty(dialogs);
            }
            finally
            {
                standIn.Stop();
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void StoppingTheDeviceWhileConnectedReportsTheLinkLost()
        {
            StandInDevice standIn = new StandInDevice { Output = null };
            standIn.Start();
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                Parallel4212Device rack1 = Tables.interfaceDevice4212List[0];
                ConnectAndAnswer(form, () => Assert.True(TestForm.WaitFor(() => rack1.GetTransactionState() == TransactionState.TRANSACTION_OPEN)));

                bool answered = false;
                // Stopping the device while connected must raise exactly one message.
                var dialogs = TestForm.AnswerDialogs(() =>
                {
                    standIn.Stop();
                    // At once, not after the link's receive timeout
                    Assert.True(TestForm.WaitFor(() => answered, 3000));
                }, DialogResult.OK, dialog => answered = true);

                Assert.Single(dialogs);
                // After the loss the device leaves the connections, its TCP link is dropped and
                // the menu text reverts.
                Assert.Empty(form.currentPELVANIXConnections);
                Assert.Null(rack1.GetTCPNetwork());
                Assert.Equal("&Connect to PELVANIX", MenuText(form));
            }
            finally
            {
                standIn.Stop();
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void ADeviceThatDoesNotAnswerTimesOutAndOneNotConnectedDoesNot()
        {
            frmMain form = TestForm.Start();
            try
            {
                FileMenuTests.Open(form, TestForm.DataFile("example.tx2"));
                Parallel4212Device rack1 = Tables.interfaceDevice4212List[0];
                Parallel4212Device rack2 = Tables.interfaceDevice4212List[1];
                // Rack1 is pointed at an address where nothing answers.
                rack1.ParallelIPAddress = "127.0.0.9";

                // The timeout is reported with exactly one message box.
                Assert.Single(ConnectAndAnswer(form));

                // The transaction ends in the open-timeout state.
                Assert.True(TestForm.WaitFor(() => rack1.GetTransactionState() == TransactionState.TIMEOUT_TRANSACTION_OPEN, 1000));
                Assert.Empty(form.currentPELVANIXConnections);
                Assert.Equal("&Connect to PELVANIX", MenuText(form));
                // Rack2 was loaded before Rack1 was connected and was never connected itself
                Assert.Equal(TransactionState.NONE, rack2.GetTransactionState());
            }
            finally
            {
                TestForm.Stop(form);
            }
        }

        [Fact]
        public void TCPHandsOnFramesSplitAcrossReadsAndReportsASilentLinkLost()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // Connect.
            TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            TCPNetwork tcp = new TCPNetwork(null);
            try
            {
                List<byte[]> frames = new List<byte[]>();
                bool lost = false;
                // Frames are added under a lock because the test thread compares the same list.
                tcp.OnReceive += (sender, e) => { lock (frames) { frames.Add(e.ReceivedData); } };
                tcp.OnDisconnect += (sender, e) => lost = true;
                // With heartbeat on and a 600 ms receive timeout, a peer that stays silent is
                // reported as lost.
                tcp.Heartbeat = true;
                tcp.ReceiveTimeout = 600;
                tcp.Connect(System.Net.IPAddress.Loopback.ToString(), ((IPEndPoint)listener.LocalEndpoint).Port);
                using (Socket peer = listener.AcceptSocket())
                {
                    Assert.True(TestForm.WaitFor(() => tcp.IsConnected(), 2000));
                    // A frame of 5 header bytes with 2 data bytes, then one with none, sent as 6 + 6 bytes
                    byte[] first = { 1, 2, 3, 2, 0, 0xAA, 0xBB };
                    byte[] second = { 4, 5, 6, 0, 0 };
                    peer.Send(new byte[] { 1, 2, 3, 2, 0, 0xAA });
                    // The pause makes the two halves arrive as separate reads: the first 6 bytes
                    // are the 5-byte header plus one data byte, and the next 6 are the second data
                    // byte plus the whole empty frame.
                    System.Threading.Thread.Sleep(100);
                    peer.Send(new byte[] { 0xBB, 4, 5, 6, 0, 0 });

                    // The peer stays connected but sends nothing more, so lost can only come from
                    // the receive timeout.
                    Assert.True(TestForm.WaitFor(() => lost, 3000));
                    // Exactly two whole frames are expected, the first rejoined across the split.
                    Assert.Equal(new[] { first, second }, frames);
                    Assert.False(tcp.IsConnected());
                }
            }
            finally
            {
                // Shutdown and the listener's Stop run even when an assertion fails.
                tcp.Shutdown();
                listener.Stop();
            }
        }
    }
}
