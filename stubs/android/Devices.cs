// Stand-in for the phone's devices (SIM, GPS, keystore) of the Android platform and for the Plugin.Geolocator package and
// Xamarin.Essentials' SecureStorage (both need a device), fed by environment variables and the phone's data folder.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.Host;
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
            // Any provider other than "gps" counts as disabled in this stub, whereas Android
            // reports each provider's own state.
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
        /// <summary>
        /// Stored but never read in this stub, so it has no effect on the position returned.
        /// </summary>
        public double DesiredAccuracy { get; set; } = 100;

        // GPS_POSITION "lat,lon", default a position in Amman; answers later, from another thread.
        public Task<Position> GetPositionAsync(int timeoutMilliseconds) => Task.Run(() =>
        {
            // The timeout argument is ignored in this stub; the plugin uses it to limit how long
            // it waits for a fix.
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

namespace Xamarin.Essentials
{
    // Values are kept AES-encrypted in the "SecureStorage" preferences, under a key that the
    // keystore stand-in (a file in the phone's data folder) holds.
    public static class SecureStorage
    {
        static readonly ISharedPreferences Store = new SharedPreferences("SecureStorage");

        static Aes Cipher()
        {
            var file = Path.Combine(Phone.DataDir, "keystore");
            var aes = Aes.Create();
            if (File.Exists(file)) aes.Key = File.ReadAllBytes(file);
            else { Directory.CreateDirectory(Phone.DataDir); File.WriteAllBytes(file, aes.Key); }
            return aes;
        }

        public static Task SetAsync(string key, string value)
        {
            using (var aes = Cipher())
            {
                var plain = Encoding.UTF8.GetBytes(value);
                var sealedValue = aes.IV.Concat(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length)).ToArray();
                Store.Edit().PutString(key, Convert.ToBase64String(sealedValue)).Commit();
            }
            return Task.CompletedTask;
        }

        public static Task<string> GetAsync(string key)
        {
            var stored = Store.GetString(key, null);
            if (stored == null) return Task.FromResult<string>(null);
            var sealedValue = Convert.FromBase64String(stored);
            using (var aes = Cipher())
            {
                aes.IV = sealedValue.Take(16).ToArray();
                return Task.FromResult(Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(sealedValue, 16, sealedValue.Length - 16)));
            }
        }

        public static bool Remove(string key)
        {
            bool had = Store.GetString(key, null) != null;
            Store.Edit().PutString(key, null).Commit();
            return had;
        }
    }
}
