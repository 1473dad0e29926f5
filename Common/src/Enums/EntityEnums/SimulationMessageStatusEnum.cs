/*
 * Delivery and progress states of a simulation message, numbered 1 to 7. Each has an icon except
 * NotSent, which has no ImageAttribute.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnumAttribute]
	public enum SimulationMessageStatusEnum
	{
		NotSent = 1,
		[ImageAttribute("icon-Minus")]
		NotUsed = 2,
		[ImageAttribute("icon-Msg")]
		SentAndNotViewed = 3,
		[ImageAttribute("icon-MsgOpen")]
		SentAndOpen = 4,
		[ImageAttribute("icon-MsgRunning")]
		SentAndInProgress = 5,
		[ImageAttribute("icon-Check")]
		SentAndCompleted = 6,
		[ImageAttribute("icon-TrainingJocker")]
		Joker = 7
	}
}
