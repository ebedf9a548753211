/*
 * Lets tests act as a user on Form1 from the test thread. Waits poll a condition while DoEvents
 * runs pending messages and timers, and finders walk the menu, toolbar and control trees by name
 * or type. ClickAndAnswer works modal dialogs from a timer that ticks inside the dialog's own
 * loop. Parallel runs are turned off because every test shares the user settings and the one
 * thread's message queue.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace wintail.Tests
{
    // Drives Form1 as Program starts it, pumping its messages between steps.
    static class Ui
    {
        public static Form1 Start(params string[] args)
        {
            Form1 form = new Form1(args);
            form.Show();
            WaitForText(form);
            return form;
        }

        // Each window shows its file from the timer's first tick on.
        public static void WaitForText(Form1 form)
        {
            // All over no windows is true, so with none open this returns at once.
            Assert.True(WaitFor(() => Children(form).All(child => child.textControl.TextLength > 0)));
        }

        public static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                // The sleep keeps the loop from spinning; 10 ms is small beside the windows' 500
                // ms timer.
                Thread.Sleep(10);
            }
        }

        public static bool WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                // Gives up after about 5 seconds and returns false, so the caller's Assert fails
                // with its own message.
                if (watch.ElapsedMilliseconds > 5000)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static ToolStripItem Item(Form1 form, string name)
        {
            ToolStrip toolbar = (ToolStrip)form.Controls.Find("toolStrip1", false)[0];
            // Single throws unless exactly one item in the main menu and toolStrip1 has the name.
            return Items(form.MainMenuStrip.Items).Concat(Items(toolbar.Items)).Single(item => item.Name == name);
        }

        public static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                // Dropdown items are walked right after their parent, so nested menu entries are
                // found too.
                if (item is ToolStripMenuItem)
                    foreach (ToolStripItem child in Items(((ToolStripMenuItem)item).DropDownItems))
                        yield return child;
            }
        }

        // Clicks the item and, once the modal dialog that it opens is shown, lets answer work the dialog.
        public static void ClickAndAnswer(Form1 form, string name, Action<Form> answer)
        {
            // This records the forms open before the click, so the tick can pick out the dialog
            // that appears.
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Visible);
                    if (dialog != null)
                    {
                        // The timer is stopped before answer runs, so the answer's own clicks and
                        // nested loops do not make it fire again.
                        timer.Stop();
                        answer(dialog);
                    }
                };
                timer.Start();
                // PerformClick blocks while the dialog is modal, and the modal loop still runs
                // this timer. answer must close the dialog, or this call never returns.
                Item(form, name).PerformClick();
            }
        }

        public static void Drop(Form1 form, params string[] paths)
        {
            DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
            // OnDragDrop is protected, so reflection runs the form's drop handling with a FileDrop
            // payload and no real drag.
            typeof(Form).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { drop });
            WaitForText(form);
        }

        public static void ClickButton(Form dialog, string text)
        {
            Controls<Button>(dialog).Single(button => button.Text == text).PerformClick();
        }

        // Types the path into a file dialog's File name box and clicks Open.
        public static void ChooseFile(Form dialog, string path)
        {
            // The exact-type check leaves out controls derived from ComboBox, and DropDown keeps
            // only editable boxes; Single throws unless one remains.
            Controls<ComboBox>(dialog).Single(box => box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            ClickButton(dialog, "Open");
        }

        public static IEnumerable<T> Controls<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                // The walk is depth first, yielding a match before its own children.
                if (control is T)
                    yield return (T)control;
                foreach (T child in Controls<T>(control))
                    yield return child;
            }
        }

        public static ChildForm[] Children(Form1 form)
        {
            // Cast throws if any MDI child is not a ChildForm.
            return form.MdiChildren.Cast<ChildForm>().ToArray();
        }

        public static string TempFile(string text)
        {
            // Eight hex digits of a Guid keep names apart, and the spaces test path quoting.
            // WriteAllText writes UTF-8 without a byte order mark, so ASCII text has equal byte
            // and character counts.
            string path = Path.Combine(Path.GetTempPath(), "wintail test " + Guid.NewGuid().ToString("N").Substring(0, 8) + ".log");
            File.WriteAllText(path, text);
            return path;
        }
    }
}
