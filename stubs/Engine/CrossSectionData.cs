// Stand-in for the 1D engine's cross-section collection (LANNOLOR.Mike1D.CrossSectionModule
// CrossSectionData): finding sections by location and interpolating a profile between two
// neighbours.
using System;
using System.Collections.Generic;
using System.Linq;
using LANNOLOR.Mike1D.Generic;

namespace LANNOLOR.Mike1D.CrossSectionModule
{
    public class CrossSectionData
    {
        private const double ChainageTolerance = 1e-5;
        private const double Epsilon = 1e-9;
        private readonly List<ICrossSection> sections = new List<ICrossSection>();

        public XSInterpolationTypes XSInterpolationType { get; set; }

        public void Add(ICrossSection crossSection)
        {
            sections.Add(crossSection);
        }

        /// <summary>The section on the same branch and topo ID within 1e-5 of the chainage, else null.</summary>
        public ICrossSection FindCrossSection(Location location, string topoID)
        {
            return OnBranch(location, topoID).FirstOrDefault(cs => Math.Abs(Chainage(cs) - location.Chainage) < ChainageTolerance);
        }

        /// <summary>
        /// The nearest sections before and after the chainage on the same branch and topo ID, null
        /// where there is none. With excludeAtLocation a section at the chainage (within 1e-5) is on
        /// neither side; without it, it is both.
        /// </summary>
        public void FindNeighborCrossSections(Location location, string topoID, bool excludeAtLocation, out ICrossSection before, out ICrossSection after)
        {
            double tolerance = excludeAtLocation ? -ChainageTolerance : ChainageTolerance;
            List<ICrossSection> candidates = OnBranch(location, topoID).ToList();
            before = candidates.Where(cs => Chainage(cs) < location.Chainage + tolerance).OrderBy(Chainage).LastOrDefault();
            after = candidates.Where(cs => Chainage(cs) > location.Chainage - tolerance).OrderBy(Chainage).FirstOrDefault();
        }

        /// <summary>
        /// The section at the location, or one interpolated between its neighbours (marked
        /// interpolated); null when the location has no neighbour on one side.
        /// </summary>
        public ICrossSection GetCrossSection(Location location, string topoID)
        {
            ICrossSection found = FindCrossSection(location, topoID);
            if (found != null)
                return found;

            ICrossSection before, after;
            FindNeighborCrossSections(location, topoID, true, out before, out after);
            if (before == null || after == null)
                return null;

            double w = (location.Chainage - Chainage(before)) / (Chainage(after) - Chainage(before));
            XSBase a = before.BaseCrossSection, b = after.BaseCrossSection;
            // Settings that cannot be interpolated come from the nearer neighbour.
            XSBase result = (w <= 0.5 ? a : b).Clone();
            result.Points = InterpolateProfile(a.Points, b.Points, w);
            result.Datum = Lerp(a.Datum, b.Datum, w);
            result.Width = Lerp(a.Width, b.Width, w);
            result.Height = Lerp(a.Height, b.Height, w);
            result.BottomLevel = Lerp(a.BottomLevel, b.BottomLevel, w);
            result.Diameter = Lerp(a.Diameter, b.Diameter, w);
            result.FlowResistance.ResistanceValue = Lerp(a.FlowResistance.ResistanceValue, b.FlowResistance.ResistanceValue, w);
            result.FlowResistance.LeftHighFlow = Lerp(a.FlowResistance.LeftHighFlow, b.FlowResistance.LeftHighFlow, w);
            result.FlowResistance.LowFlow = Lerp(a.FlowResistance.LowFlow, b.FlowResistance.LowFlow, w);
            result.FlowResistance.RightHighFlow = Lerp(a.FlowResistance.RightHighFlow, b.FlowResistance.RightHighFlow, w);
            result.Interpolated = true;
            return new CrossSectionLocated(new Location(location.BranchName, location.Chainage), topoID, before.ResistanceFormulation, result);
        }

