/*
 * Exposes the address and phone fields stored in an ASP.NET profile group, keyed by
 * ProfilePropertyKey names, through StandardContactDetails. The residential and secondary classes
 * only pass a group through to it. Setters store values as given. The numeric and bool getters
 * convert the stored value back through ToString followed by int.Parse or bool.Parse.
 */
using System.ComponentModel;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using SytaVik;
using SytaVik.AspNet.Communities;


namespace SytaVik.AspNet.TradingSystem
{
	#region Profile Groups

    /// <summary>
    /// 4-10-2009: Always have a Location Reference and a SytaVikProviderReference
    /// 10-9-2010: Separate MailSentTo out of GroupBase and make instead separate property for reference on MemberProfile
    /// </summary>
    [RennoVan("4-10-2009")]
    public class StandardContactDetails : SytaVikProfileGroupBase, IStandardContactDetails, IAddressDetails, IPhoneDetails
    {
        public StandardContactDetails() : base() { }

        public StandardContactDetails(ProfileGroupBase GroupBase) : base(GroupBase) { }

        #region AddressDetails

        /// <summary>
        /// DefaultValue is only System.ComponentModel metadata; the getter returns whatever the
        /// group holds.
        /// </summary>
        [DefaultValue("")]
        public string FlatAppartmentNumber
        {
            get { return GetPropertyValue(ProfilePropertyKey.FlatAppartmentNumber).ToString(); }
            set { SetPropertyValue(ProfilePropertyKey.FlatAppartmentNumber, value); }
        }

        [DefaultValue(false)]
        public bool AddressVerified
        {
            // bool.Parse accepts True or False in any letter case and throws FormatException for
            // other text, including an empty string.
            get { return bool.Parse(GetPropertyValue(ProfilePropertyKey.AddressVerified).ToString()); }
            set { SetPropertyValue(ProfilePropertyKey.AddressVerified, value); }
        }

        [DefaultValue( 0 )]
        public int LocationId
        {
            // int.Parse throws FormatException for empty or non-numeric stored text.
            get { return int.Parse(GetPropertyValue(ProfilePropertyKey.LocationId).ToString()); }
            set { SetPropertyValue(ProfilePropertyKey.LocationId, value); }
        }

        [DefaultValue(0)]
        public int PostCode
        {
            // Held as an int, so a postcode written with a leading zero such as 0612 reads back as
            // 612.
            get {  return int.Parse(GetPropertyValue(ProfilePropertyKey.PostCode).ToString());}
            set { SetPropertyValue(ProfilePropertyKey.PostCode, value);}
        }

        [DefaultValue("")]
        public string StreetName
        {
            get { return GetPropertyValue(ProfilePropertyKey.StreetName).ToString(); }
            set { SetPropertyValue(ProfilePropertyKey.StreetName, value); }
        }

        [DefaultValue("")]
        public string StreetNumber
        {
            get { return GetPropertyValue(ProfilePropertyKey.StreetNumber).ToString(); }
            set { SetPropertyValue(ProfilePropertyKey.StreetNumber, value); }
        }

        #endregion

        #region Public Properties

        [DefaultValue("")]
        public string PhoneAreaCode
        {
            get { return GetPropertyValue(ProfilePropertyKey.PhoneAreaCode).ToString(); }
            set { SetPropertyValue(ProfilePropertyKey.PhoneAreaCode, value); }
        }

        [DefaultValue("")]
        public string PhoneCountryCode
        {
            get { return GetPropertyValue(ProfilePropertyKey.PhoneCountryCode).ToString(); }
            set { SetPropertyValue(ProfilePropertyKey.PhoneCountryCode, value); }
        }

        [DefaultValue(0)]
        public int PhoneLocalNumber
        {
            // Held as an int, so a local number with a leading zero such as 0211234 reads back as
            // 211234.
            get { return int.Parse(GetPropertyValue(ProfilePropertyKey.PhoneLocalNumber).ToString()); }
            set { SetPropertyValue(ProfilePropertyKey.PhoneLocalNumber, value); }
        }

        #endregion
    }

    /// <summary>
    /// Adds nothing beyond a constructor; ResidentialDetails wraps the residential profile group in
    /// it.
    /// </summary>
    public class ProfileGroupResidentialDetails : StandardContactDetails
    {
        public ProfileGroupResidentialDetails(ProfileGroupBase GroupBase) : base(GroupBase) { }
    }

    public class ProfileGroupSecondaryDetails : StandardContactDetails
    {
        public ProfileGroupSecondaryDetails(ProfileGroupBase GroupBase) : base(GroupBase) { }
    }
    #endregion
}
