/*
 * A WinForms pane that shows the file path and draw-history flag of the shared
 * CrossSectionObjectList (Pfs). It also hosts the commands that change that list: browse, create
 * and update from a context menu, recompute processed data, and toggle draw history. Each command
 * runs inside a transaction from Pfs.UndoRedoManager, attaches Pfs's external end handler, and
 * pushes a transaction-end notification before the transaction is disposed. The host must set Pfs
 * and Controller before any handler runs. LoadFile reports back through the controller so other
 * panes and listeners refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.CrossSection.Gui.Properties;
using LANNOLOR.SetupEditorEx.Gui;

namespace LANNOLOR.CrossSection.Gui
{
	using UndoRedoManager.Interface;
	using UndoRedoManager;

	/// <summary>
	/// User control for editing general properties for cross sections
	/// </summary>
	public class CrossSectionGeneralControl : UserControl, IHelpProvider
	{
		private IContainer components;
		private Label labelFileName;
		private TextBox txtFilePath;
		private Label labelCrosssectionType;
		private Button btnSelect;
		private Label   labelDatum;
		private Label labelCurrentCrossSection;
		private Label labelChainage;
		private Label labelBranchName;
		private Label labelTopoID;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button buttonRecomputeAll;
		private System.Windows.Forms.Button buttonRecomputeSelected;
		private System.Windows.Forms.CheckBox checkBoxDrawHistory;
		private CrossSectionContextMenu crossSectionContextMenu1;
	    private ToolStripMenuItem updateToolStripMenuItem;

	    /// <summary>
	    /// Initializes a new instance of the <see cref="CrossSectionGeneralControl"/> class
	    /// </summary>
	    public CrossSectionGeneralControl()
		{
            InitializeComponent();
		}

		#region Properties

		/// <summary>
		/// Gets or sets the cross sections
		/// </summary>
		[Browsable(false), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrossSectionObjectList Pfs { get; set; }

		/// <summary>
		/// Gets or sets the controller
		/// </summary>
		[Browsable(false), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrossSectionController Controller { get; set; }

		#endregion

		#region Event handler

		/// <summary>
		/// Ignores its own notifications and otherwise looks up the current object through
		/// Pfs.CurrentObjectID.
		/// </summary>
		private void CrossSectionControl_CurrentSynced(object sender)
		{
			if (sender == this)
			{
				return;
			}
			CrossSectionObject p = Pfs[Pfs.CurrentObjectID];
		}

		/// <summary>
		/// Returning early when the sender is this pane avoids reloading the display because of its
		/// own change.
		/// </summary>
		private void OnSynced(object sender)
		{
			if (sender == this)
			{
				return;
			}
			SetData();
		}

		/// <summary>
		/// Sets a current CrossSectionObject
		/// </summary>
		public void SetData()
		{
			// Copies data to the controls in one direction only; the controls never write back
			// here.
			txtFilePath.Text = Pfs.FilePath;
			checkBoxDrawHistory.Checked = Pfs.DrawHistory;
		}


		private void btnSelect_Click(object sender, EventArgs e)
		{
			crossSectionContextMenu1.Show(this,PointToClient(Cursor.Position));
		}

		/// <summary>
		/// Cancelling the dialog leaves the list and its path untouched.
		/// </summary>
		private void mHydroContextMenu1_BrowseClicked(object sender, EventArgs e)
		{
			if (openFileDialog1.ShowDialog(this) != DialogResult.OK) return;
			LoadFile("Browse cross section file",openFileDialog1.FileName);
		}

		/// <summary>
		/// SetData runs before the new path is assigned, so the text box keeps the old path until
		/// LoadFile's final SetData. An empty file is written at the chosen path and then loaded
		/// the same way as a browsed file.
		/// </summary>
		private void mHydroContextMenu1_CreateClicked(object sender, EventArgs e)
		{
			if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
				return;

			SetData();
			Pfs.FilePath = saveFileDialog1.FileName;
            Pfs.CreateEmptyFile();
            LoadFile("Create cross section file",Pfs.FilePath);
	}

		/// <summary>
		/// Raises the editor event only when the file exists on disk. Otherwise it shows a warning
		/// containing the path and does nothing else.
		/// </summary>
		private void mHydroContextMenu1_EditClicked(object sender, EventArgs e)
		{
			if (File.Exists(Pfs.FilePath))
			{
				Controller.OnCrossSectionEditorCalled(this);
				return;
			}
			MessageBox.Show(string.Format(Resources.CrosseSection_FileDoesNotExist, Pfs.FilePath), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// All recalculations are grouped under one transaction. Cross sections whose
		/// AllowRecalculation is false are skipped.
		/// </summary>
		private void buttonRecomputeAll_Click(object sender, EventArgs e)
		{
			using (var transaction = Pfs.UndoRedoManager.CreateTransaction("Calculate processed data of all cross sections"))
			{
				(transaction as UndoTransaction).TransactionEnd += new EventHandler<UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);
				foreach (CrossSectionObject crossSection in Pfs)
				{
					if(crossSection.AllowRecalculation)
						crossSection.CalculateProcessedData();
				}
				Pfs.PushTransactionEndNotification("Transaction");
			}
		}

		/// <summary>
		/// Recalculates only cross sections that both allow recalculation and are selected. If none
		/// match, the transaction holds no changes.
		/// </summary>
		private void buttonRecomputeSelected_Click(object sender, EventArgs e)
		{
			using (var transaction = Pfs.UndoRedoManager.CreateTransaction("Calculate processed data of selected cross section"))
			{
				(transaction as UndoTransaction).TransactionEnd += new EventHandler<UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);
				foreach (CrossSectionObject crossSection in Pfs)
				{
					if (crossSection.AllowRecalculation && crossSection.IsSelected)
						crossSection.CalculateProcessedData();
				}
				Pfs.PushTransactionEndNotification("Transaction");
			}
		}

		/// <summary>
		/// Handled on Click rather than CheckedChanged, so the flag is copied after the box has
		/// toggled. A programmatic SetData does not open a transaction.
		/// </summary>
		private void checkBoxDrawHistory_Click(object sender, EventArgs e)
		{
			using(var transaction = Pfs.UndoRedoManager.CreateTransaction("Edit draw history"))
			{
				(transaction as UndoTransaction).TransactionEnd += new EventHandler<UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);
				Pfs.DrawHistory = checkBoxDrawHistory.Checked;
				Pfs.PushTransactionEndNotification("Transaction");
			}
		}

	    /// <summary>
	    /// Reloads from the current path. The menu item offering this is visible only while
	    /// Controller.CalcShapes is set.
	    /// </summary>
	    private void updateToolStripMenuItem_Click(object sender, EventArgs e)
	    {
            LoadFile("Update cross section file", Pfs.FilePath);
	    }

	    /// <summary>
	    /// Success path: set the path, load, run CalcShapes if present, then call OnFileOpen (tree
	    /// reload plus path event), then push the notification. On any exception, the full
	    /// exception text is shown and the list, undo history and path are all cleared, so a failed
	    /// load leaves an empty list rather than a partial one. In both cases the finally block
	    /// disposes the transaction, refreshes the controls and clears IsModified.
	    /// </summary>
	    internal void LoadFile(string actionName, string filename)
		{
			// Created outside the try blocks so that finally can always dispose it. If creation
			// itself throws, nothing else in this method runs.
			var transaction = Pfs.UndoRedoManager.CreateTransaction(actionName);
			try
			{
				try
				{
	                (transaction as UndoTransaction).TransactionEnd += new EventHandler<UndoEventArgs<string>>(Pfs.OnUndoTransactionEnded_External);
				    Pfs.FilePath = filename;
					Pfs.LoadFromFile();
				    if (Controller.CalcShapes!=null)
				        Controller.CalcShapes(Pfs);
					Controller.OnFileOpen(this);
					Pfs.PushTransactionEndNotification("Transaction");

                }
				catch (Exception exception)
				{
					MessageBox.Show(exception.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
					Pfs.Clear();
					Pfs.UndoRedoManager.ClearHistory();
					Pfs.FilePath = String.Empty;
				}
			}
			finally
			{
				transaction.Dispose();
				SetData();
				// Reset after the transaction ends, so a freshly loaded or cleared list starts out
				// unmodified.
				Pfs.IsModified = false;
			}
			// Raised after both a successful load and a handled failure, so listeners redraw
			// either the new list or the emptied one.
			Controller.OnCrossSectionListChanged(this);
		}

		/// <summary>
		/// Hides Update when no shape-calculation callback is available.
		/// </summary>
		private void crossSectionContextMenu1_Opening(object sender, CancelEventArgs e)
		{
		    updateToolStripMenuItem.Visible = !(Controller.CalcShapes == null);
		}

        #endregion

        #region Implementation of IHelpProvider

        /// <summary>
        /// Returns the help ID associated with a control.
        /// </summary>
        /// <param name="ctrl"> Control for which help is being requested</param>
        /// <param name="helpID">Help ID for the specified control</param>
        public bool GetHelpID(Control ctrl, ref int helpID)
        {
            // The same help ID is returned for every control, and the method always reports
            // success.
            helpID = 1264;
            return true;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrossSectionGeneralControl));
            this.labelFileName = new System.Windows.Forms.Label();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.labelCrosssectionType = new System.Windows.Forms.Label();
            this.labelDatum = new System.Windows.Forms.Label();
            this.labelCurrentCrossSection = new System.Windows.Forms.Label();
            this.labelChainage = new System.Windows.Forms.Label();
            this.labelBranchName = new System.Windows.Forms.Label();
            this.labelTopoID = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.buttonRecomputeAll = new System.Windows.Forms.Button();
            this.buttonRecomputeSelected = new System.Windows.Forms.Button();
            this.checkBoxDrawHistory = new System.Windows.Forms.CheckBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.crossSectionContextMenu1 = new LANNOLOR.CrossSection.Gui.CrossSectionContextMenu(this.components);
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crossSectionContextMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFileName
            // 
            resources.ApplyResources(this.labelFileName, "labelFileName");
            this.labelFileName.Name = "labelFileName";
            // 
            // txtFilePath
            // 
            resources.ApplyResources(this.txtFilePath, "txtFilePath");
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.ReadOnly = true;
            // 
            // labelCrosssectionType
            // 
            resources.ApplyResources(this.labelCrosssectionType, "labelCrosssectionType");
            this.labelCrosssectionType.Name = "labelCrosssectionType";
            // 
            // labelDatum
            // 
            resources.ApplyResources(this.labelDatum, "labelDatum");
            this.labelDatum.Name = "labelDatum";
            // 
            // labelCurrentCrossSection
            // 
            resources.ApplyResources(this.labelCurrentCrossSection, "labelCurrentCrossSection");
            this.labelCurrentCrossSection.Name = "labelCurrentCrossSection";
            // 
            // labelChainage
            // 
            resources.ApplyResources(this.labelChainage, "labelChainage");
            this.labelChainage.Name = "labelChainage";
            // 
            // labelBranchName
            // 
            resources.ApplyResources(this.labelBranchName, "labelBranchName");
            this.labelBranchName.Name = "labelBranchName";
            // 
            // labelTopoID
            // 
            resources.ApplyResources(this.labelTopoID, "labelTopoID");
            this.labelTopoID.Name = "labelTopoID";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "xns11";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xns11";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // buttonRecomputeAll
            // 
            resources.ApplyResources(this.buttonRecomputeAll, "buttonRecomputeAll");
            this.buttonRecomputeAll.Name = "buttonRecomputeAll";
            this.buttonRecomputeAll.UseVisualStyleBackColor = true;
            this.buttonRecomputeAll.Click += new System.EventHandler(this.buttonRecomputeAll_Click);
            // 
            // buttonRecomputeSelected
            // 
            resources.ApplyResources(this.buttonRecomputeSelected, "buttonRecomputeSelected");
            this.buttonRecomputeSelected.Name = "buttonRecomputeSelected";
            this.buttonRecomputeSelected.UseVisualStyleBackColor = true;
            this.buttonRecomputeSelected.Click += new System.EventHandler(this.buttonRecomputeSelected_Click);
            // 
            // checkBoxDrawHistory
            // 
            resources.ApplyResources(this.checkBoxDrawHistory, "checkBoxDrawHistory");
            this.checkBoxDrawHistory.Name = "checkBoxDrawHistory";
            this.checkBoxDrawHistory.UseVisualStyleBackColor = true;
            this.checkBoxDrawHistory.Click += new System.EventHandler(this.checkBoxDrawHistory_Click);
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // crossSectionContextMenu1
            // 
            this.crossSectionContextMenu1.EditVisible = false;
            this.crossSectionContextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updateToolStripMenuItem});
            this.crossSectionContextMenu1.Name = "crossSectionContextMenu1";
            resources.ApplyResources(this.crossSectionContextMenu1, "crossSectionContextMenu1");
            this.crossSectionContextMenu1.BrowseClicked += new System.EventHandler(this.mHydroContextMenu1_BrowseClicked);
            this.crossSectionContextMenu1.CreateClicked += new System.EventHandler(this.mHydroContextMenu1_CreateClicked);
            this.crossSectionContextMenu1.EditClicked += new System.EventHandler(this.mHydroContextMenu1_EditClicked);
            this.crossSectionContextMenu1.Opening += new System.ComponentModel.CancelEventHandler(this.crossSectionContextMenu1_Opening);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            resources.ApplyResources(this.updateToolStripMenuItem, "updateToolStripMenuItem");
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // CrossSectionGeneralControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxDrawHistory);
            this.Controls.Add(this.buttonRecomputeSelected);
            this.Controls.Add(this.buttonRecomputeAll);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.labelCrosssectionType);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.labelDatum);
            this.Controls.Add(this.labelCurrentCrossSection);
            this.Controls.Add(this.labelChainage);
            this.Controls.Add(this.labelBranchName);
            this.Controls.Add(this.labelTopoID);
            this.Name = "CrossSectionGeneralControl";
            this.crossSectionContextMenu1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
