/*
 * Converts objects to and from XML strings with XmlSerializer, treating null and empty input as
 * special cases.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

public class XmlUtility
{
    public static string ObjToXml(object obj)
    {
        if (obj == null)
        {
            return string.Empty;
        }
        // The serializer is built for the runtime type, so derived objects serialize with their
        // own members.
        XmlSerializer serializer = new XmlSerializer(obj.GetType());
        StringBuilder sb = new StringBuilder();

        using (StringWriter writer = new StringWriter(sb, CultureInfo.InvariantCulture))
        {
            // A namespace list holding only an empty entry stops the xsi and xsd declarations from
            // being written on the root element.
            serializer.Serialize(writer, obj, new XmlSerializerNamespaces(new[] { new XmlQualifiedName(string.Empty) }));
        }
        return sb.ToString();
    }


    public static T XmlToObj<T>(string xml)
    {
        if (xml == null)
        {
            // Null input yields default(T), for example null for a class type.
            return default(T);
        }
        if (xml == string.Empty)
        {
            // Empty input yields a new T from its parameterless constructor instead of parsing.
            return (T)Activator.CreateInstance(typeof(T));
        }
        var parser = new StringReader(xml);
        var xs = new XmlSerializer(typeof(T));
        using (parser)
        {
            return (T)xs.Deserialize(parser);
        }
    }
}
