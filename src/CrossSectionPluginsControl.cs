/*
 * Shows the plugins of a PluginsCollection in a tree and runs the one the user picks. Setting
 * Controller or calling AddAssembly reloads the collection and rebuilds the whole tree. Each
 * plugin's node path becomes nested group nodes, and the plugin's own node carries the plugin
 * object in its Tag. A null Tag is the only thing that marks a group node, and both the Run button
 * state and RunSelectedPlugin rely on it. Running passes Pfs and the controller's additional
 * parameters to the plugin's Run method.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.CrossSection.Gui.Properties;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// Panel listing the loaded plugins in a tree grouped by their node path. Double-clicking a
    /// plugin or pressing Run runs it on Pfs with the host's additional parameters.
    /// </summary>
    public class CrossSectionPluginsControl : UserControl
    {
        private PluginsCollection plugins;
        private CrossSectionController controller;

        public CrossSectionPluginsControl()
        {
            InitializeComponent();
            // The collection is loaded only through the Controller setter and AddAssembly, so the
            // tree stays empty until one of them is called.
            plugins = new PluginsCollection();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false), Browsable(false)]
        public CrossSectionObjectList Pfs { get; set; }

        /// <summary>
        /// Plugins get the controller when they are created, so they are loaded once it is set.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false), Browsable(false)]
        public CrossSectionController Controller
        {
            get { return controller; }
            set
            {
                // Each assignment reloads and refills the tree, even when the same controller is
                // assigned again. The collection receives the controller before LoadPlugins, so
                // plugins created during loading can get it.
                controller = value;
                plugins.Controller = value;
                plugins.LoadPlugins();
                FillTree();
            }
        }

        /// <summary>
        /// Adds a plugin assembly; its plugins replace loaded ones with the same Guid.
        /// </summary>
        public void AddAssembly(Assembly assembly)
        {
            plugins.AddAssembly(assembly);
            plugins.LoadPlugins();
            FillTree();
        }

        private void FillTree()
        {
            treeViewPlugins.BeginUpdate();
            // The nodes and the image list are cleared together because node image indices are
            // positions in imageListPlugins. Each AddPluginNode call appends one image, so indices
            // stay aligned only if both start empty.
            treeViewPlugins.Nodes.Clear();
            imageListPlugins.Images.Clear();
            // Tools, filters, imports and exports are added in that order, so plugins sharing a
            // group node appear in that order. Imports and exports fall back to the tool icon.
            foreach (var plugin in plugins.Tools)
            {
                AddPluginNode(plugin, Resources.Tool32);
            }
            foreach (var plugin in plugins.Filters)
            {
                AddPluginNode(plugin, Resources.Filter32);
            }
            foreach (var plugin in plugins.Imports)
            {
                AddPluginNode(plugin, Resources.Tool32);
            }
            foreach (var plugin in plugins.Exports)
            {
                AddPluginNode(plugin, Resources.Tool32);
            }
            treeViewPlugins.ExpandAll();
            treeViewPlugins.EndUpdate();
        }

        /// <summary>
        /// GetNodeFullName is a backslash-separated path: every part but the last is a group node
        /// (shared with other plugins), the plugin itself shows its caption.
        /// </summary>
        private void AddPluginNode(iPluginBase plugin, Image defaultIcon)
        {
            TreeNodeCollection nodes = treeViewPlugins.Nodes;
            string[] path = plugin.GetNodeFullName().Split('\\');
            // Only the path parts before the last become groups. For example,
            // "Tools\Smoothing\Spline" finds or creates "Tools" and then "Smoothing", and the
            // plugin node goes under "Smoothing" showing its caption, not "Spline". A path without
            // a backslash puts the plugin at the root.
            for (int i = 0; i < path.Length - 1; i++)
            {
                TreeNode group = null;
                foreach (TreeNode n in nodes)
                {
                    // Requiring a null Tag means a plugin node whose caption equals a group name
                    // is never reused as that group.
                    if (n.Tag == null && n.Text == path[i])
                    {
                        group = n;
                        break;
                    }
                }
                if (group == null)
                {
                    group = nodes.Add(path[i]);
                }
                nodes = group.Nodes;
            }

            TreeNode node = nodes.Add(plugin.GetCaption());
            node.Tag = plugin;
            node.ToolTipText = plugin.GetDescription();
            // When neither the plugin nor the default supplies an icon, no image is added and the
            // node keeps its default image index.
            Image icon = plugin.GetToolIcon() ?? defaultIcon;
            if (icon != null)
            {
                imageListPlugins.Images.Add(icon);
                // The icon just added is the last image in the list, so its index is Count - 1.
                node.ImageIndex = node.SelectedImageIndex = imageListPlugins.Images.Count - 1;
            }
        }

        /// <summary>
        /// Runs the plugin of the selected node; group nodes do nothing. A FilterException is
        /// shown to the user.
        /// </summary>
        private void RunSelectedPlugin()
        {
            TreeNode node = treeViewPlugins.SelectedNode;
            if (node == null || node.Tag == null)
            {
                return;
            }

            // Controller must already be set, because it is read here without a null check. A
            // missing PlugingAdditionalParams delegate gives an empty array, so Run never receives
            // null for the parameters.
            object[] externalParams = Controller.PlugingAdditionalParams != null ? Controller.PlugingAdditionalParams() : new object[0];
            try
            {
                // The type tests run in the order tool, filter, import, export, so a plugin
                // implementing several interfaces runs only as the first match. A Tag matching
                // none of them does nothing.
                if (node.Tag is IToolPlugin)
                {
                    ((IToolPlugin)node.Tag).Run(Pfs, externalParams);
                }
                else if (node.Tag is IFilterPlugin)
                {
                    ((IFilterPlugin)node.Tag).Run(Pfs, externalParams);
                }
                else if (node.Tag is IImportPlugin)
                {
                    ((IImportPlugin)node.Tag).Run(Pfs, externalParams);
                }
                else if (node.Tag is IExportPlugin)
                {
                    ((IExportPlugin)node.Tag).Run(Pfs, externalParams);
                }
            }
            catch (FilterException ex)
            {
                // Only FilterException is caught; it becomes a warning titled with the plugin's
                // caption. Any other exception propagates out of the click or double-click
                // handler.
                MessageBox.Show(ex.Message, ((iPluginBase)node.Tag).GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void treeViewPlugins_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The node under the mouse is selected explicitly because RunSelectedPlugin reads
            // SelectedNode.
            treeViewPlugins.SelectedNode = e.Node;
            RunSelectedPlugin();
        }

        private void treeViewPlugins_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Run is enabled only for plugin nodes, matching the null Tag check in
            // RunSelectedPlugin.
            btnRun.Enabled = e.Node != null && e.Node.Tag != null;
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            RunSelectedPlugin();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView treeViewPlugins;
        private System.Windows.Forms.ImageList imageListPlugins;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btnRun;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeViewPlugins = new System.Windows.Forms.TreeView();
            this.imageListPlugins = new System.Windows.Forms.ImageList(this.components);
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnRun = new System.Windows.Forms.Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewPlugins
            // 
            this.treeViewPlugins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewPlugins.HideSelection = false;
            this.treeViewPlugins.ImageList = this.imageListPlugins;
            this.treeViewPlugins.Name = "treeViewPlugins";
            this.treeViewPlugins.ShowNodeToolTips = true;
            this.treeViewPlugins.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPlugins_AfterSelect);
            this.treeViewPlugins.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewPlugins_NodeMouseDoubleClick);
            // 
            // imageListPlugins
            // 
            this.imageListPlugins.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListPlugins.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnRun);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(298, 30);
            // 
            // btnRun
            // 
            this.btnRun.Enabled = false;
            this.btnRun.Location = new System.Drawing.Point(3, 3);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(75, 24);
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // CrossSectionPluginsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeViewPlugins);
            this.Controls.Add(this.panelButtons);
            this.Name = "CrossSectionPluginsControl";
            this.Size = new System.Drawing.Size(298, 280);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
