// Stand-in for the MicroStation host API (Bentley.MstnPlatformNET, Bentley.DgnPlatformNET and its
// Elements and DgnEC namespaces). It is not MicroStation: it holds only the members that the add-in
// calls, and its "DGN" file is plain XML: a root with IModel="true|false", Element children, and under
// each element Property children with Name and Value attributes. Session.OpenActiveDgnFile is the
// stand-in's own member by which the host's part (the example, tests) opens a file as the active one.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.DgnEC;
using Bentley.DgnPlatformNET.Elements;

namespace Bentley.MstnPlatformNET
{
    public sealed class Session
    {
        private static readonly Session m_Instance = new Session();
        private DgnFile m_ActiveDgnFile = null;

        public static Session Instance
        {
            get { return m_Instance; }
        }

        public DgnFile GetActiveDgnFile()
        {
            return m_ActiveDgnFile;
        }

        public DgnModel GetActiveDgnModel()
        {
            return null == m_ActiveDgnFile ? null : m_ActiveDgnFile.Model;
        }

        public DgnFile OpenActiveDgnFile(string strFileName)
        {
            m_ActiveDgnFile = new DgnFile(strFileName);
            return m_ActiveDgnFile;
        }
    }
}

namespace Bentley.DgnPlatformNET
{
    public sealed class DgnFile
    {
        private readonly string m_strFileName;

        internal DgnFile(string strFileName)
        {
            m_strFileName = strFileName;
            XElement root = XDocument.Load(strFileName).Root;
            IsIModel = "true" == (string)root.Attribute("IModel");
            Model = new DgnModel(root.Elements("Element").Select(x => new Element(
                x.Elements("Property").Select(p => new KeyValuePair<string, string>((string)p.Attribute("Name"), (string)p.Attribute("Value"))).ToList())).ToList());
        }

        public bool IsIModel { get; private set; }

        internal DgnModel Model { get; private set; }

        public string GetFileName()
        {
            return m_strFileName;
        }
    }

    public sealed class DgnModel
    {
        private readonly List<Element> m_vElement;

        internal DgnModel(List<Element> vElement)
        {
            m_vElement = vElement;
        }

        public IEnumerable<Element> GetGraphicElements()
        {
            return m_vElement;
        }
    }
}

namespace Bentley.DgnPlatformNET.Elements
{
    public class Element
    {
        internal Element(List<KeyValuePair<string, string>> vProperty)
        {
            Properties = vProperty;
        }

        internal List<KeyValuePair<string, string>> Properties { get; private set; }
    }
}

namespace Bentley.DgnPlatformNET.DgnEC
{
    public enum ECQueryProcessFlags
    {
        SearchAllClasses = 1
    }

    public interface IECPropertyValue
    {
        string AccessString { get; }
        string StringValue { get; }
    }

    public interface IDgnECInstance : IEnumerable<IECPropertyValue>
    {
    }

    public sealed class DgnECManager
    {
        private static readonly DgnECManager m_Manager = new DgnECManager();

        public static DgnECManager Manager
        {
            get { return m_Manager; }
        }

        /// <summary>
        /// This stub ignores the flags argument and returns the element's stored Name/Value pairs
        /// as one instance. MicroStation instead looks up the element's EC instances according to
        /// those flags.
        /// </summary>
        public IDgnECInstance GetElementProperties(Element element, ECQueryProcessFlags flags)
        {
            return new PropertyInstance(element.Properties);
        }

        private sealed class PropertyValue : IECPropertyValue
        {
            public string AccessString { get; set; }
            public string StringValue { get; set; }
        }

        private sealed class PropertyInstance : IDgnECInstance
        {
            private readonly List<IECPropertyValue> m_vValue;

            public PropertyInstance(List<KeyValuePair<string, string>> vProperty)
            {
                m_vValue = vProperty.Select(p => (IECPropertyValue)new PropertyValue { AccessString = p.Key, StringValue = p.Value }).ToList();
            }

            public IEnumerator<IECPropertyValue> GetEnumerator()
            {
                return m_vValue.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
