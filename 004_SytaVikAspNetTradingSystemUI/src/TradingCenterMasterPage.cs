/*
 * Abstract master-page type for the trading system that adds no members to its base.
 */
using Sp = SytaVik;
using Spa = SytaVik.AspNet;
using Spaui = SytaVik.AspNet.UI;

namespace SytaVik.AspNet.TradingSystem.UI
{
    [Sp::RennoVan(14, 12, 2009)]
    public abstract class TradingCenterMasterPage: Spaui::SpideyMasterPage
    {
    }
}
