// Stand-in for the phone's devices (SIM, GPS) of the Android platform and for the Plugin.Geolocator package, fed by environment variables.
using System;
using System.Globalization;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Android.Telephony
{
    public class TelephonyManager
    {
        internal TelephonyManager() { }
        // SIM_COUNTRY_ISO, default "jo".
        public string NetworkCountryIso => Environment.GetEnvironmentVariable("SIM_COUNTRY_ISO") ?? "jo";
    }
}

namespace Android.Locations
{
    public class LocationManager
    {
        internal LocationManager() { }
        public const string GpsProvider = "gps";
        // GPS_ENABLED: on unless "0" or "false".
        public bool IsProviderEnabled(string provider)
        {
            var v = (Environment.GetEnvironmentVariable("GPS_ENABLED") ?? "").Trim().ToLowerInvariant();
            return provider == GpsProvider && v != "0" && v != "false";
        }
    }
}

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new Geolocator();
    }

    class Geolocator : IGeolocator
    {
        public double DesiredAccuracy { get; set; } = 100;

        // GPS_POSITION "lat,lon", default a position in Amman; answers later, from another thread.
        public Task<Position> GetPositionAsync(int timeoutMilliseconds) => Task.Run(() =>
        {
            if (!new Android.Locations.LocationManager().IsProviderEnabled(Android.Locations.LocationManager.GpsProvider))
                throw new InvalidOperationException("Location services are off");
            var p = (Environment.GetEnvironmentVariable("GPS_POSITION") ?? "31.9539,35.9106").Split(',');
            return new Position
            {
                Latitude = double.Parse(p[0].Trim(), CultureInfo.InvariantCulture),
                Longitude = double.Parse(p[1].Trim(), CultureInfo.InvariantCulture)
            };
        });
    }
}

namespace Plugin.Geolocator.Abstractions
{
    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        Task<Position> GetPositionAsync(int timeoutMilliseconds);
    }

    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
