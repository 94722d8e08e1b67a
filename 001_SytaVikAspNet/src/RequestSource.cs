/*
 * Where a request came from: unspecified, a toolbar menu, or common links.
 */
namespace SytaVik.AspNet
{
    public enum RequestSource : int { Unspecified = 0, HeadToolBarMainMenu, HeadToolBarTickMenu, CommonLinks }
}
