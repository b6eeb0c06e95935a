using System;
using System.Threading.Tasks;

namespace YahooSearch.Examples
{
    /// <summary>
    /// Geocodes a location, then searches for places near it:
    /// dotnet run --project examples/Search -- "Palo Alto, CA" pizza
    /// The callbacks only hand the IAsyncResult back to this thread, which calls the Process methods.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Needs at least two arguments: the location, then the query.
            string location = args[0], query = args[1];
            var geocode = new Geocode();
            var geocoded = new TaskCompletionSource<IAsyncResult>();
            geocode.GetLatLonAsync(location, geocoded.SetResult);
            double? lat = null, lon = null, radius = null;
            // Result blocks until the callback has run, so the Process call always runs on this
            // thread.
            geocode.GetLatLonAsyncProcess(geocoded.Task.Result, ref lat, ref lon, ref radius);
            // A location that is not found leaves lat, lon and radius null.
            if (lat == null)
            {
                Console.WriteLine("{0}: not found", location);
                return 1;
            }
            Console.WriteLine("{0}: latitude {1}, longitude {2}, radius {3} miles", location, lat, lon, radius);

            // lat is set here, so lon and radius are taken to be set with it.
            var search = new YahooSearch(lat.Value, lon.Value, radius.Value, query);
            var searched = new TaskCompletionSource<IAsyncResult>();
            search.StartSearch(searched.SetResult);
            var results = search.ProcessRestXmlLINQHttpResponse(searched.Task.Result);
            // No match gives an empty list rather than null, and the exit code stays 0.
            if (results.Count == 0)
            {
                Console.WriteLine("Nothing found for {0} near {1}", query, location);
            }
            foreach (var result in results)
            {
                Console.WriteLine("{0}: latitude {1}, longitude {2}", result.Name, result.Latitude, result.Longitude);
            }
            return 0;
        }
    }
}
