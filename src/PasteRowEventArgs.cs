/*
 * Names the grid row that received at least one pasted value.
 */
using System;

namespace LANNOLOR.CrossSection.Gui
{
    public class PasteRowEventArgs : EventArgs
    {
        public int RowIndex { get; private set; }

        internal PasteRowEventArgs(int rowIndex)
        {
            this.RowIndex = rowIndex;
        }
    }
}
