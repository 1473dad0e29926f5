using Common.Attributes;

namespace Common.Enums
{
	/// <summary>
	/// Defines possible types of e-mail in server.
	/// </summary>
	/// <remarks>
	/// Possible to achieve with polymorphism.
	/// </remarks>
	[GenerateClientEnum]
	public enum EmailInServerTypeEnum
	{
		/// <summary>
		/// IMAP server.
		/// </summary>
		IMAP = 1,

		/// <summary>
		/// POP3 server.
		/// </summary>
		POP3,

		/// <summary>
		/// Type of server that combines POP3 and IMAP.
		/// </summary>
		Other = 9,

		/// <summary>
		/// Exchange server (EWS).
		/// </summary>
		Exchange = 10,
	}
}
