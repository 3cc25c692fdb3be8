using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Google.Play.Games.PcDeveloper.Tool.Configs;

/// <summary>
/// A wrapper for a string to be serialized in CData.
/// </summary>
public class CDataString : IXmlSerializable
{
    private string _value = string.Empty;

    public CDataString()
    {
    }

    public CDataString(string value)
    {
        _value = value;
    }

    public string Value => _value;

    /// <summary>
    /// Gets an XmlSchema for the object. For internal use.
    /// </summary>
    /// <returns>An XmlSchema for the object. Returns <c>null</c> for classes
    /// that do not update the schema.</returns>
    public XmlSchema GetSchema()
    {
        // Returning null is the expected answer for IXmlSerializable.
        return null;
    }

    /// <summary>
    /// Converts a class instance using XmlSerialization.
    /// </summary>
    /// <param name="reader">An <see cref="XmlReader"/> instance.</param>
    public void ReadXml(XmlReader reader)
    {
        // IsEmptyElement must be read before ReadStartElement moves past the start tag; for a
        // self-closing element there is no end tag to consume.
        bool isEmptyElement = reader.IsEmptyElement;
        reader.ReadStartElement();
        if (!isEmptyElement)
        {
            // Reads text and CDATA content alike, so hand-edited plain text also loads.
            _value = reader.ReadContentAsString();
            reader.ReadEndElement();
        }
    }

    /// <summary>
    /// Converts a class instance using XmlSerialization.
    /// </summary>
    /// <param name="writer">An <see cref="XmlWriter"/> instance.</param>
    public void WriteXml(XmlWriter writer)
    {
        // WriteCData throws if the value contains "]]>"; a null value writes an empty section.
        writer.WriteCData(_value);
    }

    public override String ToString()
    {
        return _value;
    }
}
