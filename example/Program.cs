/*
 * Runs the cross-section editor as a standalone program. Main builds a HostForm from the first
 * command-line argument. The constructor lays the editor out under a File and Edit menu, registers
 * the form as the editor's host, and then opens the given file or starts a new document. The
 * editor reports edits through OnDataChanged and path changes through its controller's event. Both
 * update filePath and modified, which together make up the window title. Open, Save and closing
 * all go through the editor's own document methods, and a close is cancelled when the editor
 * declines it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LANNOLOR.CrossSection.Gui;
using LANNOLOR.SetupEditorEx.Gui;

namespace CrossSectionHost
{
    /// <summary>
    /// The host shell's part and no more: a main window holding the cross-section editor, acting
    /// as its host, with File and Edit menus that call the editor's own methods.
    /// </summary>
    public class HostForm : Form, ILannolorSeEditorHost
    {
        /// <summary>
        /// Owned by this window and disposed in OnFormClosed, once the editor has agreed to close.
        /// </summary>
        private readonly CrossSectionControl editor = new CrossSectionControl();
        /// <summary>
        /// Null or empty while the document is untitled; Save then falls through to the Save As
        /// dialog.
        /// </summary>
        private string filePath;
        private bool modified;

        public HostForm(string file)
        {
            Width = 1200;
            Height = 850;
            editor.Dock = DockStyle.Fill;
            var menu = new MenuStrip();
            var fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add("&Open...", null, (s, e) => Open());
            fileMenu.DropDownItems.Add("&Save", null, (s, e) => Save(filePath));
            fileMenu.DropDownItems.Add("Save &As...", null, (s, e) => Save(null));
            fileMenu.DropDownItems.Add("E&xit", null, (s, e) => Close());
            var editMenu = new ToolStripMenuItem("&Edit");
            editMenu.DropDownItems.Add("&Undo", null, (s, e) => editor.Undo());
            editMenu.DropDownItems.Add("&Redo", null, (s, e) => editor.Redo());
            menu.Items.AddRange(new ToolStripItem[] { fileMenu, editMenu });
            Controls.Add(editor);
            // The menu is added after the filled editor, so it docks first along the top and the
            // editor fills the space that remains.
            Controls.Add(menu);
            MainMenuStrip = menu;

            // Set before OnInitialUpdate and the first document call, so that an OnDataChanged
            // raised while loading already reaches this window.
            editor.Host = this;
            editor.OnInitialUpdate();
            // Subscribed before the first document is created or opened, so a path change raised
            // by that load also updates filePath and the title.
            editor.Controller.CrossSectionFilePathChanged += (s, e) => { filePath = editor.Pfs.FilePath; UpdateTitle(); };
            if (string.IsNullOrEmpty(file))
            {
                editor.OnNewDocument();
            }
            else
            {
                // Relative command-line paths are made absolute before the editor opens them.
                editor.OnOpenDocument(Path.GetFullPath(file));
            }
            UpdateTitle();
        }

        public void OnDataChanged(bool modified)
        {
            this.modified = modified;
            UpdateTitle();
        }

        private void UpdateTitle()
        {
            // For example, a filePath ending in river.xns11 with modified true gives "Cross
            // sections - river.xns11 *", and an untitled, unchanged document gives "Cross sections
            // - Untitled".
            Text = "Cross sections - " + (string.IsNullOrEmpty(filePath) ? "Untitled" : Path.GetFileName(filePath)) + (modified ? " *" : "");
        }

        private void Open()
        {
            using (var dialog = new OpenFileDialog { Filter = "Cross section files (*.xns11)|*.xns11|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                editor.OnOpenDocument(dialog.FileName);
                // The path is read back from the editor, not taken from the dialog, so filePath
                // matches what the editor holds.
                filePath = editor.Pfs.FilePath;
                // A freshly opened document counts as unmodified, which drops the asterisk from
                // the title.
                OnDataChanged(false);
            }
        }

        private void Save(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                // FileName starts at the current path, so Save As offers it; the filter offers
                // only .xns11 files.
                using (var dialog = new SaveFileDialog { Filter = "Cross section files (*.xns11)|*.xns11", FileName = filePath })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                    path = dialog.FileName;
                }
            }
            // filePath changes only after OnSaveDocument returns, so a failed save keeps the old
            // path and only shows the exception's message.
            try
            {
                editor.OnSaveDocument(path);
                filePath = path;
                UpdateTitle();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Save", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // When OnCloseDocument returns false the close is cancelled; base runs afterwards so
            // FormClosing handlers see that decision.
            e.Cancel = !editor.OnCloseDocument();
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Runs only after the window has really closed, so a cancelled close never disposes
            // the editor.
            editor.Dispose();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Windows Forms and the common file dialogs need the UI thread in a single-threaded
        /// apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Only the first argument is used; with none, null makes the constructor start a new
            // document.
            Application.Run(new HostForm(args.Length > 0 ? args[0] : null));
        }
    }
}
