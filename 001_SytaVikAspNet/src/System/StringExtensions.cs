/*
 * Extension helpers that shorten null checks, trimming, defaults, url decoding and type conversion
 * on strings and objects.
 */
using System.ComponentModel;
using System.Globalization;
using System.Web;

namespace System
{
	public static class StringExtensions
	{
		public static bool IsNullOrEmpty(this string Value)
		{
			return string.IsNullOrEmpty(Value);
		}

		public static bool IsNotNullOrEmpty(this string Value)
		{
			return !string.IsNullOrEmpty(Value);
		}

		/// <summary>
		/// Concatenates the value to the text
		/// </summary>
		public static string Add(this string Text, string Value)
		{
			return string.Concat(Text, Value);
		}

		public static string Left(this string Text, int Length)
		{
			// Throws ArgumentOutOfRangeException when Length is greater than the text's length.
			return Text.Substring(0, Length);
		}

		public static string FromCamelCase(this string Text)
		{
			// Puts a space before each capital that follows a small letter or a digit, so
			// "FeedBackNegative" becomes "Feed Back Negative".
			return SytaVik.Net.Utility.Convert.BeforeUpperCaseCharacters(Text);
		}

		public static string OrOnNullOrEmpty(this string Value, string DefaultValue)
		{
			// Both null and "" give DefaultValue, so "".OrOnNullOrEmpty("x") is "x".
			return string.IsNullOrEmpty(Value) ? DefaultValue : Value;
		}

		public static string DecodeUrl(this string Url)
		{
			return HttpUtility.UrlDecode(Url);
		}
	}

	public static class ObjectExtensions
	{
		public static bool IsNull(this object Value)
		{
			return Value == null;
		}

		public static bool IsNotNull(this object Value)
		{
			return Value != null;
		}

		/// <summary>
		/// Runs the whole conversion and turns any exception into false.
		/// </summary>
		public static bool CanConvertTo<T>(this object Value)
		{
			try
			{
				Value.ConvertTo<T>();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static T ConvertTo<T>(this object Value)
		{
			if (Value is T)
				return (T)Value;

			// The type's TypeConverter parses with the invariant culture, so
			// "1.5".ConvertTo<decimal>() gives 1.5 on any server culture.
			return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(null, CultureInfo.InvariantCulture, Value);
		}
	}
}
