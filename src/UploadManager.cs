using System;
using System.Collections.Generic;
using System.Linq;

using SyreDex.Communication;
using static SyreDex.Communication.GPIControlProtocol;

using System.Threading;
using System.Windows.Forms;



namespace SyreDex
{
    /// <summary>
    /// Uploads configuration to a list of units in parallel, one thread per unit, while a modal
    /// progress form is shown. The thread-exit flag and the form are static, so only one upload can
    /// run at a time.
    /// </summary>
    public class UploadManager
    {
        public UploadManager() { }

        /// <summary>
        /// Duplicate devices are ignored, so each unit gets one entry and one thread.
        /// </summary>
        public void AddUploadDevice(Parallel4212Device pelvanixDevice)
        {
            if (pelvanixDevice != null)
            {
                foreach (UploadEntry ue in uploadEntry)
                {
                    if (ue.Device == pelvanixDevice)
                        return;
                }

                UploadEntry ucc = new UploadEntry();
                ucc.Device = pelvanixDevice;
                ucc.UploadState = ProgressState.NONE;
                ucc.PercentCompleted = 0;
                uploadEntry.Add(ucc);
            }
        }

        /// <summary>
        /// Call this on the UI thread. ShowDialog blocks until the progress form closes, then the
        /// stop flag is raised and every thread is joined.
        /// </summary>
        public void BeginUpload()
        {
            // create the thread we need
            t_Upload = new Thread[uploadEntry.Count];
            // Has to be cleared before the threads start. If it were cleared after, a thread could
            // see the previous run's true value and exit straight away.
            endUploadThread = false;

            // The form is built before the threads start, so they never see the previous run's
            // form.
            uploadForm = new frmUploadProgress(uploadEntry);
            for (int i = 0; i < uploadEntry.Count; i++)
            {
                t_Upload[i] = new Thread(UploadThread);
                t_Upload[i].Start(uploadEntry[i]);
            }

                ShowUploadProgress();
            endUploadThread = true;
            for (int i = 0; i < uploadEntry.Count; i++)
            {
                t_Upload[i].Join();
            }
        }


        /// <summary>
        /// Shows the upload progress form modally while the upload threads run.
        /// </summary>
        private void ShowUploadProgress()
        {
            if (uploadForm != null)
            {
                uploadForm.ShowDialog();
            }
        }


        private static frmUploadProgress uploadForm = null;

        /// <summary>
        /// A delegate for UploadDelegate
        /// </summary>
        /// <param name="entry">the device we want to do something to</param>
        /// <returns>true if this function completed, false if not</returns>
        private delegate bool UploadDelegate(UploadEntry entry);


        // class constants
        private const int TEST_ITERATIONS = 1;
        /// <summary>
        /// Milliseconds. 3/4 of this value, 3000 ms, is how long to wait for outstanding heartbeats
        /// before configuring, and the full value is the wait for each expression or style step.
        /// </summary>
        private const int WAIT_ACK_TIMEOUT = 4000;

        private Thread[] t_Upload;

        private List<UploadEntry> uploadEntry = new List<UploadEntry>();


        #region Upload Implementation

