/*
 * Holds a member's listing summary: a user name read from the Members table and counters for
 * created and watched listings. GetMember loads the row by id, but only the user name is copied
 * from it, so every counter stays 0. Empty is the shared sentinel, and because this sealed class
 * does not override Equals, IsNullOrEmpty compares by reference.
 */
using System;
using SytaVik.Net.Exceptions;
using System.Web.Security;
using MembersRow = SytaVik.AspNet.TradingSystem.DataAccessLayer.MembersDataComponent.MembersRow;

namespace SytaVik.AspNet.TradingSystem
{
    [Serializable]
    [RennoVan("01-10-2009")]
    public sealed class TradingCenterMemberListingCommon
    {
        /// <summary>
        /// Set once by the static constructor and used as the empty sentinel by IsNullOrEmpty.
        /// </summary>
        public static TradingCenterMemberListingCommon Empty;

        [RennoVan(18000110)]
        public static bool IsNullOrEmpty(TradingCenterMemberListingCommon Current)
        {
            return Current.IsNull() ||
                Current.Equals(TradingCenterMemberListingCommon.Empty);
        }

        [RennoVan(18000110)]
        public static bool IsNotNullOrEmpty(TradingCenterMemberListingCommon Current)
        {
            return IsNullOrEmpty(Current) == false;
        }

        static TradingCenterMemberListingCommon()
        {
            Empty = new TradingCenterMemberListingCommon();
        }

		/// <summary>
		/// Sets every counter to 0 and UserName to an empty string; only Empty is built this way.
		/// </summary>
		private TradingCenterMemberListingCommon()
		{
			this.CreatedListingsCurrent = 0;
			this.CreatedListingsFailedCurrent = 0;
			this.CreatedListingsSuccessCurrent = 0;
			this.CreatedListingsPendingAccountCredit = 0;
			this.CreatedListingsPendingModeration = 0;
			this.UserName = string.Empty;
			this.WatchedListingsCurrent = 0;
			this.WatchedListingsFailedCurrent = 0;
			this.WatchedListingsSuccessCurrent = 0;
		}

        private TradingCenterMemberListingCommon(MembersRow MemberData)
		{
			// When no row was found nothing is set, so UserName stays null rather than empty, and
			// the instance still does not count as Empty.
			if (MemberData.IsNotNull())
			{
                this.UserName = MemberData.AspNetUsername;
			}
		}

        [RennoVan(18000110)]
        public static TradingCenterMemberListingCommon GetMember(int MemberId)
        {
            // Each call makes a database lookup and builds a new instance, even for an id with no
            // row.
            return new TradingCenterMemberListingCommon(MemberManagement.DB.Get.ProfileByMemberId(MemberId));
        }

		/// <summary>
		/// The private setters are used only in the parameterless constructor, which sets 0, so
		/// these counters read 0 on every instance.
		/// </summary>
		public int CreatedListingsCurrent { get { return this.createdListingsCurrent; } private set { this.createdListingsCurrent = value; } }
		public int CreatedListingsFailedCurrent { get { return this.createdListingsFailedCurrent; } private set { this.createdListingsFailedCurrent = value; } }
		public int CreatedListingsSuccessCurrent { get { return this.createdListingsSuccessCurrent; } private set { this.createdListingsSuccessCurrent = value; } }

		public int CreatedListingsPendingAccountCredit { get { return this.createdListingsPendingAccountCredit; } private set { this.createdListingsPendingAccountCredit = value; } }
		public int CreatedListingsPendingModeration { get { return this.createdListingsPendingModeration; } private set { this.createdListingsPendingModeration = value; } }
		public string UserName { get { return this.username; } private set { this.username = value; } }
		public int WatchedListingsCurrent { get { return this.watchedListingsCurrent; } private set { this.watchedListingsCurrent = value; } }
		public int WatchedListingsFailedCurrent { get { return this.watchedListingsFailedCurrent; } private set { this.watchedListingsFailedCurrent = value; } }
		public int WatchedListingsSuccessCurrent { get { return this.watchedListingsSuccessCurrent; } private set { this.watchedListingsSuccessCurrent = value; } }

        #region Private Fields

        private int createdListingsCurrent;
        private int createdListingsFailedCurrent;
        private int createdListingsSuccessCurrent;

        private int createdListingsPendingAccountCredit;
        private int createdListingsPendingModeration;
        private string username;
        private int watchedListingsCurrent;
        private int watchedListingsFailedCurrent;
        private int watchedListingsSuccessCurrent;
        #endregion
    }
}
