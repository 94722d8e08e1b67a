using System.Text;

namespace SytaVik.Net
{
	public class Utility
	{
		/// <summary>
		/// Removes the extension (such as .aspx) from the last segment of a path
		/// </summary>
		public static string RemovePathExtension(string Path)
		{
			int Dot = Path.LastIndexOf('.');

			if (Dot > Path.LastIndexOf('/'))
				return Path.Substring(0, Dot);

			return Path;
		}

		public class Convert
		{
			public static string BeforeUpperCaseCharacters(object Value)
			{
				return BeforeUpperCaseCharacters(Value, " ");
			}

			/// <summary>
			/// Puts the separator before each capital that follows a small letter or a digit
			/// </summary>
			public static string BeforeUpperCaseCharacters(object Value, string Separator)
			{
				string Text = Value.ToString();
				StringBuilder Result = new StringBuilder(Text.Length);

				for (int Index = 0; Index < Text.Length; Index++)
				{
					if (Index > 0 && char.IsUpper(Text[Index]) && char.IsLetterOrDigit(Text[Index - 1]) && !char.IsUpper(Text[Index - 1]))
						Result.Append(Separator);

					Result.Append(Text[Index]);
				}

				return Result.ToString();
			}
		}
	}
}
