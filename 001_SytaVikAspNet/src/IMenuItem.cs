/*
 * Declares the read-only text, tooltip and url properties of a menu entry.
 */
namespace SytaVik.AspNet
{
	public interface IMenuItem
	{
		string Text { get; }
		string ToolTip { get; }
		string NavigateUrl { get; }
		string ImageUrl { get; }
	}
}
