using System.Collections.Generic;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.CrossSection.Data
{
    /// <summary>
    /// The outline of a cross section on the map, as the host's CalcShapes computes it.
    /// </summary>
    public class CrossSectionShape
    {
        private readonly CrossSectionObject section;

        public CrossSectionShape(CrossSectionObject section, IEnumerable<PointShape> vertices)
        {
            this.section = section;
            Vertices = new List<PointShape>(vertices);
        }

        public List<PointShape> Vertices { get; private set; }

        /// <summary>
        /// Replaces the section's coordinates by the outline's vertices, M measured from 0 along
        /// them.
        /// </summary>
        public void CreateCoordinatePointsFromShape()
        {
            section.Coordinates.Clear();
            foreach (PointShape vertex in Vertices)
            {
                CoordinatePoint point = new CoordinatePoint(section.Manager) { X = vertex.X, Y = vertex.Y };
                point.EnableUndo(section.UndoEnabled);
                section.Coordinates.Add(point);
            }
            section.UpdateCoordinateS(0);
        }
    }
}
