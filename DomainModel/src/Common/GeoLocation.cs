/*
 * Immutable location that keeps its coordinates and address only when both coordinates are given,
 * with a shared Empty instance and tuple deconstruction.
 */
namespace DomainModel.Common
{
	public class GeoLocation
	{
		public static GeoLocation Empty { get; } = new GeoLocation();

		public bool IsComplete => Longitude.HasValue && Latitude.HasValue;
		public double? Longitude { get; }
		public double? Latitude { get; }
		public string Address { get; }

		private GeoLocation()
		{
		}

		public GeoLocation(double? longitude, double? latitude, string address)
		{
			// If either coordinate is null, all three values stay null, address included. For
			// example, (10.5, null, "A") gives IsComplete false and Address null.
			if (longitude != null && latitude != null)
			{
				Longitude = longitude;
				Latitude = latitude;
				Address = address;
			}
		}

		public void Deconstruct(out double? longitude, out double? latitude, out string address, out bool isComplete)
		{
			longitude = Longitude;
			latitude = Latitude;
			address = Address;
			isComplete = IsComplete;
		}
	}
}
