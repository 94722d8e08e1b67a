/*
 * Keeps one application-wide MemberManagement whose persisted settings are loaded from, or written
 * to, a .config file. The settings are a data directory and a flag for whether new registrations
 * need e-mail activation. The class also groups static helpers for the Members table, MailSentTo
 * display text and placeholder defaults. GetInstance, reached through Current, builds the instance
 * lazily under a type-wide lock. It loads the config if the file exists; otherwise it resets to
 * fresh defaults or saves the current state, depending on whether the data directory exists.
 * Initialize, Start and Stop all read or clear one static field, so their results depend on
 * whether Current was already touched.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Web;
using SytaVik.AspNet;
using SytaVik.AspNet.Management;
using SytaVik.AspNet.TradingSystem;
using SytaVik.AspNet.TradingSystem.DataAccessLayer.MembersDataComponentTableAdapters;
using SytaVik.Net.Exceptions;
using System.Web.Security;
using MembersDataTable = SytaVik.AspNet.TradingSystem.DataAccessLayer.MembersDataComponent.MembersDataTable;
using MembersRow = SytaVik.AspNet.TradingSystem.DataAccessLayer.MembersDataComponent.MembersRow;

namespace SytaVik.AspNet.TradingSystem
{
	/// <summary>
	/// Provides a list of Members and details of member profiles
	/// </summary>
    public sealed class MemberManagement : Management<MemberManagementData>
    {
		//thi Instance should not be made read-only
        private static MemberManagement _Instance = null;

        /// <summary>
        /// Returns the existing instance without creating one and throws when none exists, for
        /// example after Stop; Current is the path that creates lazily.
        /// </summary>
        [RennoVan("18-05-2010")]
        public MemberManagement Start()
        {
			if (_Instance.IsNull())
				throw new InitializeInstanceException<MemberManagement>("Member Management Settings can not Start. Its Instance Does not exist in the Instance context.'");

            return _Instance;
        }

		/// <summary>
		/// Resetting the instance of management is not possible after it has been stopped
		/// </summary>
		/// <remarks>Do not want to bring back memory of Stopped instance</remarks>
		public void Reset()
		{
			// Replaces the persisted settings with fresh defaults and writes them out, discarding
			// whatever was loaded before.
			_Instance.Persisted = new MemberManagementData();
			// With Left taking the first 28 characters (28 is the index of the trailing slash),
			// this yields ~/App_Data/TradingCenter2010/MemberManagement/. That is the same value
			// the MemberManagementData constructor already sets.
			this.Persisted.DataDirectory = "~/App_Data/TradingCenter2010/".Left("~/App_Data/TradingCenter2010/".LastIndexOf("/")) + "/MemberManagement/";
			_Instance.SaveData();
		}

        public MemberManagement Stop()
        {
            // Only clears the static field, and the method always returns null. The next Current
            // or GetInstance call builds and loads a new instance, so stopping does not last.
            _Instance = null;
            return _Instance;
        }

		/// <summary>
		/// This Instance can only be initialized once. It will thus not be destroyed until the application shuts down.
		/// </summary>
		internal static MemberManagement Initialize()
		{
            // Throws if any earlier call, including a read of Current, already created the
            // instance, so Initialize must run before anything touches Current.
            if (_Instance.IsNotNull())
                throw new InitializeInstanceException<MemberManagement>("Member Management Settings has allready been Initialized. Please check your code and correct as needed.");

			_Instance = GetInstance();
			return _Instance;
		}

		protected override string GetXmlFullVirtualFilePath()
		{
			// Cuts the trading center's data directory at its last slash and appends
			// /MemberManagement.config. If Left keeps the leading characters,
			// ~/App_Data/TradingCenter2010/ becomes
			// ~/App_Data/TradingCenter2010/MemberManagement.config.
			return TradingCenter.Current.DataDirectory.Left(TradingCenter.Current.DataDirectory.LastIndexOf("/")) + "/MemberManagement" + ".config";
		}

		public bool CheckEnvironmentSetup()
		{
            // Maps the virtual directory through the current HTTP request, so this needs a live
            // HttpContext; it only reports whether the directory exists and creates nothing.
            string LocalDirectory = HttpContext.Current.Server.MapPath(Persisted.DataDirectory);
			bool WasSetup = false;

			if (Directory.Exists(LocalDirectory))
				WasSetup = true;

			return WasSetup;
		}

		/// <summary>
		/// Synchronized on a static method locks on the MemberManagement type, so concurrent first
		/// requests cannot build two instances.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static MemberManagement GetInstance()
		{
			bool IsNull = _Instance.IsNull();
            string Path;

			if (IsNull)
			{
				//Instance does not exist in this context
				_Instance = new MemberManagement();

                Path = HttpContext.Current.Server.MapPath(_Instance.GetXmlFullVirtualFilePath());

                // Only a missing config file leads to the setup branch below; an existing file is
                // loaded over whatever the constructor read.
                IsNull = !File.Exists(Path);

                if (!IsNull)
                    _Instance.LoadData();
                else
                {
                    // Without a config file, an existing data directory gets fresh defaults saved
                    // by Reset; otherwise the state the constructor produced is saved as is.
                    IsNull = !_Instance.CheckEnvironmentSetup();

                    if (!IsNull)
                        _Instance.Reset();
                    else
                        _Instance.SaveData();
                }
			}

			return _Instance;
		}

        private MemberManagement()
        {
            try
            {
                // Load failures, such as a missing config file on first run, are swallowed so
                // construction always succeeds; GetInstance then decides whether to load, reset or
                // save.
                base.LoadData();
            }
            catch { }
            //Being a static instance, it does not need to be disposed
		}

        #region Static Management Instance

		/// <summary>
		/// The One Management Instance is accessible application wide through this property
		/// </summary>
        public static MemberManagement Current
        {
            // Every read goes through the locked GetInstance, so the first read may touch the file
            // system.
            get { return GetInstance(); }
        }

        public bool RequireRegistrationEmailActivation
        {
            get { return Persisted.RequireRegistrationEmailActivation; }
        }

		public class DB
		{
			public class Update
			{
                public static void FavouriteSearchLocationId(int MemberId, int NewLocationId)
                {
                    // Each call opens and disposes its own adapter, so the update is not grouped
                    // with any other database call.
                    using (MembersDataAdapter Member = new MembersDataAdapter())
                    {
                        Member.UpdateFavouriteSearchLocationId(MemberId, NewLocationId);
                    }
                }
			}

			public class Helper
			{
				public static MembersRow GetFirstRow(MembersDataTable table)
				{
					// Returns null for a null table or one with no rows; otherwise it returns only
					// the first row, even if more rows matched.
					if (table != null && table.Rows.Count > 0)
					{
						return table.Rows[0] as MembersRow;
					}
					else
						return null;
				}
			}


			public class Get
			{
                public static MembersRow ProfileByMemberId(int MemberId)
                {
                    using (MembersDataAdapter Member = new MembersDataAdapter())
                    {
                        // Null when no Members row has this id; callers such as AccountBalance
                        // check for that.
                        return Helper.GetFirstRow(Member.GetMemberByMemberId(MemberId));
                    }
				}

			}

			public class Insert
			{
				internal static int NewMember(string UserName)
				{
					using (MembersDataAdapter Member = new MembersDataAdapter())
					{
                        // Stores the user name with the membership application name and the
                        // current UTC time; Create treats the returned int as the new member id.
                        return Member.InsertMember(UserName, System.Web.Security.Membership.ApplicationName, DateTime.Now.ToUniversalTime());
					}
				}
			}
		}

		public class OutputFormatting
		{
			public static string MailSentToToString(Object mailSentTo)
			{
				// Unboxes the argument, so a null argument throws NullReferenceException.
				return MailSentToToString((MailSentTo)mailSentTo);
			}
			public static string MailSentToToString(MailSentTo MailSentTo)
			{
				switch (MailSentTo)
				{
					case MailSentTo.UnSpecified:
						return "Un Specified";
					case MailSentTo.NotListed:
						return "Not Listed";
                    case MailSentTo.Residence:
						return "My Residential Address as Above";
					case MailSentTo.Business:
						return "My Work Place As Below";
					case MailSentTo.POBoxMailBag:
						return "P.O. Box or Mail Bag as Below";
					// Values outside the listed cases fall back to the same text as NotListed.
					default:
						return "Not Listed";
				}
			}
		}

        public static class DefaultValues
        {
            /// <summary>
            /// Zero marks a member id that has not been assigned yet; Create inserts a Members row
            /// only when the profile id equals it.
            /// </summary>
            public const int IdNullValue = 0;
            public const string IdNullValueString = "0";
            /// <summary>
            /// Placeholder text that TradingCenterMember holds in Password and SecurityAnswer in
            /// place of real values.
            /// </summary>
            public const string PasswordHidden = "**** Secured ****";
            public const string SecurityQuestionHidden = "**** Secured ****";
            public const string SecurityAnswerHidden = "**** Secured ****";
            public const string FlatAppartmentNumber = "";
            public const string StreetNumber = "";
            public const string StreetName = "";
            public const int PostCode = 0;
            public const int LocationId = 0;
            public const bool AddressVerified = false;
            public const string PhoneCountryCode = "";
            public const string PhoneAreaCode = "";
            public const int PhoneLocalNumber = 0;
        }

        #endregion
    }
}
