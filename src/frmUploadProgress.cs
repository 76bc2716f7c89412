/*
 * Shows upload entries in a grid bound to the caller's list and watches them from a worker thread.
 * The Shown event starts that thread, which polls every entry until none is still running, then
 * closes the form when all completed or enables the Close button otherwise. Cancel clicks stop an
 * entry and its device; methods called from the worker marshal themselves onto the UI thread with
 * BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

namespace SyreDex
{
    public partial class frmUploadProgress : ShadedForm
    {
        /// <summary>
        /// Set on Shown and cleared just before CloseForm closes the form.
        /// </summary>
        private bool formIsOpen = false;
        private Thread t_Monitoring = null;
        /// <summary>
        /// The same list object is the grid's DataSource and the worker's polling target, so state
        /// changes made elsewhere reach both.
        /// </summary>
        private List<UploadEntry> _uploadEntryList;

        /// <summary>
        /// Packs form and list into one object because Thread.Start passes a single object argument
        /// to the thread method.
        /// </summary>
        public struct UploadThreadParams
        {
            public frmUploadProgress uploadProgressForm;
            public List<UploadEntry> uploadEntry;
        }
        public UploadThreadParams threadParams = new UploadThreadParams();

        public frmUploadProgress(List<UploadEntry> uploadEntryList)
        {
            InitializeComponent();
            this.SizeGripStyle = SizeGripStyle.Show;
            this.MaximizeBox = true;
            this.MinimizeBox = false;

            _uploadEntryList = uploadEntryList;

            // HIDDEN DISPLAY MODE COLUMN AT INDEX 3
            uploadDataGridView.AutoGenerateColumns = false;
            // Indexes follow the designer's AddRange order; index 3 is the hidden display mode
            // column and the cancel button column at 4 is left unbound. Automatic column
            // generation is off so binding adds no extra columns.
            uploadDataGridView.Columns[0].DataPropertyName = "Name";
            uploadDataGridView.Columns[1].DataPropertyName = "ProgressStateString";
            uploadDataGridView.Columns[2].DataPropertyName = "PercentCompleted";
            uploadDataGridView.Columns[3].DataPropertyName = "DisplayMode"; 
            // Binding to a plain List gives the grid no change notifications, so new values appear
            // only when it repaints, which InvalidateUploadTable triggers.
            uploadDataGridView.DataSource = _uploadEntryList;

            threadParams.uploadProgressForm = this;
            threadParams.uploadEntry = _uploadEntryList;
        }

        public void InvalidateUploadTable()
        {
            // Returns at once from a non-UI thread after queuing itself on the UI thread, so
            // callers never wait on the repaint.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(InvalidateUploadTable));
                return;
            }
            uploadDataGridView.Invalidate();
        }

        public void StartMonitoring()
        {
            // The thread is a foreground thread, so it keeps the process alive until its loop
            // ends.
            t_Monitoring = new Thread(UploadMonitoringThread);
            t_Monitoring.Start(threadParams);
        }

        /// <summary>
        /// Polls every entry every 50 ms until none is still in progress. COMPLETED, CANCELLED,
        /// DISCONNECTED, FAILED and the four timeout states end an entry; any other state keeps
        /// the loop running. With an empty list the first pass finishes at once and the form
        /// closes.
        /// </summary>
        public static void UploadMonitoringThread(object param)
        {
            UploadThreadParams uploadThreadParams = (UploadThreadParams)param;
            bool uploadFinish;
            bool disconnected;
            bool uploadCancelled;
            bool timeout;
            do
            {
                // Flags are reset on each pass, so after the loop they describe only the final
                // pass.
                uploadFinish = true;
                disconnected = false;
                uploadCancelled = false;
                timeout = false;
                for (int uploadEntryCount = 0; uploadEntryCount < uploadThreadParams.uploadEntry.Count; uploadEntryCount++)
                {
                    UploadEntry tempUploadEntry = uploadThreadParams.uploadEntry[uploadEntryCount];
                    // COMPLETED entries count as finished and set no flag.
                    if (tempUploadEntry.UploadState != ProgressState.COMPLETED)
                    {
                        if (tempUploadEntry.UploadState == ProgressState.CANCELLED)
                        {
                            uploadCancelled = true;
                        }

                        // disconnected = критическая ошибка
                        else if (tempUploadEntry.UploadState == ProgressState.DISCONNECTED || tempUploadEntry.UploadState == ProgressState.FAILED)
                        {
                            disconnected = true;
                        }

                        else if (tempUploadEntry.UploadState == ProgressState.TIMEOUT_TO_CONNECT || tempUploadEntry.UploadState == ProgressState.TIMEOUT_RESPONSE || tempUploadEntry.UploadState == ProgressState.TIMEOUT_RESPONSE_AFTER_SAVE || tempUploadEntry.UploadState == ProgressState.TIMEOUT_NOT_RESPONDING)
                        {
                            timeout = true;
                        }


                        else
                        {
                            uploadFinish = false;
                        }
                    }
                }
                // Example: one entry COMPLETED and one TIMEOUT_RESPONSE leaves uploadFinish true
                // and sets timeout, so the loop ends and the Close button is enabled instead of
                // the form closing.
                if (uploadFinish) break;
                Thread.Sleep(50);
            } while (true);
            Trace.Write("Upload monitoring thread finished");
            if ((disconnected == false) && (uploadCancelled == false) && (timeout == false))
            {
                uploadThreadParams.uploadProgressForm.CloseForm();
            }
            else
            {
                Trace.Write("disconnected = " + disconnected.ToString() +
                                ", stop upload=" + uploadCancelled.ToString() +
                                ", timeout=" + timeout.ToString()
                                );
                uploadThreadParams.uploadProgressForm.EnableCloseButton();
            }
        }

        public void CloseForm()
        {
            // Tests the main form's control but invokes on this form, so the call re-enters this
            // method on the UI thread.
            if (frmMain.mainFormControl.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(CloseForm));
            }
            else
            {
                formIsOpen = false;
                Close();
            }
        }

        public void EnableCloseButton()
        {
            if (frmMain.mainFormControl.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(EnableCloseButton));
            }
            else
            {
                CloseUploadStatusButton.Enabled = true;
            }
        }

        private void frmUploadProgress_Shown(object sender, EventArgs e)
        {
            formIsOpen = true;
            StartMonitoring();
        }

        private void CloseUploadStatusButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // one of the cancel buttons was clicked
        //  выполняется при отмене загрузки ТСИ
        private void uploadDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Stops the clicked row's entry on the PC side first, then tells its device to stop
            // sending too.
            if (e.ColumnIndex == CancelButtonColumn.Index && e.RowIndex < _uploadEntryList.Count)
            {
                _uploadEntryList[e.RowIndex].CancelUpload();

                // прерываем отправку не только с ПК, но и фактическую отправку с устройства
                Parallel4212Device device = _uploadEntryList[e.RowIndex].Device;
                device.CancelUpload();
            }
        }

        private void CancelAllUploadButton_Click(object sender, EventArgs e)
        {
            // Every entry and its device are cancelled, whatever their current state.
            foreach (UploadEntry tempUploadEntry in _uploadEntryList)
            {
                tempUploadEntry.CancelUpload();

                // прерываем отправку не только с ПК, но и фактическую отправку с устройства
                Parallel4212Device device = tempUploadEntry.Device;
                device.CancelUpload();
            }
        }
    }
}
