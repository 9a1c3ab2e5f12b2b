// Stand-in for the undo/redo library the editor records its edits with (LANNOLOR.UndoRedoManager):
// transactions that collect undo steps, and the undo and redo stacks of finished transactions.
using System;
using System.Collections.Generic;
using LANNOLOR.UndoRedoManager.Interface;

namespace LANNOLOR.UndoRedoManager.Interface
{
    /// <summary>Carries the name of the transaction that ended.</summary>
    public class UndoEventArgs<T> : EventArgs
    {
        public UndoEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}

namespace LANNOLOR.UndoRedoManager
{
    /// <summary>
    /// Undo and redo stacks of transactions. While a transaction is open, the data model adds its
    /// steps to it; Undo and Redo replay the steps of the last finished transaction.
    /// </summary>
    public class UndoManager
    {
        private readonly Stack<UndoTransaction> undoStack = new Stack<UndoTransaction>();
        private readonly Stack<UndoTransaction> redoStack = new Stack<UndoTransaction>();
        private bool replaying;

        /// <summary>The open outermost transaction, else null.</summary>
        public UndoTransaction CurrentTransaction { get; private set; }

        /// <summary>
        /// Opens a transaction. A call while one is open returns a transaction that joins the
        /// outermost one: its steps go there and only the outermost reaches the undo stack.
        /// </summary>
        public IDisposable CreateTransaction(string name)
        {
            var transaction = new UndoTransaction(this, name, CurrentTransaction == null);
            if (CurrentTransaction == null)
                CurrentTransaction = transaction;
            return transaction;
        }

        /// <summary>Adds a step to the open transaction; ignored when none is open or while replaying.</summary>
        public void AddStep(Action undo, Action redo)
        {
            if (CurrentTransaction != null && !replaying)
                CurrentTransaction.Steps.Add(new KeyValuePair<Action, Action>(undo, redo));
        }

        /// <summary>Adds to the open transaction an action run after all its steps are undone or redone.</summary>
        public void AddNotification(Action action)
        {
            if (CurrentTransaction != null && !replaying)
                CurrentTransaction.Notifications.Add(action);
        }

        /// <summary>Forgets all undo and redo steps, including those of the open transaction.</summary>
        public void ClearHistory()
        {
            undoStack.Clear();
            redoStack.Clear();
            if (CurrentTransaction != null)
                CurrentTransaction.Discarded = true;
        }

        /// <summary>Forgets the redo steps.</summary>
        public void ClearRedo()
        {
            redoStack.Clear();
        }

        public void Undo()
        {
            if (undoStack.Count == 0)
                return;
            UndoTransaction transaction = undoStack.Pop();
            Replay(transaction, true);
            redoStack.Push(transaction);
        }

        public void Redo()
        {
            if (redoStack.Count == 0)
                return;
            UndoTransaction transaction = redoStack.Pop();
            Replay(transaction, false);
            undoStack.Push(transaction);
        }

        private void Replay(UndoTransaction transaction, bool undo)
        {
            replaying = true;
            try
            {
                int n = transaction.Steps.Count;
                for (int i = 0; i < n; i++)
                {
                    var step = transaction.Steps[undo ? n - 1 - i : i];
                    Action action = undo ? step.Key : step.Value;
                    if (action != null)
                        action();
                }
            }
            finally
            {
                replaying = false;
            }
            transaction.Notifications.ForEach(a => a());
        }

        internal void End(UndoTransaction transaction)
        {
            if (transaction != CurrentTransaction)
                return;
            CurrentTransaction = null;
            if (!transaction.Discarded && (transaction.Steps.Count > 0 || transaction.Notifications.Count > 0))
            {
                undoStack.Push(transaction);
                redoStack.Clear();
            }
        }
    }

    /// <summary>One transaction; disposing it ends it and raises TransactionEnd.</summary>
    public class UndoTransaction : IDisposable
    {
        private readonly UndoManager manager;
        private readonly bool outermost;
        private readonly string name;
        private bool ended;

        internal UndoTransaction(UndoManager manager, string name, bool outermost)
        {
            this.manager = manager;
            this.outermost = outermost;
            this.name = name;
        }

        public event EventHandler<UndoEventArgs<string>> TransactionEnd;

        internal List<KeyValuePair<Action, Action>> Steps { get; } = new List<KeyValuePair<Action, Action>>();

        internal List<Action> Notifications { get; } = new List<Action>();

        internal bool Discarded { get; set; }

        public void Dispose()
        {
            if (ended)
                return;
            ended = true;
            if (outermost)
                manager.End(this);
            TransactionEnd?.Invoke(this, new UndoEventArgs<string>(name));
        }
    }
}
