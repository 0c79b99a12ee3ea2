/*
 * Dialog for editing a quantity formula: callers fill the dimension list and the formula text,
 * show the dialog, then read the edited text back. Double-clicking a dimension inserts its text at
 * the caret.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace FenteTec.Bill
{
    //工程量计算式编辑：双击构件尺寸属性插入到光标处
    public partial class ShowBillFormulaForm : Form
    {
        public ShowBillFormulaForm()
        {
            InitializeComponent();
        }

        public void SetDimension(List<string> listDimension)
        {
            this.listBoxDimension.Items.Clear();
            foreach (var item in listDimension)
            {
                this.listBoxDimension.Items.Add(item);
            }
        }

        public void SetRichTextBoxValue(string strValue)
        {
            this.richTextBoxFormula.Text = strValue;
        }

        public string GetFormulaExpressions()
        {
            return this.richTextBoxFormula.Text;
        }

        private void listBoxDimension_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (null == this.listBoxDimension.SelectedItem)
            {
                return;
            }

            string strDimension = this.listBoxDimension.SelectedItem.ToString();
            // Insert at the caret, leaving any selected text in place, then move the caret past
            // the insertion: caret 4 in "a*b+" plus "Len" gives "a*b+Len" with the caret at 7.
            int nPos = this.richTextBoxFormula.SelectionStart;
            this.richTextBoxFormula.Text = this.richTextBoxFormula.Text.Insert(nPos, strDimension);
            this.richTextBoxFormula.SelectionStart = nPos + strDimension.Length;
            this.richTextBoxFormula.Focus();
        }
    }
}
