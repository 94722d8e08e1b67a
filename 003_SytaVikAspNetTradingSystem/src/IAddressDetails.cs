/*
 * Describes a postal address by street, location id and numeric post code; AddressVerified has no
 * setter here, so implementers decide how it is set.
 */
namespace SytaVik.AspNet.TradingSystem
{
    public interface IAddressDetails
    {
        string StreetNumber { get; set; }
        string StreetName { get; set; }
        int LocationId { get; set; }
        int PostCode { get; set; }
        bool AddressVerified { get; }
    }
}
