// Stands in for the reverse-geocoding service (geocoder/v2, output=xml) that AndroidWebSevice.GetAddress
// calls: answers "location=<lat>,<lng>" with the nearest place of a places file (lat,lng,address per line).
// Usage: mono GeocodingStandIn.exe <port> [places.csv]
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;

namespace GeocodingStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: GeocodingStandIn.exe <port> [places.csv]");
                return 2;
            }
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "places.csv");
            var places = File.ReadAllLines(file).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split(new[] { ',' }, 3))
                .Select(p => new { Lat = double.Parse(p[0], CultureInfo.InvariantCulture), Lng = double.Parse(p[1], CultureInfo.InvariantCulture), Address = p[2].Trim() }).ToList();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string status = "1", address = "";
                // Only location is read; other parameters, the key among them, are ignored,
                // whereas the public service refuses requests without a key.
                string[] location = (context.Request.QueryString["location"] ?? "").Split(',');
                double lat, lng;
                if (location.Length == 2 && places.Count > 0
                    && double.TryParse(location[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                    && double.TryParse(location[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lng))
                {
                    status = "0";
                    address = places.OrderBy(p => Distance(lat, lng, p.Lat, p.Lng)).First().Address;
                }
                string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><GeocoderSearchResponse><status>" + status + "</status>"
                    + (status == "0" ? "<result><location><lat>" + location[0] + "</lat><lng>" + location[1] + "</lng></location><formatted_address>" + SecurityElement.Escape(address) + "</formatted_address></result>" : "")
                    + "</GeocoderSearchResponse>";
                byte[] body = Encoding.UTF8.GetBytes(xml);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>Great-circle distance in km.</summary>
        static double Distance(double lat1, double lng1, double lat2, double lng2)
        {
            double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLng = (lng2 - lng1) * r;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }
}
