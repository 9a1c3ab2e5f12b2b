/*
 * Tool plugin that opens a modal form for editing properties of several cross sections at once. It
 * hands the form the cross-section list it is run with and the controller assigned to the plugin.
 * It is identified to the plugin loader by its fixed Guid.
 */
using System.ComponentModel;
using System.Drawing;

namespace LANNOLOR.CrossSection.Gui
{
    public class EditCrossSectionPlugin:IToolPlugin
    {
        /// <summary>
        /// Returns true whatever the user does in the dialog, and never reads externalParams. The
        /// using statement disposes the form once ShowDialog returns.
        /// </summary>
        public virtual bool Run(Data.CrossSectionObjectList CSCol, params object[] externalParams)
        {
            using EditCrossSectionForm form = new EditCrossSectionForm();
            form.Pfs = CSCol;
            // Controller is set by PluginsCollection when the plugin is loaded; if it was never
            // assigned, the form receives null.
            form.Controller = Controller;
            form.ShowDialog();

            return true;
        }

        public string GetDescription()
        {
            return "Edit properties for multiple cross sections";
        }

        public string GetCaption()
        {
            return "Edit properties for multiple cross sections";
        }

        public virtual string GetNodeFullName()
        {
            return @"Tool\Edit properties for multiple cross sections";
        }

        public string GetAuthor()
        {
            return "";
        }

        public Image GetToolIcon()
        {
            return null;
        }

        [Bindable(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrossSectionController Controller
        {
            get;
            set;
        }

        public System.Guid Guid
        {
          get
          {
            // A new Guid is built from the same constant string on each read, so every read
            // compares equal. PluginsCollection uses this value to find and replace plugins.
            return new System.Guid("3B647863-3B77-42FF-BDD4-25614CFAE73A");
          }
        }


    }
}
