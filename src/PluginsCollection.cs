/*
 * Finds plugin types by reflection in a list of assemblies and creates instances into four typed
 * lists: tools, filters, imports and exports. The executing assembly is registered at
 * construction, further assemblies come through AddAssembly, and LoadPlugins scans them all in
 * registration order. Each created plugin receives the Controller held at that moment, so
 * Controller should be set before LoadPlugins. Plugins are keyed by Guid, so a plugin from a later
 * assembly whose Guid is already present replaces the earlier one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANNOLOR.Generic;
using System.Reflection;
using LANNOLOR.Mike1D.CrossSectionModule;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// Collection of loaded plugins
    /// </summary>
    public class PluginsCollection
    {
        /// <summary>
        /// Collection of tool plugins
        /// </summary>
        public List<IToolPlugin> Tools { get; private set; }
        /// <summary>
        /// Collection of filter plugins
        /// </summary>
        public List<IFilterPlugin> Filters { get; private set; }
        /// <summary>
        /// Collection of import plugins
        /// </summary>
        public List<IImportPlugin> Imports { get; private set; }
        /// <summary>
        /// Collection of cross export plugins
        /// </summary>
        public List<IExportPlugin> Exports { get; private set; }

        /// <summary>
        /// The Controller
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrossSectionController Controller { get; set; }

        /// <summary>
        /// Order matters: an assembly added later overrides same-Guid plugins from the ones before
        /// it.
        /// </summary>
        private List<Assembly> pluginAssemblyList = new List<Assembly>();

        /// <summary>
        /// Constructor
        /// </summary>
        public PluginsCollection()
        {
            // always associate built-in assembly
            pluginAssemblyList.Add(System.Reflection.Assembly.GetExecutingAssembly());

            Tools = new List<IToolPlugin>();
            Filters = new List<IFilterPlugin>();
            Imports = new List<IImportPlugin>();
            Exports = new List<IExportPlugin>();
        }

        /// <summary>
        /// Add plugin assembly
        /// </summary>
        /// <param name="assembly">plugin assembly</param>
        internal void AddAssembly(System.Reflection.Assembly assembly)
        {
            pluginAssemblyList.Add(assembly);
        }

        /// <summary>
        /// Load all plugins from the registered assemblies
        /// </summary>
        public void LoadPlugins()
        {
            // Calling this again creates fresh instances; the Guid match swaps them in for the
            // existing entries instead of adding duplicates.
            foreach (Assembly _assembly in pluginAssemblyList)
            {
                ReadPlugins(Tools, _assembly);
                ReadPlugins(Filters, _assembly);
                ReadPlugins(Imports, _assembly);
                ReadPlugins(Exports, _assembly);
            }
        }

        /// <summary>
        /// Only public, non-abstract types assignable to T are created, through their parameterless
        /// constructor. A type that implements several plugin interfaces is created once for each
        /// list it matches, giving separate instances.
        /// </summary>
        private void ReadPlugins<T>(List<T> pluginCollection, Assembly assembly) where T : iPluginBase
        {
            Type interfaceType = typeof(T);

            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsPublic)
                {
                    if (!type.IsAbstract)
                    {
                        if (interfaceType.IsAssignableFrom(type))
                        {
                            T plugin = (T)Activator.CreateInstance(type);
                            if (plugin != null)
                            {
                                plugin.Controller = Controller;

                                // Example: if the built-in assembly yields tool A at index 0 and
                                // an added assembly defines tool B with A's Guid, B takes index 0,
                                // so list order is kept. Within one assembly, the last type with a
                                // given Guid wins.
                                int idx = pluginCollection.FindIndex(p => p.Guid == plugin.Guid);
                                if (idx < 0)
                                {
                                    pluginCollection.Add(plugin);
                                }
                                else
                                {
                                    pluginCollection[idx] = plugin;
                                }
                            }
                        }
                    }
                } 
            }
        }
    }
}
