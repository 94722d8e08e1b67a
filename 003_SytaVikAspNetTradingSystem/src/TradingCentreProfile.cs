/*
 * Holds the profile property names used as keys for profile values and groups, an EventArgs
 * carrying the id of a chosen MailSentTo option, and the business contact-details group class.
 */
using System;

namespace SytaVik.AspNet.TradingSystem
{
	//Identifications
    internal class ProfilePropertyKey
    {
        /// <summary>
        /// Profile values and groups are looked up by these exact strings, so changing one changes
        /// which stored value is read.
        /// </summary>
        public const string MailSentTo = "MailSentTo";
        public const string MasterLocationId = "MasterLocationId";
        public const string ResidentialDetails = "ResidentialDetails";
        public const string SecondaryDetails = "SecondaryDetails";
        public const string BusinessDetails = "BusinessDetails";
        public const string ActionPanels = "ActionPanels";

        public const string FlatAppartmentNumber = "FlatAppartmentNumber";
        public const string AddressVerified = "AddressVerified";
        public const string LocationId = "LocationId";
        public const string PostCode = "PostCode";
        public const string StreetName = "StreetName";
        public const string StreetNumber = "StreetNumber";
        public const string PhoneAreaCode = "PhoneAreaCode";
        public const string PhoneCountryCode = "PhoneCountryCode";
        public const string PhoneLocalNumber = "PhoneLocalNumber";

        public const string MessageCenterOpen = "MessageCenterOpen";


    }

    public class MailSentToSelectionChangedEventArgs : EventArgs
    {
		private int _MailSentToId;
		public int MailSentToId
		{
			get { return _MailSentToId; }
		}

        public MailSentToSelectionChangedEventArgs(int MailSentToId)
        {
			// Keeps the id as given, with no check that it matches a MailSentTo value.
			_MailSentToId = MailSentToId;
        }
    }

    public class ProfileGroupBusinessDetails : StandardContactDetails
    {
        /// <summary>
        /// Like the residential and secondary classes, it only passes the group to
        /// StandardContactDetails; BusinessDetails wraps the business group in it.
        /// </summary>
        public ProfileGroupBusinessDetails(System.Web.Profile.ProfileGroupBase GroupBase) : base(GroupBase)
        {
        }
    }
}
