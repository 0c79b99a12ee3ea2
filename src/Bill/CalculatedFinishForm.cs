/*
 * A fixed prompt: the report button closes with OK and cancel with Cancel.
 */
using System.Windows.Forms;

namespace FenteTec.Bill
{
    //工程量计算完成提示
    public partial class CalculatedFinishForm : Form
    {
        public CalculatedFinishForm()
        {
            InitializeComponent();
        }
    }
}
