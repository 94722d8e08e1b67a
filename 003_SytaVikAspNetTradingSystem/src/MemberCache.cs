/*
 * Keeps the full member list as CachedMember objects in the ASP.NET application cache under a
 * single key. GetAllMembers returns the cached list. When the entry is absent, it loads the list
 * through FetchAllMembers from the members table adapter and stores it with a one-day absolute
 * expiry. ClearAll removes the entry, so the next read reloads from the database.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using SytaVik.AspNet.TradingSystem.DataAccessLayer.MembersDataComponentTableAdapters;
using MembersRow = SytaVik.AspNet.TradingSystem.DataAccessLayer.MembersDataComponent.MembersRow;

namespace SytaVik.AspNet.TradingSystem
{
    public sealed class MemberCache
    {
        /// <summary>
        /// The class is used only through its static members.
        /// </summary>
        private MemberCache()
        { }

        internal const string AllMembersKey = "MemberCache_AllMembersKey";

        public static void ClearAll( HttpContext context )
        {
            context.Cache.Remove(AllMembersKey);
        }

        public static List<CachedMember> GetAllMembers()
        {
            return GetAllMembers(HttpContext.Current);
        }
        /// <summary>
        /// Returns null when no HttpContext is available, for example when the parameterless
        /// overload runs outside a request. If two requests miss at once, each fetches its own
        /// list; Cache.Add keeps an existing entry instead of replacing it.
        /// </summary>
        public static List<CachedMember> GetAllMembers(HttpContext Context)
        {
            if (Context == null) return null;

            // Absolute expiry is one day ahead; TimeSpan.Zero turns off sliding expiration, and
            // High priority makes eviction under memory pressure less likely.
            DateTime ExpirationTime = DateTime.Now.AddDays(1);

            // The as cast yields null both when the key is missing and when it holds another type,
            // so either case triggers a reload.
            List<CachedMember> ret = Context.Cache[AllMembersKey] as List<CachedMember>;

            if (ret == null)
            {
                ret = FetchAllMembers();
                Context.Cache.Add(AllMembersKey, ret, null, ExpirationTime,
                    TimeSpan.Zero, CacheItemPriority.High, null);
            }
            return ret;
        }

        private static readonly string[] AllMembersKeyArrayWrap = { AllMembersKey };

        /// <summary>
        /// Builds one CachedMember per row from GetMembers, in row order, and disposes the adapter
        /// when the loop ends. MemberSince receives the UTC value converted to local time, and
        /// MemberSinceUtc receives the raw value.
        /// </summary>
        private static List<CachedMember> FetchAllMembers()
        {
            List<CachedMember> output = new List<CachedMember>();

            using (MembersDataAdapter Members = new MembersDataAdapter())
            {
                foreach (MembersRow Row in Members.GetMembers().Rows)
                    output.Add(new CachedMember(Row.MemberId, Row.AspNetUsername, Row.MemberSinceUtc.ToLocalTime(), Row.MemberSinceUtc, Row.FavouriteSearchLocationId,
                        Row.FeedBackPossitive, Row.FeedBackNeutral, Row.FeedBackNegative,
                        Row.BuyerEmail, Row.AutoSendBuyerEmail, Row.AccountBalance,
                        Row.CreatedListingsCurrent, Row.CreatedListingsTotal,
                        Row.WatchedListingsCurrent, Row.WatchedListingsTotal,
                        Row.CreatedListingsSuccessCurrent, Row.CreatedListingsSuccessTotal,
                        Row.CreatedListingsFailedCurrent, Row.CreatedListingsFailedTotal,
                        Row.WatchedListingsSuccessCurrent, Row.WatchedListingsSuccessTotal,
                        Row.WatchedListingsFailedCurrent, Row.WatchedListingsFailedTotal));
            }

            return output;
        }
    }
}
