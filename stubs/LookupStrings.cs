// Stand-in for the program's hidden string table (TEMPerHUM.Resources.LookupStrings), which is
// not part of this source. It decodes nothing: each id comes back as its own invariant text,
// so "8018" names label1's resources and a message shows only its id.
using System.Globalization;

namespace TEMPerHUM.Resources
{
    internal static class LookupStrings
    {
        public static string Get(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
