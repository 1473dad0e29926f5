using Common.Attributes;

namespace Common.Enums
{
	/// <summary>
	/// Branemex statuses.
	/// </summary>
	[GenerateClientEnum]
	public enum BranemexStatusEnum
	{
		/// <summary>
		/// Means it is ok.
		/// </summary>
		Ok = 1,

		/// <summary>
		/// Warning.
		/// </summary>
		Warning,

		/// <summary>
		/// Error.
		/// </summary>
		Error,

		/// <summary>
		/// The service has been stopped intentionaly.
		/// </summary>
		Stopped,

		/// <summary>
		/// The service has been stopped intentionaly because of license expiration.
		/// </summary>
		StoppedBecauseOfLicense,
	}
}
