namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// The values from 7 to 10 are variants of RemoteClient. They encode its confirmation, deletion
	/// and ban state in the source type itself, so they do not form a separate flag.
	/// RemoteClient_Unconfirmed_Deleted (9) combines two of these states in one value, which means
	/// checking membership needs explicit lists.
	/// </summary>
	public enum SourceTypeEnum
	{
		/// <summary>
		/// Local server. Complete data, bilateral syncronization. 
		/// </summary>
		LocalServer = 1,

		/// <summary>
		/// Local client. Complete data, bilateral syncronization.
		/// </summary>
		LocalClient = 2,

		/// <summary>
		/// Remote client. Limited data, unilateral syncronization. 
		/// </summary>
		RemoteClient = 3,

		/// <summary>
		/// Remote default data server. Local data changes are not visible to other remote clients and servers. The server only knows about the default profiles from the client changes. 
		/// </summary>
		RemoteDefaultDataServer = 4, 

		/// <summary>
		/// Remote data server. Limited data, bilateral syncronization.
		/// </summary>
		RemoteDataServer = 5,

		/// <summary>
		/// Remote messsage server.
		/// </summary>
		RemoteMessageServer = 6,

		/// <summary>
		/// Remote client deleted.
		/// </summary>
		RemoteClient_Deleted = 7,

		/// <summary>
		/// Remote client unconfirmed.
		/// </summary>
		RemoteClient_Unconfirmed = 8,

		/// <summary>
		/// Remote client unconfirmed and deleted.
		/// </summary>
		RemoteClient_Unconfirmed_Deleted = 9,

		/// <summary>
		/// Remote client banned.
		/// </summary>
		RemoteClient_Banned = 10,

		/// <summary>
		/// Remote messsage client.
		/// </summary>
		RemoteMessageClient = 11
	}

}
