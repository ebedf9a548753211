using System.Windows.Forms;

namespace wintail
{
    partial class ChildForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            textControl = new System.Windows.Forms.RichTextBox();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            viewWithEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            timer1 = new System.Windows.Forms.Timer(components);
            contextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // textControl
            // 
            textControl.ContextMenuStrip = contextMenuStrip1;
            textControl.Dock = System.Windows.Forms.DockStyle.Fill;
            textControl.Name = "textControl";
            textControl.ReadOnly = true;
            textControl.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.viewWithEditorToolStripMenuItem});
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new System.Drawing.Size(162, 26);
            // 
            // viewWithEditorToolStripMenuItem
            // 
            viewWithEditorToolStripMenuItem.Name = "viewWithEditorToolStripMenuItem";
            viewWithEditorToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            viewWithEditorToolStripMenuItem.Text = "View with &Editor";
            viewWithEditorToolStripMenuItem.Click += new System.EventHandler(this.viewWithEditorToolStripMenuItem_Click);
            // 
            // timer1
            // 
            timer1.Enabled = true;
            timer1.Interval = 500;
            timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ChildForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(600, 400);
            Controls.Add(textControl);
            Name = "ChildForm";
            Text = "ChildForm";
            contextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
        }

        public RichTextBox textControl;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem viewWithEditorToolStripMenuItem;
        private Timer timer1;

        #endregion
    }
}
