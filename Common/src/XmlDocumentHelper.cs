/*
 * Reads values from an XmlDocument by XPath, returning a caller default or null instead of
 * throwing when a node is missing or a value cannot be read. LoadXml yields null for empty or
 * malformed input, so callers must check its result before using the extension methods.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace Common
{
    public static class XmlDocumentHelper
    {
        public static XmlDocument LoadXml(string xml)
        {
            try
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    var xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(xml);

                    return xmlDocument;
                }
            }
            catch (XmlException)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Returns the node's own markup, tags included, not just its text.
        /// </summary>
        public static string GetNodeOuterXml(this XmlDocument licenseXml, string xpath, string defaultValue = null)
        {
            var node = licenseXml.SelectSingleNode(xpath);

            if (node == null)
            {
                return defaultValue;
            }


            return node.OuterXml;
        }

        /// <summary>
        /// Converts InnerText with the TypeDescriptor converter for T, so "42" becomes int 42. Only
        /// NotSupportedException falls back to the default; other exceptions from the converter
        /// reach the caller.
        /// </summary>
        public static T GetNodeValue<T>(this XmlDocument licenseXml, string xpath, T defaultValue = default)
        {
            var node = licenseXml.SelectSingleNode(xpath);
            if (node == null)
            {
                return defaultValue;
            }


            try
            {
                var converter = TypeDescriptor.GetConverter(typeof(T));

                if (converter != null)
                {
                    return (T)converter.ConvertFromString(node.InnerText);
                }
                return defaultValue;
            }
            catch (NotSupportedException)
            {
                return defaultValue;
            }
        }

        public static T? GetEnum<T>(this XmlDocument licenseXml, string xpath) where T : struct, IConvertible
        {
            // The struct, IConvertible constraint also admits types such as int, so this check
            // rejects non-enum T before any lookup.
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            var node = licenseXml.SelectSingleNode(xpath);
            if (node == null)
            {
                return null;
            }


            var text = node.InnerText;

            T value;

            // Enum.TryParse accepts member names, comma-separated names or numeric text,
            // case-sensitively. Numeric text such as "5" parses even when no member has that
            // value.
            if (!string.IsNullOrEmpty(text) && Enum.TryParse(text, out value))
            {
                return value;
            }


            return null;
        }
    }
}