        /// <summary>
        /// The thread that is created when you press the upload button
        /// </summary>
        /// <param name="param">UploadEntry expected</param>
        public static void UploadThread(object param)
        {
            // Polls the device's transaction state every 50 ms and maps it to a progress state.
            // Once the transaction is open it runs the whole upload sequence a single time, then
            // exits.
            UploadEntry entry = (UploadEntry)param;
            Parallel4212Device pelvanixDevice = entry.Device;

            TransactionState prevState = TransactionState.NONE;

            while (endUploadThread == false)
            {
                TransactionState ts = entry.Device.GetTransactionState();
                if (prevState != ts)
                {
                    prevState = ts;
                    // Called only when the state changes, so that the menu is not refreshed 20
                    // times a second.
                    frmMain.mainFormControl.UpdateConnectionMenu();


                        if (ts == TransactionState.WAITING_TRANSACTION_OPEN)
                            entry.UploadState = ProgressState.WAITING_TO_CONNECT;

                        else if (ts == TransactionState.TRANSACTION_CLOSE)
                            entry.UploadState = ProgressState.DISCONNECTED;

                        else if (ts == TransactionState.TIMEOUT_TRANSACTION_OPEN)
                            entry.UploadState = ProgressState.TIMEOUT_TO_CONNECT;

                        else if (ts == TransactionState.TRANSACTION_OPEN)
                        {

                                // Order is fixed: inputs, outputs, control expressions, then
                                // monitoring styles. The first one that fails stops the rest.
                                UploadDelegate[] UploadDelegateFuncs = {new UploadDelegate(UploadGPIInputConfiguration), 
                                        new UploadDelegate(UploadGPIOutputConfiguration),
                                        new UploadDelegate(UploadGPIOutputControlExpressionConfiguration),
                                        new UploadDelegate(UploadGPIOutputMonitorngStyle)};

                                Trace.Write("Waiting for pending heartbeat responses");
                                // Wait for heartbeat replies that are still pending so they are
                                // not mistaken for acknowledgements of the configuration messages.
                                // Timing out here ends this unit's thread only.
                                if(entry.Device.HeartBeatResetEvent.WaitOne(3 * WAIT_ACK_TIMEOUT/4) == false)
                                {
                                    entry.UploadState = ProgressState.TIMEOUT_TO_CONNECT;
                                    if (uploadForm != null)
                                        uploadForm.InvalidateUploadTable();
                                    break;
                                }
                                Trace.Write("No more pending heartbeat responses");

                                // Every exit after this point ends configuration mode, so the unit
                                // is not left locked.
                                pelvanixDevice.StartConfigurationMode();


                                // transaction is open!
                                // lock the configuration
                                DeviceConfigurationCmd[] buffer_cmd = { new DeviceConfigurationCmd(
                                                    DeviceCfgInclusionBitmapTypes.DEVICE_COMMAND, 
                                                    DeviceCommand.SET_DEFAULT_CFG) };

                                // SET_DEFAULT_CFG goes first so the unit begins from defaults
                                // before the new settings arrive.
                                if (pelvanixDevice.Send(GPIControlMessages.DeviceConfigurationUpdate(buffer_cmd)) == false)
                                {
                                    entry.UploadState = ProgressState.FAILED;
                                    if (uploadForm != null)
                                        uploadForm.InvalidateUploadTable();
                                    pelvanixDevice.EndConfigurationMode();
                                    break;
                                }


                                // all of the configuration messages
                                foreach (UploadDelegate UploadDelegateFunc in UploadDelegateFuncs)
                                {
                                    if (UploadDelegateFunc(entry) == false)
                                    {
                                        // Leaves only the foreach loop. The state check below is
                                        // what takes the thread out of the polling loop.
                                        entry.UploadState = entry.CancelState ? ProgressState.CANCELLED : ProgressState.FAILED;
                                        pelvanixDevice.EndConfigurationMode();
                                        break;
                                    }
                                }

                                if (entry.UploadState == ProgressState.CANCELLED || entry.UploadState == ProgressState.FAILED)
                                {
                                    if (uploadForm != null)
                                        uploadForm.InvalidateUploadTable();
                                    break;
                                }

                                entry.UploadState = ProgressState.WAIT_FOR_SAVE;
                                if (uploadForm != null)
                                    uploadForm.InvalidateUploadTable();

                                // go into inactive mode
                                Trace.Write("UploadThread: Initial heartbeat test");
                                {
                                    bool finishedSuccessfuly = false;

                                    // Resets the event so that only a heartbeat arriving after the
                                    // upload counts as the unit's confirmation of the save.
                                    pelvanixDevice.HeartBeatResetEvent.Reset();
                                    Trace.Write("UploadThread: Waiting for heartbeat response with 60 second window");
                                    entry.DisplayMode = DataGridViewProgressCell.DisplayMode.CUSTOM;
                                    // Up to 60 waits of one second each, with the bar moving in
                                    // steps of 100/60. At i=30 it shows 50% and "(30 seconds
                                    // remaining)". Cancel is checked once per second.
                                    for (int i = 1; i <= 60 && entry.CancelState == false; i++)
                                    {
                                        entry.PercentCompleted = i * 100 / 60;
                                        entry.CustomProgressString = "(" + (60 - i).ToString() + " seconds remaining)";
                                        if (uploadForm != null)
                                            uploadForm.InvalidateUploadTable();

                                        // ok, we know it for sure has changed, so start up the timer
                                        if (pelvanixDevice.HeartBeatResetEvent.WaitOne(1000))
                                        {
                                            entry.UploadState = ProgressState.COMPLETED;
                                            frmMain.SetCommitButtonVisible(false);
                                            
                                            finishedSuccessfuly = true;
                                            break;  // stop waiting
                                        }
                                    }

                                    if (finishedSuccessfuly == false)
                                    {
                                        // restart send
                                        pelvanixDevice.HeartBeatResetEvent.Set();
                                        entry.UploadState = entry.CancelState ? ProgressState.CANCELLED : ProgressState.TIMEOUT_NOT_RESPONDING;
                                    }


                                    if (uploadForm != null)
                                        uploadForm.InvalidateUploadTable();

                                    // unlock the configuration
                                    pelvanixDevice.EndConfigurationMode();

                                    // Ends this unit's thread only; the other units go on.
                                    break;
                                }
                        }
                    // mmm delegated hazzard
                    if (uploadForm != null)
                        uploadForm.InvalidateUploadTable();

                }


                // The poll interval, which is how quickly state changes show up in the form.
                Thread.Sleep(50);   // don't peg the resources

            }


            // finally
            frmMain.mainFormControl.UpdateConnectionMenu();


        }



