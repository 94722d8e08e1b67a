/*
 * Declares one read/write flag for whether the message center panel is open, implemented by
 * ProfileGroupActionPanels.
 */
namespace SytaVik.AspNet.TradingSystem
{
    public interface IActionPanels
    {
        bool MessageCenterOpen { get; set; }
    }
}
