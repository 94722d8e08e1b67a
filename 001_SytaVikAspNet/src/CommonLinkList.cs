using System.Collections.Generic;
using System.Xml;

namespace SytaVik.AspNet
{
	public class CommonLinkList : List<CommonLink>
	{
		#region " - [Constructors] - "

		/// <summary>
		/// Initializes a new instance of the <see cref="CommonLinkList"/> class.
		/// </summary>
		public CommonLinkList()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CommonLinkList"/> class.
		/// </summary>
		public CommonLinkList(XmlNodeList XmlNodeList)
		{
			foreach (XmlNode Node in XmlNodeList)
			{
				Add(new CommonLink(Node));
			}
		}

		#endregion
	}
}
