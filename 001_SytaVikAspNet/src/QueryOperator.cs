namespace SytaVik.AspNet
{
	/// <remarks>(QueryOperator)(-1) stands for the whole query</remarks>
	public enum QueryOperator : int { DynamicLinkId = 0, RequestSource, ActivationKey, RedirectionReturnUrl, RedirectionIsResend }
}