        /// <summary>
        /// Uploads GPI INPUT CFG to TxInterface device
        /// </summary>
        /// <returns>true if upload was successful</returns>
        private static bool UploadGPIInputConfiguration(  UploadEntry entry)
        {

            // Sends the input configuration only from the first table whose InterfaceUnit is this
            // same device object. Unnamed inputs are skipped, but they still count toward progress
            // and still take the 25 ms pause.
            Parallel4212Device pelvanixDevice = entry.Device;
            entry.UploadState = ProgressState.GPI_INPUT_CONFIGURATION;

            bool result = true;

            int lastProgress = -1;
            // Becomes false on cancel or on a send that fails.
            bool continueUpload = true;


            // Singleton do this for each tx interface device we intend to upload to
            for (int i = 0; i < Tables.gpiInputList.Count; i++)       // upload GPI INPUT CFG to each TxInterface Device
            {
                if (Tables.gpiInputList[i].InterfaceUnit == pelvanixDevice)   // pointer comparrison, because the device is the key
                {

                    bool hasInputs = true;
                    hasInputs = Tables.gpiInputList[i].GPIInput.Count > 0;

                    // An empty input list sends nothing and reports success.
                    if (hasInputs)
                    {

                        for (int h = 0; h < TEST_ITERATIONS; h++)
                        {
                            for (int j = 0; j < Tables.gpiInputList[i].GPIInput.Count && continueUpload != false; j++)
                            {
                                GPIInputCfg gpiInput = Tables.gpiInputList[i].GPIInput[j];
                                if (string.IsNullOrEmpty(gpiInput.Name) == false)
                                {
                                    if ((result = pelvanixDevice.Send(GPIControlMessages.ConfigureGPIInput(gpiInput))) == true)
                                    {
                                        // update the progress bar to reflect progs
                                        if (lastProgress != ((h * Tables.gpiInputList[i].GPIInput.Count + (j + 1)) * 100) / (TEST_ITERATIONS * Tables.gpiInputList[i].GPIInput.Count))
                                        {
                                            // With 8 inputs and one iteration, sending the third
                                            // gives (3*100)/8 = 37%. The form is redrawn only when
                                            // that integer changes.
                                            entry.PercentCompleted =
                                                lastProgress =
                                                    ((h * Tables.gpiInputList[i].GPIInput.Count + (j + 1)) * 100) / (TEST_ITERATIONS * Tables.gpiInputList[i].GPIInput.Count);
                                            if (uploadForm != null)
                                                uploadForm.InvalidateUploadTable();
                                        }
                                    }

                                    // let the user cancel
                                    if (entry.CancelState == true)
                                        continueUpload = false;
                                    else
                                        continueUpload = result;
                                }
                                // Paces the sends to 25 ms apart, because no acknowledgement is
                                // awaited for each input.
                                System.Threading.Thread.Sleep(25);
                            }
                        }
                    }

                    break;  // we only want to do this once
                }
            }

            if (result == false || continueUpload == false)
            {
                return false;
            }

            return true;
        }



