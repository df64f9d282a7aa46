// Stand-in for the phone's device features of Xamarin.Essentials (clipboard and location), only
// what GardeRel uses: the clipboard is the stand-in phone's, and the location comes from the
// setting GARDEREL_UBICACION ("lat,lon"); unset, there is no fix.
using System;
using System.Globalization;
using System.Threading.Tasks;
using Plataforma;

namespace Xamarin.Essentials
{
    public static class Clipboard
    {
        public static bool HasText => !string.IsNullOrEmpty(Telefono.Portapapeles);

        public static Task SetTextAsync(string text)
        {
            Telefono.Copiar(text);
            return Task.CompletedTask;
        }

        public static Task<string> GetTextAsync() => Task.FromResult(Telefono.Portapapeles);
    }

    public enum GeolocationAccuracy
    {
        Default = 0,
        Lowest = 1,
        Low = 2,
        Medium = 3,
        High = 4,
        Best = 5
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy)
        {
            DesiredAccuracy = accuracy;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            var ubicacion = Environment.GetEnvironmentVariable("GARDEREL_UBICACION");
            var partes = (ubicacion ?? "").Split(',');
            if (partes.Length == 2
                && double.TryParse(partes[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double latitud)
                && double.TryParse(partes[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double longitud))
            {
                return Task.FromResult(new Location(latitud, longitud));
            }
            return Task.FromResult<Location>(null);
        }
    }

    public class FeatureNotSupportedException : Exception
    {
    }

    public class PermissionException : UnauthorizedAccessException
    {
    }
}
