/*
 * Holds one bill row as six text fields in a value type; the constructor takes the index and
 * starts every other field as an empty string.
 */
using System;
using System.Windows.Forms;

namespace FenteTec.Bill
{
    public struct SBillRowData
    {
        public String strIndex;
        public String strCode;
        public String strName;
        public String strCharacter;
        public String strUnit;
        public String strFormula;

        /// <summary>
        /// A row made with default or new SBillRowData() skips this constructor and leaves all six
        /// fields null.
        /// </summary>
        public SBillRowData(String Index)
        {
            this.strIndex = Index;
            this.strCode = "";
            this.strName = "";
            this.strCharacter = "";
            this.strUnit = "";
            this.strFormula = "";
        }
    }
}