        /// <summary>
        /// Uploads GPI OUT CFG to TxInterface device
        /// </summary>
        /// <returns>true if upload was successful</returns>
        private static bool UploadGPIOutputConfiguration(UploadEntry entry)
        {
            
            // Same pattern as the input upload, but applied to the output table of the first entry
            // that matches this device.
            Parallel4212Device pelvanixDevice = entry.Device;
            entry.UploadState = ProgressState.GPI_OUTPUT_CONFIGURATION;

            bool result = true;

            int lastProgress = -1;
            bool continueUpload = true;

                // Singleton do this for each tx interface device we intend to upload to
            for (int i = 0; i < Tables.gpiOutList.Count; i++)       // upload GPI Output CFG to each TxInterface Device
            {
                if (Tables.gpiOutList[i].InterfaceUnit == pelvanixDevice)   // pointer comparrison, because the device is the key
                {

                    bool hasOutputs = true;
                    hasOutputs = Tables.gpiOutList[i].GPIOutput.Count > 0;

                    if (hasOutputs)
                    {
                        for (int h = 0; h < TEST_ITERATIONS; h++)
                        {
                            for (int j = 0; j < Tables.gpiOutList[i].GPIOutput.Count && continueUpload != false; j++)
                            {
                                GPIOutputCfg gpiOutput = Tables.gpiOutList[i].GPIOutput[j];
                                if (string.IsNullOrEmpty(gpiOutput.Name) == false)
                                {
                                    // NETWORK
                                    if ((result = pelvanixDevice.Send(GPIControlMessages.ConfigureGPIOutput(gpiOutput))) == true)
                                    {
                                        // update the progress bar to reflect prog
                                        if (lastProgress != ((h * Tables.gpiOutList[i].GPIOutput.Count + (j + 1)) * 100) / (TEST_ITERATIONS * Tables.gpiOutList[i].GPIOutput.Count))
                                        {
                                            entry.PercentCompleted =
                                                lastProgress =
                                                    ((h * Tables.gpiOutList[i].GPIOutput.Count + (j + 1)) * 100) / (TEST_ITERATIONS * Tables.gpiOutList[i].GPIOutput.Count);
                                            if (uploadForm != null)
                                                uploadForm.InvalidateUploadTable();
                                        }
                                    }

                                    if (entry.CancelState == true)
                                        continueUpload = false;
                                    else
                                        continueUpload = result;
                                } 
                                System.Threading.Thread.Sleep(25);
                            }
                        }
                    }

                    break;  // we only want to do this once
                }
            }

            if (result == false || continueUpload == false)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Uploads GPI output control expressions to TxInterface device
        /// </summary>
        /// <returns>true if upload was successful</returns>
        private static bool UploadGPIOutputControlExpressionConfiguration(UploadEntry entry)
        {
            Parallel4212Device pelvanixDevice = entry.Device;
            entry.UploadState = ProgressState.GPI_OUTPUT_CONTROL_EXPRESSION_CONFIGURATION;


            bool result = true;

            int lastProgress = -1;
            // Every expression in the global list goes to every device, with no filter by unit.
            // Because the loop only runs when the list is non-empty, count cannot be zero in the
            // division.
            int count = Tables.gpiCfgControlExprList.Count;

            // Singleton do this for each tx interface device we intend to upload to
            for (int i = 0; i < Tables.gpiCfgControlExprList.Count &&
                    entry.CancelState == false && result != false;
                    i++)       // upload GPI CFG EXPR to each TxInterface Device
            {
                GPICfgControlExpression gpiExpr = Tables.gpiCfgControlExprList[i];

                if ((result = pelvanixDevice.Send(GPIControlMessages.ConfigureGPIOutputControlExpression(gpiExpr))) == false)
                    break;

                // update the progress bar to reflect progress
                if (lastProgress != ((i + 1) * 100) / count)
                {
                    entry.PercentCompleted = lastProgress = ((i + 1) * 100) / count;
                    if (uploadForm != null)
                        uploadForm.InvalidateUploadTable();
                }



                    if (entry.CancelState == false)
                    {
                        // After each expression the thread waits for a heartbeat reply before
                        // sending the next one. This is the pacing step, and a missing reply fails
                        // the upload.
                        if ((result = SendAndWaitForHeartBeat(pelvanixDevice, WAIT_ACK_TIMEOUT)) == false)
                            break;
                    }

            }

            if ( entry.CancelState == true || result == false)
            {
                return false;
            }

            return result;

        }


        /// <summary> 
        /// Sends a device status query and waits for the heartbeat response
        /// assumes failure if the device does not respond within the given duration
        /// </summary>
        private static bool SendAndWaitForHeartBeat(Parallel4212Device pelvanixDevice, int duration = WAIT_ACK_TIMEOUT)
        {
            
            Trace.Write("Pacing mechanism: Send heartbeat");
            // Nothing waits unless the status query was sent. SendHeartbeat resets the event before
            // sending, so only the reply to this query releases the wait.
            if (pelvanixDevice.SendHeartbeat(GPIControlMessages.DeviceStatusQuery()))
            {
                Trace.Write("Pacing mechanism: Waiting...");
                {
                        // twiddle your thumbs until the device returns a 0x50 (hueristically, an improbable 
                        // number of heartbeat statuses from the device) we ignore the status anyway
                        if (pelvanixDevice.HeartBeatResetEvent.WaitOne(duration, false))
                        {
                            Trace.Write("Pacing mechanism: Released!  Continuing with next set of messages");
                            return true;
                        }
                }
            }

            return false;


        }


        /// <summary>
        /// Uploads GPI output monitoring styles to TxInterface device
        /// </summary>
        /// <returns>true if upload was successful</returns>
        private static bool UploadGPIOutputMonitorngStyle(UploadEntry entry)
        {

            // Same paced pattern as the expression upload, over the global monitoring-style list.
            Parallel4212Device pelvanixDevice = entry.Device;
            entry.UploadState = ProgressState.GPI_OUTPUT_MONITORING_STYLE_CONFIGURATION;


            bool result = true;

            int lastProgress = -1;

            // Singleton do this for each tx interface device we intend to upload to
            for (int i = 0; i < Tables.gpiMonitoringStyleList.Count &&
                    entry.CancelState == false && 
                    result != false;
                    i++)       // upload GPI CFG EXPR to each TxInterface Device
            {
                GPICfgControlStyle gpiStyle = Tables.gpiMonitoringStyleList[i];

                if ((result = pelvanixDevice.Send(GPIControlMessages.ConfigureGPIOutputControlStyle(gpiStyle))) == false)
                    break;

                // update the progress bar to reflect progress
                if (lastProgress != ((i + 1) * 100) / (Tables.gpiMonitoringStyleList.Count))
                {
                    entry.PercentCompleted = lastProgress = ((i + 1) * 100) / (Tables.gpiMonitoringStyleList.Count);
                    if (uploadForm != null)
                        uploadForm.InvalidateUploadTable();
                }

                if (entry.CancelState == false)
                {
                    if ((result = SendAndWaitForHeartBeat(pelvanixDevice, WAIT_ACK_TIMEOUT)) == false)
                        break;
                }
            }

            if (entry.CancelState == true || result == false)
            {
                return false;
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Shared by every upload thread; only BeginUpload sets it, to stop the threads still
        /// running once the progress form has closed. A thread that finishes just leaves its loop.
        /// </summary>
        private static bool endUploadThread = false;

    }
}
