/*
 * Defines a typed Members table and its row class. The table declares 23 columns by name and type,
 * and it overrides how rows are made, so every row it creates is a MembersRow. That lets callers
 * cast Rows[i] to MembersRow and read typed properties. MembersDataAdapter fills the table with
 * Table.Load, so the column names must match the database's Members columns.
 */
using System;
using System.Data;

namespace SytaVik.AspNet.TradingSystem.DataAccessLayer
{
	/// <summary>
	/// The typed data of the trading center's members
	/// </summary>
	public class MembersDataComponent : DataSet
	{
		public class MembersDataTable : DataTable
		{
			/// <summary>
			/// base("Members") sets TableName to the table's database name.
			/// </summary>
			public MembersDataTable() : base("Members")
			{
				Columns.Add("MemberId", typeof(int));
				Columns.Add("AspNetUsername", typeof(string));
				Columns.Add("ApplicationName", typeof(string));
				Columns.Add("MemberSinceUtc", typeof(DateTime));
				Columns.Add("BuyerEmail", typeof(string));
				Columns.Add("AutoSendBuyerEmail", typeof(bool));
				Columns.Add("AccountBalance", typeof(decimal));
				// All sixteen of these counters and ids are Int32 columns.
				foreach (string Column in new[] { "FavouriteSearchLocationId", "FeedBackPossitive", "FeedBackNeutral", "FeedBackNegative",
					"CreatedListingsCurrent", "CreatedListingsTotal", "WatchedListingsCurrent", "WatchedListingsTotal",
					"CreatedListingsSuccessCurrent", "CreatedListingsSuccessTotal", "CreatedListingsFailedCurrent", "CreatedListingsFailedTotal",
					"WatchedListingsSuccessCurrent", "WatchedListingsSuccessTotal", "WatchedListingsFailedCurrent", "WatchedListingsFailedTotal" })
					Columns.Add(Column, typeof(int));
			}

			protected override Type GetRowType()
			{
				// Tells DataTable which row type it holds, matching the rows NewRowFromBuilder
				// makes.
				return typeof(MembersRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder Builder)
			{
				// DataTable calls this for every new row, including rows added by Load, so no
				// plain DataRow gets in.
				return new MembersRow(Builder);
			}
		}

		public class MembersRow : DataRow
		{
			/// <summary>
			/// Internal, so rows come only from MembersDataTable.
			/// </summary>
			internal MembersRow(DataRowBuilder Builder) : base(Builder)
			{
			}

			/// <summary>
			/// Each getter casts the stored value directly. A DBNull column throws
			/// InvalidCastException, so nullable columns need IsNull checks before they are read.
			/// </summary>
			public int MemberId { get { return (int)this["MemberId"]; } }
			public string AspNetUsername { get { return (string)this["AspNetUsername"]; } }
			public string ApplicationName { get { return (string)this["ApplicationName"]; } }
			public DateTime MemberSinceUtc { get { return (DateTime)this["MemberSinceUtc"]; } }
			public int FavouriteSearchLocationId { get { return (int)this["FavouriteSearchLocationId"]; } }
			/// <summary>
			/// The property name matches the column name spelled as it is.
			/// </summary>
			public int FeedBackPossitive { get { return (int)this["FeedBackPossitive"]; } }
			public int FeedBackNeutral { get { return (int)this["FeedBackNeutral"]; } }
			public int FeedBackNegative { get { return (int)this["FeedBackNegative"]; } }
			public string BuyerEmail { get { return (string)this["BuyerEmail"]; } }
			public bool AutoSendBuyerEmail { get { return (bool)this["AutoSendBuyerEmail"]; } }
			public decimal AccountBalance { get { return (decimal)this["AccountBalance"]; } }
			public int CreatedListingsCurrent { get { return (int)this["CreatedListingsCurrent"]; } }
			public int CreatedListingsTotal { get { return (int)this["CreatedListingsTotal"]; } }
			public int WatchedListingsCurrent { get { return (int)this["WatchedListingsCurrent"]; } }
			public int WatchedListingsTotal { get { return (int)this["WatchedListingsTotal"]; } }
			public int CreatedListingsSuccessCurrent { get { return (int)this["CreatedListingsSuccessCurrent"]; } }
			public int CreatedListingsSuccessTotal { get { return (int)this["CreatedListingsSuccessTotal"]; } }
			public int CreatedListingsFailedCurrent { get { return (int)this["CreatedListingsFailedCurrent"]; } }
			public int CreatedListingsFailedTotal { get { return (int)this["CreatedListingsFailedTotal"]; } }
			public int WatchedListingsSuccessCurrent { get { return (int)this["WatchedListingsSuccessCurrent"]; } }
			public int WatchedListingsSuccessTotal { get { return (int)this["WatchedListingsSuccessTotal"]; } }
			public int WatchedListingsFailedCurrent { get { return (int)this["WatchedListingsFailedCurrent"]; } }
			public int WatchedListingsFailedTotal { get { return (int)this["WatchedListingsFailedTotal"]; } }
		}
	}
}
