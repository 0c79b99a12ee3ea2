/*
 * A dialog for editing a bill item's trait text. RichTextValue reads and writes the rich text box
 * directly, so callers set it before showing the dialog and read it back after the dialog closes
 * with OK.
 */
using System.Windows.Forms;

namespace FenteTec.Bill
{
    //项目特征编辑
    public partial class ShowTraitEditForm : Form
    {
        public ShowTraitEditForm()
        {
            InitializeComponent();
        }

        public string RichTextValue
        {
            get
            {
                return this.richTextBoxTrait.Text;
            }
            set
            {
                this.richTextBoxTrait.Text = value;
            }
        }
    }
}
