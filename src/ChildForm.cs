using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace wintail
{
    public partial class ChildForm : Form
    {
        private int buffSize;
        private long readPosition;
        private Decoder decoder = Encoding.UTF8.GetDecoder();
        private Boolean paused;

        public ChildForm(string filename, int buffSize)
        {
            InitializeComponent();
            this.filePath = filename;
            this.buffSize = buffSize;
            this.textControl.WordWrap = Properties.Settings.Default.wordwrap;
            this.textControl.Font = Properties.Settings.Default.defaultfont;
            // The file is first read at the timer's first tick, once the window has its size, since
            // Mono's RichTextBox lays out all its text again at each resize.
        }

        public String filePath { get; private set; }

        public void pauseUpdates(bool p)
        {
            paused = p;
            if (!paused)
                showNewText();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (paused)
                return;
            try
            {
                showNewText();
            }
            catch (IOException)
            {
                // The file can be missing for a moment while it is replaced; the next tick tries again.
            }
        }

        private void showNewText()
        {
            byte[] bytes;
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                // A file that became shorter was truncated or replaced, so it is shown again from its end.
                if (stream.Length < readPosition)
                {
                    textControl.Clear();
                    readPosition = 0;
                }
                long start = Math.Max(readPosition, stream.Length - buffSize);
                bytes = new byte[stream.Length - start];
                stream.Seek(start, SeekOrigin.Begin);
                readPosition = start + stream.Read(bytes, 0, bytes.Length);
            }
            char[] chars = new char[decoder.GetCharCount(bytes, 0, bytes.Length)];
            decoder.GetChars(bytes, 0, bytes.Length, chars, 0);
            if (chars.Length > 0)
                appendText(new String(chars));
        }

        private void appendText(String text)
        {
            int from = textControl.TextLength;
            textControl.AppendText(text);
            highlight(from);
            // Only about the last buffSize bytes are kept.
            if (textControl.TextLength > buffSize)
            {
                textControl.Select(0, textControl.TextLength - buffSize);
                textControl.SelectedText = "";
            }
            textControl.Select(textControl.TextLength, 0);
            textControl.ScrollToCaret();
        }

        private void highlight(int from)
        {
            Form1 parent = MdiParent as Form1;
            if (parent == null || parent.highlightKeywords == null)
                return;
            String text = textControl.Text;
            foreach (String keyword in parent.highlightKeywords)
            {
                for (int i = text.IndexOf(keyword, from, StringComparison.OrdinalIgnoreCase); i >= 0; i = text.IndexOf(keyword, i + keyword.Length, StringComparison.OrdinalIgnoreCase))
                {
                    textControl.Select(i, keyword.Length);
                    // Mono's RichTextBox does not draw SelectionBackColor, so the text colour marks a match.
                    textControl.SelectionColor = Color.Red;
                }
            }
        }

        public void viewWithEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(Properties.Settings.Default.editor, "\"" + filePath + "\"");
        }
    }
}
