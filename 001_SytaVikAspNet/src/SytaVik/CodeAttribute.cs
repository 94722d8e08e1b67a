using System;

namespace SytaVik
{
	/// <summary>
	/// Marks a member with the code number it is known under
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class CodeAttribute : Attribute
	{
		public CodeAttribute(int Code)
		{
			this.Code = Code;
		}

		public int Code { get; private set; }
	}
}
