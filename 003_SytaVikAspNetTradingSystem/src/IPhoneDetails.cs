/*
 * Splits a phone number into country code, area code and local number; the two codes are strings,
 * while the local number is an int.
 */
namespace SytaVik.AspNet.TradingSystem
{
    public interface IPhoneDetails
    {
        string PhoneCountryCode { get; set; }
        string PhoneAreaCode { get; set; }
        int PhoneLocalNumber { get; set; }
    }
}
