namespace SytaVik.AspNet.Communities
{
	/// <summary>
	/// The details every community member's profile holds
	/// </summary>
	public interface IProfileCommonDetails
	{
		int MemberId { get; set; }
		string UserName { get; }
		string FirstName { get; set; }
		string LastName { get; set; }
	}
}
