/*
 * Checks that CaptchaImage draws a bitmap of the requested size holding the given text and rejects
 * a zero or negative size. It also checks that Tools.AppendDropDownList adds an item to a list.
 */
using System;
using System.Web.UI.WebControls;
using SytaVik.AspNet.Security.CaptchaImage;
using Xunit;

namespace SytaVik.Tests
{
	public class ToolsTests
	{
		[Fact]
		public void TheCaptchaIsABitmapOfTheAskedSize()
		{
			CaptchaImage Captcha = new CaptchaImage("A7K2Q", 200, 50);
			Assert.Equal(new[] { 200, 50 }, new[] { Captcha.Image.Width, Captcha.Image.Height });
			Assert.Equal("A7K2Q", Captcha.Text);
			// Width 0 and height -1 are both refused with ArgumentOutOfRangeException.
			Assert.Throws<ArgumentOutOfRangeException>(() => new CaptchaImage("A", 0, 50));
			Assert.Throws<ArgumentOutOfRangeException>(() => new CaptchaImage("A", 200, -1));
		}

		[Fact]
		public void AppendDropDownListAddsTheItem()
		{
			DropDownList List = new DropDownList();
			SytaVik.AspNet.TradingSystem.Tools.Tools.AppendDropDownList(List, new ListItem("One", "1"));
			Assert.Equal("1", List.Items[0].Value);
		}
	}
}
