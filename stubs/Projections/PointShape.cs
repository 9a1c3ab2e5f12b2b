// Stand-in for the map library's point shape (ThinkGeo.MapSuite.Core.PointShape): a point with X
// and Y.
namespace ThinkGeo.MapSuite.Core
{
    public class PointShape
    {
        public PointShape(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
