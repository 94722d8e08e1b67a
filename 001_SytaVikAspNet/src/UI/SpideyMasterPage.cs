using System.Web.UI;

namespace SytaVik.AspNet.UI
{
	/// <summary>
	/// The site's base master page
	/// </summary>
	public class SpideyMasterPage : MasterPage
	{
	}
}
