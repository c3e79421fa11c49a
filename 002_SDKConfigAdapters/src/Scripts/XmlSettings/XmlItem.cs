using System.Xml;

/// <summary>
/// An element of an XML text (SDKConfigs): finds the element under it named by a name attribute,
/// and the text of the element under it with a tag.
/// </summary>
public class XmlItem
{
    private readonly XmlElement m_Element;

    public XmlItem(string xmlText)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xmlText);
        m_Element = doc.DocumentElement;
    }

    private XmlItem(XmlElement element)
    {
        m_Element = element;
    }

    public XmlItem FindWithNameAttribute(string name)
    {
        foreach (XmlNode node in m_Element.GetElementsByTagName("*"))
        {
            XmlElement element = node as XmlElement;
            if (element != null && element.GetAttribute("name") == name)
                return new XmlItem(element);
        }
        return null;
    }

    public string FindTextWithTag(string tag)
    {
        XmlNodeList nodes = m_Element.GetElementsByTagName(tag);
        return nodes.Count > 0 ? nodes[0].InnerText.Trim() : null;
    }
}
