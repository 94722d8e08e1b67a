/*
 * Trading-center user control that can tell whether its hosting page is an administration page.
 */
using Sp = SytaVik;

namespace SytaVik.AspNet.TradingSystem.UI
{
    [Sp::RennoVan(30, 10, 2009)]
    public class TradingCenterAdministrationUserControl: TradingCenterUserControl
    {
        /// <summary>
        /// This is false when the control has no page yet.
        /// </summary>
        public bool IsTradingCenterAdministrationPage { get { return this.Page is TradingCenterAdministrationPage; } }
    }
}
