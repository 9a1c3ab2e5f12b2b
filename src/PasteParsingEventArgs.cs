/*
 * Gives a PasteParsing handler one pasted cell's text and grid position, and receives its parsing
 * decision back.
 */
using System;

namespace LANNOLOR.CrossSection.Gui
{
    public class PasteParsingEventArgs : EventArgs
    {
        public string Text { get; private set; }
        public int RowIndex { get; private set; }
        public int ColumnIndex { get; private set; }

        public bool Ignore { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// After setting Handled, set Ignore or Value to use them as the result; leaving both unset
        /// falls back to default parsing.
        /// </summary>
        public bool Handled { get; set; }

        internal PasteParsingEventArgs(string text, int rowIndex, int columnIndex)
        {
            this.Text = text;
            this.RowIndex = rowIndex;
            this.ColumnIndex = columnIndex;

            this.Ignore = false;
            this.Value = null;
            this.Tag = null;
            this.Handled = false;
        }
    }
}
