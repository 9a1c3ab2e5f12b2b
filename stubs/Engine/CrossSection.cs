// Stand-in for the 1D engine's cross-section module (LANNOLOR.Mike1D.CrossSectionModule): a cross
// section at a location with its raw profile, sizes and resistance settings.
using System.Collections.Generic;
using System.Linq;
using LANNOLOR.Generic;
using LANNOLOR.Mike1D.Generic;

namespace LANNOLOR.Mike1D.CrossSectionModule
{
    public interface ICrossSection
    {
        ILocation Location { get; set; }

        string TopoID { get; set; }

        ResistanceFormulation ResistanceFormulation { get; set; }

        XSBase BaseCrossSection { get; }
    }

    public enum XSInterpolationTypes
    {
        ProfileInterpolation
    }

    /// <summary>A cross section placed at a location of the network.</summary>
    public class CrossSectionLocated : ICrossSection
    {
        public CrossSectionLocated(ILocation location, string topoID, ResistanceFormulation resistanceFormulation, XSBase baseCrossSection)
        {
            Location = location;
            TopoID = topoID;
            ResistanceFormulation = resistanceFormulation;
            BaseCrossSection = baseCrossSection;
        }

        public ILocation Location { get; set; }

        public string TopoID { get; set; }

        public ResistanceFormulation ResistanceFormulation { get; set; }

        public XSBase BaseCrossSection { get; private set; }
    }

    /// <summary>The section itself: type, raw points, sizes, resistance and processing settings.</summary>
    public class XSBase
    {
        public CrossSectionType CrossSectionType { get; set; }

        public FlowResistance FlowResistance { get; set; } = new FlowResistance();

        public List<XSPoint> Points { get; set; } = new List<XSPoint>();

        public double Datum { get; set; }

        /// <summary>Rectangle width and height, bottom level of Rectangle and Round, Round diameter.</summary>
        public double Width { get; set; }

        public double Height { get; set; }

        public double BottomLevel { get; set; }

        public double Diameter { get; set; }

        /// <summary>True for the resistance radius, false for the hydraulic radius.</summary>
        public bool ResistanceRadius { get; set; }

        /// <summary>True when the processed levels are the user's Levels, else NumberOfLevels equidistant ones.</summary>
        public bool UserLevels { get; set; }

        public int NumberOfLevels { get; set; }

        public List<double> Levels { get; set; } = new List<double>();

        /// <summary>True for a section interpolated between two others.</summary>
        public bool Interpolated { get; set; }

        public XSBase Clone()
        {
            XSBase copy = (XSBase)MemberwiseClone();
            copy.FlowResistance = FlowResistance.Clone();
            copy.Points = Points.Select(p => p.Clone()).ToList();
            copy.Levels = new List<double>(Levels);
            return copy;
        }
    }

    public class FlowResistance
    {
        public ResistanceDistribution ResistanceDistribution { get; set; }

        public double ResistanceValue { get; set; }

        public double LeftHighFlow { get; set; }

        public double LowFlow { get; set; }

        public double RightHighFlow { get; set; }

        public FlowResistance Clone()
        {
            return (FlowResistance)MemberwiseClone();
        }
    }

    /// <summary>A raw profile point: X, Z, resistance and its marker numbers.</summary>
    public class XSPoint
    {
        public double X { get; set; }

        public double Z { get; set; }

        public double Resistance { get; set; }

        public List<int> Markers { get; set; } = new List<int>();

        public XSPoint Clone()
        {
            return new XSPoint { X = X, Z = Z, Resistance = Resistance, Markers = new List<int>(Markers) };
        }
    }
}
