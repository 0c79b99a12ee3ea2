using System.Collections.Generic;
using System.Linq;
using MSCEDataExport;
using Xunit;

namespace FenteTec.Tests
{
    public class BillDataTests
    {
        /// <summary>
        /// This is the name of the built-in library, and SetBillFormTests reads it too.
        /// </summary>
        internal const string Lib = "国标清单库(GB50500-2013)";
        private static CMSCEBillSettingMgr Mgr
        {
            get { return CMSCEBillSettingMgr.GetInstancePtr(); }
        }

        [Fact]
        public void ModelReadIntoCatalogueTypesDimensionsAndParameters()
        {
            // There are four elements: the shared wall, a second W1 wall that adds 厚度, the door,
            // and a text element with no 专业 or 类别.
            string strFile = CTestModel.Open(CTestModel.Wall, "专业=结构;类别=墙;名称=W1;长度=4;厚度=0.2", CTestModel.Door, "文字=说明");
            Assert.True(Mgr.InitializeData(strFile));

            // Disciplines keep the order in which they first appear, and the text element adds
            // none. Both W1 walls collapse into one name under 墙.
            Assert.Equal(new[] { "结构", "建筑" }, Mgr.GetElementClassifiedCatalogue().Keys);
            Assert.Equal(new[] { "W1" }, Mgr.GetElementClassifiedCatalogue()["结构"].m_dicEleCatalogue["墙"]);
            // A type ID joins discipline, category and name, so 结构 + 墙 + W1 gives 结构墙W1.
            Assert.Equal(new[] { "结构墙W1", "建筑门M1" }, Mgr.GetElementTypeIDCustomBillData().Keys);
            // The dimensions gather over every W1 element in first-seen order. The first wall
            // gives 长度, 高度, 体积 and 面积, and the second adds 厚度. 混凝土强度等级 is not among them.
            Assert.Equal(new[] { "长度", "高度", "体积", "面积", "厚度" }, Mgr.GetElementDimProperty("结构墙W1"));
            Assert.Equal("C30", Mgr.GetElementTypeParam("结构墙W1", "混凝土强度等级"));
            // A parameter that the type lacks gives an empty string, not null.
            Assert.Equal("", Mgr.GetElementTypeParam("建筑门M1", "混凝土强度等级"));
        }

        [Fact]
        public void LibraryWalkedByChaptersAndFoundByCode()
        {
            CLBBillLibMgr libMgr = CLBBillLibMgr.GetInstancePtr();
            Assert.Contains(Lib, libMgr.GetInBillLibNameList());
            CLBBillDirectory root = libMgr.GetBillDirectory(Lib);
            // Exactly one top-level chapter may contain 混凝土, or Single throws.
            CLBBillDirectory concrete = root.GetChildChapter().Single(c => c.GetChapterInfo().strChapterName.Contains("混凝土"));
            CLBBillDirectory column = concrete.GetChildChapter()[0];
            // Looking up a chapter by its ID from the root returns the very object that the walk
            // reached.
            Assert.Same(column, root.GetChapterById(column.GetChapterDirId()));
            Assert.Equal("010502001", column.GetQuota()[0].m_strIndex);

            SLBBillData data = new SLBBillData();
            // The lookup by code fills the struct passed by ref and reports whether it found one.
            Assert.True(libMgr.GetInBillDataByIndex("010503002", Lib, ref data));
            Assert.Equal("矩形梁", data.m_strName);
            Assert.Equal("m3", data.m_strUnit);
            // The bill type follows the code: here 010503002 is a quantities bill and 011702002 a
            // measures bill, while a code the library lacks gives eUnknown.
            Assert.Equal(EBillType.eQuantities, Mgr.GetBillTypeByIndex("010503002", Lib));
            Assert.Equal(EBillType.eMeasures, Mgr.GetBillTypeByIndex("011702002", Lib));
            Assert.Equal(EBillType.eUnknown, Mgr.GetBillTypeByIndex("999999999", Lib));
        }

