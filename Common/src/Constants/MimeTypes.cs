namespace Common.Constants
{
	/// <summary>
	/// MIME types.
	/// Mimes are defined in static class, so they can be the only source in the project.
	/// Some of them are defined as constants.
	/// </summary>
	public static class MimeTypes
	{
		/// <summary>
		/// Constant MIME type strings. Several of them match the extensions in FileExtensions, such
		/// as Png, Zip, Json, Pdf and Woff2.
		/// </summary>
		public const string ImageWebp = "image/webp";

		public const string ImagePng = "image/png";

		public const string OctetStream = "application/octet-stream";

		public const string TextPlain = "text/plain";

		public const string Zip = "application/zip";

		public const string Json = "application/json";

		public const string Pdf = "application/pdf";

		public const string XProtobuf = "application/x-protobuf";

		public const string FontWoff2 = "application/font-woff2";
	}
}
