
/*
 * Bundles the data that goes with a message assigned to a mission during synchronization: the
 * external message, favourite flags, location, viewed state, and the news, press-release and
 * situation-report flags.
 */
namespace DomainServices.Contracts.Messages
{
	public class AssignMessageToMissionSynchronizationContract
	{
		public AddExternalMessageContract AddExternalMessageContract { get; set; }
		/// <summary>
		/// A list, unlike the three single flag updates below.
		/// </summary>
		public List<MessageFlagUpdateContract> FavouriteMessageFlagUpdateContracts { get; set; }
		public MessageLocationUpdateContract MessageLocationUpdateContract { get; set; }
		public MessageViewedContract MessageViewedContract { get; set; }
		public MessageFlagUpdateContract NewsMessageFlagUpdateContract { get; set; }
		public MessageFlagUpdateContract PressReleaseMessageFlagUpdateContract { get; set; }
		public MessageFlagUpdateContract SituationReportMessageFlagUpdateContract { get; set; }
	}
}
