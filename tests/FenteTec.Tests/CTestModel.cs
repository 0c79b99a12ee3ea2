using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Bentley.MstnPlatformNET;

namespace FenteTec.Tests
{
    /// <summary>
    /// Writes a stand-in DGN (plain XML) and opens it as the active file. Each element is given as
    /// "Name=Value;Name=Value".
    /// </summary>
    internal static class CTestModel
    {
        internal static string Open(params string[] astrElement)
        {
            // A fresh GUID name gives every call its own file, so tests never share one.
            return OpenAt(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".i.dgn"), astrElement);
        }

        internal static string OpenAt(string strFileName, params string[] astrElement)
        {
            // Each pair is split on '='. A pair without '=' throws, and anything after a second
            // '=' is lost. IModel is always written as true.
            new XDocument(new XElement("DgnFile", new XAttribute("IModel", "true"),
                astrElement.Select(e => new XElement("Element", e.Split(';').Select(p => p.Split('=')).Select(p =>
                    new XElement("Property", new XAttribute("Name", p[0]), new XAttribute("Value", p[1]))))))).Save(strFileName);
            // Reopening is needed so the active file reflects what was just written.
            Session.Instance.OpenActiveDgnFile(strFileName);
            return strFileName;
        }

        internal const string Wall = "专业=结构;类别=墙;名称=W1;长度=6;高度=3;体积=3.6;面积=18;混凝土强度等级=C30";
        internal const string Door = "专业=建筑;类别=门;名称=M1;宽度=1;高度=2.1";
    }
}
