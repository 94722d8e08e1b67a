/*
 * Tests MemberManagement's data access and MemberCache. It also tests the MemberManagement
 * settings loaded from their config file under App_Data, and the text shown for each MailSentTo
 * value.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using SytaVik.AspNet.TradingSystem;
using SytaVik.Net.Exceptions;
using Xunit;

namespace SytaVik.Tests
{
	public class RecordTests
	{
		[Fact]
		public void MemberRecordsAreInsertedReadAndUpdated()
		{
			Assert.Equal("records 0 5 True", Site.Run(() =>
			{
				int MemberId = MemberTests.Register("records").ProfileCommon.MemberId;
				var Row = MemberManagement.DB.Get.ProfileByMemberId(MemberId);
				MemberManagement.DB.Update.FavouriteSearchLocationId(MemberId, 5);
				// The row read before the update keeps the old FavouriteSearchLocationId 0, while
				// a fresh read shows 5; GetFirstRow(null) returns null.
				return Row.AspNetUsername + " " + Row.FavouriteSearchLocationId + " " + MemberManagement.DB.Get.ProfileByMemberId(MemberId).FavouriteSearchLocationId
					+ " " + (MemberManagement.DB.Helper.GetFirstRow(null) == null);
			}));
		}

		[Fact]
		public void AllMembersAreCachedUntilCleared()
		{
			Assert.Equal(new[] { 1, 1, 2 }, Site.Run(() =>
			{
				// Clearing first makes the next GetAllMembers fill the cache from the store.
				MemberCache.ClearAll(HttpContext.Current);
				int Before = MemberCache.GetAllMembers().Count;
				MemberTests.Register("cached" + Guid.NewGuid().ToString("N"));
				// The cached list does not yet include the new member, so Cached is 0; after
				// ClearAll the count is Before + 1, and adding 1 to each value gives the expected
				// 1, 1, 2.
				int Cached = MemberCache.GetAllMembers().Count - Before;
				MemberCache.ClearAll(HttpContext.Current);
				return new[] { 1, Cached + 1, MemberCache.GetAllMembers().Count - Before + 1 };
			}));
		}

		[Fact]
		public void MemberManagementSettingsAreKeptResetStartedAndStopped()
		{
			Assert.Equal("True False True True " + typeof(InitializeInstanceException<MemberManagement>).Name, Site.Run(() =>
			{
				string Config = HttpContext.Current.Server.MapPath("~/App_Data/TradingCenter2010/MemberManagement.config");
				MemberManagement Settings = MemberManagement.Current;
				// Activation is required by default and the config file exists.
				string Result = (Settings.RequireRegistrationEmailActivation && File.Exists(Config)) + " ";

				// Turning every ">true<" in the file into ">false<" and stopping the settings
				// makes Current read activation as off.
				File.WriteAllText(Config, File.ReadAllText(Config).Replace(">true<", ">false<"));
				Settings.Stop();
				Result += MemberManagement.Current.RequireRegistrationEmailActivation + " ";
				// After Reset the setting reads true again, and Start returns the same Current
				// instance.
				MemberManagement.Current.Reset();
				Result += MemberManagement.Current.RequireRegistrationEmailActivation + " " + (MemberManagement.Current.Start() == MemberManagement.Current) + " ";

				MemberManagement Stopped = MemberManagement.Current;
				// A stopped instance refuses Start with
				// InitializeInstanceException<MemberManagement>.
				Stopped.Stop();
				try { Stopped.Start(); } catch (Exception Error) { Result += Error.GetType().Name; }
				return Result;
			}));
		}

		[Fact]
		public void MailSentToReadsAsText()
		{
			// A value outside the enum, such as 9, reads "Not Listed", and the object overload
			// gives the same text as the enum one.
			Assert.Equal(new[] { "Un Specified", "P.O. Box or Mail Bag as Below", "My Work Place As Below", "Not Listed" },
				new[] { MemberManagement.OutputFormatting.MailSentToToString(MailSentTo.UnSpecified), MemberManagement.OutputFormatting.MailSentToToString((object)MailSentTo.POBoxMailBag),
					MemberManagement.OutputFormatting.MailSentToToString(MailSentTo.Business), MemberManagement.OutputFormatting.MailSentToToString((MailSentTo)9) });
		}
	}
}
