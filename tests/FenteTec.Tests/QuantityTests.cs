/*
 * These xUnit tests cover CalculateBillQuantities and the PDS export, both run on the model built
 * by OpenQuantityModel. Bills are attached to types straight through the manager's dictionary. A
 * formula is worked out per element, and lines with the same code and characteristic are summed
 * across types. The tests check the merged sums, the per-element quantities written to the export,
 * reuse of the last result, and the message shown for a formula that names a missing property.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using MSCEDataExport;
using Xunit;

namespace FenteTec.Tests
{
    public class QuantityTests
    {
        private static CMSCEBillSettingMgr Mgr
        {
            get { return CMSCEBillSettingMgr.GetInstancePtr(); }
        }

        private static void AddBill(string strTypeID, string strCode, string strCharacter, string strFormula, string strUnit = "m3")
        {
            // The type's code-to-bills map is fetched here, and a type ID that is not in the model
            // throws KeyNotFoundException.
            Dictionary<string, List<SCustomBillData>> dicBill = Mgr.GetElementTypeIDCustomBillData()[strTypeID].m_CateTypeIDToBillData;
            if (!dicBill.ContainsKey(strCode))
            {
                dicBill[strCode] = new List<SCustomBillData>();
            }
            // nIndex counts the bills of every code on this type, so they are numbered in the
            // order added. For W1, 010504001 gets 1 and 011702011 gets 2.
            dicBill[strCode].Add(new SCustomBillData { nIndex = dicBill.Values.Sum(l => l.Count) + 1, strName = "直形墙", strCharacter = strCharacter, strUnit = strUnit, strFormula = strFormula });
        }

        // W1: two walls; W2: one wall with 模板面积 and 面积; two doors.
        internal static string OpenQuantityModel()
        {
            string strFile = CTestModel.Open(
                "专业=结构;类别=墙;名称=W1;长度=6;高度=3;体积=3.6",
                "专业=结构;类别=墙;名称=W1;长度=4.5;高度=3;体积=2.7",
                "专业=结构;类别=墙;名称=W2;长度=2;高度=3;体积=1.2;模板面积=10;面积=6",
                CTestModel.Door, CTestModel.Door);
            Assert.True(Mgr.InitializeData(strFile));
            // Both wall types get 010504001 with the same characteristic, C30, so their volumes
            // merge into one line.
            AddBill("结构墙W1", "010504001", "C30", "体积");
            AddBill("结构墙W2", "010504001", "C30", "体积");
            AddBill("结构墙W1", "011702011", "双面", "长度*高度*2", "m2");
            AddBill("结构墙W2", "011702011", "单面", "模板面积+面积", "m2");
            AddBill("建筑门M1", "010801001", "", "1", "樘");
            AddBill("建筑门M1", "011707001", "", "", "项");
            return strFile;
        }

        [Fact]
        public void QuantitiesMergedAcrossElementTypes()
        {
            OpenQuantityModel();
            Dictionary<string, List<SMergedBillQuantity>> dicQuantity = Mgr.CalculateBillQuantities(false, true);

            // The two W1 walls give 3.6 + 2.7, and W2 adds 1.2, for 7.5, compared to six decimals.
            Assert.Equal(7.5, dicQuantity["010504001"].Single().dbQuantity, 6);
            // Different characteristics stay apart. 双面 is 6*3*2 + 4.5*3*2 = 36 + 27 = 63, and 单面
            // is 10 + 6 = 16.
            Assert.Equal(new[] { "双面:63", "单面:16" }, dicQuantity["011702011"].Select(q => q.strCharacter + ":" + q.dbQuantity));
            // Formula 1 for each of two doors gives 2, while the empty formula gives 0.
            Assert.Equal(2, dicQuantity["010801001"].Single().dbQuantity);
            Assert.Equal(0, dicQuantity["011707001"].Single().dbQuantity);
        }

        [Fact]
        public void ExportWritesElementsWithTheirBillQuantities()
        {
            string strFile = OpenQuantityModel();
            string strPds = strFile + ".pds";
            Assert.True(new CLBExportPDS().MSCEExportPDS(strPds));

            XElement root = XDocument.Load(strPds).Root;
            Assert.Equal(Path.GetFileName(strFile), (string)root.Attribute("Dgn"));
            List<XElement> vElement = root.Elements("Element").ToList();
            // All five elements are exported in model order, so index 2 is W2.
            Assert.Equal(5, vElement.Count);
            Assert.Equal("W2", (string)vElement[2].Attribute("Name"));
            Assert.Equal("10", vElement[2].Elements("Property").Single(p => (string)p.Attribute("Name") == "模板面积").Attribute("Value").Value);
            // Bill children carry the element's own quantity rather than the merged sum: W2 alone
            // gives 1.2, not 7.5.
            Assert.Equal(new[] { "010504001:1.2", "011702011:16" }, vElement[2].Elements("Bill").Select(b => (string)b.Attribute("Code") + ":" + (string)b.Attribute("Quantity")));
            // A path under a directory that does not exist makes the export return false.
            Assert.False(new CLBExportPDS().MSCEExportPDS(Path.Combine(strFile + ".missing", "a.pds")));
        }

        [Fact]
        public void LastResultReusedUnlessRecalculated()
        {
            OpenQuantityModel();
            Dictionary<string, List<SMergedBillQuantity>> dicFirst = Mgr.CalculateBillQuantities(false, true);
            Mgr.GetElementTypeIDCustomBillData()["建筑门M1"].m_CateTypeIDToBillData["010801001"][0].strFormula = "2";

            // With false as the second argument, the previous dictionary object comes back and the
            // edited formula is not applied. With true, the two doors give 2 + 2 = 4.
            Assert.Same(dicFirst, Mgr.CalculateBillQuantities(false, false));
            Assert.Equal(4, Mgr.CalculateBillQuantities(false, true)["010801001"].Single().dbQuantity);
        }

        [Fact]
        public void BadFormulaOrNoModelStopsWithMessage()
        {
            OpenQuantityModel();
            // W2 has no 厚度, so this formula cannot be worked out.
            AddBill("结构墙W2", "010101002", "", "体积*厚度");
            using (CDialogAnswer answer = new CDialogAnswer(DialogResult.OK))
            {
                // The calculation returns null and shows one message naming the type, the code and
                // the formula.
                Assert.Null(Mgr.CalculateBillQuantities(false, true));
                Assert.Contains("结构墙W2", answer.m_vMessage.Single());
                Assert.Contains("010101002", answer.m_vMessage.Single());
                Assert.Contains("体积*厚度", answer.m_vMessage.Single());

                // Setting the private element map to null by reflection makes the next call return
                // null and show a second message.
                typeof(CMSCEBillSettingMgr).GetField("m_dicIDToElements", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Mgr, null);
                Assert.Null(Mgr.CalculateBillQuantities(false, false));
                Assert.Equal(2, answer.m_vMessage.Count);
            }

            // A model with no classified element fails to initialise, and the export then fails as
            // well.
            Assert.False(Mgr.InitializeData(CTestModel.Open("文字=说明")));
            Assert.False(new CLBExportPDS().MSCEExportPDS(Path.GetTempFileName()));
        }
    }
}
