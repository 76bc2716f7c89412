/*
 * Keeps the session's shared state and moves every table insertion made while a file loads onto
 * the thread that owns the main form. Each Add...OnUIThread method checks
 * frmMain.mainFormControl.InvokeRequired. On another thread it re-enters itself through Invoke
 * with the same arguments; on the UI thread it passes the item to Tables.Add for one particular
 * list. Invoke waits for the call to finish, so the loader resumes only after the item is in its
 * table, and later lookups by name see it. The file name and change flags are static and shared by
 * every Session instance.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyreDex
{
    //
    // Session stores all the information about the control surface in memory.  It also provides save/load
    // functions, and is the primary interface for Table and cross-point threads. 
    //
    public partial class Session
    {
        /// <summary>
        /// Name of the root element. SaveSession writes it, and LoadSession's ReadStartElement
        /// fails on a file whose root has any other name.
        /// </summary>
        private const string SESSION_HDR = "SyreDex";
        private frmMain _mainForm;

        /// <summary>
        /// LoadSession raises this from its finally block, so each load call gives exactly one
        /// notification, whether it succeeded or failed.
        /// </summary>
        public event SessionEndEventHandler FinishedLoad;

        public delegate void SessionEndEventHandler(object sender, SessionEventArgs e);

        public delegate bool TableOperation(string s, Object table, Object entryToAdd);

        private TableOperation InsertTableMethod;

        /// <summary>
        /// With no subscribers the event field is null, and this check keeps the raise from
        /// throwing.
        /// </summary>
        protected virtual void OnFinishedLoad(SessionEventArgs e)
        {
            if (FinishedLoad != null)
                FinishedLoad(this, e);
        }

        /// <summary>
        /// Static, so all Session instances share it. LoadSession sets it at the end of its try
        /// block or in its catch, then reads it in finally to choose FINISHED or FAILED.
        /// </summary>
        static private bool result = false;
        /// <summary>
        /// Exception from the latest LoadSession call. It is cleared when the call starts, handed
        /// to FinishedLoad handlers inside SessionEventArgs, and stays null after a successful
        /// load.
        /// </summary>
        Exception _exception = null;

        public static string Filename;
        public static bool Modified = false;
        public static bool NeedsCommit = false;

        public static string _name;
        public static string _description;
        public static string _version;

        /// <summary>
        /// Only the file name is cleared, to an empty string rather than null. The change flags and
        /// the loaded tables keep their values.
        /// </summary>
        public static void Reset()
        {
            // reset filename that we're working with
            Filename = "";
        }

        /// <summary>
        /// Invoke is synchronous, so a worker thread blocks here until the map is in tallyMapList.
        /// The re-entered call runs on the UI thread, where InvokeRequired is false, so the
        /// recursion is at most one level deep. Every method below uses the same pattern.
        /// </summary>
        public void AddTallyMapOnUIThread(TallyMap t)
        {
            if (frmMain.mainFormControl.InvokeRequired)
            {
                frmMain.mainFormControl.Invoke(new Action<TallyMap>(AddTallyMapOnUIThread), t);
            }
            else
            {
                Tables.Add(Tables.tallyMapList, t);
            }
        }

        public void AddCustomMonStyleOnUIThread(GPICfgControlStyle cs)
        {
            if (frmMain.mainFormControl.InvokeRequired)
            {
                frmMain.mainFormControl.Invoke(new Action<GPICfgControlStyle>(AddCustomMonStyleOnUIThread), cs);
            }
            else
            {
                Tables.Add(Tables.gpiMonitoringStyleList, cs);
            }
        }

        public void AddTSISystemOnUIThread(TSISystem t)
        {
            if (frmMain.mainFormControl.InvokeRequired)
            {
                frmMain.mainFormControl.Invoke(new Action<TSISystem>(AddTSISystemOnUIThread), t);
            }
            else
            {
                Tables.Add(TSISystemList.tsiSystemList, t);
            }
        }

        public void AddGPIOutputCfgUnitOnUIThread(GPIOutputUnitCfg t)
        {
            if (frmMain.mainFormControl.InvokeRequired)
            {
                frmMain.mainFormControl.Invoke(new Action<GPIOutputUnitCfg>(AddGPIOutputCfgUnitOnUIThread), t);
            }
            else
            {
                Tables.Add(Tables.gpiOutList, t);
            }
        }

        public void AddGPIOutputControlExpressionCfgOnUIThread(GPICfgControlExpression t)
        {
            if (frmMain.mainFormControl.InvokeRequired)
            {
                frmMain.mainFormControl.Invoke(new Action<GPICfgControlExpression>(AddGPIOutputControlExpressionCfgOnUIThread), t);
            }
            else
            {
                Tables.Add(Tables.gpiCfgControlExprList, t);
            }
        }

        public void AddGPIInputCfgUnitOnUIThread(GPIInputUnitCfg t)
        {
            if (frmMain.mainFormControl.InvokeRequired)
            {
                frmMain.mainFormControl.Invoke(new Action<GPIInputUnitCfg>(AddGPIInputCfgUnitOnUIThread), t);
            }
            else
            {
                Tables.Add(Tables.gpiInputList, t);
            }
        }

        /// <summary>
        /// Unlike the single-item methods, this one takes the target list and its two hashtables as
        /// arguments. That places an output entry in the collections of the unit it belongs to, not
        /// in a table-wide list. The loader passes the unit's GPIOutput list with its pk and name
        /// hashes.
        /// </summary>
        public void AddGPIOutputCfgOnUIThread(BindingList<GPIOutputCfg> bl, Hashtable pkHash, Hashtable mergePKHash, 
            GPIOutputCfg t)
        {
            if (frmMain.mainFormControl.InvokeRequired)
            {
                frmMain.mainFormControl.Invoke(new Action<BindingList<GPIOutputCfg>, Hashtable, Hashtable, GPIOutputCfg>(AddGPIOutputCfgOnUIThread), bl, pkHash, mergePKHash, t);
            }
            else
            {
                Tables.Add(bl, pkHash, mergePKHash, t);
            }
        }

        /// <summary>
        /// Works like the output variant. The loader passes the unit's GPIInput list with
        /// pkGPIInputHash and nameGPIInputHash.
        /// </summary>
        public void AddGPIInputCfgOnUIThread(BindingList<GPIInputCfg> bl, Hashtable pkHash, Hashtable mergePKHash,
            GPIInputCfg t)
        {
            if (frmMain.mainFormControl.InvokeRequired)
            {
                frmMain.mainFormControl.Invoke(new Action<BindingList<GPIInputCfg>, Hashtable, Hashtable, GPIInputCfg>(AddGPIInputCfgOnUIThread), bl, pkHash, mergePKHash, t);
            }
            else
            {
                Tables.Add(bl, pkHash, mergePKHash, t);
            }
        }

        /// <summary>
        /// Besides adding to the table, each loaded device is recorded under discoverablePELVANIXLock as
        /// discoverable. The cast requires a Parallel4212Device.
        /// </summary>
        public void AddPELVANIXDeviceOnUIThread(ParallelInterfaceDevice t)
        {
            if (frmMain.mainFormControl.InvokeRequired)
            {
                frmMain.mainFormControl.Invoke(new Action<ParallelInterfaceDevice>(AddPELVANIXDeviceOnUIThread), t);
            }
            else
            {

                // The device goes into the table first and is registered as discoverable second,
                // both on the UI thread.
                Tables.Add(Tables.interfaceDevice4212List, t);
                // The lock stops this addition from overlapping any other code that holds
                // discoverablePELVANIXLock.
                lock (frmMain.discoverablePELVANIXLock)
                {
                    frmMain.mainFormControl.discoverableTXIs.Add((Parallel4212Device)t);
                }
            }
        }

        /// <summary>
        /// The form reference is only stored. The OnUIThread methods marshal through the static
        /// frmMain.mainFormControl instead.
        /// </summary>
        public Session(frmMain mainForm)
        {
            _mainForm = mainForm;
        }
    }
}
