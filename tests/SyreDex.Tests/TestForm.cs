/*
 * Drives the WinForms main form from a test without a user. Start shows the form and pumps its
 * messages, and tests then call its private handlers by name and read its private fields through
 * reflection. Pump and WaitFor keep the message loop turning while a test waits, which is also
 * what lets the Forms timer in AnswerDialogs fire and close modal dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SyreDex.Tests
{
    /// <summary>
    /// Starts the program's main form on the test's thread, pumps its messages, calls its handlers
    /// and answers the modal dialogs it opens.
    /// </summary>
    internal static class TestForm
    {
        public static frmMain Start()
        {
            frmMain form = new frmMain();
            form.Show();
            // Lets the messages queued by Show be handled before the test starts using the form.
            Pump(100);
            return form;
        }

        // Closes the form as the user would, without the question about saving
        public static void Stop(frmMain form)
        {
            // Cleared before Close, so the state is already clear when the close runs.
            Session.Modified = false;
            form.Close();
            form.Dispose();
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // A do loop, so messages are handled at least once even for 0 ms; each pass handles
            // every queued message, timer ticks included, then sleeps 5 ms, so the wait can
            // overrun by a few ms.
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            } while (DateTime.Now < end);
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // The condition is checked before any pumping, so one that is already true returns at
            // once; otherwise it is rechecked after each 20 ms pump, and false comes only once the
            // deadline has passed.
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Pump(20);
            }
            return true;
        }

        public static object Call(object target, string method, params object[] args)
        {
            // Looks up public and non-public, instance and static methods by name alone; an
            // overloaded name throws AmbiguousMatchException and an unknown name leaves m null.
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception instead of the reflection wrapper, so the
                // test sees it directly.
                throw e.InnerException;
            }
        }

        // A menu or button handler, called as its click calls it
        public static void Click(object target, string handler)
        {
            Call(target, handler, target, EventArgs.Empty);
        }

        public static T Get<T>(object target, string field)
        {
            // Searches only the target's own type for instance fields, so a private field of a
            // base class is not found; a missing field throws NullReferenceException and a wrong T
            // throws InvalidCastException.
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>
        /// Runs action; every modal form it opens is answered with answer. Returns the captions
        /// of the dialogs answered.
        /// </summary>
        public static List<string> AnswerDialogs(Action action, DialogResult answer = DialogResult.OK, Action<Form> onShown = null)
        {
            List<string> answered = new List<string>();
            // A Forms timer ticks on this thread whenever action runs a modal dialog's message
            // loop or pumps through WaitFor, so the dialogs it opens are closed from within
            // action.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // OpenForms is copied first, because closing a form removes it from the collection
                // while the loop is running.
                foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (f.Modal && f.Visible)
                    {
                        answered.Add(f.Text);
                        if (onShown != null)
                        {
                            onShown(f);
                        }
                        // Setting DialogResult ends a modal dialog's loop; the caption is recorded
                        // first, and onShown sees the dialog while it is still open.
                        f.DialogResult = answer;
                        f.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return answered;
        }

        /// <summary>
        /// Yields the non-generic FormCollection's items typed as Form, so they can fill a
        /// List&lt;Form&gt;.
        /// </summary>
        private static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form f in forms)
            {
                yield return f;
            }
        }

        public static string DataFile(string name)
        {
            // Resolves a file in the Data folder beside the test assembly; for example,
            // DataFile("example.tx2") gives Data\example.tx2 in that folder.
            return Path.Combine(Path.GetDirectoryName(new Uri(typeof(TestForm).Assembly.CodeBase).LocalPath), "Data", name);
        }
    }
}
