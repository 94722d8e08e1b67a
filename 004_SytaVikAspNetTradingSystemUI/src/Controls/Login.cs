/*
 * Swaps the standard login credential check for TradingCenterMember.Login, then hands the result
 * to the base control's own handling.
 */
using Sp = SytaVik;
using Spwc = System.Web.UI.WebControls;

namespace SytaVik.AspNet.TradingSystem.UI.Controls
{
    [Sp::RennoVan(8, 10, 2009)]
    public class Login: Spwc::Login
    {
        protected override void OnAuthenticate(Spwc::AuthenticateEventArgs e)
        {
            // Any exception from the member check counts as a failed login instead of reaching the
            // page.
            try { e.Authenticated = TradingCenterMember.Login(this.UserName, this.Password); }
            catch { e.Authenticated = false; }
            
            base.OnAuthenticate(e);
        }
    }
}
