using System.Web.UI;

namespace SytaVik.AspNet.UI
{
	/// <summary>
	/// The site's base page
	/// </summary>
	public class SpideyPage : Page
	{
	}
}
