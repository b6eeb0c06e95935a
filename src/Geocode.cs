using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.IO;
using System.Xml.Linq;

using System.Xml.Serialization;

namespace YahooSearch
{
	/// <summary>
    /// Geocode converts a location into a lat/lon
    /// </summary>
	public class Geocode
	{
		public Geocode()
		{
		}
		public void GetLatLonAsync(string Location, AsyncCallback callback)
		{
			// The location is escaped so that spaces, commas or ampersands cannot split the query
			// string.
			string location = Uri.EscapeDataString(Location);
			string appkey = "YOUR_APP_ID";
			string baseurl = string.Format("http://where.yahooapis.com/geocode?appid={0}&location={1}",appkey, location);
			HttpWebRequest dbwReq = WebRequest.Create(baseurl) as HttpWebRequest;
			dbwReq.Method = "GET";
			dbwReq.ContentType = "application/xml";
			// The request is passed as the async state so that GetLatLonAsyncProcess can cast
			// AsyncState back to it and end the call.
			dbwReq.BeginGetResponse(callback, dbwReq);
		}
		/// <summary>
        /// Processes Async Geocode Call and returns nullable lat, lon, radius usuing ref keyword
        /// </summary>
        /// <param name="iar">Async Result object passed to callback</param>
        /// <param name="Lat">Nullable Latitude returned</param>
        /// <param name="Lon">Nullable Longitude returned</param>
        /// <param name="radiusMiles">Nullable query radius returned</param>
        public void GetLatLonAsyncProcess(IAsyncResult iar, ref double? Lat, ref double? Lon, ref double? radiusMiles)
		{
			HttpWebRequest dbwReq = (HttpWebRequest)iar.AsyncState;
			HttpWebResponse dbwResp = (HttpWebResponse)dbwReq.EndGetResponse(iar);
			StreamReader sdStream = new StreamReader(dbwResp.GetResponseStream());
			XDocument xmlDoc = XDocument.Load(sdStream);
			var results = from result in xmlDoc.Elements("ResultSet").Elements("Result")
						  select new LocationResult
						  {

							  // Invariant culture parses "51.5" the same on comma-decimal locales.
							  // A missing element makes Value throw.
							  Latitude = Convert.ToDouble(result.Element("latitude").Value, CultureInfo.InvariantCulture),
							  Longitude = Convert.ToDouble(result.Element("longitude").Value, CultureInfo.InvariantCulture),
							  Radius =  Convert.ToDouble(result.Element("radius").Value, CultureInfo.InvariantCulture),
						  };
						   
			List<LocationResult> locs = results.ToList<LocationResult>();
			// With no Result elements, the ref arguments keep the values the caller passed. With
			// several results, only the first is used.
			if (locs.Count > 0)
			{
                Lat = locs[0].Latitude;
                Lon = locs[0].Longitude;
                radiusMiles = locs[0].Radius;
			}
		}
	}
}
