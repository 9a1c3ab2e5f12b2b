/*
 * Declares what every plug-in provides (a settable controller, a fixed identifier, descriptive
 * texts and an icon) and four plug-in kinds, each adding a Run method over the cross-section list
 * with any extra arguments.
 */
using System;
using System.Drawing;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// What every plug-in offers; PluginsCollection finds the implementations by reflection.
    /// </summary>
    public interface iPluginBase
    {
        CrossSectionController Controller { get; set; }
        Guid Guid { get; }
        string GetDescription();
        string GetCaption();
        string GetNodeFullName();
        string GetAuthor();
        Image GetToolIcon();
    }

    public interface IToolPlugin : iPluginBase
    {
        /// <summary>
        /// All four kinds declare this same Run signature, so the interface a plug-in implements is
        /// the only thing that tells its kind.
        /// </summary>
        bool Run(Data.CrossSectionObjectList CSCol, params object[] externalParams);
    }

    public interface IFilterPlugin : iPluginBase
    {
        bool Run(Data.CrossSectionObjectList CSCol, params object[] externalParams);
    }

    public interface IImportPlugin : iPluginBase
    {
        bool Run(Data.CrossSectionObjectList CSCol, params object[] externalParams);
    }

    public interface IExportPlugin : iPluginBase
    {
        bool Run(Data.CrossSectionObjectList CSCol, params object[] externalParams);
    }
}
