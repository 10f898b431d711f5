/*
 * Option enums for ORS requests, and EnumToString, which turns a member name into the web API's
 * lower-case hyphenated form.
 */
using System;
using System.Text.RegularExpressions;

namespace ORS
{
    public enum TransportProfile
    {
        DrivingCar,
        CyclingRegular,
        FootWalking
    }

    public enum IsochroneRangeType
    {
        Distance,
        Time
    }

    public enum DirectionJourneyPreference
    {
        Fastest,
        Shortest,
        Recommended
    }

    public static class EnumToString
    {
        /// <summary>Le nom de l'API web : DrivingCar -> driving-car, Distance -> distance.</summary>
        public static string Convert(Enum pValue)
        {
            // A hyphen goes before each capital that is not the first character, then everything
            // is lowercased: CyclingRegular gives Cycling-Regular, then cycling-regular; Time
            // gives time.
            return Regex.Replace(pValue.ToString(), "(?<=.)([A-Z])", "-$1").ToLowerInvariant();
        }
    }
}
