/*
 * Declares the delegate types through which the host lends the controller its map and terrain
 * services, the handler signatures of the paste, zoom and grid-cell events, and a choice between
 * all and selected cross sections. The delegates hold no logic of their own, so their behaviour is
 * whatever method the host assigns.
 */
using System.Collections.Generic;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.MapSuite.Core;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// The host's map and terrain services, set on the controller; each is optional.
    /// </summary>
    public delegate PrjProjection GetProjection();

    /// <summary>
    /// Returns nothing, so any result has to reach the caller through the cross sections passed in.
    /// </summary>
    public delegate void CalcShapes(IEnumerable<CrossSectionObject> crossSections);

    public delegate IEnumerable<KeyValuePair<double, double>> GetZValueOfCrossSection(CrossSectionObject crossSection);

    /// <summary>
    /// Extra parameters the plug-in panel passes to a plug-in's Run.
    /// </summary>
    public delegate object[] PlugingAdditionalParams();

    public delegate double AngleDelegate(CrossSectionObject crossSection);

    public delegate void PasteParsingHandler(object sender, PasteParsingEventArgs e);

    public delegate void PasteAddRowHandler(object sender, PasteAddRowEventArgs e);

    public delegate void PasteEndRowHandler(object sender, PasteRowEventArgs e);

    public delegate void ZoomToActiveHandler(object sender, ZoomToActiveEventArgs e);

    public delegate void MSDataGridViewCellValidatingEventHandler(object sender, MSDataGridViewCellValidatingEventArgs e);

    public delegate void MSDataGridViewCellEditingEventHandler(object sender, MSDataGridViewCellEditingEventArgs e);

    public delegate void MSDataGridViewCellEventHandler(object sender, MSDataGridViewCellEventArgs e);

    /// <summary>
    /// Chooses whether an action covers every cross section or only the selected ones.
    /// </summary>
    public enum SelectXnsType
    {
        All,
        Selected
    }
}
