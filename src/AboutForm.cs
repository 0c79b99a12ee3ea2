using System;
using System.Reflection;
using System.Windows.Forms;

namespace FenteTec
{
    //关于：插件版本
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            // Reads the version of the assembly running this code each time the form loads.
            this.labelVersion.Text = "版本：" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
