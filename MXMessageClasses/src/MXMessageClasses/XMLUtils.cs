using System;
using System.Net;
using System.Xml;

namespace MXMessageClasses
{
    public class XMLUtils
    {
        //from IP
        public static XmlDocument GetHttpFile(String IP, String path)
        {
            XmlDocument ret = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs in the fetched document are skipped rather than processed.
            settings.DtdProcessing = DtdProcessing.Ignore;
            using (XmlReader reader = XmlReader.Create("http://" + IP + "/" + path, settings))
                ret.Load(reader);

            return ret;
        }

        public static void PostXmlFile(string IP, string path, string filename)
        {
            WebClient MXWebClient = new WebClient();
            // UploadFile sends the file as a POST form upload and blocks until the server replies.
            MXWebClient.UploadFile("http://" + IP + "/" + path, "POST", filename);
        }

        public static void PostXml(string IP, string path, XmlDocument xml)
        {
            // Every call writes to the same temp file name, so concurrent posts overwrite each
            // other's file before upload.
            string FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mux.xml");
            xml.Save(FileName);
            PostXmlFile(IP, path, FileName);
        }

        //helpers
        public static XmlNode FindXMLNode(XmlNode node, string name)
        {
            // The ".//" prefix searches all descendants of node, not only its children, and
            // returns the first match in document order or null.
            return node.SelectSingleNode(".//" + name);
        }

        public static XmlNodeList FindXMLNodes(XmlNode node, string name)
        {
            return node.SelectNodes(".//" + name);
        }

        public static System.Collections.Specialized.StringCollection GetAlarmsCollection(XmlNode alarms)
        {
            System.Collections.Specialized.StringCollection ret = new System.Collections.Specialized.StringCollection();
            foreach (XmlNode alarm in alarms.ChildNodes)
            {
                // Nodes without attributes, such as text or comment nodes, are skipped.
                if ((null == alarm.Attributes) || (0 == alarm.Attributes.Count))
                    continue;

                string type = GetAttribute(alarm, "type");
                string source = GetAttribute(alarm, "source");
                string msg = GetAttribute(alarm, "msg");
                // Missing attributes come back as null and concatenate as empty, so type "Err" and
                // msg "Link" with no source give "Err  Link" with two spaces.
                ret.Add(type + " " + source + " " + msg);
            }
            return ret;
        }

        public static string GetAttribute(XmlNode node, string p)
        {
            // Matches names linearly and case-sensitively, and the first attribute with the name
            // wins; node.Attributes must not be null.
            foreach (XmlAttribute attrib in node.Attributes)
            {
                if (attrib.Name == p)
                {
                    return attrib.Value;
                }
            }
            return null;
        }

        public static UInt16 GetAttributeUInt16Value(XmlNode node, string attribute_name)
        {
            UInt16 ret_val = 0;
            string attribute_val = GetAttribute(node, attribute_name);
            if ((null == attribute_val) || ("" == attribute_val))
            {
                return 0;
            }

            // A value that fails to parse, such as "70000" or "abc", returns 0 because TryParse
            // writes 0 on failure.
            UInt16.TryParse(attribute_val, out ret_val);
            return ret_val;
        }

        public static byte GetAttributeByteValue(XmlNode node, string attribute_name)
        {
            byte ret_val = 0;
            string attribute_val = GetAttribute(node, attribute_name);
            if ((null == attribute_val) || ("" == attribute_val))
            {
                return 0;
            }

            // The same rule applies to bytes, so "300" returns 0.
            byte.TryParse(attribute_val, out ret_val);
            return ret_val;
        }
    }
}
