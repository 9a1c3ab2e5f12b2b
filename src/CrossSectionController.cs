/*
 * Coordinates a set of cross-section editing panes. The constructor stores each pane and points
 * its Controller back at this instance, so panes report their changes through the internal On...
 * methods. OnCurrentChanged forwards a change of the current item to every listed pane except the
 * one that raised it, then raises the public event. The other On... methods only raise public
 * events for outside listeners such as the map. The host supplies the projection, shape
 * calculation and other services through public delegate fields, any of which may be left null.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.MapSuite.Core;

namespace LANNOLOR.CrossSection.Gui
{
	public class CrossSectionController
	{
		#region Private variables

		/// <summary>
		/// The pane fields are assigned only in the constructor, and every method here calls
		/// through them without null checks.
		/// </summary>
		private CrossSectionTreeControl m_Tree;
		internal CrossSectionGeneralControl m_General;
		private CrossSectionGeometryControl m_Geometry;
		private CSRawTableGridView m_Raw;
		private CSProcTableGridView m_Proc;
		private CrossSectionView m_CSView;
		private CrossSectionProcessedPlotControl m_PRView;
		private CrossSectionPluginsControl m_pluginCtrl;
		private LicenseManager licenseManager;

		#endregion

		#region Events

		/// <summary>
		/// Send drawing request to the map
		/// </summary>
		public event EventHandler CrossSectionListChanged;

		/// <summary>
		/// Send drawing request to the map
		/// </summary>
		public event EventHandler CrossSectionHighlightChanged;

		public event EventHandler CrossSectionCurrentChanged;

		public event EventHandler CrossSectionEditorCalled;

		public event EventHandler CrossSectionPropertyChanged;

		public event EventHandler CrossSectionGeometryChanged;

		public event EventHandler CrossSectionFilePathChanged;

		#endregion

		#region Properties

		/// <summary>
		/// Returns null when no host has assigned GetProjection, so callers must handle a missing
		/// projection.
		/// </summary>
		public PrjProjection Proj
		{
			get
			{
				if (GetProjection == null)
				{
					return null;
				}
				return GetProjection();
			}
		}

		#endregion

		#region Functional events

		/// <summary>
		/// We can report a projection to controller
		/// </summary>
		public GetProjection GetProjection;

		/// <summary>
		/// Optional host callback. CrossSectionGeneralControl.LoadFile calls it on the loaded list
		/// only when it is non-null, and the Update menu item is hidden while it is null.
		/// </summary>
		public CalcShapes CalcShapes;
		
		public GetZValueOfCrossSection GetZValueOfCrossSection;

		public PlugingAdditionalParams PlugingAdditionalParams;

		public AngleDelegate GetAngleByGeometry;
		#endregion

		#region constructor

		/// <summary>
		/// Every pane argument must be non-null, because each one's Controller property is set to
		/// this instance before the license manager is created.
		/// </summary>
		public CrossSectionController(CrossSectionTreeControl tree, CrossSectionGeneralControl general, CrossSectionGeometryControl geometry, CSRawTableGridView raw, CSProcTableGridView proc, CrossSectionView csview, CrossSectionProcessedPlotControl prview,CrossSectionPluginsControl pluginCtrl)
		{
			m_Tree = tree;
			m_General = general;
			m_Geometry = geometry;
			m_Raw = raw;
			m_Proc = proc;
			m_CSView = csview;
			m_PRView = prview;
			m_pluginCtrl = pluginCtrl;
			m_Tree.Controller = this;
			m_General.Controller = this;
			m_Geometry.Controller = this;
			m_Raw.Controller = this;
			m_Proc.Controller = this;
			m_CSView.Controller = this;
			m_PRView.Controller = this;
			pluginCtrl.Controller = this;
			licenseManager = new LicenseManager(this);
		}
		#endregion

		internal void ReleaseLockedLicenses()
		{
			licenseManager.ReleaseLockedLicenses();
		}

		public void AddPluginAssembly(Assembly assembly)
		{
			m_pluginCtrl.AddAssembly(assembly);
		}

		/// <summary>
		/// The tree is reloaded before the file-path event is raised, so handlers run after the
		/// tree already holds the new list.
		/// </summary>
		internal void OnFileOpen(object sender)
		{
			m_Tree.SetData();
			OnCrossSectionFilePathChanged(sender);
		}

		#region On event methods

		internal void OnCrossSectionListChanged(object sender)
		{
			if (CrossSectionListChanged != null)
			{
				CrossSectionListChanged(sender, EventArgs.Empty);
			}
		}

		internal void OnCrossSectionHighlightChanged(object sender)
		{
			if (CrossSectionHighlightChanged != null)
			{
				CrossSectionHighlightChanged(sender, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Skips the sender so the originating pane is not asked to refresh its own change. For
		/// example, when m_Raw raises this, the other five listed panes update and m_Raw does not.
		/// m_General is not in this list. The external event fires last, after all panes have
		/// updated.
		/// </summary>
		internal void OnCurrentChanged(object sender)
		{
			if (sender != m_Tree)
			{
				m_Tree.OnCurrentChanged();
			}
			if (sender != m_Geometry)
			{
				m_Geometry.OnCurrentChanged();
			}
			if (sender != m_Raw)
			{
				m_Raw.OnCurrentChanged();
			}
			if (sender != m_Proc)
			{
				m_Proc.OnCurrentChanged();
			}
			if (sender != m_CSView)
			{
				m_CSView.OnCurrentChanged();
			}
			if (sender != m_PRView)
			{
				m_PRView.OnCurrentChanged();
			}
			if (CrossSectionCurrentChanged != null)
			{
				CrossSectionCurrentChanged(sender, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Only the cross section view is told about vertex changes; this is not broadcast to the
		/// other panes.
		/// </summary>
		internal void OnCurrentVertexChanged(object sender)
		{
			m_CSView.OnCurrentVertexChanged();
		}

		internal void OnCurrentProcessDataChanged(object sender)
		{
			m_PRView.OnCurrentProcessDataChanged();
		}

		internal void OnCrossSectionEditorCalled(object sender)
		{
			if (CrossSectionEditorCalled != null)
			{
				CrossSectionEditorCalled(sender, EventArgs.Empty);
			}
		}

		internal void OnCrossSectionPropertyChanged(object sender)
		{
			if (CrossSectionPropertyChanged != null)
			{
				CrossSectionPropertyChanged(sender, EventArgs.Empty);
			}
		}

		internal void OnCrossSectionGeometryChanged(object sender)
		{
			if (CrossSectionGeometryChanged != null)
			{
				CrossSectionGeometryChanged(sender, EventArgs.Empty);
			}
		}

		internal void OnCrossSectionFilePathChanged(object sender)
		{
			if (CrossSectionFilePathChanged != null)
			{
				CrossSectionFilePathChanged(sender, EventArgs.Empty);
			}
		}
		#endregion

		#region public methods

		/// <summary>
		/// Unlike OnCurrentChanged, this refreshes every pane with no sender exclusion and raises
		/// no external event. It first passes null to the tree's OnSelectChanged.
		/// </summary>
		public void DisplayCurrent()
		{
			m_Tree.OnSelectChanged(null);
			m_Tree.OnCurrentChanged();
			m_Geometry.OnCurrentChanged();
			m_Raw.OnCurrentChanged();
			m_Proc.OnCurrentChanged();
			m_CSView.OnCurrentChanged();
			m_PRView.OnCurrentChanged();
		}
		#endregion
	}
}
