using System.Web.UI;

namespace SytaVik.AspNet.UI
{
	/// <summary>
	/// The site's base user control
	/// </summary>
	public class SpideyUserControl : UserControl
	{
	}
}
