/*
 * Holds a static helper that adds a given ListItem to a DropDownList's item collection.
 */
using System.IO.Compression;
using System.Net.Sockets;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Microsoft.Win32;

namespace SytaVik.AspNet.TradingSystem.Tools
{
	public class Tools
	{
		public static void AppendDropDownList(DropDownList DropDownList, ListItem ListItem)
		{
			DropDownList.Items.Add(ListItem);
		}
	}//End Of Class
}
