/*
 * Combines the address and phone contracts and adds a flat or apartment number.
 */
namespace SytaVik.AspNet.TradingSystem
{
    public interface IStandardContactDetails : IAddressDetails, IPhoneDetails
    {
        string FlatAppartmentNumber { get; set; }
    }
}
