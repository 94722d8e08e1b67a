/*
 * Holds one member's account data as a fixed snapshot built from a database row by
 * MemberCache.FetchAllMembers. The snapshot covers identity, the join date in local and UTC form,
 * feedback counts, buyer e-mail settings and account balance. It also holds paired current/total
 * counters for created and watched listings and for their successes and failures. Every field is
 * written only by the public constructor and nothing in the class changes it afterwards, so the
 * instances held in the application cache reach each caller as they were loaded. The property
 * getters are private, so outside this class the values are set only through the constructor's
 * arguments.
 */
using System;

namespace SytaVik.AspNet.TradingSystem
{
    public class CachedMember
    {
        #region variables

        /// <summary>
        /// The first five fields identify the member; _MemberSince and _MemberSinceUtc carry the
        /// same moment, with the first converted to server local time by MemberCache.
        /// </summary>
        private int _MemberId;
        private string _UserName;
        private DateTime _MemberSince;
        private DateTime _MemberSinceUtc;
        private int _FavouriteSearchLocationId;

        /// <summary>
        /// Three separate feedback tallies with no stored sum, so any overall count has to be added
        /// up from all three.
        /// </summary>
        private int _FeedBackPossitive;
        private int _FeedBackNeutral;
        private int _FeedBackNegative;

        private string _BuyerEmail;
        private bool _AutoSendBuyerEmail;

        private decimal _AccountBalance;

        /// <summary>
        /// Each listing counter comes as a Current/Total pair that is copied from the row as given;
        /// nothing here keeps the two values of a pair consistent with each other.
        /// </summary>
        private int _CreatedListingsCurrent;
        private int _CreatedListingsTotal;

        private int _WatchedListingsCurrent;
        private int _WatchedListingsTotal;

        private int _CreatedListingsSuccessCurrent;
        private int _CreatedListingsSuccessTotal;

        private int _CreatedListingsFailedCurrent;
        private int _CreatedListingsFailedTotal;

        private int _WatchedListingsSuccessCurrent;
        private int _WatchedListingsSuccessTotal;

        private int _WatchedListingsFailedCurrent;
        private int _WatchedListingsFailedTotal;

        #endregion

        #region properties

        /// <summary>
        /// Each getter only returns its backing field, with no conversion or computation.
        /// </summary>
        private int MemberId
        {
            get { return _MemberId; }
        }
        private string UserName
        {
            get { return _UserName; }
        }
        private DateTime MemberSince
        {
            get { return _MemberSince; }
        }
        private DateTime MemberSinceUtc
        {
            get { return _MemberSinceUtc; }
        }
        private int FavouriteSearchLocationId
        {
            get { return _FavouriteSearchLocationId; }
        }

        private int FeedBackPossitive
        {
            get { return _FeedBackPossitive; }
        }
        private int FeedBackNeutral
        {
            get { return _FeedBackNeutral; }
        }
        private int FeedBackNegative
        {
            get { return _FeedBackNegative; }
        }

        private string BuyerEmail
        {
            get { return _BuyerEmail; }
        }
        private bool AutoSendBuyerEmail
        {
            get { return _AutoSendBuyerEmail; }
        }

        private decimal AccountBalance
        {
            get { return _AccountBalance; }
        }

        private int CreatedListingsCurrent
        {
            get { return _CreatedListingsCurrent; }
        }
        private int CreatedListingsTotal
        {
            get { return _CreatedListingsTotal; }
        }

        private int WatchedListingsCurrent
        {
            get { return _WatchedListingsCurrent; }
        }
        private int WatchedListingsTotal
        {
            get { return _WatchedListingsTotal; }
        }

        private int CreatedListingsSuccessCurrent
        {
            get { return _CreatedListingsSuccessCurrent; }
        }
        private int CreatedListingsSuccessTotal
        {
            get { return _CreatedListingsSuccessTotal; }
        }

        private int CreatedListingsFailedCurrent
        {
            get { return _CreatedListingsFailedCurrent; }
        }
        private int CreatedListingsFailedTotal
        {
            get { return _CreatedListingsFailedTotal; }
        }

        private int WatchedListingsSuccessCurrent
        {
            get { return _WatchedListingsSuccessCurrent; }
        }
        private int WatchedListingsSuccessTotal
        {
            get { return _WatchedListingsSuccessTotal; }
        }

        private int WatchedListingsFailedCurrent
        {
            get { return _WatchedListingsFailedCurrent; }
        }
        private int WatchedListingsFailedTotal
        {
            get { return _WatchedListingsFailedTotal; }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Private so that code outside the class cannot create an empty member; every external
        /// instance goes through the full constructor below.
        /// </summary>
        private CachedMember()
        { }

        /// <summary>
        /// Takes twenty-three positional parameters in exactly the order
        /// MemberCache.FetchAllMembers passes them. Most of them are adjacent ints, so reordering
        /// them here without updating that call still compiles but silently swaps counters. A null
        /// UserName or BuyerEmail is stored as given, with no check.
        /// </summary>
        public CachedMember(int MemberId, string UserName, DateTime MemberSince, DateTime MemberSinceUtc,
             int FavouriteSearchLocationId,
            int FeedBackPossitive, int FeedBackNeutral, int FeedBackNegative,
             string BuyerEmail, bool AutoSendBuyerEmail, decimal AccountBalance,
            int CreatedListingsCurrent, int CreatedListingsTotal,
            int WatchedListingsCurrent, int WatchedListingsTotal,
            int CreatedListingsSuccessCurrent, int CreatedListingsSuccessTotal,
            int CreatedListingsFailedCurrent, int CreatedListingsFailedTotal,
            int WatchedListingsSuccessCurrent, int WatchedListingsSuccessTotal,
            int WatchedListingsFailedCurrent, int WatchedListingsFailedTotal)
        {
            this._MemberId = MemberId;
            this._UserName = UserName;
            this._MemberSince = MemberSince;
            // There is no check that the two dates agree; the caller supplies both, and
            // MemberCache derives the local one from the UTC one.
            this._MemberSinceUtc = MemberSinceUtc;
            this._FavouriteSearchLocationId = FavouriteSearchLocationId;

            this._FeedBackPossitive = FeedBackPossitive;
            this._FeedBackNeutral = FeedBackNeutral;
            this._FeedBackNegative = FeedBackNegative;

            this._BuyerEmail = BuyerEmail;
            this._AutoSendBuyerEmail = AutoSendBuyerEmail;

            this._AccountBalance = AccountBalance;

            this._CreatedListingsCurrent = CreatedListingsCurrent;
            this._CreatedListingsTotal = CreatedListingsTotal;

            this._WatchedListingsCurrent = WatchedListingsCurrent;
            this._WatchedListingsTotal = WatchedListingsTotal;

            this._CreatedListingsSuccessCurrent = CreatedListingsSuccessCurrent;
            this._CreatedListingsSuccessTotal = CreatedListingsSuccessTotal;

            this._CreatedListingsFailedCurrent = CreatedListingsFailedCurrent;
            this._CreatedListingsFailedTotal = CreatedListingsFailedTotal;

            this._WatchedListingsSuccessCurrent = WatchedListingsSuccessCurrent;
            this._WatchedListingsSuccessTotal = WatchedListingsSuccessTotal;

            this._WatchedListingsFailedCurrent = WatchedListingsFailedCurrent;
            this._WatchedListingsFailedTotal = WatchedListingsFailedTotal;
        }

        #endregion
    }//class CachedMember
}
