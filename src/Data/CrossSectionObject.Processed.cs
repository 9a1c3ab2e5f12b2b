using System;
using System.Collections.Generic;
using System.Linq;
using LANNOLOR.Mike1D.Generic;

namespace LANNOLOR.CrossSection.Data
{
    public partial class CrossSectionObject
    {
        /// <summary>
        /// One vertex of the outline the processed data is computed from: x, bed level and resistance.
        /// </summary>
        private struct OutlineVertex
        {
            public double X, Z, R;

            public OutlineVertex(double x, double z, double r)
            {
                X = x;
                Z = z;
                R = r;
            }
        }

        /// <summary>
        /// Fills ProcessedData: for each level the flow area, width, radius, additional storage,
        /// resistance and conveyance of the section's own profile.
        /// </summary>
        public void CalculateProcessedData()
        {
            ProcessedData.Clear();

            // The outline: an open profile (YZ, between markers 1 and 3 when present) or the closed
            // shape as a polygon. Levels span its lowest to its highest point: Z + Datum for raw
            // points (YZ, Trabulated), BottomLevel + Datum up by the height (Rectangle) or
            // the diameter (Round).
            bool open = CSType == CrossSectionType.YZ;
            List<OutlineVertex> bed = BuildOutline();
            if (bed.Count < 2)
            {
                return;
            }
            double bottom = bed.Min(v => v.Z);
            double top = bed.Max(v => v.Z);

            List<double> levels = new List<double>();
            if (SelectionMethod == ProcessingOption.UserDefinedLevels)
            {
                levels.AddRange(UserLevels);
            }
            else
            {
                for (int i = 0; i < NoOfLevels; i++)
                {
                    levels.Add(NoOfLevels == 1 ? bottom : bottom + (top - bottom) * i / (NoOfLevels - 1));
                }
            }

            foreach (double h in levels)
            {
                ProcessedDataItem item = new ProcessedDataItem();
                item.Level = h;
                if (h >= bottom)
                {
                    CalculateLevel(item, bed, open, top);
                }
                ProcessedData.Add(item);
            }
        }

        /// <summary>
        /// The bed points: the raw points between markers 1 and 3 (open YZ), all raw points
        /// (Trabulated, a closed polygon), or the closed Rectangle / Round (200 segments) shape.
        /// </summary>
        private List<OutlineVertex> BuildOutline()
        {
            List<OutlineVertex> bed = new List<OutlineVertex>();
            if (CSType == CrossSectionType.Rectangle)
            {
                bed.Add(new OutlineVertex(0, BottomLevel + Datum, ResistanceValue));
                bed.Add(new OutlineVertex(RectangleWidth, BottomLevel + Datum, ResistanceValue));
                bed.Add(new OutlineVertex(RectangleWidth, BottomLevel + Datum + RectangleHeight, ResistanceValue));
                bed.Add(new OutlineVertex(0, BottomLevel + Datum + RectangleHeight, ResistanceValue));
            }
            else if (CSType == CrossSectionType.Round)
            {
                const int segments = 200;
                double r = Diameter / 2;
                for (int k = 0; k < segments; k++)
                {
                    double a = 2 * Math.PI * k / segments;
                    bed.Add(new OutlineVertex(r * Math.Sin(a), BottomLevel + Datum + r - r * Math.Cos(a), ResistanceValue));
                }
            }
            else
            {
                int first = 0, last = Points.Count - 1;
                if (CSType == CrossSectionType.YZ)
                {
                    int i1 = Points.FindIndex(p => p.Markers.Contains((int)RawPointMarker.Mk1));
                    int i3 = Points.FindIndex(p => p.Markers.Contains((int)RawPointMarker.Mk3));
                    first = i1 >= 0 ? i1 : first;
                    last = i3 >= 0 ? i3 : last;
                }
                for (int i = first; i <= last; i++)
                {
                    RawPoint p = Points[i];
                    bed.Add(new OutlineVertex(p.X, p.Z + Datum, p.DistributedResistance));
                }
            }
            return bed;
        }

