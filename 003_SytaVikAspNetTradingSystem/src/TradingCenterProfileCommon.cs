/*
 * Wraps an ASP.NET ProfileBase to expose a member's typed profile values. These are the MailSentTo
 * choice, a master location id, and contact-detail groups for residential, secondary and business
 * addresses plus action panels. Instances come from a user name through ProfileBase.Create, from
 * the current request's profile, or as the Empty sentinel made with no profile. Errors is
 * recomputed on each read and lists a missing residential street number or name. Role checks go
 * through RoleManagement by the profile's UserName.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using SytaVik.AspNet;
using SytaVik.AspNet.Communities;
using SytaVik.Net.Exceptions;
using System.Web.Security;

namespace SytaVik.AspNet.TradingSystem
{
    [Serializable, RennoVan(18000110, 18000110, 1, 10, "4-10-2009")]
    public class TradingCenterProfileCommon : CommunitiesProfileCommon, ITradingCenterProfileCommon, IProfileCommonDetails, ITradingCenterProfileGroups
    {
        public static readonly TradingCenterProfileCommon Empty;

        [RennoVan(18000110, 18000110, 1, 10)]
        [Code(5)]
        public bool IsInRole(PredefinedRole Role)
        {
            return RoleManagement.IsUserInRole(this.UserName, Role);
        }

        [RennoVan(18000110)]
        public static bool IsNullOrEmpty(TradingCenterProfileCommon Current)
        {
            return Current.IsNull() ||
                Current.Equals(TradingCenterProfileCommon.Empty);
        }

        public static TradingCenterProfileCommon GetProfile(string UserName)
        {
            // Same as Create below: both build a profile object for the user name through
            // ProfileBase.Create, and neither saves anything.
            return new TradingCenterProfileCommon(ProfileBase.Create(UserName));
        }

        [RennoVan(18000110)]
        public static bool IsNotNullOrEmpty(TradingCenterProfileCommon Current)
        {
            return IsNullOrEmpty(Current) == false;
        }

        public static TradingCenterProfileCommon Create(string UserName)
        {
            return new TradingCenterProfileCommon(ProfileBase.Create(UserName));
        }

        [RennoVan("5-10-2009", "16-09-2010IsAdministrator property's gone through backoffice modifications")]
        private List<string> GetErrors()
        {
            List<string> AllErrors = new List<string>();

            if (this.IsAdministrator)
            {
            }

            // Each read of ResidentialDetails wraps the profile group anew, so these two checks
            // read it twice; null and empty both count as missing.
            if (string.IsNullOrEmpty(this.ResidentialDetails.StreetNumber))
                AllErrors.Add("Your residential street number needs updated");

            if (string.IsNullOrEmpty(this.ResidentialDetails.StreetName))
                AllErrors.Add("Your residential street name needs updated");

            return AllErrors;
        }

		public static TradingCenterProfileCommon Current 
        { 
            get 
            {
                // A new wrapper around HttpContext.Current.Profile on every read, so it needs an
                // active request.
                return new TradingCenterProfileCommon(HttpContext.Current.Profile);
            } 
        }

		static TradingCenterProfileCommon()
		{
			// Uses the parameterless constructor, so Empty wraps no profile.
			Empty = new TradingCenterProfileCommon();
		}

		public TradingCenterProfileCommon()
		{
		}

		public TradingCenterProfileCommon(ProfileBase Base)
			: base(Base)
		{
		}

		#region Public properties

        [RennoVan("5-10-2009")]
        //LastUpdated(5-10-2009)
        public bool IsAdministrator
        {
            get { return IsInRole(PredefinedRole.Administrator); }
        }

        #region Profile Base Properties

        #region Profile Carbon

        /// <summary>
		/// The methodologies (drop-off) that a member might desire to recieve correspondence at
		/// </summary>
        public MailSentTo MailSentTo 
        {
            // Converts the stored value through its string form; a null stored value throws
            // NullReferenceException on ToString.
            get { return Enum<MailSentTo>.Parse(base.GetPropertyValue(ProfilePropertyKey.MailSentTo).ToString()); }
            set { base.SetPropertyValue(ProfilePropertyKey.MailSentTo, value); }
        }

        /// <summary>
 		/// Master Location By Default
		/// </summary>
		public int MasterLocationId 
        {
            // int.Parse throws FormatException if the stored value's string form is not an
            // integer.
            get { return int.Parse(base.GetPropertyValue(ProfilePropertyKey.MasterLocationId).ToString()); }
            set { base.SetPropertyValue(ProfilePropertyKey.MasterLocationId, value); }
        }


        #endregion

        #region Profile Groups

        /// <summary>
        /// SettingsAllowAnonymous(false) marks this group as unavailable to anonymous profiles.
        /// </summary>
        [SettingsAllowAnonymous(false)]
        public ProfileGroupResidentialDetails ResidentialDetails
        {
            get { return new ProfileGroupResidentialDetails(base.GetProfileGroup(ProfilePropertyKey.ResidentialDetails)); }
        }

        [SettingsAllowAnonymous(false)]
        public ProfileGroupSecondaryDetails SecondaryDetails
        {
            get { return new ProfileGroupSecondaryDetails(base.GetProfileGroup(ProfilePropertyKey.SecondaryDetails)); }
        }

        [SettingsAllowAnonymous(false)]
        public ProfileGroupBusinessDetails BusinessDetails
        {
            get { return new ProfileGroupBusinessDetails(base.GetProfileGroup(ProfilePropertyKey.BusinessDetails)); }
        }

        public ProfileGroupActionPanels ActionPanels
        {
            get { return new ProfileGroupActionPanels(base.GetProfileGroup(ProfilePropertyKey.ActionPanels)); }
        }

        public List<string> Errors
        {
            get
            {
                return GetErrors();
            }
        }

        public bool HasErrors
        {
            get
            {
                return Errors.Count > 0;
            }
        }

        #endregion

        #endregion 


        #endregion
    }


}
