/*
 * Plain data holders shared by the bill library, the settings manager and the export. They carry
 * library bills grouped into chapters, bills attached to element types, trait-parameter and
 * special-formula rules loaded from the settings file, and merged quantity rows.
 */
using System.Collections.Generic;

namespace MSCEDataExport
{
    //清单类型：实体项目、措施项目、清单库中没有的编码
    public enum EBillType
    {
        /// <summary>
        /// Returned for codes that are not in the given built-in library.
        /// </summary>
        eUnknown,
        eQuantities,
        eMeasures
    }

    //构件分类目录：类别 → 名称
    public class SElementCatalogue
    {
        /// <summary>
        /// Keyed by the subtype property. Each list holds the element names, and InitializeData
        /// adds a name once per element type ID.
        /// </summary>
        public Dictionary<string, List<string>> m_dicEleCatalogue = new Dictionary<string, List<string>>();
    }

    //构件类型的清单：清单编码 → 自定义清单
    public class SElementTypeBillData
    {
        /// <summary>
        /// Several bills may share one code, so each code maps to a list. A list keeps its bills in
        /// the order they were added or loaded from the record file.
        /// </summary>
        public Dictionary<string, List<SCustomBillData>> m_CateTypeIDToBillData = new Dictionary<string, List<SCustomBillData>>();
    }

    //构件类型上设置的一条清单
    public class SCustomBillData
    {
        /// <summary>
        /// Saved and restored through the record file's Index attribute.
        /// </summary>
        public int nIndex;
        public string strName = "";
        public string strCharacter = "";
        public string strUnit = "";
        public string strFormula = "";
    }

    //项目特征项
    public struct SWTItemCharacter
    {
        public string m_strName;
    }

    //清单库中的一条清单
    public struct SLBBillData
    {
        /// <summary>
        /// The bill code, which is also the key in the per-library and external bill dictionaries.
        /// </summary>
        public string m_strIndex;
        public string m_strName;
        public string m_strUnit;
        public string m_strCharacter;
        /// <summary>
        /// Filled from the library's Item elements; it is empty for external bills.
        /// </summary>
        public List<SWTItemCharacter> m_vItem;
    }

    //章节信息
    public struct SChapterInfo
    {
        public string strChapterName;
    }

    //项目特征取值参数：特征名 → 依次尝试的构件参数名
    public class CharacterParam
    {
        public List<string> BillIndexs = new List<string>();
        /// <summary>
        /// Maps a trait name to candidate element parameter names, parsed from a comma-separated
        /// Params attribute.
        /// </summary>
        public Dictionary<string, List<string>> ItemParameters = new Dictionary<string, List<string>>();
    }

    public class BillCharacterCategory
    {
        public List<CharacterParam> CharacterParams = new List<CharacterParam>();
    }

    //特殊清单计算式：清单编码前6位与单位相符，且构件具备全部参数时使用
    public class SpecBillFormula
    {
        /// <summary>
        /// Filled by SplitList, which keeps empty entries, so an empty attribute gives one empty
        /// string.
        /// </summary>
        public List<string> BillIndexs = new List<string>();
        public string Unit = "";
        public List<string> Params = new List<string>();
        public string Formula = "";
    }

    //工程量报表中合并后的一行
    public class SMergedBillQuantity
    {
        public string strCode;
        public string strName;
        public string strCharacter;
        public string strUnit;
        /// <summary>
        /// The sum over every element of every type whose bill matches this row's code, name,
        /// character and unit.
        /// </summary>
        public double dbQuantity;
    }
}
