namespace SytaVik.AspNet
{
	/// <summary>
	/// The roles the site knows; each is named in ASP.NET's Roles as its member here
	/// </summary>
	public enum PredefinedRole : int { Administrator = 0, Authenticated, TradingCenterModerator, TradingCenterAdministrator }
}