        [Fact]
        public void BillsSavedAndLoadedBackBesideDgn()
        {
            string strFile = CTestModel.Open(CTestModel.Wall);
            Assert.True(Mgr.InitializeData(strFile));
            // The bill goes straight into the manager's dictionary, keyed by library code, with no
            // form involved.
            Mgr.GetElementTypeIDCustomBillData()["结构墙W1"].m_CateTypeIDToBillData["010504001"] = new List<SCustomBillData>
            {
                new SCustomBillData { nIndex = 1, strName = "直形墙", strCharacter = "1.混凝土种类:\r\n2.混凝土强度等级:C30", strUnit = "m3", strFormula = "体积" }
            };
            Mgr.SetSelectedQDKName(Lib);
            Mgr.SetSelectedElementTypeID("结构墙W1");
            CLBBillLibMgr.GetInstancePtr().GetExternalBillData()["B001"] = new SLBBillData { m_strIndex = "B001", m_strName = "外墙涂料", m_strUnit = "m2", m_strCharacter = "" };
            // Selections and the external list are set before saving, so all three go into the
            // record.
            Mgr.SaveRecordedBillData();

            Mgr.GetElementTypeIDCustomBillData()["结构墙W1"].m_CateTypeIDToBillData.Clear();
            Mgr.SetSelectedQDKName("");
            Mgr.SetSelectedElementTypeID("");
            CLBBillLibMgr.GetInstancePtr().GetExternalBillData().Clear();
            // Everything saved was wiped in memory first, so the asserts below can only pass if
            // this load reads it back.
            Mgr.LoadRecordedBillData();

            Assert.Equal(Lib, Mgr.GetSelectedQDKName());
            Assert.Equal("结构墙W1", Mgr.GetSelectedElementTypeID());
            SCustomBillData bill = Mgr.GetElementTypeIDCustomBillData()["结构墙W1"].m_CateTypeIDToBillData["010504001"].Single();
            Assert.Equal(new object[] { 1, "直形墙", "1.混凝土种类:\r\n2.混凝土强度等级:C30", "m3", "体积" },
                new object[] { bill.nIndex, bill.strName, bill.strCharacter, bill.strUnit, bill.strFormula });
            Assert.Equal("外墙涂料", CLBBillLibMgr.GetInstancePtr().GetExternalBillData()["B001"].m_strName);
        }

        [Fact]
        public void RemovedDisciplineDropsItsBillsOnlyAfterModelChanged()
        {
            string strFile = CTestModel.Open(CTestModel.Wall, CTestModel.Door);
            Assert.True(Mgr.InitializeData(strFile));
            Mgr.GetElementTypeIDCustomBillData()["结构墙W1"].m_CateTypeIDToBillData["010504001"] = new List<SCustomBillData> { new SCustomBillData { nIndex = 1 } };
            Mgr.GetElementTypeIDCustomBillData()["建筑门M1"].m_CateTypeIDToBillData["010801001"] = new List<SCustomBillData> { new SCustomBillData { nIndex = 1 } };

            // Rewriting the same file with only the wall acts as though the door had been deleted
            // from the model.
            CTestModel.OpenAt(strFile, CTestModel.Wall);
            Assert.True(Mgr.InitializeData(strFile));
            // Without SetDgnModelChanged, initialising again keeps the door's type and its bills.
            Assert.True(Mgr.GetElementTypeIDCustomBillData().ContainsKey("建筑门M1"));

            // Once this flag is set, the next InitializeData drops the types missing from the
            // model and the discipline they alone filled, while the wall's bills survive.
            Mgr.SetDgnModelChanged();
            Assert.True(Mgr.InitializeData(strFile));
            Assert.Equal(new[] { "结构墙W1" }, Mgr.GetElementTypeIDCustomBillData().Keys);
            Assert.True(Mgr.GetElementTypeIDCustomBillData()["结构墙W1"].m_CateTypeIDToBillData.ContainsKey("010504001"));
            Assert.Equal(new[] { "结构" }, Mgr.GetElementClassifiedCatalogue().Keys);
        }

        [Fact]
        public void UnknownUnitLibraryAndEmptyModel()
        {
            // Each unit maps to a default formula list: m3 gives 体积, 樘 gives the constant 1, and 项
            // gives one empty formula.
            Assert.Equal(new[] { "体积" }, Mgr.GetBtlDimension("m3"));
            Assert.Equal(new[] { "1" }, Mgr.GetBtlDimension("樘"));
            Assert.Equal(new[] { "" }, Mgr.GetBtlDimension("项"));
            // A unit the manager does not know gives an empty list rather than an empty formula.
            Assert.Empty(Mgr.GetBtlDimension("km"));
            // An unknown library gives null for its directory but an empty collection for its
            // bills.
            Assert.Null(CLBBillLibMgr.GetInstancePtr().GetBillDirectory("无此库"));
            Assert.Empty(CLBBillLibMgr.GetInstancePtr().GetInternalBillData("无此库"));
            // When the model's only element has no discipline or category, InitializeData reports
            // failure.
            Assert.False(Mgr.InitializeData(CTestModel.Open("文字=说明")));
        }
    }
}
