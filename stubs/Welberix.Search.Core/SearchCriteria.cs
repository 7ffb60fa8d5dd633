// Stands in for the outside search library Welberix.Search.Core: the search criteria and their XML form.
using System;
using System.Text;
using System.Xml;

namespace Welberix.Search.Core
{
    /// <summary>
    /// File attribute filter, applied only when Active.
    /// </summary>
    public class AttributeCriteria
    {
        public bool Active { get; set; }
        public AttributeState Archive { get; set; }
        public AttributeState Compressed { get; set; }
        public AttributeState Encrypted { get; set; }
        public AttributeState Folder { get; set; }
        public AttributeState Hidden { get; set; }
        public AttributeState Offline { get; set; }
        public AttributeState ReadOnly { get; set; }
        public AttributeState Sparse { get; set; }
        public AttributeState SystemFile { get; set; }
    }

    /// <summary>
    /// What to search for and where. Saved as one element per property: bools "1"/"0", enums as
    /// ints. Missing elements keep their defaults.
    /// </summary>
    public class SearchCriteria
    {
        private string m_strFileName = "";
        private ExpressionType m_nFileNameExprType = ExpressionType.DosExpression;
        private string m_strContainingText = "";
        private ExpressionType m_nContentsExprType = ExpressionType.BooleanExpression;
        private string m_strLookIn = "";
        private ExpressionType m_nLookInExprType = ExpressionType.ExactMatch;
        private bool m_bSearchSubDirectory = true;
        private readonly AttributeCriteria m_attributes = new AttributeCriteria();

        public string FileName
        {
            get
            {
                return m_strFileName;
            }
            set
            {
                m_strFileName = value ?? "";
            }
        }

        public ExpressionType FileNameExprType
        {
            get
            {
                return m_nFileNameExprType;
            }
            set
            {
                m_nFileNameExprType = value;
            }
        }

        public bool MatchFilenameCase { get; set; }

        public string ContainingText
        {
            get
            {
                return m_strContainingText;
            }
            set
            {
                m_strContainingText = value ?? "";
            }
        }

        public ExpressionType ContentsExprType
        {
            get
            {
                return m_nContentsExprType;
            }
            set
            {
                m_nContentsExprType = value;
            }
        }

        public bool MatchContentsCase { get; set; }

        public string LookIn
        {
            get
            {
                return m_strLookIn;
            }
            set
            {
                m_strLookIn = value ?? "";
            }
        }

        public ExpressionType LookInExprType
        {
            get
            {
                return m_nLookInExprType;
            }
            set
            {
                m_nLookInExprType = value;
            }
        }

        public bool SearchSubDirectory
        {
            get
            {
                return m_bSearchSubDirectory;
            }
            set
            {
                m_bSearchSubDirectory = value;
            }
        }

        public AttributeCriteria Attributes
        {
            get
            {
                return m_attributes;
            }
        }

        /// <summary>
        /// The bool is accepted for the callers' sake and has no effect.
        /// </summary>
        public void LoadXML(string strXML, bool bValidate)
        {
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.LoadXml(strXML);
            XmlElement root = doc.DocumentElement;

            FileName = readText(root, "filename") ?? FileName;
            FileNameExprType = readEnum(root, "filenameexprtype", FileNameExprType);
            MatchFilenameCase = readBool(root, "matchfilenamecase", MatchFilenameCase);
            ContainingText = readText(root, "containingtext") ?? ContainingText;
            ContentsExprType = readEnum(root, "contentsexprtype", ContentsExprType);
            MatchContentsCase = readBool(root, "matchcontentscase", MatchContentsCase);
            LookIn = readText(root, "lookin") ?? LookIn;
            LookInExprType = readEnum(root, "lookinexprtype", LookInExprType);
            SearchSubDirectory = readBool(root, "searchsubdirectory", SearchSubDirectory);

            XmlElement attr = root["attributes"];
            if (attr != null)
            {
                AttributeCriteria a = Attributes;
                a.Active = readBool(attr, "active", a.Active);
                a.Archive = readEnum(attr, "archive", a.Archive);
                a.Compressed = readEnum(attr, "compressed", a.Compressed);
                a.Encrypted = readEnum(attr, "encrypted", a.Encrypted);
                a.Folder = readEnum(attr, "folder", a.Folder);
                a.Hidden = readEnum(attr, "hidden", a.Hidden);
                a.Offline = readEnum(attr, "offline", a.Offline);
                a.ReadOnly = readEnum(attr, "readonly", a.ReadOnly);
                a.Sparse = readEnum(attr, "sparse", a.Sparse);
                a.SystemFile = readEnum(attr, "systemfile", a.SystemFile);
            }
        }

        /// <summary>
        /// No XML declaration: callers send the text as UTF-8 bytes.
        /// </summary>
        public string SaveXML()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (XmlWriter w = XmlWriter.Create(sb, settings))
            {
                w.WriteStartElement("searchcriteria");
                w.WriteElementString("filename", FileName);
                w.WriteElementString("filenameexprtype", ((int)FileNameExprType).ToString());
                w.WriteElementString("matchfilenamecase", MatchFilenameCase ? "1" : "0");
                w.WriteElementString("containingtext", ContainingText);
                w.WriteElementString("contentsexprtype", ((int)ContentsExprType).ToString());
                w.WriteElementString("matchcontentscase", MatchContentsCase ? "1" : "0");
                w.WriteElementString("lookin", LookIn);
                w.WriteElementString("lookinexprtype", ((int)LookInExprType).ToString());
                w.WriteElementString("searchsubdirectory", SearchSubDirectory ? "1" : "0");

                AttributeCriteria a = Attributes;
                w.WriteStartElement("attributes");
                w.WriteElementString("active", a.Active ? "1" : "0");
                w.WriteElementString("archive", ((int)a.Archive).ToString());
                w.WriteElementString("compressed", ((int)a.Compressed).ToString());
                w.WriteElementString("encrypted", ((int)a.Encrypted).ToString());
                w.WriteElementString("folder", ((int)a.Folder).ToString());
                w.WriteElementString("hidden", ((int)a.Hidden).ToString());
                w.WriteElementString("offline", ((int)a.Offline).ToString());
                w.WriteElementString("readonly", ((int)a.ReadOnly).ToString());
                w.WriteElementString("sparse", ((int)a.Sparse).ToString());
                w.WriteElementString("systemfile", ((int)a.SystemFile).ToString());
                w.WriteEndElement();

                w.WriteEndElement();
            }
            return sb.ToString();
        }

        private static string readText(XmlElement parent, string strName)
        {
            XmlElement e = parent[strName];
            return e == null ? null : e.InnerText;
        }

        private static bool readBool(XmlElement parent, string strName, bool bDefault)
        {
            string str = readText(parent, strName);
            return str == null ? bDefault : str == "1";
        }

        /// <summary>
        /// Takes an int or a member name. Names are matched with case, since "Regex" and "RegEx"
        /// are different values.
        /// </summary>
        private static T readEnum<T>(XmlElement parent, string strName, T nDefault)
        {
            string str = readText(parent, strName);
            return str == null ? nDefault : (T)Enum.Parse(typeof(T), str.Trim(), false);
        }
    }
}
