/*
 * Returns a named attribute's value from an XML node, or an empty string when the node, its
 * attributes or that attribute is null.
 */
using System.Runtime.CompilerServices;
using System.Xml;

namespace lanvoTra
{
    public class XMLCFG
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string XMLAttributeGetValue(XmlNode rootxml, string name)
        {
            string result = string.Empty;
            if (rootxml != null && rootxml.Attributes != null && rootxml.Attributes[name] != null)
            {
                result = rootxml.Attributes[name].Value;
            }
            return result;
        }
    }
}
