/*
 * Checks TradingCenterProfileCommon: values set on the profile and on its nested residential,
 * secondary, business and action-panel details must survive Save and a fresh GetProfile. It also
 * checks which address errors are listed, and that TradingCenterMemberListingCommon finds a member
 * by id.
 */
using System;
using System.Web;
using SytaVik.AspNet.TradingSystem;
using Xunit;

namespace SytaVik.Tests
{
	public class ProfileTests
	{
		[Fact]
		public void AProfileIsSavedAndReadBack()
		{
			string UserName = Site.Run(() => MemberTests.Register("profile" + Guid.NewGuid().ToString("N")).UserName);
			string[] Result = Site.Run(new Call { User = UserName }, () =>
			{
				TradingCenterProfileCommon Profile = TradingCenterProfileCommon.Current;
				Profile.MailSentTo = MailSentTo.POBoxMailBag;
				Profile.MasterLocationId = 12;
				Profile.ResidentialDetails.StreetNumber = "4a";
				Profile.ResidentialDetails.StreetName = "Queen Street";
				Profile.ResidentialDetails.AddressVerified = true;
				Profile.SecondaryDetails.PostCode = 1010;
				Profile.BusinessDetails.FlatAppartmentNumber = "Level 2";
				Profile.BusinessDetails.LocationId = 3;
				Profile.ActionPanels.MessageCenterOpen = true;
				// Save must come before the read, because GetProfile loads the stored profile by
				// name.
				Profile.Save();

				TradingCenterProfileCommon Read = TradingCenterProfileCommon.GetProfile(HttpContext.Current.User.Identity.Name);
				// Create for an unknown name gives MailSentTo UnSpecified, and Empty counts as
				// null or empty.
				return new[] { Read.MailSentTo.ToString(), Read.MasterLocationId.ToString(), Read.ResidentialDetails.StreetNumber, Read.ResidentialDetails.StreetName,
					Read.ResidentialDetails.AddressVerified.ToString(), Read.SecondaryDetails.PostCode.ToString(), Read.BusinessDetails.FlatAppartmentNumber,
					Read.BusinessDetails.LocationId.ToString(), Read.ActionPanels.MessageCenterOpen.ToString(), Read.HasErrors.ToString(),
					TradingCenterProfileCommon.Create("nobody").MailSentTo.ToString(), TradingCenterProfileCommon.IsNullOrEmpty(TradingCenterProfileCommon.Empty).ToString() };
			});
			Assert.Equal(new[] { "POBoxMailBag", "12", "4a", "Queen Street", "True", "1010", "Level 2", "3", "True", "False", "UnSpecified", "True" }, Result);
		}

		[Fact]
		public void ErrorsAskForAMissingStreetNumberAndName()
		{
			Assert.Equal(new[] { "Your residential street name needs updated" }, Site.Run(() =>
			{
				TradingCenterProfileCommon Profile = TradingCenterProfileCommon.Create("errors" + Guid.NewGuid().ToString("N"));
				// With the street number set, only the street name error remains.
				Profile.ResidentialDetails.StreetNumber = "1";
				return Profile.Errors.ToArray();
			}));
		}

		[Fact]
		public void TheListingSummaryCarriesTheMembersName()
		{
			Assert.Equal(new[] { "summary", "" }, Site.Run(() =>
			{
				TradingCenterMember Member = MemberTests.Register("summary");
				// An unknown id such as -1 gives a listing whose UserName is null, which is turned
				// into "" for the comparison.
				return new[] { TradingCenterMemberListingCommon.GetMember(Member.ProfileCommon.MemberId).UserName, TradingCenterMemberListingCommon.GetMember(-1).UserName ?? "" };
			}));
		}
	}
}
