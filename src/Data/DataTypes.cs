using System;
using System.Collections.Generic;
using LANNOLOR.UndoRedoManager;

namespace LANNOLOR.CrossSection.Data
{
    /// <summary>
    /// An object whose property changes, while undo is enabled, are recorded in the open undo
    /// transaction.
    /// </summary>
    public interface IUndo
    {
        void EnableUndo(bool enable);
    }

    /// <summary>
    /// A point list that can create and add its own items, so a grid paste can add rows.
    /// </summary>
    public interface ICrossSectionList
    {
        object CreateItem();
        int Add(object item);
    }

    /// <summary>
    /// A point list of a cross section whose changes are recorded for undo while the section's
    /// undo is enabled.
    /// </summary>
    public abstract class UndoableList<T> : List<T>, ICrossSectionList
    {
        internal readonly CrossSectionObject owner;

        internal UndoableList(CrossSectionObject owner)
        {
            this.owner = owner;
        }

        public new void Add(T item)
        {
            T[] before = ToArray();
            base.Add(item);
            Record(before);
        }

        public new void Insert(int index, T item)
        {
            T[] before = ToArray();
            base.Insert(index, item);
            Record(before);
        }

        public new bool Remove(T item)
        {
            T[] before = ToArray();
            bool removed = base.Remove(item);
            if (removed)
            {
                Record(before);
            }
            return removed;
        }

        public new void RemoveAt(int index)
        {
            T[] before = ToArray();
            base.RemoveAt(index);
            Record(before);
        }

        public new void Reverse()
        {
            T[] before = ToArray();
            base.Reverse();
            Record(before);
        }

        public new void Clear()
        {
            T[] before = ToArray();
            base.Clear();
            Record(before);
        }

        public abstract object CreateItem();

        int ICrossSectionList.Add(object item)
        {
            Add((T)item);
            return Count - 1;
        }

        private void Record(T[] before)
        {
            UndoSteps.RecordList(owner.Manager, owner.UndoEnabled, this, before);
        }
    }

    public class DataChangedEvengArgs : EventArgs
    {
        /// <summary>True when cross sections were added or removed.</summary>
        public bool ListChanged { get; set; }
    }

    /// <summary>
    /// Asked before the document is saved; returning false refuses the save with the message.
    /// </summary>
    public delegate bool CanSaveHandler(out string message);

    public enum RadiusType
    {
        HydraulicRadius,
        ResistanceRadius
    }

    public enum ProcessingOption
    {
        EquidistantLevels,
        UserDefinedLevels
    }

    /// <summary>
    /// Records changes of the data model as undo steps of the open transaction.
    /// </summary>
    internal static class UndoSteps
    {
        internal static void RecordProperty<T>(UndoManager manager, bool enabled, T oldValue, T newValue, Action<T> set)
        {
            if (enabled && manager != null && !EqualityComparer<T>.Default.Equals(oldValue, newValue))
            {
                manager.AddStep(() => set(oldValue), () => set(newValue));
            }
        }

        /// <summary>
        /// Records a change of a list's content; before is the content the change started from.
        /// </summary>
        internal static void RecordList<T>(UndoManager manager, bool enabled, List<T> list, T[] before)
        {
            if (!enabled || manager == null)
            {
                return;
            }
            T[] after = list.ToArray();
            manager.AddStep(() => Restore(list, before), () => Restore(list, after));
        }

        private static void Restore<T>(List<T> list, T[] content)
        {
            list.Clear();
            list.AddRange(content);
        }
    }
}
