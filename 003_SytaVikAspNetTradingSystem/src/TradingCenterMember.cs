/*
 * Represents a trading-center member by combining the ASP.NET membership account, the member's
 * profile and a listing summary read from the Members table. It also handles login, registration
 * and approval. The private constructor loads these pieces either by member id (the Members row
 * first, then the profile and account by that row's user name) or by user name alone. A member
 * counts as created only when both an account and a non-empty profile are found. Login and Create
 * cooperate: a valid login without that complete state runs Create for a default profile and then
 * approves the account again. Errors are recomputed on every read.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web;
using SytaVik.AspNet;
using SytaVik.AspNet.Communities;
using SytaVik.AspNet.TradingSystem.BusinessLogicLayer;
using SytaVik.AspNet.TradingSystem.DataAccessLayer.MembersDataComponentTableAdapters;
using SytaVik.Net.Exceptions;
using System.Web.Security;
using MembersRow = SytaVik.AspNet.TradingSystem.DataAccessLayer.MembersDataComponent.MembersRow;

namespace SytaVik.AspNet.TradingSystem
{
	/// <summary>
	/// A member that is registered with the trading system holds a principal role. A member can access the trading system when providing valid credentials
	/// </summary>
    [Serializable]
    [RennoVan("01-10-2009")]
    public sealed class TradingCenterMember
    {
        /// <summary>
        /// Built once by the static constructor with hidden password and security answer, empty
        /// listing and profile, and no account.
        /// </summary>
        public static readonly TradingCenterMember Empty;

        public static bool Login(string UserName, string Password)
        {
			// An unknown user name fails before the password is checked; success here only
			// validates credentials and does not issue an authentication cookie.
			MembershipUser Account = Membership.GetUser(UserName);

			if (Account.IsNull())
				return false;

			if (Membership.ValidateUser(UserName, Password) == false)
				return false;

			TradingCenterMember LoggingInMember = TradingCenterMember.GetMember(UserName);

			// An account can pass validation yet lack a Members row or profile; such a member gets
			// a default profile with blank first and last names.
			if (LoggingInMember.MembershipCreated == false)
			{
				LoggingInMember = TradingCenterMember.Create(UserName, Password, Account.Email, string.Empty, string.Empty);	//We created a default Profile for the User
				// Runs after Create because, on a non-local request, Create may have cleared the
				// approval when e-mail activation is required; false means no redirect.
				Approve(Membership.GetUser(UserName), false);	//The account was approved before; the e-mail activation is for new registrations
			}

			return true;
        }

        [RennoVan(18000110)]
        public static bool IsNotNullOrEmpty(TradingCenterMember Current)
        {
            return IsNullOrEmpty(Current) == false;
        }

        [RennoVan(18000110)]
        public static bool IsNullOrEmpty(TradingCenterMember Current)
        {
            // TradingCenterMember does not override Equals, so this compares by reference with the
            // Empty instance; a member cleared after a failed load is not treated as empty.
            return Current.IsNull()
						||
						Current.Equals(TradingCenterMember.Empty);
        }

        #region Public properties

        [RennoVan(18000110)]
        public bool IsInRole(PredefinedRole Role)
        {
            // Checks by UserName, which is an empty string after a failed load.
            return RoleManagement.IsUserInRole(UserName, Role);
        }

		/// <summary>
		/// Provides access to the Current Logged in user
		/// </summary>
        public static TradingCenterMember Current
        {
            get 
            { 
                // Built anew on every read from the current request's profile, so each access
                // repeats the profile, database and membership lookups.
                return new TradingCenterMember(TradingCenterProfileCommon.Current.MemberId, TradingCenterProfileCommon.Current.UserName); 
            }
        }


		/// <summary>
		/// Provides acccess to a member data, using the username 
		/// </summary>
		/// <param name="UserName"></param>
		/// <returns></returns>
		public static TradingCenterMember GetMember(string UserName)
		{
			// Id 0 makes the constructor take the user-name branch.
			return new TradingCenterMember(0, UserName);
		}

		/// <summary>
		/// Provides acccess to a member data, using the membership id
		/// </summary>
		/// <param name="MemberId"></param>
		/// <returns></returns>
		public static TradingCenterMember GetMember(int MemberId)
		{
			// With an empty user name, an id below 1 loads nothing and the result is a cleared
			// member.
			return new TradingCenterMember(MemberId, string.Empty);
		}

        #endregion

        static TradingCenterMember()
        {
            Empty = new TradingCenterMember();
        }

		private TradingCenterMember()
			: this(MemberManagement.DefaultValues.SecurityAnswerHidden)
		{
		}

		public TradingCenterMember(string SecurityAnswer)
		{
			// Sets only placeholder values and empty parts; UserName stays null and
			// MembershipCreated stays false.
			this.SecurityAnswer = SecurityAnswer;
			this.Password = MemberManagement.DefaultValues.PasswordHidden;
			this.AspNetMembership = null;
			this.ListingCommon = TradingCenterMemberListingCommon.Empty;
            this.ProfileCommon = TradingCenterProfileCommon.Empty;
        }

        [RennoVan("5-10-2009")]
        //LastUpdated(5-10-2009)
        private TradingCenterMember(int MemberId, string UserName)
		{
            // Ids of 1 or more load the Members row first and look up the profile and account by
            // the row's user name; UserName is then taken from the account.
            if (MemberId.IsAtLeast(1))
            {
                this.ListingCommon = TradingCenterMemberListingCommon.GetMember(MemberId);
                this.ProfileCommon = TradingCenterProfileCommon.GetProfile(this.ListingCommon.UserName);
                this.AspNetMembership = Membership.GetUser(this.ListingCommon.UserName);
                this.UserName = this.AspNetMembership.UserName;
            }
            else if (UserName.IsNotNullOrEmpty())
            {
                // With an id below 1 the user name is used directly, and ListingCommon is not
                // loaded on this path, so it stays null.
                this.UserName = UserName;
                this.AspNetMembership = Membership.GetUser(UserName);
                this.ProfileCommon = TradingCenterProfileCommon.GetProfile(UserName);
            }

            // Complete only when an account exists and the profile is not the Empty sentinel;
            // otherwise Clear blanks the identity.
            if (AspNetMembership.IsNotNull() && TradingCenterProfileCommon.IsNotNullOrEmpty(this.ProfileCommon))
				MembershipCreated = true;
			else
				Clear();
		}

		private void Clear()
		{
			// Does not touch ListingCommon, Password or SecurityAnswer, so a member loaded by id
			// keeps its listing data after clearing.
			this.ProfileCommon = TradingCenterProfileCommon.Empty;
			this.UserName = string.Empty;
			this.AspNetMembership = null;
		}

        #region Public functionality

		[RennoVan("4-10-2009")]
		public decimal AccountBalance
		{
            get
            {
				// Looks up the Members row by the profile's MemberId on every read; when no row
				// exists the balance is 0.
				MembersRow Row = MemberManagement.DB.Get.ProfileByMemberId(this.ProfileCommon.MemberId);
				return Row.IsNull() ? 0.0M : Row.AccountBalance;
            }
        }

		#endregion
        
        public List<string> Errors
        {
            get
            {
                // Recomputed on every read; HasErrors reads it again, repeating the work.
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

        [RennoVan("5-10-2009")]
        //LastUpdated(5-10-2009)
        public bool CanModifyRoles
        {
            // Requires both the Administrator and the TradingCenterModerator role; either one
            // alone is not enough.
            get { return IsAdministrator && this.IsInRole(PredefinedRole.TradingCenterModerator); }
        }

        #region Public Fields

        [RennoVan("5-10-2009")]
        //LastUpdated(5-10-2009)
        public bool IsAdministrator
        {
            get { return this.IsInRole(PredefinedRole.Administrator); }
        }

		public bool SecurityEnabled 
		{ 
			get { return this.securityEnabled; } 
			private set { this.securityEnabled = value; }
		}

		public bool MembershipCreated { get { return this.membershipCreated; } private set { this.membershipCreated = value; } }
		
		/// <summary>
		/// Obtains type <see>TradingCenterProfileCommon</see>
		/// </summary>
		public TradingCenterProfileCommon ProfileCommon { get { return this.profile; } set { profile = value; } }

		/// <summary>
		/// Obtains type <see>MembershipUser</see>
		/// Contains structure defined by ASP.NET
		/// </summary>
		public MembershipUser AspNetMembership	{ get { return this.membership; } set { membership = value; } }

		/// <summary>
		/// Obtains type <see>TradingCenterMemberListingCommon</see>
		/// </summary>
		public TradingCenterMemberListingCommon ListingCommon  { get { return this.listing; } set { listing = value; } }

        public string Password { get { return this.password; } private set { this.password = value; } }

        public string HomePhoneToString
        {
            get { return PhoneToString(this.ProfileCommon.ResidentialDetails); }
        }

        public string MobilePhoneToString
        {
            get { return PhoneToString(this.ProfileCommon.SecondaryDetails); }
        }

        public string OtherPhoneToString
        {
            get { return PhoneToString(this.ProfileCommon.BusinessDetails); }
        }

        /// <summary>
        /// The phone's country code, area code and local number, separated by spaces
        /// </summary>
        private static string PhoneToString(IPhoneDetails Phone)
        {
            // Empty parts still take a slot. Country 64, area empty and number 5 give "64  5" with
            // two spaces. Country empty, area 09 and number 1234567 give " 09 1234567", which is
            // trimmed to "09 1234567".
            return string.Join(" ", new[] { Phone.PhoneCountryCode, Phone.PhoneAreaCode, Phone.PhoneLocalNumber.ToString() }).Trim();
        }

		public string SecurityAnswer { get { return this.securityAnswer; } private set { this.securityAnswer = value; } }
        
		/// <summary>
		/// The user name of the member the application is working with. The user name is also used when logging in
		/// </summary>
        [RennoVan("5-10-2009")]
        //LastUpdated(5-10-2009)
        public string UserName { get { return this.username; } private set { this.username = value; } }
        #endregion

        #region Public functionality
        /// <summary>
        /// Approves an unapproved member, giving access to logged in unapproved members to approved areas
        /// </summary>
        /// <param name="Member"></param>
        public static void Approve(MembershipUser Member, bool LogIn)
        {
            // Saves the approval through Membership.UpdateUser before any redirect; with LogIn
            // true, RedirectFromLoginPage issues a non-persistent forms-authentication cookie and
            // redirects.
            Member.IsApproved = true;
            Membership.UpdateUser(Member);

            if (LogIn)
                FormsAuthentication.RedirectFromLoginPage(Member.UserName, false);
        }

		/// <summary>
		/// GetRoles() obtains the String Array of Roles for a particular member
		/// </summary>
		/// <returns>When a principal is provided, this method will return all the roles to which the member's User Account is subscribed</returns>
        [RennoVan(18000110)]
        public String[] GetRoles()
        {
            // Uses the account's user name, so AspNetMembership must be set.
            return Roles.GetRolesForUser(this.AspNetMembership.UserName);
        }
        #endregion

        public static TradingCenterMember Create(string UserName, string Password, string EmailAddress, string FirstName , string LastName)
        {
            // Reuses any profile already stored for this user name; its MemberId still equals
            // IdNullValue when no Members row was ever linked.
            TradingCenterProfileCommon Profile = TradingCenterProfileCommon.GetProfile(UserName);



            // Inserting only for id 0 keeps a repeated Create from adding a second Members row for
            // the same profile.
            if (Profile.MemberId == MemberManagement.DefaultValues.IdNullValue)
                Profile.MemberId = MemberManagement.DB.Insert.NewMember(UserName);


            Profile.FirstName = FirstName;
            Profile.LastName = LastName;
            Profile.Save();

            // Every created member gets the Authenticated role, added only if it is missing.
            if (RoleManagement.IsUserInRole(UserName, PredefinedRole.Authenticated) == false )
                RoleManagement.Current.AddUserToRole(UserName, PredefinedRole.Authenticated);

            // When no user holds the Administrator role yet, the member being created becomes
            // administrator, so the first registration on an empty system gets admin rights.
            if (RoleManagement.GetUsersInRole(PredefinedRole.Administrator).Length == 0)
            {
                if (RoleManagement.IsUserInRole(UserName, PredefinedRole.Administrator) == false)
                    RoleManagement.Current.AddUserToRole(UserName, PredefinedRole.Administrator);
            }

            // Local requests return here, skipping the approval change and the welcome e-mail, so
            // the account keeps its current approval state.
            if (HttpContext.Current.Request.IsLocal)
                return GetMember(UserName);

            MembershipUser Account = Membership.GetUser(UserName);
            // With e-mail activation required the account is left unapproved until it is
            // activated; otherwise it is approved at once.
            Account.IsApproved = !MemberManagement.Current.RequireRegistrationEmailActivation;
            Membership.UpdateUser(Account);

            // The password passed in goes into the welcome e-mail together with the activation
            // flag.
            EmailManagerOld.Helper.Send.WelcomeEmail(UserName, FirstName, Password, Profile.MemberId, EmailAddress, MemberManagement.Current.RequireRegistrationEmailActivation);

            //Return the Member
            return GetMember(UserName);
        }

        #region Private Fields

        [RennoVan("5-10-2009")]
        private List<string> GetErrors()
        {
            List<string> AllErrors = new List<string>();

            // Profile errors are skipped for the Empty profile, so a cleared member reports only
            // account problems.
            if (TradingCenterProfileCommon.IsNotNullOrEmpty(this.ProfileCommon) && this.ProfileCommon.HasErrors)
                AllErrors.AddRange(ProfileCommon.Errors);

			if (AspNetMembershipErrors.IsNotNull())
				AllErrors.AddRange(AspNetMembershipErrors);

            return AllErrors;
        }

        [RennoVan("5-10-2009")]
        //LastUpdated(5-10-2009)
        private List<string> AspNetMembershipErrors
        {
            get
            {
                List<string> AllErrors = new List<string>();

                // Account checks run only when the logged-in user is an administrator, so the same
                // member can report different errors to different viewers.
                if (TradingCenterMember.Current.IsAdministrator && AspNetMembership.IsNotNull())
                {
                    if (AspNetMembership.IsApproved == false)
                        AllErrors.Add("AspNet: Is Not Approved.");

                    if (AspNetMembership.IsLockedOut == true)
                        AllErrors.Add("AspNet: Is Locked Out.");

                    //Let's check how many members there are with the same email address linked
                    MembershipUserCollection Members = Membership.GetAllUsers();
                    // Starts at -1 because the loop also counts this member's own account. Three
                    // accounts with the same e-mail give 2, and the message names 2 other members.
                    int SharedEmailCounter = -1;
                    foreach (MembershipUser user in Members)
                    {
                        if (user.Email == AspNetMembership.Email)
                            SharedEmailCounter++;
                    }

                    if (SharedEmailCounter > 0)
                        AllErrors.Add("AspNet: Email Is Shared With " + SharedEmailCounter + " Other Members.");
                }

                return AllErrors;
            }
        }

        #endregion

        private bool securityEnabled = false;	//Once RoleManagement is Enabled
		private bool membershipCreated = false;
        private TradingCenterProfileCommon profile = null;
        private MembershipUser membership = null;
        private TradingCenterMemberListingCommon listing = null;
        private string password;
        private string securityAnswer;
        private string username;
    }
}
