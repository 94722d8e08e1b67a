/*
 * User control base that reports whether it sits on a TradingCenterPage and whether the current
 * user is a trading-center administrator.
 */
using Sp = SytaVik;
using Spa = SytaVik.AspNet;
using Spaui = SytaVik.AspNet.UI;

namespace SytaVik.AspNet.TradingSystem.UI
{
    [Sp::RennoVan(8, 10, 2009)]
    public class TradingCenterUserControl: Spaui::SpideyUserControl
    {
        /// <summary>
        /// This is false when the control has no page yet.
        /// </summary>
        public bool IsTradingCenterPage { get { return this.Page is TradingCenterPage; } }

        public bool IsAdministrator
        {
            get
            {
                // The user is read through the hosting Page, so the control must be placed on a
                // page first.
                return Spa::RoleManagement.IsUserInRole(
                    this.Page.User.Identity.Name, Spa::PredefinedRole.TradingCenterAdministrator);
            }
        }
    }
}
