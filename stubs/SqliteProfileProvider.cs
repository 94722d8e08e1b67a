// Stand-in: a small ASP.NET profile provider over the site's SQLite database (table ProfileData), taking the place of
// Mono's SqliteProfileProvider, which cannot save. It keeps each property's serialized string per user; only what the
// site calls (reading and saving a profile's properties) is done, the rest is not supported.
using System;
using System.Configuration;
using System.Collections.Specialized;
using System.Data.Common;
using System.Web.Profile;

namespace Stubs
{
	public class SqliteProfileProvider : ProfileProvider
	{
		ConnectionStringSettings ConnectionString;

		public override string ApplicationName { get; set; }

		public override void Initialize(string Name, NameValueCollection Config)
		{
			ConnectionString = ConfigurationManager.ConnectionStrings[Config["connectionStringName"]];
			ApplicationName = Config["applicationName"] ?? "/";
			Config.Remove("connectionStringName");
			Config.Remove("applicationName");
			base.Initialize(Name, Config);
		}

		DbConnection Open()
		{
			DbConnection Connection = DbProviderFactories.GetFactory(ConnectionString.ProviderName).CreateConnection();
			Connection.ConnectionString = ConnectionString.ConnectionString;
			Connection.Open();
			return Connection;
		}

		static DbCommand Command(DbConnection Connection, string Sql, params object[] NamesAndValues)
		{
			DbCommand Command = Connection.CreateCommand();
			Command.CommandText = Sql;
			for (int Index = 0; Index < NamesAndValues.Length; Index += 2)
			{
				DbParameter Parameter = Command.CreateParameter();
				Parameter.ParameterName = (string)NamesAndValues[Index];
				Parameter.Value = NamesAndValues[Index + 1] ?? DBNull.Value;
				Command.Parameters.Add(Parameter);
			}
			return Command;
		}

		public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext Context, SettingsPropertyCollection Properties)
		{
			SettingsPropertyValueCollection Values = new SettingsPropertyValueCollection();
			foreach (SettingsProperty Property in Properties)
			{
				// Provider-specific properties are kept as text, as ASP.NET's own providers keep simple types
				if (Property.SerializeAs == SettingsSerializeAs.ProviderSpecific)
					Property.SerializeAs = SettingsSerializeAs.String;
				Values.Add(new SettingsPropertyValue(Property));
			}

			using (DbConnection Connection = Open())
			using (DbCommand Select = Command(Connection, "SELECT Name, Value FROM ProfileData WHERE Username = @Username AND ApplicationName = @ApplicationName",
				"@Username", (string)Context["UserName"], "@ApplicationName", ApplicationName))
			using (DbDataReader Reader = Select.ExecuteReader())
				while (Reader.Read())
				{
					SettingsPropertyValue Value = Values[Reader.GetString(0)];
					if (Value != null && !Reader.IsDBNull(1))
					{
						Value.SerializedValue = Reader.GetString(1);
						Value.Deserialized = false;
						Value.IsDirty = false;
					}
				}

			return Values;
		}

		public override void SetPropertyValues(SettingsContext Context, SettingsPropertyValueCollection Values)
		{
			using (DbConnection Connection = Open())
				foreach (SettingsPropertyValue Value in Values)
					if (Value.IsDirty)
						using (DbCommand Save = Command(Connection, "INSERT OR REPLACE INTO ProfileData (Username, ApplicationName, Name, Value) VALUES (@Username, @ApplicationName, @Name, @Value)",
							"@Username", (string)Context["UserName"], "@ApplicationName", ApplicationName, "@Name", Value.Name, "@Value", Convert.ToString(Value.SerializedValue)))
							Save.ExecuteNonQuery();
		}

		/// <summary>
		/// These delete, count and list methods throw NotSupportedException in this stub, unlike a
		/// full ASP.NET profile provider, which performs them against its store.
		/// </summary>
		public override int DeleteProfiles(ProfileInfoCollection Profiles) { throw new NotSupportedException(); }
		public override int DeleteProfiles(string[] UserNames) { throw new NotSupportedException(); }
		public override int DeleteInactiveProfiles(ProfileAuthenticationOption Option, DateTime Since) { throw new NotSupportedException(); }
		public override int GetNumberOfInactiveProfiles(ProfileAuthenticationOption Option, DateTime Since) { throw new NotSupportedException(); }
		public override ProfileInfoCollection GetAllProfiles(ProfileAuthenticationOption Option, int Page, int Size, out int Total) { throw new NotSupportedException(); }
		public override ProfileInfoCollection GetAllInactiveProfiles(ProfileAuthenticationOption Option, DateTime Since, int Page, int Size, out int Total) { throw new NotSupportedException(); }
		public override ProfileInfoCollection FindProfilesByUserName(ProfileAuthenticationOption Option, string UserName, int Page, int Size, out int Total) { throw new NotSupportedException(); }
		public override ProfileInfoCollection FindInactiveProfilesByUserName(ProfileAuthenticationOption Option, string UserName, DateTime Since, int Page, int Size, out int Total) { throw new NotSupportedException(); }
	}
}