        private IEnumerable<ICrossSection> OnBranch(Location location, string topoID)
        {
            return sections.Where(cs => ((Location)cs.Location).BranchName == location.BranchName && cs.TopoID == topoID);
        }

        private static double Chainage(ICrossSection crossSection)
        {
            return ((Location)crossSection.Location).Chainage;
        }

        private static double Lerp(double a, double b, double w)
        {
            return a + w * (b - a);
        }

        /// <summary>
        /// Both profiles are sampled at the union of their relative positions (0..1 over each
        /// profile's own X extent), walking both in point order, and X, Z and resistance are
        /// interpolated with weight w. Markers 1-5 come with the nearer profile's points.
        /// </summary>
        private static List<XSPoint> InterpolateProfile(List<XSPoint> a, List<XSPoint> b, double w)
        {
            double[] sa = RelativePositions(a), sb = RelativePositions(b);
            bool markersFromA = w <= 0.5;
            var result = new List<XSPoint>();
            int i = 0, j = 0;
            while (i < a.Count || j < b.Count)
            {
                bool atA = j >= b.Count || (i < a.Count && sa[i] <= sb[j] + Epsilon);
                bool atB = i >= a.Count || (j < b.Count && sb[j] <= sa[i] + Epsilon);
                if (atA && atB)
                {
                    // Where one profile has more points at this position (a vertical wall), the
                    // point of the other pairs with the one of them nearest in Z.
                    int runA = RunLength(sa, i), runB = RunLength(sb, j);
                    if (runA < runB)
                        atA = NearestInZ(b, j, runB, a[i].Z) == j;
                    else if (runB < runA)
                        atB = NearestInZ(a, i, runA, b[j].Z) == i;
                }
                double s = atA ? sa[i] : sb[j];
                XSPoint pa = atA ? a[i] : Sample(a, sa, i, s);
                XSPoint pb = atB ? b[j] : Sample(b, sb, j, s);
                if (pa == null)
                    pa = pb;
                if (pb == null)
                    pb = pa;

                var point = new XSPoint { X = Lerp(pa.X, pb.X, w), Z = Lerp(pa.Z, pb.Z, w), Resistance = Lerp(pa.Resistance, pb.Resistance, w) };
                XSPoint markerSource = markersFromA ? (atA ? a[i] : null) : (atB ? b[j] : null);
                if (markerSource != null)
                    point.Markers.AddRange(markerSource.Markers.Where(m => m >= 1 && m <= 5));
                result.Add(point);

                if (atA)
                    i++;
                if (atB)
                    j++;
            }
            return result;
        }

        private static int RunLength(double[] s, int start)
        {
            int end = start + 1;
            while (end < s.Length && Math.Abs(s[end] - s[start]) <= Epsilon)
                end++;
            return end - start;
        }

        private static int NearestInZ(List<XSPoint> points, int start, int count, double z)
        {
            int nearest = start;
            for (int k = start + 1; k < start + count; k++)
            {
                if (Math.Abs(points[k].Z - z) < Math.Abs(points[nearest].Z - z))
                    nearest = k;
            }
            return nearest;
        }

        private static double[] RelativePositions(List<XSPoint> points)
        {
            if (points.Count == 0)
                return new double[0];
            double min = points.Min(p => p.X), extent = points.Max(p => p.X) - min;
            return points.Select(p => extent > 0 ? (p.X - min) / extent : 0).ToArray();
        }

        /// <summary>The profile at relative position s, between point next - 1 and point next.</summary>
        private static XSPoint Sample(List<XSPoint> points, double[] s, int next, double position)
        {
            if (points.Count == 0)
                return null;
            if (next <= 0)
                return points[0];
            if (next >= points.Count)
                return points[points.Count - 1];
            XSPoint p0 = points[next - 1], p1 = points[next];
            double ds = s[next] - s[next - 1];
            double t = ds > 0 ? (position - s[next - 1]) / ds : 1;
            return new XSPoint { X = Lerp(p0.X, p1.X, t), Z = Lerp(p0.Z, p1.Z, t), Resistance = Lerp(p0.Resistance, p1.Resistance, t) };
        }
    }
}
