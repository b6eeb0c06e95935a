/*
 * Two plain property holders: SearchResult describes a found place and its distance from the
 * search center, and LocationResult holds the latitude, longitude and radius that geocoding parses
 * from each XML Result element.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

using System.Dynamic;


namespace YahooSearch
{
	public class SearchResult
	{
		public SearchResult()
		{
		}
		public string Name { get; set; }
		public string Address { get; set; }
		public string Description { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double DistanceFromCenter { get; set; }
	}
	public class LocationResult
	{
		public LocationResult()
		{
		}
		public string Name { get; set; }
		public string Address { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string Zip { get; set; }
		public string Country { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		/// <summary>
		/// Geocode processing copies only the first result's Radius into its radiusMiles ref
		/// argument, beside Latitude and Longitude.
		/// </summary>
		public double Radius { get; set; }
	}
}
