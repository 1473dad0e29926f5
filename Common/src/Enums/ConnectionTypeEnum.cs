namespace Common.Enums
{
	/// <summary>
	/// Which type of connections to give back.
	/// </summary>
	public enum ConnectionTypeEnum
	{
		/// <summary>
		/// Command x.
		/// </summary>
		CommandX = 0,

		/// <summary>
		/// Document archive.
		/// </summary>
		DocumentArchive = 1,
	}
}
