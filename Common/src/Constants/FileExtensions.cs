namespace Common.Constants
{
	/// <summary>
	/// File extensions.
	/// Extensions are defined in static class, so they can be the only source in the project.
	/// Some are defined as constants.
	/// </summary>
	public class FileExtensions
	{
		/// <summary>
		/// Extension for json file, which is used for storing general configuration.
		/// </summary>
		public const string Json = ".json";

		/// <summary>
		/// Extension for kml file, which is used for storing geographic display.
		/// </summary>
		public const string Kml = ".kml";

		/// <summary>
		/// Extension for arc gis mobile geo package map.
		/// </summary>
		public const string Mpk = ".mpk";

		/// <summary>
		/// Extension for openstreetmap map file. Basically is extensible markup language.
		/// </summary>
		public const string Osm = ".osm";

		/// <summary>
		/// Extension for openstreetmap map file - protocol buffer format.
		/// </summary>
		public const string Pbf = ".pbf";

		/// <summary>
		/// Extension for image file format - portable network graphics.
		/// </summary>
		public const string Png = ".png";

		/// <summary>
		/// Extension for standart s-57 file format, which is used for storing nautical charts.
		/// </summary>
		public const string S57 = ".s57";

		/// <summary>
		/// Extension for shape file format. This format is internal ms map file format.
		/// </summary>
		public const string Shp = ".shp";

		/// <summary>
		/// Extension for arc gis tile package format. 
		/// </summary>
		public const string Tpk = ".tpk";

		/// <summary>
		/// Extension for arc gis vector tile package format. 
		/// </summary>
		public const string Vtpk = ".vtpk";

		/// <summary>
		/// Extension for a zip file.
		/// </summary>
		public const string Zip = ".zip";

		/// <summary>
		/// Extension for image file format.
		/// </summary>
		public const string Jpg = ".jpg";

		/// <summary>
		/// Extension for image file format.
		/// </summary>
		public const string Jpeg = ".jpeg";

		/// <summary>
		/// Extension for image file format.
		/// </summary>
		public const string Tif = ".tif";

		/// <summary>
		/// Extension for document format.
		/// </summary>
		public const string Pdf = ".pdf";

		/// <summary>
		/// Extension for truetype font file format.
		/// </summary>
		public const string Ttf = ".ttf";

		/// <summary>
		/// Extension for web open font format 2.
		/// </summary>
		public const string Woff2 = ".woff2";

		/// <summary>
		/// Extension for WSV (Web Slippy Vector Tile) file format. A custom binary format for sharing raw geospatial vector data along with all styling information.
		/// </summary>
		public const string Wsv = ".wsv";

		/// <summary>
		/// Search pattern for bundle files.
		/// </summary>
		public const string BundlePattern = "*.bundle";

		/// <summary>
		/// Search pattern for zip files.
		/// </summary>
		public const string ZipPattern = "*" + Zip;
	}
}
