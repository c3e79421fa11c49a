// Stand-in for Mono.Xml.SecurityParser (Mono's small XML reader, used by GameMessageRoute to read the route XML):
// hands on to System.Xml and returns the document as System.Security.SecurityElement nodes.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
	public class SecurityParser
	{
		SecurityElement m_Root;

		public void LoadXml(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			m_Root = Convert(doc.DocumentElement);
		}

		public SecurityElement ToXml()
		{
			return m_Root;
		}

		static SecurityElement Convert(XmlElement node)
		{
			SecurityElement element = new SecurityElement(node.Name);
			foreach (XmlAttribute attribute in node.Attributes)
				element.AddAttribute(attribute.Name, SecurityElement.Escape(attribute.Value));
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child is XmlElement)
					element.AddChild(Convert((XmlElement)child));
				else if (child is XmlText || child is XmlCDataSection)
					element.Text = SecurityElement.Escape(child.Value);
			}
			return element;
		}
	}
}
