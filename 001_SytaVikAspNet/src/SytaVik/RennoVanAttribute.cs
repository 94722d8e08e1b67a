using System;

namespace SytaVik
{
	/// <summary>
	/// Marks a type or member with the revision notes (dates, numbers or text) it was renewed under
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class RennoVanAttribute : Attribute
	{
		public RennoVanAttribute(params object[] Revision)
		{
			this.Revision = Revision;
		}

		public object[] Revision { get; private set; }
	}
}
