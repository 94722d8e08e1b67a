/*
 * Reads and updates the Members table through the provider named in the "TradingCenter" connection
 * string. The constructor opens one connection that every command shares. The connection stays
 * open until Dispose, so callers should wrap the adapter in using. Each query builds a
 * parameterised command with CreateCommand, and selects hand it to Fill, which loads the rows into
 * a MembersDataTable.
 */
using System;
using System.Configuration;
using System.Data.Common;
using MembersDataTable = SytaVik.AspNet.TradingSystem.DataAccessLayer.MembersDataComponent.MembersDataTable;

namespace SytaVik.AspNet.TradingSystem.DataAccessLayer.MembersDataComponentTableAdapters
{
	/// <summary>
	/// The Members table of the site's database, through ADO.NET and the connection string's provider
	/// </summary>
	public class MembersDataAdapter : IDisposable
	{
		public const string ConnectionStringName = "TradingCenter";

		readonly DbProviderFactory Factory;
		readonly DbConnection Connection;

		public MembersDataAdapter()
		{
			ConnectionStringSettings Settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
			Factory = DbProviderFactories.GetFactory(Settings.ProviderName);
			Connection = Factory.CreateConnection();
			Connection.ConnectionString = Settings.ConnectionString;
			// A failed open throws from the constructor, before any query can run.
			Connection.Open();
		}

		DbCommand CreateCommand(string Sql, params object[] NamesAndValues)
		{
			DbCommand Command = Connection.CreateCommand();
			Command.CommandText = Sql;

			for (int Index = 0; Index < NamesAndValues.Length; Index += 2)
			{
				DbParameter Parameter = Command.CreateParameter();
				Parameter.ParameterName = (string)NamesAndValues[Index];
				Parameter.Value = NamesAndValues[Index + 1];
				Command.Parameters.Add(Parameter);
			}

			return Command;
		}

		MembersDataTable Fill(DbCommand Command)
		{
			MembersDataTable Table = new MembersDataTable();

			// Fill disposes the command it is given, so select methods pass it over and do not
			// keep it.
			using (Command)
			using (DbDataReader Reader = Command.ExecuteReader())
				Table.Load(Reader);

			return Table;
		}

		/// <returns>The new member's MemberId</returns>
		public int InsertMember(string AspNetUsername, string ApplicationName, DateTime MemberSinceUtc)
		{
			// The batch inserts the row and then selects last_insert_rowid() on the same
			// connection. ExecuteScalar returns that id, and Convert.ToInt32 narrows the 64-bit
			// value.
			using (DbCommand Command = CreateCommand("INSERT INTO Members (AspNetUsername, ApplicationName, MemberSinceUtc) VALUES (@AspNetUsername, @ApplicationName, @MemberSinceUtc); SELECT last_insert_rowid();",
				"@AspNetUsername", AspNetUsername, "@ApplicationName", ApplicationName, "@MemberSinceUtc", MemberSinceUtc))
				return Convert.ToInt32(Command.ExecuteScalar());
		}

		public MembersDataTable GetMemberByMemberId(int MemberId)
		{
			return Fill(CreateCommand("SELECT * FROM Members WHERE MemberId = @MemberId", "@MemberId", MemberId));
		}

		public MembersDataTable GetMembers()
		{
			return Fill(CreateCommand("SELECT * FROM Members ORDER BY MemberId"));
		}

		/// <summary>
		/// Returns the number of rows changed, which is 0 when no member has MemberId.
		/// </summary>
		public int UpdateFavouriteSearchLocationId(int MemberId, int FavouriteSearchLocationId)
		{
			using (DbCommand Command = CreateCommand("UPDATE Members SET FavouriteSearchLocationId = @FavouriteSearchLocationId WHERE MemberId = @MemberId",
				"@FavouriteSearchLocationId", FavouriteSearchLocationId, "@MemberId", MemberId))
				return Command.ExecuteNonQuery();
		}

		public void Dispose()
		{
			Connection.Dispose();
		}
	}
}
