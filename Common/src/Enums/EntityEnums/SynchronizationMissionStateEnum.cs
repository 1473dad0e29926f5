namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// State of one mission's synchronization for a client. The values 2, 3 and 4 follow the order
	/// old events, then new events, then real time.
	/// </summary>
	public enum SynchronizationMissionStateEnum
	{
		NoSynchronization = 1,//means every event will be send to the client if the mission is subscribed with the client id
		OldEventsSynchronization = 2, //the old events are been send to the client
		NewEventsSynchronization= 3, //the old events have been synchronized. new events can come in while the synchronization
		RealTimeSynchronization = 4, //the new events have been synchronized. no new events will come in.
		/// <summary>
		/// Used when synchronization does not complete.
		/// </summary>
		SynchronizationError = 5
	}
}
