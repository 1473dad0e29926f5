using Common.Attributes;

namespace Common.Enums
{
	/// <summary>
	/// Client's message sent to a receiving user. 
	/// If a message is translated, additional information is needed for the sending user in message details.
	/// </summary>
	[GenerateClientEnum]
	public enum ClientMessageTypeEnum
	{
		/// <summary>
		/// Plain message.
		/// </summary>
		PlainMessage = 1,

		/// <summary>
		/// Message has been translated.
		/// </summary>
		TranslatedMessage,
	}
}
