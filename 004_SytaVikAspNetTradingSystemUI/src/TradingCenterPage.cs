/*
 * Page base for the trading system that reports whether the signed-in user holds the
 * trading-center administrator role.
 */
using Sp = SytaVik;
using Spa = SytaVik.AspNet;
using Spaui = SytaVik.AspNet.UI;

namespace SytaVik.AspNet.TradingSystem.UI
{
    [Sp::RennoVan(8, 10, 2009)]
    public class TradingCenterPage: Spaui::SpideyPage
    {
        public bool IsAdministrator
        {
            get
            {
                // The role lookup runs on every read and passes only the identity name, not the
                // principal itself.
                return Spa::RoleManagement.IsUserInRole(
                    base.User.Identity.Name, Spa::PredefinedRole.TradingCenterAdministrator);
            }
        }
    }
}
