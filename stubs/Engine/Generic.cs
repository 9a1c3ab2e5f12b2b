// Stand-in for the 1D engine's shared types (LANNOLOR.Mike1D.Generic): a network location and the
// cross-section enums the engine and the editor's data model share.
using LANNOLOR.Generic;

namespace LANNOLOR.Mike1D.Generic
{
    /// <summary>A chainage on a branch.</summary>
    public class Location : ILocation
    {
        public Location(string branchName, double chainage)
        {
            BranchName = branchName;
            Chainage = chainage;
        }

        public string BranchName { get; set; }

        public double Chainage { get; set; }
    }

    public enum CrossSectionType
    {
        YZ,
        Rectangle,
        Round,
        Trabulated
    }

    public enum ResistanceDistribution
    {
        Uniform,
        LeftLowRight,
        SingleValue,
        HighLowFlow,
        HighLowFlowVersion2
    }

    public enum ResistanceFormulation
    {
        Strickler,
        StricklerKN,
        Manning,
        VanWijngaardenDeBruin,
        Blasius
    }
}
