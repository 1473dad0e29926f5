namespace Common.Constans
{
	/// <summary>
	/// Tags adn object id/name/YYYYMMDD.
	/// </summary>
	public class LandmarkObjectTags
	{
		/// <summary>
		/// Object id.
		/// </summary>
		public const string ObjectId = "<ObjectId>";

		/// <summary>
		/// Object name.
		/// </summary>
		public const string ObjectName = "<ObjectName>";

		/// <summary>
		/// Current datetime of the server.
		/// </summary>
#pragma warning disable SA1300 // Element should begin with upper-case letter
		public const string YYYYMMDD = "<YYYYMMDD>";
#pragma warning restore SA1300 // Element should begin with upper-case letter
	}
}
