using System.Xml;

namespace System
{
	public static class XmlNodeExtensions
	{
		/// <summary>
		/// Creates an element, owned by the node's document, for the caller to append as the node's child
		/// </summary>
		public static XmlNode CreateChildNode(this XmlNode Node, string Name)
		{
			XmlDocument Document = Node as XmlDocument ?? Node.OwnerDocument;
			return Document.CreateElement(Name);
		}

		public static void SetAttribute(this XmlNode Node, string Name, object Value)
		{
			XmlAttribute Attribute = Node.Attributes[Name];

			if (Attribute == null)
				Attribute = Node.Attributes.Append(Node.OwnerDocument.CreateAttribute(Name));

			Attribute.Value = Value == null ? string.Empty : Value.ToString();
		}

		public static string GetAttribute(this XmlNode Node, string Name)
		{
			XmlAttribute Attribute = Node.Attributes[Name];
			return Attribute == null ? null : Attribute.Value;
		}
	}
}
