using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using LANNOLOR.UndoRedoManager;
using LANNOLOR.UndoRedoManager.Interface;

namespace LANNOLOR.CrossSection.Data
{
    /// <summary>
    /// The document: the list of cross sections, its file, its undo manager and its change
    /// notifications. Adding and removing sections is recorded for undo while a transaction is
    /// open, and reported by DataChanged with ListChanged when the transaction ends.
    /// </summary>
    public class CrossSectionObjectList : List<CrossSectionObject>
    {
        private bool drawHistory;
        private bool isModified;
        private bool allowDataChanged = true;
        private bool listChangedInTransaction;
        private bool heldBack;
        private bool heldBackListChanged;

        public CrossSectionObjectList()
        {
            UndoRedoManager = new UndoManager();
            FilePath = string.Empty;
        }

        public event EventHandler<DataChangedEvengArgs> DataChanged;

        /// <summary>Raised when IsModified changes.</summary>
        public event EventHandler NoticeFileChanged;

        /// <summary>Every handler is asked before a save; one refusal stops it.</summary>
        public event CanSaveHandler CanSaveDocument;

        /// <summary>The section with this ID, else null.</summary>
        public CrossSectionObject this[Guid id]
        {
            get { return Find(cs => cs.ObjectID == id); }
        }

        public UndoManager UndoRedoManager { get; private set; }

        public Guid CurrentObjectID { get; set; }

        public string FilePath { get; set; }

        public bool DrawHistory
        {
            get { return drawHistory; }
            set { UndoSteps.RecordProperty(UndoRedoManager, true, drawHistory, value, v => drawHistory = v); drawHistory = value; }
        }

        public bool IsModified
        {
            get { return isModified; }
            set
            {
                if (isModified == value)
                {
                    return;
                }
                isModified = value;
                if (NoticeFileChanged != null)
                {
                    NoticeFileChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// While false, DataChanged is held back; turning it on again raises what was held.
        /// </summary>
        public bool AllowDataChanged
        {
            get { return allowDataChanged; }
            set
            {
                allowDataChanged = value;
                if (value && heldBack)
                {
                    RaiseDataChanged(false);
                }
            }
        }

        public new void Add(CrossSectionObject item)
        {
            CrossSectionObject[] before = ToArray();
            base.Add(item);
            ListEdited(before);
        }

        public new bool Remove(CrossSectionObject item)
        {
            CrossSectionObject[] before = ToArray();
            bool removed = base.Remove(item);
            if (removed)
            {
                ListEdited(before);
            }
            return removed;
        }

        public new void Clear()
        {
            CrossSectionObject[] before = ToArray();
            base.Clear();
            ListEdited(before);
        }

        public List<string> CrossSectionBranchNameList()
        {
            return this.Select(cs => cs.BranchName).Distinct().OrderBy(name => name).ToList();
        }

        public List<string> CrossSectionTopoIDList(string branch)
        {
            return this.Where(cs => cs.BranchName == branch).Select(cs => cs.TopoID).Distinct().OrderBy(id => id).ToList();
        }

        /// <summary>
        /// Puts into the open transaction a step that, after the transaction is undone or redone,
        /// marks the document modified and raises DataChanged, so the views refresh.
        /// </summary>
        public void PushTransactionEndNotification(string name)
        {
            UndoRedoManager.AddNotification(() =>
            {
                IsModified = true;
                RaiseDataChanged(true);
            });
        }

        public void OnUndoTransactionEnded_External(object sender, UndoEventArgs<string> e)
        {
            IsModified = true;
            bool listChanged = listChangedInTransaction;
            listChangedInTransaction = false;
            RaiseDataChanged(listChanged);
        }

        /// <summary>
        /// Ends an open transaction and undoes it at once, so what it changed is taken back and
        /// the undo stack is as before it; the redo stack is then emptied, so Redo can't replay
        /// it. The notification makes even an empty transaction reach the undo stack, so the undo
        /// takes back this one and no earlier. Does nothing when the transaction is null, and sets
        /// it to null.
        /// </summary>
        public void CancelTransaction(ref IDisposable transaction)
        {
            if (transaction == null)
            {
                return;
            }
            PushTransactionEndNotification("Transaction");
            transaction.Dispose();
            transaction = null;
            UndoRedoManager.Undo();
            UndoRedoManager.ClearRedo();
        }

        /// <summary>
        /// Replaces the sections by those of the file at FilePath. The undo history is cleared and
        /// the load itself is not recorded.
        /// </summary>
        public void LoadFromFile()
        {
            XElement root = XDocument.Load(FilePath).Root;
            if (root.Name != "CrossSections")
            {
                throw new InvalidDataException(string.Format("{0} is not a cross section file.", FilePath));
            }
            List<CrossSectionObject> sections = root.Elements("CrossSection").Select(e => CrossSectionObject.FromXml(e, UndoRedoManager)).ToList();
            base.Clear();
            AddRange(sections);
            sections.ForEach(cs => cs.EnableUndo(true));
            drawHistory = (bool?)root.Attribute("DrawHistory") ?? false;
            CurrentObjectID = Guid.Empty;
            UndoRedoManager.ClearHistory();
            if (UndoRedoManager.CurrentTransaction != null)
            {
                listChangedInTransaction = true;
            }
            else
            {
                RaiseDataChanged(true);
            }
            IsModified = false;
        }

        /// <summary>
        /// Writes the document to path after every CanSaveDocument handler agreed; a refusal
        /// throws with the handler's message and writes nothing.
        /// </summary>
        public void SaveToFile(string path)
        {
            if (CanSaveDocument != null)
            {
                foreach (CanSaveHandler handler in CanSaveDocument.GetInvocationList())
                {
                    string message;
                    if (!handler(out message))
                    {
                        throw new InvalidOperationException(message);
                    }
                }
            }
            new XDocument(new XElement("CrossSections",
                new XAttribute("DrawHistory", drawHistory),
                this.Select(cs => cs.ToXml()))).Save(path);
            IsModified = false;
        }

        /// <summary>
        /// Writes a document without sections at FilePath.
        /// </summary>
        public void CreateEmptyFile()
        {
            new XDocument(new XElement("CrossSections", new XAttribute("DrawHistory", false))).Save(FilePath);
        }

        /// <summary>
        /// Records the change of the section list and reports it: when the open transaction ends,
        /// or at once outside a transaction.
        /// </summary>
        private void ListEdited(CrossSectionObject[] before)
        {
            UndoSteps.RecordList(UndoRedoManager, true, this, before);
            if (UndoRedoManager.CurrentTransaction != null)
            {
                listChangedInTransaction = true;
            }
            else
            {
                IsModified = true;
                RaiseDataChanged(true);
            }
        }

        private void RaiseDataChanged(bool listChanged)
        {
            if (!allowDataChanged)
            {
                heldBack = true;
                heldBackListChanged |= listChanged;
                return;
            }
            listChanged |= heldBackListChanged;
            heldBack = false;
            heldBackListChanged = false;
            if (DataChanged != null)
            {
                DataChanged(this, new DataChangedEvengArgs { ListChanged = listChanged });
            }
        }
    }
}
