/*
 * Checks the recent-files entries in Form1's File menu: newest first, reopened by clicking, kept
 * across starts and capped at sixteen.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace wintail.Tests
{
    public class RecentFilesTests
    {
        private static ToolStripItem[] Entries(Form1 form)
        {
            ToolStripMenuItem file = (ToolStripMenuItem)Ui.Item(form, "fileToolStripMenuItem");
            // Entries are the items after the recent-files placeholder, up to the next separator.
            // The placeholder is found even when hidden, since the collection still holds it.
            return file.DropDownItems.Cast<ToolStripItem>().SkipWhile(item => item.Name != "recentFilesToolStripMenuItem").Skip(1).TakeWhile(item => !(item is ToolStripSeparator)).ToArray();
        }

        [Fact]
        public void OpenedFilesAreListedNewestFirstReopenedAndKept()
        {
            string one = Ui.TempFile("one\n"), two = Ui.TempFile("two\n");
            Form1 form = Ui.Start(one, two);
            // Only the first two are checked, since earlier runs may have left older entries below
            // them.
            Assert.Equal(new[] { "&1 " + two, "&2 " + one }, Entries(form).Take(2).Select(item => item.Text));
            Entries(form)[1].PerformClick();
            Ui.WaitForText(form);
            Assert.Equal(one, Ui.Children(form).Last().filePath);
            Assert.Equal(3, form.MdiChildren.Length);
            // Reopening is expected to move the clicked file to the top, and the entries are read
            // afresh after the click.
            Assert.Equal(new[] { "&1 " + one, "&2 " + two }, Entries(form).Take(2).Select(item => item.Text));
            form.Close();
            using (Form1 next = Ui.Start())
                Assert.Equal(new[] { "&1 " + one, "&2 " + two }, Entries(next).Take(2).Select(item => item.Text));
            // Seventeen new files must leave exactly the sixteen newest, pushing out older entries
            // too.
            string[] many = Enumerable.Range(0, 17).Select(i => Ui.TempFile(i + "\n")).ToArray();
            using (Form1 next = Ui.Start(many))
                Assert.Equal(many.Reverse().Take(16).Select((path, i) => "&" + (i + 1) + " " + path), Entries(next).Select(item => item.Text));
        }
    }
}
