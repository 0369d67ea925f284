/*
 * Turns a custom property id into an int taken from its first run of digits.
 */
using System.Text.RegularExpressions;

namespace SnagitCommonDotNet.Trackerbird
{
    public static class CustomProperties
    {
        public static int? GetFromString(string customPropertyId)
        {
            // For example, "cp12a3" gives 12, while no digits or digits that overflow give null.
            if(!int.TryParse(Regex.Match(customPropertyId, @"\d+").Value, out int parsedCustomPropertyId))
            {
                return null;
            }

            return parsedCustomPropertyId;
        }
    }
}
