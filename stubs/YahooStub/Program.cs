// Stand-in for Yahoo's geocode and local search services, which are gone:
// answers both from the table of places below.
using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

public static class YahooStub
{
    static readonly (string Name, double Latitude, double Longitude, double Radius)[] Towns =
    {
        ("Palo Alto, CA", 37.4419, -122.1430, 3),
        ("San Francisco, CA", 37.7749, -122.4194, 5),
        ("Portland, OR", 45.5152, -122.6784, 5),
    };

    static readonly (string Title, double Latitude, double Longitude)[] Businesses =
    {
        ("Howie's Artisan Pizza", 37.4386, -122.1596),
        ("Palo Alto Pizza Co", 37.4425, -122.1440),
        ("Terun Pizza", 37.4150, -122.1300),
        ("Philz Coffee", 37.4432, -122.1617),
        ("Whole Foods Market", 37.4270, -122.1430),
        ("Golden Boy Pizza", 37.7998, -122.4075),
        ("Blue Bottle Coffee", 37.7764, -122.4232),
        ("Ferry Building Marketplace", 37.7955, -122.3937),
        ("Tartine Bakery", 37.7614, -122.4241),
        ("Powell's City of Books", 45.5231, -122.6814),
        ("Stumptown Coffee", 45.5226, -122.6785),
        ("Voodoo Doughnut", 45.5227, -122.6731),
    };

    public static WebApplication Start(string[] args)
    {
        var app = WebApplication.Create(args);
        app.MapGet("/geocode", (string location) =>
        {
            var results = from town in Towns
                          where town.Name.Equals(location, StringComparison.OrdinalIgnoreCase)
                             || town.Name.StartsWith(location + ",", StringComparison.OrdinalIgnoreCase)
                          select new XElement("Result",
                              new XElement("latitude", town.Latitude),
                              new XElement("longitude", town.Longitude),
                              new XElement("radius", town.Radius));
            return Xml(new XElement("ResultSet", results));
        });
        app.MapGet("/LocalSearchService/V3/localSearch", (double latitude, double longitude, double radius, string query) =>
        {
            XNamespace lcl = "urn:yahoo:lcl";
            var results = from business in Businesses
                          let miles = Miles(latitude, longitude, business.Latitude, business.Longitude)
                          where business.Title.Contains(query, StringComparison.OrdinalIgnoreCase) && miles <= radius
                          orderby miles
                          select new XElement(lcl + "Result",
                              new XElement(lcl + "Title", business.Title),
                              new XElement(lcl + "Latitude", business.Latitude),
                              new XElement(lcl + "Longitude", business.Longitude));
            return Xml(new XElement(lcl + "ResultSet", results));
        });
        app.Start();
        return app;
    }

    public static void Main(string[] args)
    {
        Start(args).WaitForShutdown();
    }

    static IResult Xml(XElement resultSet)
    {
        return Results.Text(resultSet.ToString(), "text/xml");
    }

    /// <summary>
    /// Great-circle distance in miles between two points (haversine).
    /// </summary>
    static double Miles(double lat1, double lon1, double lat2, double lon2)
    {
        double Radians(double degrees) => degrees * Math.PI / 180;
        var a = Math.Pow(Math.Sin(Radians(lat2 - lat1) / 2), 2)
              + Math.Cos(Radians(lat1)) * Math.Cos(Radians(lat2)) * Math.Pow(Math.Sin(Radians(lon2 - lon1) / 2), 2);
        return 2 * 3958.8 * Math.Asin(Math.Sqrt(a));
    }
}
