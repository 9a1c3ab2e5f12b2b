// Stand-in for the map projection of the host's map (LANNOLOR.MapSuite.Core.PrjProjection): the
// model's (internal) and the map's (external) coordinate systems as WKT, and the conversion of a
// point between them, done with ProjNET.
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.MapSuite.Core
{
    public class PrjProjection
    {
        /// <summary>
        /// WKT of the coordinate system points are shown in (the map's).
        /// </summary>
        public string ExternalProjectionParametersString { get; set; }

        /// <summary>
        /// WKT of the coordinate system the model stores points in.
        /// </summary>
        public string InternalProjectionParametersString { get; set; }

        /// <summary>
        /// The point, given in the internal system, in the external one.
        /// </summary>
        public PointShape ConvertToExternalProjection(PointShape point)
        {
            return Transform(InternalProjectionParametersString, ExternalProjectionParametersString, point);
        }

        /// <summary>
        /// The point, given in the external system, in the internal one.
        /// </summary>
        public PointShape ConvertToInternalProjection(PointShape point)
        {
            return Transform(ExternalProjectionParametersString, InternalProjectionParametersString, point);
        }

        private static PointShape Transform(string fromWkt, string toWkt, PointShape point)
        {
            CoordinateSystemFactory csFactory = new CoordinateSystemFactory();
            ICoordinateTransformation transformation = new CoordinateTransformationFactory().CreateFromCoordinateSystems(
                csFactory.CreateFromWkt(fromWkt), csFactory.CreateFromWkt(toWkt));
            double[] xy = transformation.MathTransform.Transform(new[] { point.X, point.Y });
            return new PointShape(xy[0], xy[1]);
        }
    }
}
