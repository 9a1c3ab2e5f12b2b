/*
 * Lets a PasteAddRow handler report the row it added; -1 means use the default.
 */
using System;

namespace LANNOLOR.CrossSection.Gui
{
    public class PasteAddRowEventArgs : EventArgs
    {
        public int RowIndex { get; set; }

        internal PasteAddRowEventArgs()
        {
            this.RowIndex = -1;
        }
    }
}
