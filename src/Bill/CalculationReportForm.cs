/*
 * Lists merged bill quantities in a read-only grid, one row per quantity, and holds a flag callers
 * can set and read to tell whether a calculation has run; the form itself never reads it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MSCEDataExport;

namespace FenteTec.Bill
{
    //工程量报表
    public partial class CalculationReportForm : Form
    {
        private bool m_bHasCalculated = false;

        public CalculationReportForm()
        {
            InitializeComponent();
        }

        public bool HasCalculated
        {
            get
            {
                return m_bHasCalculated;
            }
            set
            {
                m_bHasCalculated = value;
            }
        }

        public void SetCalculatedQuantities(Dictionary<string, List<SMergedBillQuantity>> dicBillQuantities)
        {
            // Clearing first makes each call replace the report instead of appending to it.
            this.dataGridViewReport.Rows.Clear();
            int nIndex = 0;
            foreach (var pairItem in dicBillQuantities)
            {
                foreach (SMergedBillQuantity quantity in pairItem.Value)
                {
                    // Row numbers run 1, 2, 3 across all dictionary groups, not per group;
                    // quantities show at most three decimals, so 1.23456 prints as 1.235.
                    this.dataGridViewReport.Rows.Add((++nIndex).ToString(), quantity.strCode, quantity.strName, quantity.strCharacter, quantity.strUnit, quantity.dbQuantity.ToString("0.###"));
                }
            }
        }
    }
}
