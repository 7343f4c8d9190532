/*
 * Lets the tests drive the program's windows by reflection. Call invokes an instance method by
 * name, Click calls an event handler with null sender and empty arguments, Get reads a field, Row
 * joins a list row, and Boxes records and closes message boxes raised during an action. The static
 * constructor points XDG_DATA_HOME at a temp folder before Ui is first used. Parallel test runs
 * are off for the whole assembly, so tests take turns with the clipboard, settings and open forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TrxStandIn;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Keysight.ObtQuickTest.UnitTests
{
    /// <summary>
    /// Drives the program's windows the way their own handlers do, against the TRX stand-in.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Only instance members, public or not, are found; for an unknown name GetMethod or
        /// GetField returns null, and Call or Get then throws NullReferenceException.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static Ui()
        {
            // Per-user data resolved through this variable lands under the temp folder instead of
            // the user's own.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "quicktest-xdg"));
        }

        /// <summary>
        /// Defaults: two modules, options "CAL,MSS", ports "RFIN" and no offset, on 127.0.0.1.
        /// </summary>
        public static Instrument StandIn(int modules = 2, string options = "CAL,MSS", string ports = "RFIN", double offset = 0)
        {
            return new Instrument("127.0.0.1", modules, options, ports, offset);
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, Any).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception so that Assert.Throws and message checks
                // see it and not the reflection wrapper; its stack trace now starts here.
                throw e.InnerException;
            }
        }

        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Any).GetValue(target);
        }

        /// <summary>
        /// Runs the action and closes every message box it raises; returns each as "caption: text".
        /// </summary>
        public static List<string> Boxes(Action action)
        {
            List<string> boxes = new List<string>();
            // A Windows Forms timer ticks through the message loop, which a modal message box
            // keeps running, so ticks arrive while the action is blocked in a box. Each tick
            // closes at most one box: the first visible open form that has a msgbox_text field.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", Any);
                    if (text != null && f.Visible)
                    {
                        boxes.Add(f.Text + ": " + text.GetValue(f));
                        f.Close();
                        break;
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
                // Stopping in finally keeps this timer from closing boxes in later tests, even
                // when the action throws.
                timer.Stop();
            }
            return boxes;
        }

        public static string Row(ListView list, int row)
        {
            List<string> cells = new List<string>();
            foreach (ListViewItem.ListViewSubItem cell in list.Items[row].SubItems)
                cells.Add(cell.Text);
            return string.Join("|", cells);
        }
    }
}
