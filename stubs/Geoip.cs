// Stand-in for TechMgr's geo-IP server: it answers from this machine's region setting (the
// culture, as LANG sets it) and reports failure where none is set.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TechMgr
{
    public static class Geoip
    {
        /// <summary>The callback gets success, the ISO country code, the GeoNames id (0: not known here) and the names by language.</summary>
        public static void DetectCountry(Action<bool, string, int, Dictionary<string, string>> onDetected)
        {
            RegionInfo region = null;
            try
            {
                region = CultureInfo.CurrentCulture.Name == string.Empty ? null : new RegionInfo(CultureInfo.CurrentCulture.Name);
            }
            catch (ArgumentException)
            {
            }
            if (region == null)
            {
                onDetected(false, null, 0, null);
            }
            else
            {
                onDetected(true, region.TwoLetterISORegionName, 0, new Dictionary<string, string> { ["en"] = region.EnglishName });
            }
        }
    }
}
