/*
 * Checks Form1 as a whole from the outside: how its arguments assign files and buffers, how it
 * opens and arranges windows, its title and about box, and how it keeps its place between starts.
 * Each test starts the form with Ui.Start and clicks items by name. Between steps it pumps
 * messages, because layout, activation and closing take effect on the message loop.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace wintail.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// Rounds down to whole 16-byte lines; 80 * 1024 gives 5120 lines, 81920 bytes, more than
        /// either buffer.
        /// </summary>
        private static string Lines(int bytes)
        {
            return String.Concat(Enumerable.Repeat("0123456789abcde\n", bytes / 16));
        }

        [Fact]
        public void StartOpensEachFileTiledWithTheBufferGivenBeforeIt()
        {
            string one = Ui.TempFile(Lines(80 * 1024)), two = Ui.TempFile(Lines(80 * 1024));
            // /b applies to the files after it, so one gets the default, expected to be 65536, and
            // two gets 72 * 1024 = 73728. The trailing /b with no value must not throw.
            using (Form1 form = Ui.Start(one, "/b", "72", two, "/b"))
            {
                ChildForm[] children = Ui.Children(form);
                // Ordering by path == two puts one first, since false sorts before true, so the
                // check does not depend on the order of MdiChildren.
                Assert.Equal(new[] { one, two }, children.Select(child => child.filePath).OrderBy(path => path == two));
                Assert.Equal(65536, children.Single(child => child.filePath == one).textControl.TextLength);
                Assert.Equal(73728, children.Single(child => child.filePath == two).textControl.TextLength);
                // The same left edge and width with different tops means the windows are stacked
                // one above the other.
                Assert.Equal(children[0].Bounds.Left, children[1].Bounds.Left);
                Assert.Equal(children[0].Width, children[1].Width);
                Assert.NotEqual(children[0].Top, children[1].Top);
            }
            // A buffer that is not a number makes the constructor throw before any window is
            // shown.
            Assert.Throws<FormatException>(() => new Form1(new[] { "/b", "many", one }));
        }

        [Fact]
        public void OpenShowsTheChosenFile()
        {
            string path = Ui.TempFile("opened\n");
            using (Form1 form = Ui.Start())
            {
                Ui.ClickAndAnswer(form, "newChildToolStripMenuItem", dialog => Ui.ChooseFile(dialog, path));
                // Ui.Start returned at once because there was no window to wait for, so the new
                // one is waited for here.
                Ui.WaitForText(form);
                Assert.Equal("opened\n", Ui.Children(form).Single().textControl.Text);
            }
        }

        [Fact]
        public void WindowMenuArrangesTheChildren()
        {
            using (Form1 form = Ui.Start(Ui.TempFile("a\n"), Ui.TempFile("b\n")))
            {
                ChildForm[] children = Ui.Children(form);
                Ui.Item(form, "cascadeAllToolStripMenuItem").PerformClick();
                Ui.Pump(100);
                int across = children[1].Left - children[0].Left, down = children[1].Top - children[0].Top;
                Assert.NotEqual(0, across);
                // Cascading shifts the second window by equal nonzero amounts right and down.
                Assert.Equal(across, down);
                Ui.Item(form, "tileVerticallyToolStripMenuItem").PerformClick();
                Ui.Pump(100);
                Assert.Equal(children[0].Top, children[1].Top);
                Assert.NotEqual(children[0].Left, children[1].Left);
                Ui.Item(form, "tileHorizontallyToolStripMenuItem").PerformClick();
                Ui.Pump(100);
                Assert.Equal(children[0].Left, children[1].Left);
                Assert.NotEqual(children[0].Top, children[1].Top);
            }
        }

        [Fact]
        public void TitleNamesTheActiveFile()
        {
            string one = Ui.TempFile("a\n"), two = Ui.TempFile("b\n");
            using (Form1 form = Ui.Start(one, two))
            {
                ChildForm[] children = Ui.Children(form);
                foreach (ChildForm child in children)
                {
                    child.Activate();
                    // The title follows activation through the message loop, so it is polled, and
                    // a failure reports the actual title.
                    Assert.True(Ui.WaitFor(() => form.Text == "Wintail - " + child.filePath), form.Text);
                }
                foreach (ChildForm child in children)
                    child.Close();
                Assert.True(Ui.WaitFor(() => form.Text == "Wintail"), form.Text);
            }
        }

        [Fact]
        public void AboutNamesTheProgramAndVersionAndClosesWithOk()
        {
            // Both are captured inside the answer, which runs while the about box is modal, and
            // are checked after the form is disposed.
            Form about = null;
            string labels = null;
            using (Form1 form = Ui.Start())
            {
                Ui.ClickAndAnswer(form, "aboutWintailToolStripMenuItem", dialog =>
                {
                    about = dialog;
                    labels = String.Join(" ", Ui.Controls<Label>(dialog).Select(label => label.Text));
                    // The text includes the ampersand of the access key, as the about box's
                    // designer sets it.
                    Ui.ClickButton(dialog, "&OK");
                });
            }
            Assert.Contains("Wintail", labels);
            Assert.Contains(typeof(Form1).Assembly.GetName().Version.ToString(), labels);
            Assert.False(about.Visible);
        }

        [Fact]
        public void ExitSavesThePlaceAndTheNextStartRestoresIt()
        {
            // Not in a using block: the exit item closes this form, and the next Start is expected
            // to read the saved bounds.
            Form1 form = Ui.Start();
            form.DesktopBounds = new Rectangle(130, 140, 700, 500);
            Ui.Pump(100);
            Ui.Item(form, "exitToolStripMenuItem").PerformClick();
            using (Form1 next = Ui.Start())
            {
                Assert.Equal(new Rectangle(130, 140, 700, 500), next.DesktopBounds);
                // This place is far off every screen, and the following Close stores it.
                next.DesktopBounds = new Rectangle(-5000, -5000, 640, 480);
                Ui.Pump(100);
                next.Close();
            }
            // A place on no screen is not used, but its size is.
            using (Form1 next = Ui.Start())
            {
                Assert.Equal(new Size(640, 480), next.Size);
                Assert.True(Screen.PrimaryScreen.WorkingArea.IntersectsWith(next.DesktopBounds));
            }
            // With no saved place at all, the window opens at the default bounds, not shrunk.
            Type settings = typeof(Form1).Assembly.GetType("wintail.Properties.Settings");
            // Settings is reached by reflection, and the position is cleared on the in-process
            // Default instance that the next Form1 reads.
            settings.GetProperty("position").SetValue(settings.GetProperty("Default").GetValue(null), Rectangle.Empty);
            using (Form1 next = Ui.Start())
            {
                // A client area of at least 892 by 683 shows that an empty position does not
                // shrink the window.
                Assert.True(next.ClientSize.Width >= 892 && next.ClientSize.Height >= 683);
            }
        }
    }
}
