/*
 * A singleton holding the bill settings for the open DGN file. The constructor reads
 * BillSetting.xml beside the assembly once, taking unit dimensions, per-library trait parameter
 * rules and special formulas. InitializeData scans the active model, groups elements by an ID
 * built from type, subtype and name, builds the type catalogue and keeps each type's bills across
 * rescans of the same file. LoadRecordedBillData and SaveRecordedBillData move selections,
 * per-type bills and external bills to and from a .bill.xml file next to the DGN.
 * CalculateBillQuantities evaluates each bill's formula over every element of its type and caches
 * the merged result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.DgnPlatformNET.Elements;
using Bentley.MstnPlatformNET;
using FenteTec.Bill;

namespace MSCEDataExport
{
    //清单设置管理：当前imodel的构件类型、构件类型上设置的清单及其记录文件、清单设置数据
    public class CMSCEBillSettingMgr
    {
        /// <summary>
        /// These are the property keys an element must carry to be read at all; their values join
        /// to form the element type ID.
        /// </summary>
        internal const string TYPE_KEY = "专业";
        internal const string SUBTYPE_KEY = "类别";
        internal const string NAME_KEY = "名称";
        /// <summary>
        /// Appended to the full DGN path, so the record for a.dgn is a.dgn.bill.xml in the same
        /// folder.
        /// </summary>
        private const string RECORD_FILE_EXT = ".bill.xml";

        private static CMSCEBillSettingMgr m_BillSettingMgr = null;

        private string m_strDgnFileName = null;
        /// <summary>
        /// Set by SetDgnModelChanged. It makes the next InitializeData call for the same file
        /// rescan the model instead of returning early.
        /// </summary>
        private bool m_bDgnModelChanged = false;
        private string m_strSelectedQDKName = "";
        private string m_strSelectedElementTypeID = "";
        /// <summary>
        /// This field and the next two stay null until the first InitializeData call, and each
        /// rescan replaces all three together.
        /// </summary>
        private Dictionary<string, SElementCatalogue> m_dicEleCatalogue = null;
        private Dictionary<string, SElementTypeBillData> m_dicIDToElementTypeBill = null;
        //构件类型ID → 此类型各构件的属性
        private Dictionary<string, List<Dictionary<string, string>>> m_dicIDToElements = null;
        /// <summary>
        /// CalculateBillQuantities returns this cache unless a recalculation is requested, and
        /// every rescan clears it.
        /// </summary>
        private Dictionary<string, List<SMergedBillQuantity>> m_dicLastBillQuantities = null;

        /// <summary>
        /// Maps a unit name to its dimension strings, read from the Unit/Dimension elements of the
        /// settings file.
        /// </summary>
        private Dictionary<string, List<string>> m_dicUnitDimension = new Dictionary<string, List<string>>();
        /// <summary>
        /// Keyed by the Library Name attribute. A library with no SpecBillFormula element gets no
        /// entry in m_dicSpecFormula.
        /// </summary>
        private Dictionary<string, List<BillCharacterCategory>> m_dicSpecCharacter = new Dictionary<string, List<BillCharacterCategory>>();
        private Dictionary<string, SpecBillFormula> m_dicSpecFormula = new Dictionary<string, SpecBillFormula>();

        public static CMSCEBillSettingMgr GetInstancePtr()
        {
            if (null == m_BillSettingMgr)
            {
                m_BillSettingMgr = new CMSCEBillSettingMgr();
            }
            return m_BillSettingMgr;
        }

        private CMSCEBillSettingMgr()
        {
            string strSettingFile = Path.Combine(Path.GetDirectoryName(typeof(CMSCEBillSettingMgr).Assembly.Location), "BillSetting.xml");
            // BillSetting.xml must exist beside the assembly. XDocument.Load throws otherwise, and
            // the exception propagates out of the first GetInstancePtr call.
            XElement root = XDocument.Load(strSettingFile).Root;
            foreach (XElement xUnit in root.Elements("Unit"))
            {
                // A repeated Unit name replaces the earlier one.
                m_dicUnitDimension[(string)xUnit.Attribute("Name")] = xUnit.Elements("Dimension").Select(x => x.Value).ToList();
            }

            foreach (XElement xLib in root.Elements("Library"))
            {
                string strLibName = (string)xLib.Attribute("Name");
                // Item names must be unique within one CharacterParam, because ToDictionary throws
                // on a duplicate key.
                m_dicSpecCharacter[strLibName] = xLib.Elements("CharacterCategory").Select(xCate => new BillCharacterCategory
                {
                    CharacterParams = xCate.Elements("CharacterParam").Select(xParam => new CharacterParam
                    {
                        BillIndexs = SplitList((string)xParam.Attribute("BillIndexs")),
                        ItemParameters = xParam.Elements("Item").ToDictionary(x => (string)x.Attribute("Name"), x => SplitList((string)x.Attribute("Params")))
                    }).ToList()
                }).ToList();

                // Only the first SpecBillFormula element of a library is read.
                XElement xFormula = xLib.Element("SpecBillFormula");
                if (null != xFormula)
                {
                    m_dicSpecFormula[strLibName] = new SpecBillFormula
                    {
                        BillIndexs = SplitList((string)xFormula.Attribute("BillIndexs")),
                        Unit = (string)xFormula.Attribute("Unit"),
                        Params = SplitList((string)xFormula.Attribute("Params")),
                        Formula = (string)xFormula.Attribute("Formula")
                    };
                }
            }
        }

        private static List<string> SplitList(string strList)
        {
            // No trimming or removal of empty entries: "a, b" gives "a" and " b", and "" gives one
            // empty string.
            return strList.Split(',').ToList();
        }

        #region 构件数据

        /// <summary>
        /// 读取当前模型中具有专业、类别、名称属性的构件的属性
        /// </summary>
        internal static List<Dictionary<string, string>> ReadModelElements()
        {
            List<Dictionary<string, string>> vElement = new List<Dictionary<string, string>>();
            DgnModel dgnModel = Session.Instance.GetActiveDgnModel();
            if (null == dgnModel)
            {
                // Without an active model an empty list is returned, which callers treat as having
                // no elements.
                return vElement;
            }

            foreach (Element element in dgnModel.GetGraphicElements())
            {
                Dictionary<string, string> dicProperty = new Dictionary<string, string>();
                foreach (IECPropertyValue value in DgnECManager.Manager.GetElementProperties(element, ECQueryProcessFlags.SearchAllClasses))
                {
                    // Keys are EC access strings, so when several classes expose the same one, the
                    // last value read wins. A null value is stored as an empty string.
                    dicProperty[value.AccessString] = value.StringValue ?? "";
                }

                if (dicProperty.ContainsKey(TYPE_KEY) && dicProperty.ContainsKey(SUBTYPE_KEY) && dicProperty.ContainsKey(NAME_KEY))
                {
                    vElement.Add(dicProperty);
                }
            }
            return vElement;
        }

        internal static string GetElementTypeID(Dictionary<string, string> dicProperty)
        {
            // Concatenated with no separator, so elements whose three values join into the same
            // string share one type ID.
            return dicProperty[TYPE_KEY] + dicProperty[SUBTYPE_KEY] + dicProperty[NAME_KEY];
        }

        internal static bool IsNumber(string strValue)
        {
            double dbValue;
            // Uses the invariant culture with NumberStyles.Float: "1.5" and "2e3" count as
            // numbers, while "1,5" and "1,000" do not.
            return double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dbValue);
        }

        public bool InitializeData(string strDgnFileName)
        {
            // bSameFile also requires a previous scan, so the first call with any name, even null,
            // counts as a new file.
            bool bSameFile = (strDgnFileName == m_strDgnFileName) && (null != m_dicIDToElements);
            if (bSameFile && !m_bDgnModelChanged)
            {
                // For an unchanged model of the same file nothing is reread, and the result
                // reflects the earlier scan.
                return m_dicIDToElements.Count > 0;
            }

            // 同一文件的模型改变后重新读取，仍在模型中的构件类型保留其清单
            Dictionary<string, SElementTypeBillData> dicOldBill = bSameFile ? m_dicIDToElementTypeBill : null;
            if (!bSameFile)
            {
                // A different file clears the remembered selections; a rescan of the same file
                // keeps them.
                m_strSelectedQDKName = "";
                m_strSelectedElementTypeID = "";
            }
            m_strDgnFileName = strDgnFileName;
            m_bDgnModelChanged = false;
            // The quantity cache is cleared so the next CalculateBillQuantities call recomputes
            // against the new element set.
            m_dicLastBillQuantities = null;
            m_dicEleCatalogue = new Dictionary<string, SElementCatalogue>();
            m_dicIDToElementTypeBill = new Dictionary<string, SElementTypeBillData>();
            m_dicIDToElements = new Dictionary<string, List<Dictionary<string, string>>>();

            foreach (Dictionary<string, string> dicProperty in ReadModelElements())
            {
                SElementCatalogue catalogue;
                // The catalogue is built as type → subtype → names. A name is added only at the
                // first element of its type ID.
                if (!m_dicEleCatalogue.TryGetValue(dicProperty[TYPE_KEY], out catalogue))
                {
                    catalogue = new SElementCatalogue();
                    m_dicEleCatalogue.Add(dicProperty[TYPE_KEY], catalogue);
                }

                List<string> vName;
                if (!catalogue.m_dicEleCatalogue.TryGetValue(dicProperty[SUBTYPE_KEY], out vName))
                {
                    vName = new List<string>();
                    catalogue.m_dicEleCatalogue.Add(dicProperty[SUBTYPE_KEY], vName);
                }

                string strTypeID = GetElementTypeID(dicProperty);
                List<Dictionary<string, string>> vElement;
                if (!m_dicIDToElements.TryGetValue(strTypeID, out vElement))
                {
                    // This runs only for the first element of each type ID. A type already known
                    // from the previous scan keeps its bills object, while types no longer in the
                    // model are dropped along with the old dictionary.
                    vName.Add(dicProperty[NAME_KEY]);
                    vElement = new List<Dictionary<string, string>>();
                    m_dicIDToElements.Add(strTypeID, vElement);

                    SElementTypeBillData typeBill;
                    if (null == dicOldBill || !dicOldBill.TryGetValue(strTypeID, out typeBill))
                    {
                        typeBill = new SElementTypeBillData();
                    }
                    m_dicIDToElementTypeBill.Add(strTypeID, typeBill);
                }
                vElement.Add(dicProperty);
            }

            // True when at least one element has all three key properties.
            return m_dicIDToElements.Count > 0;
        }

        public void SetDgnModelChanged()
        {
            // Only sets a flag; the rescan itself happens at the next InitializeData call.
            m_bDgnModelChanged = true;
        }

        public Dictionary<string, SElementCatalogue> GetElementClassifiedCatalogue()
        {
            return m_dicEleCatalogue;
        }

        public Dictionary<string, SElementTypeBillData> GetElementTypeIDCustomBillData()
        {
            return m_dicIDToElementTypeBill;
        }

        public List<string> GetElementDimProperty(string strElementTypeID)
        {
            List<string> vDimension = new List<string>();
            List<Dictionary<string, string>> vElement;
            if (null != strElementTypeID && null != m_dicIDToElements && m_dicIDToElements.TryGetValue(strElementTypeID, out vElement))
            {
                foreach (var dicProperty in vElement)
                {
                    // Collects keys whose value parses as a number in any element of the type, in
                    // first-seen order and without duplicates. For example, elements {L:"2",
                    // W:"x"} and {W:"3"} give [L, W].
                    vDimension.AddRange(dicProperty.Where(p => IsNumber(p.Value) && !vDimension.Contains(p.Key)).Select(p => p.Key));
                }
            }
            return vDimension;
        }

        public string GetElementTypeParam(string strElementTypeID, string strParamName)
        {
            List<Dictionary<string, string>> vElement;
            if (null != strElementTypeID && null != m_dicIDToElements && m_dicIDToElements.TryGetValue(strElementTypeID, out vElement))
            {
                foreach (var dicProperty in vElement)
                {
                    string strValue;
                    // Returns the first non-empty value among the type's elements in scan order.
                    // It returns "" when the type, the parameter or every value is missing or
                    // empty.
                    if (dicProperty.TryGetValue(strParamName, out strValue) && !string.IsNullOrEmpty(strValue))
                    {
                        return strValue;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// 计算式中的构件尺寸属性名（长名优先）替换为构件的属性值后按算术式求值；空计算式为0
        /// </summary>
        internal static double CalculateFormula(string strFormula, Dictionary<string, string> dicProperty)
        {
            if (string.IsNullOrEmpty(strFormula))
            {
                return 0;
            }

            string strExpression = strFormula;
            // Replaces the longest names first so that a name containing a shorter one is replaced
            // whole. For example, with Length=5 and L=2, "Length*L" becomes "(5)*(2)" instead of
            // having the L inside Length replaced first.
            foreach (var pairItem in dicProperty.Where(p => IsNumber(p.Value)).OrderByDescending(p => p.Key.Length))
            {
                // Wrapping values in parentheses keeps a negative value intact under an operator:
                // "a-b" with b=-3 becomes "(a's value)-(-3)".
                strExpression = strExpression.Replace(pairItem.Key, "(" + pairItem.Value + ")");
            }
            // DataTable.Compute evaluates the text as a DataColumn expression. An expression it
            // cannot evaluate throws, and both callers here catch that.
            return Convert.ToDouble(new DataTable().Compute(strExpression, ""), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 计算各清单的工程量：清单编码 → 编码、名称、特征、单位相同的清单合并后的行
        /// </summary>
        public Dictionary<string, List<SMergedBillQuantity>> CalculateBillQuantities(bool bShowProgress, bool bReCalculate)
        {
            // Null until InitializeData has run.
            if (null == m_dicIDToElements)
            {
                MessageBox.Show("请先打开imodel文件并设置清单！", "工程量计算");
                return null;
            }
            // The cached result is reused even if bills were edited since it was built; pass
            // bReCalculate to rebuild it.
            if (!bReCalculate && null != m_dicLastBillQuantities)
            {
                return m_dicLastBillQuantities;
            }

            if (bShowProgress)
            {
                ScrollBarForm.m_evtClosed.Reset();
                CScrollBarMgr.GetInstance().StartScrollBar("工程量计算", "正在计算清单工程量...");
            }

            Dictionary<string, List<SMergedBillQuantity>> dicQuantities = new Dictionary<string, List<SMergedBillQuantity>>();
            // Declared outside the try so that, after a failure, the message can name the type,
            // code and formula being processed when it threw.
            string strElementType = null, strCode = null, strFormula = null;
            int nDone = 0;
            try
            {
                foreach (var typeBill in m_dicIDToElementTypeBill)
                {
                    strElementType = typeBill.Key;
                    foreach (var pairItem in typeBill.Value.m_CateTypeIDToBillData)
                    {
                        strCode = pairItem.Key;
                        List<SMergedBillQuantity> vMerged;
                        if (!dicQuantities.TryGetValue(strCode, out vMerged))
                        {
                            vMerged = new List<SMergedBillQuantity>();
                            dicQuantities.Add(strCode, vMerged);
                        }

                        foreach (SCustomBillData bill in pairItem.Value)
                        {
                            strFormula = bill.strFormula;
                            // One bill's quantity is its formula summed over every element of the
                            // type. For example, "L*W" on elements with L=2, W=3 and L=1, W=4
                            // gives 6 + 4 = 10.
                            double dbQuantity = m_dicIDToElements[strElementType].Sum(e => CalculateFormula(strFormula, e));
                            // Rows under one code merge when name, character and unit all match,
                            // even across element types; a difference in any of them starts a new
                            // row.
                            SMergedBillQuantity merged = vMerged.Find(m => m.strName == bill.strName && m.strCharacter == bill.strCharacter && m.strUnit == bill.strUnit);
                            if (null == merged)
                            {
                                merged = new SMergedBillQuantity { strCode = strCode, strName = bill.strName, strCharacter = bill.strCharacter, strUnit = bill.strUnit };
                                vMerged.Add(merged);
                            }
                            merged.dbQuantity += dbQuantity;
                        }
                    }

                    if (bShowProgress)
                    {
                        // Progress counts element types, not bills or elements.
                        CScrollBarMgr.GetInstance().SetProcessValue(100.0 * ++nDone / m_dicIDToElementTypeBill.Count);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure discards the partial results; the message below reports the last
                // values reached.
                dicQuantities = null;
            }
            finally
            {
                if (bShowProgress)
                {
                    // Closing the bar in finally means it also closes on failure, before the
                    // message box is shown.
                    CScrollBarMgr.GetInstance().CloseScrollBar();
                    ScrollBarForm.m_evtClosed.WaitOne(10000);
                }
            }

            if (null == dicQuantities)
            {
                MessageBox.Show(string.Format("构件类型[{0}]的清单[{1}]计算式[{2}]无法计算！", strElementType, strCode, strFormula), "工程量计算");
                return null;
            }
            // Only a successful run replaces the cache; a failure leaves the previous result in
            // place.
            m_dicLastBillQuantities = dicQuantities;
            return dicQuantities;
        }

        #endregion 构件数据

        #region 清单设置数据

        public List<string> GetBtlDimension(string strUnit)
        {
            List<string> vDimension;
            // A null or unknown unit gives a new empty list on each call.
            if (null == strUnit || !m_dicUnitDimension.TryGetValue(strUnit, out vDimension))
            {
                vDimension = new List<string>();
            }
            return vDimension;
        }

        public Dictionary<string, List<BillCharacterCategory>> GetSpecCharacterCategory()
        {
            return m_dicSpecCharacter;
        }

        public Dictionary<string, SpecBillFormula> GetSpecBillFormula()
        {
            return m_dicSpecFormula;
        }

        public EBillType GetBillTypeByIndex(string strIndex, string strLibName)
        {
            // Delegates to the library manager; a code not found in the named library gives
            // eUnknown.
            return CLBBillLibMgr.GetInstancePtr().GetBillType(strIndex, strLibName);
        }

        #endregion 清单设置数据

        #region 记录数据

        public string GetSelectedQDKName()
        {
            return m_strSelectedQDKName;
        }

        public void SetSelectedQDKName(string strQDKName)
        {
            m_strSelectedQDKName = strQDKName;
        }

        public string GetSelectedElementTypeID()
        {
            return m_strSelectedElementTypeID;
        }

        public void SetSelectedElementTypeID(string strElementTypeID)
        {
            m_strSelectedElementTypeID = strElementTypeID;
        }

        /// <summary>
        /// 读取DGN文件旁记录的清单库、构件类型、各构件类型的清单以及外部清单
        /// </summary>
        public void LoadRecordedBillData()
        {
            // InitializeData must run first, because recorded bills attach only to element types
            // found by the current scan.
            if (null == m_strDgnFileName || null == m_dicIDToElementTypeBill || !File.Exists(m_strDgnFileName + RECORD_FILE_EXT))
            {
                return;
            }

            XElement root = XDocument.Load(m_strDgnFileName + RECORD_FILE_EXT).Root;
            m_strSelectedQDKName = (string)root.Attribute("QDKName") ?? "";
            m_strSelectedElementTypeID = (string)root.Attribute("ElementTypeID") ?? "";
            foreach (XElement xType in root.Elements("ElementType"))
            {
                SElementTypeBillData typeBill;
                // Types that are in the record but no longer in the model are skipped.
                if (!m_dicIDToElementTypeBill.TryGetValue((string)xType.Attribute("ID"), out typeBill))
                {
                    continue;
                }

                // Recorded bills replace the type's current bills, while types absent from the
                // record keep theirs.
                typeBill.m_CateTypeIDToBillData.Clear();
                foreach (XElement xBill in xType.Elements("Bill"))
                {
                    string strCode = (string)xBill.Attribute("Code");
                    List<SCustomBillData> vBill;
                    if (!typeBill.m_CateTypeIDToBillData.TryGetValue(strCode, out vBill))
                    {
                        vBill = new List<SCustomBillData>();
                        typeBill.m_CateTypeIDToBillData.Add(strCode, vBill);
                    }
                    vBill.Add(new SCustomBillData
                    {
                        nIndex = (int)xBill.Attribute("Index"),
                        strName = (string)xBill.Attribute("Name"),
                        strCharacter = (string)xBill.Attribute("Character"),
                        strUnit = (string)xBill.Attribute("Unit"),
                        strFormula = (string)xBill.Attribute("Formula")
                    });
                }
            }

            Dictionary<string, SLBBillData> dicExBill = CLBBillLibMgr.GetInstancePtr().GetExternalBillData();
            // External bills are replaced wholesale, even when the record has none.
            dicExBill.Clear();
            foreach (XElement xBill in root.Elements("ExternalBill"))
            {
                SLBBillData billData = new SLBBillData();
                billData.m_strIndex = (string)xBill.Attribute("Code");
                billData.m_strName = (string)xBill.Attribute("Name");
                billData.m_strUnit = (string)xBill.Attribute("Unit");
                billData.m_strCharacter = (string)xBill.Attribute("Character");
                // External bills carry no trait items.
                billData.m_vItem = new List<SWTItemCharacter>();
                dicExBill[billData.m_strIndex] = billData;
            }
        }

        public void SaveRecordedBillData()
        {
            // There is nothing to save before the first scan.
            if (null == m_strDgnFileName || null == m_dicIDToElementTypeBill)
            {
                return;
            }

            // The attributes written here mirror what LoadRecordedBillData reads, so a save
            // followed by a load restores the selections, the external bills and the bills of
            // types still in the model.
            XElement root = new XElement("BillRecord",
                new XAttribute("QDKName", m_strSelectedQDKName ?? ""),
                new XAttribute("ElementTypeID", m_strSelectedElementTypeID ?? ""));
            foreach (var typeBill in m_dicIDToElementTypeBill)
            {
                XElement xType = new XElement("ElementType", new XAttribute("ID", typeBill.Key));
                foreach (var pairItem in typeBill.Value.m_CateTypeIDToBillData)
                {
                    foreach (SCustomBillData bill in pairItem.Value)
                    {
                        xType.Add(new XElement("Bill",
                            new XAttribute("Code", pairItem.Key),
                            new XAttribute("Index", bill.nIndex),
                            new XAttribute("Name", bill.strName ?? ""),
                            new XAttribute("Character", bill.strCharacter ?? ""),
                            new XAttribute("Unit", bill.strUnit ?? ""),
                            new XAttribute("Formula", bill.strFormula ?? "")));
                    }
                }
                root.Add(xType);
            }

            // External bills come from the shared library manager, so they are saved with
            // whichever DGN file is current.
            foreach (SLBBillData billData in CLBBillLibMgr.GetInstancePtr().GetExternalBillData().Values)
            {
                root.Add(new XElement("ExternalBill",
                    new XAttribute("Code", billData.m_strIndex),
                    new XAttribute("Name", billData.m_strName ?? ""),
                    new XAttribute("Unit", billData.m_strUnit ?? ""),
                    new XAttribute("Character", billData.m_strCharacter ?? "")));
            }
            // Overwrites any existing record file.
            new XDocument(root).Save(m_strDgnFileName + RECORD_FILE_EXT);
        }

        #endregion 记录数据
    }
}
