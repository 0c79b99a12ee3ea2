/*
 * Loads the built-in bill libraries once, when the lazily created singleton is first requested,
 * and answers lookups by library name and bill code. Each XML file becomes a chapter tree, a
 * code-to-bill map and a set of codes that belong to measure chapters. External bills live in a
 * separate map, which the settings manager fills from and saves to the record file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MSCEDataExport
{
    //清单库管理：内置清单库（程序集旁BillLibs目录中的XML文件）与外部导入清单
    public class CLBBillLibMgr
    {
        /// <summary>
        /// Created on the first GetInstancePtr call; libraries are read only in the private
        /// constructor.
        /// </summary>
        private static CLBBillLibMgr m_BillLibMgr = null;
        /// <summary>
        /// The three built-in dictionaries are keyed by the library's Name attribute. Files are
        /// read in sorted path order, so a later file with the same name replaces an earlier one.
        /// </summary>
        private Dictionary<string, CLBBillDirectory> m_dicBillDirectory = new Dictionary<string, CLBBillDirectory>();
        private Dictionary<string, Dictionary<string, SLBBillData>> m_dicInternalBill = new Dictionary<string, Dictionary<string, SLBBillData>>();
        private Dictionary<string, HashSet<string>> m_dicMeasureBill = new Dictionary<string, HashSet<string>>();
        private Dictionary<string, SLBBillData> m_dicExternalBill = new Dictionary<string, SLBBillData>();

        public static CLBBillLibMgr GetInstancePtr()
        {
            if (null == m_BillLibMgr)
            {
                m_BillLibMgr = new CLBBillLibMgr();
            }
            return m_BillLibMgr;
        }

        private CLBBillLibMgr()
        {
            string strLibDir = Path.Combine(Path.GetDirectoryName(typeof(CLBBillLibMgr).Assembly.Location), "BillLibs");
            if (!Directory.Exists(strLibDir))
            {
                // With no BillLibs folder the manager stays empty: the name list is empty and
                // every built-in lookup fails.
                return;
            }

            foreach (string strFile in Directory.GetFiles(strLibDir, "*.xml").OrderBy(f => f))
            {
                XElement root = XDocument.Load(strFile).Root;
                string strLibName = (string)root.Attribute("Name");
                CLBBillDirectory rootDir = new CLBBillDirectory(0, strLibName);
                Dictionary<string, SLBBillData> dicBill = new Dictionary<string, SLBBillData>();
                HashSet<string> setMeasure = new HashSet<string>();
                // Chapter ids restart for each file. The root takes 0 and chapters are numbered
                // from 1 in pre-order, so ids are unique only within one library.
                int nDirId = 0;
                LoadChapter(root, rootDir, false, ref nDirId, dicBill, setMeasure);

                m_dicBillDirectory[strLibName] = rootDir;
                m_dicInternalBill[strLibName] = dicBill;
                m_dicMeasureBill[strLibName] = setMeasure;
            }
        }

        private void LoadChapter(XElement xParent, CLBBillDirectory parentDir, bool bMeasure, ref int nDirId, Dictionary<string, SLBBillData> dicBill, HashSet<string> setMeasure)
        {
            foreach (XElement xChapter in xParent.Elements("Chapter"))
            {
                // The measure flag is inherited. Once a chapter's Measure attribute is exactly
                // "true", every bill in it and in its descendants counts as a measure bill.
                bool bChapterMeasure = bMeasure || "true" == (string)xChapter.Attribute("Measure");
                // Incrementing before creating the node, and recursing only after the node's own
                // bills, gives pre-order numbering. For example, chapters A{A1, A2} and B get ids
                // 1, 2, 3 and 4.
                CLBBillDirectory chapter = new CLBBillDirectory(++nDirId, (string)xChapter.Attribute("Name"));
                parentDir.GetChildChapter().Add(chapter);

                foreach (XElement xBill in xChapter.Elements("Bill"))
                {
                    SLBBillData billData = new SLBBillData();
                    billData.m_strIndex = (string)xBill.Attribute("Code");
                    billData.m_strName = (string)xBill.Attribute("Name");
                    billData.m_strUnit = (string)xBill.Attribute("Unit");
                    billData.m_strCharacter = (string)xBill.Attribute("Character") ?? "";
                    billData.m_vItem = xBill.Elements("Item").Select(x => new SWTItemCharacter { m_strName = (string)x.Attribute("Name") }).ToList();
                    chapter.GetQuota().Add(billData);
                    // A duplicate code overwrites the earlier map entry, while both bills stay in
                    // their chapters' lists.
                    dicBill[billData.m_strIndex] = billData;
                    if (bChapterMeasure)
                    {
                        setMeasure.Add(billData.m_strIndex);
                    }
                }

                LoadChapter(xChapter, chapter, bChapterMeasure, ref nDirId, dicBill, setMeasure);
            }
        }

        public List<string> GetInBillLibNameList()
        {
            return m_dicBillDirectory.Keys.ToList();
        }

        public CLBBillDirectory GetBillDirectory(string strLibName)
        {
            CLBBillDirectory billDir = null;
            if (null != strLibName)
            {
                m_dicBillDirectory.TryGetValue(strLibName, out billDir);
            }
            return billDir;
        }

        public Dictionary<string, SLBBillData> GetInternalBillData(string strLibName)
        {
            Dictionary<string, SLBBillData> dicBill = null;
            // A null or unknown name gives a fresh empty dictionary, so callers need no null
            // check, but anything added to it is not kept.
            if (null == strLibName || !m_dicInternalBill.TryGetValue(strLibName, out dicBill))
            {
                dicBill = new Dictionary<string, SLBBillData>();
            }
            return dicBill;
        }

        public Dictionary<string, SLBBillData> GetExternalBillData()
        {
            return m_dicExternalBill;
        }

        public bool GetInBillDataByIndex(string strIndex, string strLibName, ref SLBBillData data)
        {
            // When the code is missing, TryGetValue resets data to the default struct. When
            // strIndex is null, data is left unchanged.
            return null != strIndex && GetInternalBillData(strLibName).TryGetValue(strIndex, out data);
        }

        public bool GetExBillDataByIndex(string strIndex, ref SLBBillData data)
        {
            return null != strIndex && m_dicExternalBill.TryGetValue(strIndex, out data);
        }

        internal EBillType GetBillType(string strIndex, string strLibName)
        {
            SLBBillData data = new SLBBillData();
            if (!GetInBillDataByIndex(strIndex, strLibName, ref data))
            {
                return EBillType.eUnknown;
            }
            // The direct index cannot miss: the successful lookup above means strLibName was
            // loaded, and the constructor adds each name to all three dictionaries together.
            return m_dicMeasureBill[strLibName].Contains(strIndex) ? EBillType.eMeasures : EBillType.eQuantities;
        }
    }
}
