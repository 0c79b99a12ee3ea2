/*
 * Writes an XML snapshot of the active model with one Element node per element that has the type,
 * subtype and name properties. Each node carries all the element's properties and, for its element
 * type, every attached bill together with the quantity its formula gives for that element alone.
 * Returns false when there are no such elements or when any step throws. A progress bar runs
 * throughout; the finally block closes it and waits up to ten seconds on ScrollBarForm.m_evtClosed
 * before returning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Bentley.MstnPlatformNET;
using FenteTec.Bill;

namespace MSCEDataExport
{
    //导出PDS：当前imodel的构件、属性及其构件类型上设置的清单与工程量（XML）
    public class CLBExportPDS
    {
        public bool MSCEExportPDS(string strPDSFileName)
        {
            List<Dictionary<string, string>> vElement = CMSCEBillSettingMgr.ReadModelElements();
            if (0 == vElement.Count)
            {
                return false;
            }

            // This is null until InitializeData has run; elements are then exported without bills.
            Dictionary<string, SElementTypeBillData> dicIDToBill = CMSCEBillSettingMgr.GetInstancePtr().GetElementTypeIDCustomBillData();
            ScrollBarForm.m_evtClosed.Reset();
            CScrollBarMgr.GetInstance().StartScrollBar("导出PDS", "正在导出PDS文件...");
            try
            {
                XElement root = new XElement("PDS", new XAttribute("Dgn", Path.GetFileName(Session.Instance.GetActiveDgnFile().GetFileName())));
                for (int ii = 0; ii < vElement.Count; ++ii)
                {
                    Dictionary<string, string> dicProperty = vElement[ii];
                    XElement xElement = new XElement("Element",
                        new XAttribute("Type", dicProperty[CMSCEBillSettingMgr.TYPE_KEY]),
                        new XAttribute("SubType", dicProperty[CMSCEBillSettingMgr.SUBTYPE_KEY]),
                        new XAttribute("Name", dicProperty[CMSCEBillSettingMgr.NAME_KEY]));
                    foreach (var pairItem in dicProperty)
                    {
                        xElement.Add(new XElement("Property", new XAttribute("Name", pairItem.Key), new XAttribute("Value", pairItem.Value)));
                    }

                    SElementTypeBillData typeBill;
                    // The type ID joins type, subtype and name, the same key that InitializeData
                    // uses for the bill dictionary.
                    if (null != dicIDToBill && dicIDToBill.TryGetValue(CMSCEBillSettingMgr.GetElementTypeID(dicProperty), out typeBill))
                    {
                        foreach (var pairItem in typeBill.m_CateTypeIDToBillData)
                        {
                            foreach (SCustomBillData bill in pairItem.Value)
                            {
                                // The quantity is computed per element, not summed over the type.
                                // A formula that cannot be evaluated throws, which makes the whole
                                // export return false.
                                xElement.Add(new XElement("Bill",
                                    new XAttribute("Code", pairItem.Key),
                                    new XAttribute("Name", bill.strName ?? ""),
                                    new XAttribute("Character", bill.strCharacter ?? ""),
                                    new XAttribute("Unit", bill.strUnit ?? ""),
                                    new XAttribute("Formula", bill.strFormula ?? ""),
                                    new XAttribute("Quantity", CMSCEBillSettingMgr.CalculateFormula(bill.strFormula, dicProperty))));
                            }
                        }
                    }
                    root.Add(xElement);
                    // Progress goes from 100/n after the first element to 100 after the last; for
                    // example, 4 elements report 25, 50, 75 and 100.
                    CScrollBarMgr.GetInstance().SetProcessValue(100.0 * (ii + 1) / vElement.Count);
                }
                new XDocument(root).Save(strPDSFileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                CScrollBarMgr.GetInstance().CloseScrollBar();
                ScrollBarForm.m_evtClosed.WaitOne(10000);
            }
        }
    }
}
