/*
 * Exercises ChildForm windows inside a started Form1, writing temporary log files and then polling
 * with Ui.WaitFor. A window reads its file only on ticks of its 500 ms timer or when released from
 * pause. Several tests close the first form and start another, and expect a changed choice to
 * survive in the settings that each new ChildForm reads in its constructor. Assertions read the
 * window's RichTextBox directly, so counts are in characters, which equal bytes for the ASCII text
 * written here.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace wintail.Tests
{
    public class ChildFormTests
    {
        /// <summary>
        /// FileShare.ReadWrite lets the window open the file for reading while this writer holds
        /// it.
        /// </summary>
        private static void Append(string path, string text)
        {
            using (FileStream writer = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
                writer.Write(bytes, 0, bytes.Length);
            }
        }

        [Fact]
        public void WindowFollowsTheEndOfTheFile()
        {
            // 100 lines of 16 bytes make 1600 bytes, and "/b 1" keeps 1024. The first read
            // therefore starts at byte 1600 - 1024 = 576, which is a line start since 576 = 36 *
            // 16.
            string path = Ui.TempFile(String.Concat(Enumerable.Repeat("0123456789abcde\n", 100)));
            // The writer stays open through the later truncation, so it shares ReadWrite and
            // Delete, as the window's own reads do.
            using (FileStream writer = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
            using (Form1 form = Ui.Start("/b", "1", path))
            {
                writer.Seek(0, SeekOrigin.End);
                RichTextBox text = Ui.Children(form).Single().textControl;
                // Ui.Start already waited for some text, and showNewText takes the whole 1024-byte
                // tail in one call, so no further wait is needed.
                Assert.Equal(1024, text.TextLength);
                byte[] line = System.Text.Encoding.UTF8.GetBytes("appended line\n");
                writer.Write(line, 0, line.Length);
                writer.Flush();
                // The 14 new bytes make 1038 characters, so appendText cuts the first 14, and the
                // kept text still ends with the last original line.
                Assert.True(Ui.WaitFor(() => text.Text.EndsWith("0123456789abcde\nappended line\n")));
                // The oldest text is dropped, and the new line is scrolled into view.
                Assert.Equal(1024, text.TextLength);
                // The Y of the character before the final newline is measured from the client top,
                // so a value from 0 to the client height means it is on screen.
                Assert.InRange(text.GetPositionFromCharIndex(text.TextLength - 2).Y, 0, text.ClientSize.Height);
                // Cutting the file to 14 bytes makes it shorter than the 1614 bytes already read.
                // showNewText then clears the box and reads from 0, leaving only the new line.
                writer.SetLength(0);
                writer.Write(line, 0, line.Length);
                writer.Flush();
                Assert.True(Ui.WaitFor(() => text.Text == "appended line\n"), text.Text);
            }
        }

        [Fact]
        public void DroppedFileOpens()
        {
            string first = Ui.TempFile("first\n"), second = Ui.TempFile("second\n");
            using (Form1 form = Ui.Start())
            {
                // Both paths are dropped, but only the first is expected to open a window.
                Ui.Drop(form, first, second);
                Assert.Equal(first, Ui.Children(form).Single().filePath);
            }
        }

        [Fact]
        public void WordWrapReachesEveryWindowAndTheNextStart()
        {
            string path = Ui.TempFile("a\n");
            // No using block: the test closes this form itself before the next Start, which is
            // expected to read the choice it left.
            Form1 form = Ui.Start(path);
            ToolStripMenuItem menu = (ToolStripMenuItem)Ui.Item(form, "wordWrapToolStripMenuItem");
            ToolStripButton button = (ToolStripButton)Ui.Item(form, "wordWrapToolStripButton");
            // Flipping the current state lets the test work whichever value earlier runs left in
            // the settings.
            bool wrap = !menu.Checked;
            menu.PerformClick();
            Assert.Equal(wrap, button.Checked);
            // A window opened after the change must also wrap, since ChildForm reads wordwrap in
            // its constructor.
            Ui.Drop(form, Ui.TempFile("b\n"));
            Assert.All(Ui.Children(form), child => Assert.Equal(wrap, child.textControl.WordWrap));
            button.PerformClick();
            Assert.Equal(!wrap, menu.Checked);
            Assert.All(Ui.Children(form), child => Assert.Equal(!wrap, child.textControl.WordWrap));
            form.Close();
            using (Form1 next = Ui.Start(path))
            {
                Assert.Equal(!wrap, ((ToolStripMenuItem)Ui.Item(next, "wordWrapToolStripMenuItem")).Checked);
                Assert.Equal(!wrap, Ui.Children(next).Single().textControl.WordWrap);
            }
        }

        [Fact]
        public void ViewInEditorStartsTheEditorWithTheFile()
        {
            string path = Ui.TempFile("a\n"), output = Path.GetTempFileName();
            // The script writes each argument on its own line. A path split at the spaces that
            // TempFile names contain would give several lines, so this checks ChildForm's quoting
            // of the path.
            string editor = Ui.TempFile("#!/bin/sh\nprintf '%s\\n' \"$@\" > '" + output + "'\n");
            Process.Start("chmod", "+x '" + editor + "'").WaitForExit();
            // GetTempFileName creates the file, so it is deleted to let File.Exists show when the
            // editor has run.
            File.Delete(output);
            using (Form1 form = Ui.Start(path))
            {
                Ui.ClickAndAnswer(form, "setEditorToolStripMenuItem", dialog => Ui.ChooseFile(dialog, editor));
                Ui.Item(form, "editorStripButton").PerformClick();
                // The shell redirect can create the file before printf writes to it, so the wait
                // also requires some content.
                Assert.True(Ui.WaitFor(() => File.Exists(output) && File.ReadAllText(output).Length > 0));
                Assert.Equal(path + "\n", File.ReadAllText(output));
            }
        }

        [Fact]
        public void FontReachesEveryWindowAndTheNextStart()
        {
            string path = Ui.TempFile("a\n");
            Form1 form = Ui.Start(path);
            // fontDialog1 is private, so reflection is used to preset the font that OK then
            // accepts.
            FontDialog fontDialog = (FontDialog)typeof(Form1).GetField("fontDialog1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            // Picks whichever of 14 and 15 differs from the current size, so the change is
            // visible; a current 14 gives 15.
            float size = fontDialog.Font.Size == 14 ? 15 : 14;
            fontDialog.Font = new Font(FontFamily.GenericMonospace, size);
            Ui.ClickAndAnswer(form, "setFontToolStripMenuItem", dialog => Ui.ClickButton(dialog, "OK"));
            Assert.Equal(size, Ui.Children(form).Single().textControl.Font.Size);
            // A window opened after the change must also get the new size.
            Ui.Drop(form, path);
            Assert.All(Ui.Children(form), child => Assert.Equal(size, child.textControl.Font.Size));
            form.Close();
            using (Form1 next = Ui.Start(path))
                Assert.Equal(size, Ui.Children(next).Single().textControl.Font.Size);
        }

        private static void SetKeywords(Form1 form, string keywords)
        {
            Ui.ClickAndAnswer(form, "setHighlightKeywordsToolStripMenuItem", dialog =>
            {
                Ui.Controls<TextBox>(dialog).Single().Text = keywords;
                Ui.ClickButton(dialog, "OK");
            });
        }

        private static Color ColorAt(RichTextBox text, string word)
        {
            // LastIndexOf picks the newest occurrence. The word must be present, since a missing
            // one gives a start of -1.
            text.Select(text.Text.LastIndexOf(word), word.Length);
            return text.SelectionColor;
        }

        [Fact]
        public void KeywordsAreHighlightedInNewTextAndAnEmptyAnswerKeepsThem()
        {
            string path = Ui.TempFile("start\n");
            using (Form1 form = Ui.Start(path))
            {
                RichTextBox text = Ui.Children(form).Single().textControl;
                SetKeywords(form, "needle,pin");
                // The empty answer comes second, so it is expected to leave needle and pin in
                // place.
                SetKeywords(form, "");
                // The case differs from the keywords, and highlight matches with
                // OrdinalIgnoreCase, scanning only from where the appended text begins.
                Append(path, "a NEEDLE and a Pin\n");
                Assert.True(Ui.WaitFor(() => text.Text.Contains("Pin")));
                Assert.Equal(Color.Red, ColorAt(text, "NEEDLE"));
                Assert.Equal(Color.Red, ColorAt(text, "Pin"));
                Assert.NotEqual(Color.Red, ColorAt(text, "and"));
            }
        }

        [Fact]
        public void PauseHoldsNewTextBackUntilReleased()
        {
            string path = Ui.TempFile("start\n");
            using (Form1 form = Ui.Start(path))
            {
                RichTextBox text = Ui.Children(form).Single().textControl;
                ToolStripItem pause = Ui.Item(form, "pauseButton");
                pause.PerformClick();
                Append(path, "while paused\n");
                // 1.5 seconds covers about three ticks of the 500 ms timer, all skipped while
                // paused.
                Ui.Pump(1500);
                Assert.Equal("start\n", text.Text);
                pause.PerformClick();
                // No wait here, so the release is expected to read the file at once, as
                // pauseUpdates(false) does through showNewText.
                Assert.Equal("start\nwhile paused\n", text.Text);
            }
        }
    }
}
