using System.Windows.Forms;

namespace FenteTec.Bill
{
    //工程量计算完成提示
    public partial class CalculatedFishForm : Form
    {
        public CalculatedFishForm()
        {
            InitializeComponent();
        }
    }
}
