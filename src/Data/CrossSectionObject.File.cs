/*
 * Converts a cross section to and from a CrossSection XML element, with scalar settings as
 * attributes and the raw points, coordinates, user levels and processed data as child lists. ToXml
 * writes every field. FromXml builds the section from its four identity attributes and then
 * overwrites each field whose attribute is present, keeping the constructor's value otherwise. It
 * then fills the lists and finally calls WriteM1D. Enums are written by member name and read back
 * with Enum.Parse, so renaming an enum member makes older files unreadable.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using LANNOLOR.UndoRedoManager;

namespace LANNOLOR.CrossSection.Data
{
    /// <summary>
    /// The cross section's element of the document file. Numbers are written and read in the
    /// invariant XML form; an attribute left out reads as the value of a new section.
    /// </summary>
    public partial class CrossSectionObject
    {
        internal XElement ToXml()
        {
            // Null string fields are written as empty strings, because XAttribute throws on a null
            // value. Markers are joined by single spaces, so markers 1 and 3 become "1 3", and an
            // empty marker list gives an empty attribute.
            return new XElement("CrossSection",
                new XAttribute("BranchName", branchName ?? string.Empty),
                new XAttribute("TopoID", topoID ?? string.Empty),
                new XAttribute("Chainage", chainage),
                new XAttribute("CrossSectionID", crossSectionID ?? string.Empty),
                new XAttribute("Datum", datum),
                new XAttribute("CSType", csType),
                new XAttribute("RectangleWidth", rectangleWidth),
                new XAttribute("RectangleHeight", rectangleHeight),
                new XAttribute("BottomLevel", bottomLevel),
                new XAttribute("Diameter", diameter),
                new XAttribute("ResistanceType", resistanceType),
                new XAttribute("ResistanceDistribution", resistanceDistribution),
                new XAttribute("ResistanceValue", resistanceValue),
                new XAttribute("ResistanceLeftHighFlow", resistanceLeftHighFlow),
                new XAttribute("ResistanceLowFlow", resistanceLowFlow),
                new XAttribute("ResistanceRightHighFlow", resistanceRightHighFlow),
                new XAttribute("RadiusType", radiusType),
                new XAttribute("SelectionMethod", selectionMethod),
                new XAttribute("NoOfLevels", noOfLevels),
                new XAttribute("AllowRecalculation", allowRecalculation),
                new XAttribute("ApplyCoordinates", applyCoordinates),
                new XAttribute("ApplyAngle", applyAngle),
                new XAttribute("Interpolated", interpolated),
                new XElement("Points", points.Select(p => new XElement("Point",
                    new XAttribute("X", p.X),
                    new XAttribute("Z", p.Z),
                    new XAttribute("DistributedResistance", p.DistributedResistance),
                    new XAttribute("Markers", string.Join(" ", p.Markers))))),
                new XElement("Coordinates", coordinates.Select(p => new XElement("Point",
                    new XAttribute("X", p.X),
                    new XAttribute("Y", p.Y),
                    new XAttribute("Z", p.Z),
                    new XAttribute("M", p.M)))),
                new XElement("UserLevels", userLevels.Select(level => new XElement("Level", level))),
                new XElement("ProcessedData", processedData.Select(item => new XElement("Item",
                    new XAttribute("Level", item.Level),
                    new XAttribute("FlowArea", item.FlowArea),
                    new XAttribute("Radius", item.Radius),
                    new XAttribute("Width", item.Width),
                    new XAttribute("AddStorage", item.AddStorage),
                    new XAttribute("Resistance", item.Resistance),
                    new XAttribute("Conveyance", item.Conveyance)))));
        }

        internal static CrossSectionObject FromXml(XElement e, UndoManager manager)
        {
            // Missing identity attributes become empty strings and chainage 0. The same manager
            // goes to the section and to every point created below.
            CrossSectionObject cs = new CrossSectionObject((string)e.Attribute("BranchName") ?? string.Empty, (string)e.Attribute("TopoID") ?? string.Empty,
                (double?)e.Attribute("Chainage") ?? 0, (string)e.Attribute("CrossSectionID") ?? string.Empty, manager);
            // Each "?? cs.field" keeps the constructor's value when the attribute is absent. A
            // present but malformed value makes the nullable cast throw FormatException, which
            // aborts the whole load.
            cs.datum = (double?)e.Attribute("Datum") ?? cs.datum;
            cs.csType = ReadEnum(e, "CSType", cs.csType);
            cs.rectangleWidth = (double?)e.Attribute("RectangleWidth") ?? cs.rectangleWidth;
            cs.rectangleHeight = (double?)e.Attribute("RectangleHeight") ?? cs.rectangleHeight;
            cs.bottomLevel = (double?)e.Attribute("BottomLevel") ?? cs.bottomLevel;
            cs.diameter = (double?)e.Attribute("Diameter") ?? cs.diameter;
            cs.resistanceType = ReadEnum(e, "ResistanceType", cs.resistanceType);
            cs.resistanceDistribution = ReadEnum(e, "ResistanceDistribution", cs.resistanceDistribution);
            cs.resistanceValue = (double?)e.Attribute("ResistanceValue") ?? cs.resistanceValue;
            cs.resistanceLeftHighFlow = (double?)e.Attribute("ResistanceLeftHighFlow") ?? cs.resistanceLeftHighFlow;
            cs.resistanceLowFlow = (double?)e.Attribute("ResistanceLowFlow") ?? cs.resistanceLowFlow;
            cs.resistanceRightHighFlow = (double?)e.Attribute("ResistanceRightHighFlow") ?? cs.resistanceRightHighFlow;
            cs.radiusType = ReadEnum(e, "RadiusType", cs.radiusType);
            cs.selectionMethod = ReadEnum(e, "SelectionMethod", cs.selectionMethod);
            cs.noOfLevels = (int?)e.Attribute("NoOfLevels") ?? cs.noOfLevels;
            cs.allowRecalculation = (bool?)e.Attribute("AllowRecalculation") ?? cs.allowRecalculation;
            cs.applyCoordinates = (bool?)e.Attribute("ApplyCoordinates") ?? cs.applyCoordinates;
            cs.applyAngle = (bool?)e.Attribute("ApplyAngle") ?? cs.applyAngle;
            cs.interpolated = (bool?)e.Attribute("Interpolated") ?? cs.interpolated;

            foreach (XElement p in e.Elements("Points").Elements("Point"))
            {
                // A point without DistributedResistance takes the section's resistanceValue, so
                // that field must be read before the points are built.
                RawPoint point = new RawPoint(manager)
                {
                    X = (double?)p.Attribute("X") ?? 0,
                    Z = (double?)p.Attribute("Z") ?? 0,
                    DistributedResistance = (double?)p.Attribute("DistributedResistance") ?? cs.resistanceValue
                };
                string markers = (string)p.Attribute("Markers") ?? string.Empty;
                // For example, "1  3" gives markers 1 and 3, because RemoveEmptyEntries drops the
                // empty token between repeated spaces. A token that is not an integer makes
                // int.Parse throw.
                point.Markers.AddRange(markers.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));
                cs.points.Add(point);
            }
            foreach (XElement p in e.Elements("Coordinates").Elements("Point"))
            {
                cs.coordinates.Add(new CoordinatePoint(manager)
                {
                    X = (double?)p.Attribute("X") ?? 0,
                    Y = (double?)p.Attribute("Y") ?? 0,
                    Z = (double?)p.Attribute("Z") ?? 0,
                    M = (double?)p.Attribute("M") ?? 0
                });
            }
            // This replaces the constructor's list instead of appending to it. A Level element
            // whose text is not a number makes the double cast throw.
            cs.userLevels = e.Elements("UserLevels").Elements("Level").Select(level => (double)level).ToList();
            foreach (XElement item in e.Elements("ProcessedData").Elements("Item"))
            {
                // Stored processed values are loaded as they are, with missing ones as 0, and are
                // not recomputed from the points.
                cs.processedData.Add(new ProcessedDataItem
                {
                    Level = (double?)item.Attribute("Level") ?? 0,
                    FlowArea = (double?)item.Attribute("FlowArea") ?? 0,
                    Radius = (double?)item.Attribute("Radius") ?? 0,
                    Width = (double?)item.Attribute("Width") ?? 0,
                    AddStorage = (double?)item.Attribute("AddStorage") ?? 0,
                    Resistance = (double?)item.Attribute("Resistance") ?? 0,
                    Conveyance = (double?)item.Attribute("Conveyance") ?? 0
                });
            }
            // WriteM1D runs only after every field and list is filled, so it sees the complete
            // loaded section.
            cs.WriteM1D();
            return cs;
        }

        private static T ReadEnum<T>(XElement e, string name, T fallback) where T : struct
        {
            XAttribute attribute = e.Attribute(name);
            // Enum.Parse here is case-sensitive and throws ArgumentException for a name the enum
            // does not define. A numeric string also parses, giving that value even if no member
            // has it.
            return attribute == null ? fallback : (T)Enum.Parse(typeof(T), attribute.Value);
        }
    }
}
