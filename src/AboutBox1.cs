/*
 * Sets the about box's version label from its own assembly's version, after designer setup.
 */
using System.Windows.Forms;

namespace wintail
{
    partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            InitializeComponent();
            this.labelVersion.Text = "Version " + typeof(AboutBox1).Assembly.GetName().Version;
        }
    }
}
