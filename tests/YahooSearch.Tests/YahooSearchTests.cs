/*
 * Runs Geocode and YahooSearch as a caller would, against the in-process stub of Yahoo's services,
 * which is started once and reached as the default web proxy. Each test starts a call through
 * Completed, awaits the IAsyncResult its callback receives, and hands it to the matching Process
 * method. The de-DE cases repeat the checks under a culture whose decimal separator is a comma.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace YahooSearch.Tests
{
    /// <summary>
    /// Calls the library as a caller does, through the stub of Yahoo's two services.
    /// </summary>
    public class YahooSearchTests
    {
        static YahooSearchTests()
        {
            // Port 0 lets the system pick a free port, and Urls.First() then gives the address
            // actually bound, so every WebRequest that sets no proxy of its own goes to the stub.
            var stub = YahooStub.Start(new[] { "--urls", "http://127.0.0.1:0" });
            WebRequest.DefaultWebProxy = new WebProxy(stub.Urls.First());
        }

        /// <summary>
        /// Starts a call with a callback and gives the IAsyncResult that the callback is handed.
        /// </summary>
        static Task<IAsyncResult> Completed(Action<AsyncCallback> start)
        {
            var done = new TaskCompletionSource<IAsyncResult>();
            start(done.SetResult);
            return done.Task;
        }

        /// <summary>
        /// "palo alto" finds "Palo Alto, CA" because the stub matches a name up to its comma,
        /// ignoring case; Atlantis matches no town, so all three values stay null.
        /// </summary>
        [Theory]
        [InlineData("palo alto", "en-US", 37.4419, -122.1430, 3.0)]
        [InlineData("palo alto", "de-DE", 37.4419, -122.1430, 3.0)]
        [InlineData("Atlantis", "en-US", null, null, null)]
        public async Task GeocodeGivesTheTownsPointAndRadiusOrLeavesThemNull(string location, string culture, double? expectedLat, double? expectedLon, double? expectedRadius)
        {
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            var geocode = new Geocode();
            var iar = await Completed(callback => geocode.GetLatLonAsync(location, callback));
            double? lat = null, lon = null, radius = null;
            geocode.GetLatLonAsyncProcess(iar, ref lat, ref lon, ref radius);
            Assert.Equal(new[] { expectedLat, expectedLon, expectedRadius }, new[] { lat, lon, radius });
        }

        [Theory]
        [InlineData("en-US")]
        [InlineData("de-DE")]
        public async Task SearchGivesTheMatchesInsideTheRadiusNearestFirst(string culture)
        {
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            var search = new YahooSearch(37.4419, -122.1430, 3, "pizza");
            var results = search.ProcessRestXmlLINQHttpResponse(await Completed(search.StartSearch));
            // All three are within the 3-mile radius, at about 0.1, 0.9 and 2.0 miles; Golden Boy
            // Pizza, about 25 miles away, is left out.
            Assert.Equal(new[] { "Palo Alto Pizza Co", "Howie's Artisan Pizza", "Terun Pizza" }, results.Select(r => r.Name));
            Assert.Equal(results.Select(r => r.Name), results.Select(r => r.Description));
            Assert.Equal(new[] { (37.4425, -122.1440), (37.4386, -122.1596), (37.4150, -122.1300) },
                results.Select(r => (r.Latitude, r.Longitude)));
        }

        [Theory]
        [InlineData("sushi")]
        [InlineData("pizza & beer")]
        public async Task SearchGivesAnEmptyListWhenNothingMatches(string query)
        {
            var search = new YahooSearch(37.4419, -122.1430, 3, query);
            Assert.Empty(search.ProcessRestXmlLINQHttpResponse(await Completed(search.StartSearch)));
        }
    }
}