        /// <summary>
        /// The values at level h (not below the bed). An open profile is closed by vertical walls at
        /// its ends up to a line above h; only the bed edges are wetted perimeter. Width is the top
        /// width just above h (so a flat bed at h counts, a closed shape full at its top gives 0).
        /// </summary>
        private void CalculateLevel(ProcessedDataItem item, List<OutlineVertex> bed, bool open, double top)
        {
            List<OutlineVertex> outline = new List<OutlineVertex>(bed);
            int bedEdges = open ? bed.Count - 1 : bed.Count;
            if (open)
            {
                double lid = Math.Max(top, item.Level) + 1;
                outline.Add(new OutlineVertex(bed[bed.Count - 1].X, lid, 0));
                outline.Add(new OutlineVertex(bed[0].X, lid, 0));
            }
            double h = item.Level;
            int n = outline.Count;

            // Wetted perimeter and resistance (mean of the edge's end points, weighted by wetted length).
            double perimeter = 0, resistanceSum = 0;
            for (int i = 0; i < bedEdges; i++)
            {
                OutlineVertex u = outline[i], v = outline[(i + 1) % n];
                double lo = Math.Min(u.Z, v.Z), hi = Math.Max(u.Z, v.Z);
                double fraction = h >= hi ? 1 : (h <= lo ? 0 : (h - lo) / (hi - lo));
                double wetted = fraction * Math.Sqrt((v.X - u.X) * (v.X - u.X) + (v.Z - u.Z) * (v.Z - u.Z));
                perimeter += wetted;
                resistanceSum += wetted * (u.R + v.R) / 2;
            }

            // Width: crossings of the outline with the line z = h (edges taken as [low, high)).
            List<double> crossings = new List<double>();
            for (int i = 0; i < n; i++)
            {
                OutlineVertex u = outline[i], v = outline[(i + 1) % n];
                if (Math.Min(u.Z, v.Z) <= h && h < Math.Max(u.Z, v.Z))
                {
                    crossings.Add(u.X + (v.X - u.X) * (h - u.Z) / (v.Z - u.Z));
                }
            }
            crossings.Sort();
            double width = 0;
            for (int i = 0; i + 1 < crossings.Count; i += 2)
            {
                width += crossings[i + 1] - crossings[i];
            }

            // The part below h (outline clipped to z <= h), integrated over vertical strips: in a
            // strip the depth c(x) is linear, so A = sum of dx * (ca + cb) / 2 and
            // integral of c^1.5 = sum of dx * (cb^2.5 - ca^2.5) / (2.5 * (cb - ca)).
            List<OutlineVertex> wet = new List<OutlineVertex>();
            for (int i = 0; i < n; i++)
            {
                OutlineVertex u = outline[i], v = outline[(i + 1) % n];
                if (u.Z <= h)
                {
                    wet.Add(u);
                }
                if ((u.Z <= h) != (v.Z <= h))
                {
                    wet.Add(new OutlineVertex(u.X + (v.X - u.X) * (h - u.Z) / (v.Z - u.Z), h, 0));
                }
            }
            double orientation = 0;
            for (int i = 0; i < n; i++)
            {
                orientation += outline[i].X * outline[(i + 1) % n].Z - outline[(i + 1) % n].X * outline[i].Z;
            }
            double sign = orientation >= 0 ? 1 : -1;
            List<double> xs = wet.Select(v => v.X).Distinct().OrderBy(x => x).ToList();
            double area = 0, depthIntegral = 0;
            for (int s = 0; s + 1 < xs.Count; s++)
            {
                double xa = xs[s], xb = xs[s + 1], ca = 0, cb = 0;
                for (int i = 0; i < wet.Count; i++)
                {
                    OutlineVertex u = wet[i], v = wet[(i + 1) % wet.Count];
                    if (Math.Min(u.X, v.X) <= xa && xb <= Math.Max(u.X, v.X))
                    {
                        // Counter-clockwise: edges running left are the top, edges running right the bottom.
                        double edgeSign = v.X < u.X ? sign : -sign;
                        ca += edgeSign * (u.Z + (v.Z - u.Z) * (xa - u.X) / (v.X - u.X));
                        cb += edgeSign * (u.Z + (v.Z - u.Z) * (xb - u.X) / (v.X - u.X));
                    }
                }
                ca = Math.Max(0, ca);
                cb = Math.Max(0, cb);
                area += (xb - xa) * (ca + cb) / 2;
                depthIntegral += (xb - xa) * (Math.Abs(cb - ca) < 1e-12
                    ? Math.Pow(ca, 1.5)
                    : (Math.Pow(cb, 2.5) - Math.Pow(ca, 2.5)) / (2.5 * (cb - ca)));
            }

            double radius = 0;
            if (area > 0)
            {
                radius = RadiusType == RadiusType.HydraulicRadius
                    ? area / perimeter
                    : Math.Pow(depthIntegral / area, 2);
            }
            double resistance = ResistanceValue;
            if (ResistanceDistribution != ResistanceDistribution.Uniform &&
                ResistanceDistribution != ResistanceDistribution.SingleValue && perimeter > 0)
            {
                resistance = resistanceSum / perimeter;
            }
            double m = ResistanceType == ResistanceFormulation.Manning
                ? (resistance != 0 ? 1 / resistance : 0)
                : resistance;

            item.FlowArea = area;
            item.Width = width;
            item.Radius = radius;
            item.AddStorage = 0;
            item.Resistance = resistance;
            item.Conveyance = area * Math.Pow(radius, 2.0 / 3.0) * m;
        }
    }
}
