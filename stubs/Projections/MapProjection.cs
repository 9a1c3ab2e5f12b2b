// Stand-in for the host's projection helpers (LANNOLOR.Projections.MapProjection): tells a
// geographic coordinate system (longitude and latitude) from a projected one.
namespace LANNOLOR.Projections
{
    public static class MapProjection
    {
        /// <summary>
        /// True when the WKT describes a geographic coordinate system: GEOGCS at its top.
        /// </summary>
        public static bool IsGeoreferenced(string wkt)
        {
            return wkt != null && wkt.TrimStart().StartsWith("GEOGCS", System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
