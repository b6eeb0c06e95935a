using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.IO;
using System.Xml.Linq;


namespace YahooSearch
{
	/// <summary>
    /// YahooSearch
    /// To use, set the Latitude, Longitude, Radius and Query
    /// then call StartSearch(AsyncCallback iac)
    /// the callback method should call ProcessRestXmlLINQHttpResponse(IAsyncResult iar)
    /// </summary>
    public class YahooSearch
    {
        public YahooSearch(double lat, double lon, double radius, string query)
        {

            this.Latitude = lat;
            this.Longitude = lon;
            this.Radius = radius;
            this.Query = query;
        }
        /// <summary>
        /// Latitude of search location (origin of Radius)
        /// </summary>
        public double Latitude { get; set; }
        /// <summary>
        /// Longitude of search location (origin of Radius)
        /// </summary>
        public double Longitude { get; set; }
        /// <summary>
        /// Search Radius from Search Location in Miles.
        /// </summary>
        public double Radius { get; set; }
        /// <summary>
        /// Search query
        /// </summary>
        public string Query { get; set; }

        private string SearchUrl = @"http://local.yahooapis.com/LocalSearchService/V3/localSearch?latitude={0}&longitude={1}&radius={2}&appid={3}&query={4}";
        internal static string appKey = @"YOUR_APP_ID";
        /// <summary>
        /// Starts the Async Search
        /// </summary>
        /// <param name="iac">Async Callback method</param>
        public void StartSearch(AsyncCallback iac)
        {
            // Invariant culture keeps coordinates such as 37.78 with a dot in the URL. Under a
            // comma-decimal locale the default format would give "37,78". Only Query needs
            // escaping, since the rest are numbers or the key.
            var searchUrl = String.Format(CultureInfo.InvariantCulture, SearchUrl, Latitude, Longitude, Radius, appKey, Uri.EscapeDataString(Query));
            try
            {
                HttpWebRequest dbwReq = WebRequest.Create(searchUrl) as HttpWebRequest;
                dbwReq.Method = "GET";
                dbwReq.ContentType = "application/xml";
                // The request rides along as async state. The callback must pass the same
                // IAsyncResult to ProcessRestXmlLINQHttpResponse.
                dbwReq.BeginGetResponse(iac, dbwReq);
            }
            catch
            {
                throw;
            }
        }
       
        /// <summary>
        /// Processes Async Results (as returned from Async Callback) and returns results in a List<SearchResult>
        /// </summary>
        /// <param name="iar">Async Result</param>
        /// <returns>List<SearchResult></returns>
        public List<SearchResult> ProcessRestXmlLINQHttpResponse(IAsyncResult iar)
        {
            try
            {
                

                HttpWebRequest req = (HttpWebRequest)iar.AsyncState;
                // EndGetResponse throws a WebException on a failed request or a non-success
                // status, and it propagates to the callback.
                HttpWebResponse dbwResp = (HttpWebResponse)req.EndGetResponse(iar);
                StreamReader sdStream = new StreamReader(dbwResp.GetResponseStream());
                XDocument xmlDoc = XDocument.Load(sdStream);
                // Results live in the urn:yahoo:lcl namespace. Unqualified names would match
                // nothing and yield an empty list.
                XNamespace yahoolcl = "urn:yahoo:lcl";
                var results = from result in xmlDoc.Descendants(yahoolcl + "ResultSet").Elements(yahoolcl + "Result")
                              where result != null
                              select new SearchResult
                              {

                                  // A Result lacking Title, Latitude or Longitude throws here.
                                  Name = result.Element(yahoolcl + "Title").Value,
                                  Description = result.Element(yahoolcl + "Title").Value,
                                  Latitude = Convert.ToDouble(result.Element(yahoolcl + "Latitude").Value, CultureInfo.InvariantCulture),
                                  Longitude = Convert.ToDouble(result.Element(yahoolcl + "Longitude").Value, CultureInfo.InvariantCulture),
                              };
                
                // ToList runs the query now, so parse errors surface in this call rather than when
                // the caller enumerates.
                return results.ToList<SearchResult>();
                
            }
            catch
            {
                throw;
            }
           
        }
    }
}
