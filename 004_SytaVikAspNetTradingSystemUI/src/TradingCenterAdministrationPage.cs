/*
 * Page type that TradingCenterAdministrationUserControl tests for to recognise administration
 * pages.
 */
using Sp = SytaVik;

namespace SytaVik.AspNet.TradingSystem.UI
{
    [Sp::RennoVan(30, 10, 2009)]
    public class TradingCenterAdministrationPage: TradingCenterPage
    {
    }
}
