/*
 * Loads feed text into an XmlDocument after rewriting named entities that XML itself doesn't
 * define. FromXml builds the document from GetXhtmlReader, whose reader ignores any DTD and
 * resolves no external resources.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;

namespace RssLibrary
{
    /// <summary>
    /// An XmlDocument loaded leniently from feed text: DTDs are skipped and HTML named entities
    /// are read as the characters they stand for.
    /// </summary>
    public class RssDocument : XmlDocument
    {
        static readonly Regex entity = new Regex(@"&([A-Za-z][A-Za-z0-9]*);");

        public static RssDocument FromXml(string xml)
        {
            RssDocument doc = new RssDocument();
            doc.XmlResolver = null;
            using (XmlReader reader = GetXhtmlReader(xml))
                doc.Load(reader);
            return doc;
        }

        public static XmlReader GetXhtmlReader(string xml)
        {
            // The five predefined XML entities are kept as they are. Other names that WebUtility
            // knows become numeric references, for example "&eacute;" becomes "&#233;". Unknown
            // names are escaped to "&amp;name;", so they stay as literal text.
            xml = entity.Replace(xml, m =>
            {
                switch (m.Groups[1].Value)
                {
                    case "amp": case "lt": case "gt": case "quot": case "apos":
                        return m.Value;
                }
                string decoded = WebUtility.HtmlDecode(m.Value);
                return decoded == m.Value ? "&amp;" + m.Groups[1].Value + ";" : "&#" + char.ConvertToUtf32(decoded, 0) + ";";
            });
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            // A leading byte order mark or whitespace is trimmed, because XmlReader rejects any
            // content before the XML declaration.
            return XmlReader.Create(new StringReader(xml.TrimStart('\uFEFF', ' ', '\r', '\n', '\t')), settings);
        }
    }
}
