// Stand-in for the unit system's item list (LANNOLOR.Generic.MikeZero): the quantities the editor
// shows, by name and by the raw ids the code casts. EUMWrapper holds their names and units.
namespace LANNOLOR.Generic.MikeZero
{
    public enum eumItem
    {
        eumIItemUndefined = 0,
        eumIWaterLevel = 100000,
        eumIDistance = 100001,
        eumIFlowArea = 100002,
        eumIHydraulicRadius = 100003,
        eumIFlowWidth = 100004,
        eumIFloodedArea = 100005,
        eumIConveyance = 100006,
        eumIChainage = 100143,
        /// <summary>Resistance values given for a section or its zones (bulk editor).</summary>
        eumIBedResistance = 100144,
        /// <summary>Resistance of the processed data.</summary>
        eumIResistance = 100145,
        /// <summary>A height: datum shift, bank threshold.</summary>
        eumIHeight = 100180,
        /// <summary>Horizontal coordinate along a cross section.</summary>
        eumIHorizontalDistance = 100181
    }
}
