using System;
using System.ComponentModel;
using System.Windows.Forms;
using LANNOLOR.Generic.MikeZero;

namespace LANNOLOR.CrossSection.Gui
{
    /// <summary>
    /// Text box for a value of a unit item. The text is in the item's user unit; GetValue and
    /// SetValue work in the unit values are stored in (the first of the item's unit sequence).
    /// An undefined item converts nothing.
    /// </summary>
    public class UnitTextBox : TextBox
    {
        private eumItem _EUMItem = eumItem.eumIItemUndefined;

        public eumItem EUMItem
        {
            get { return _EUMItem; }
            set { _EUMItem = value; }
        }

        /// <summary>
        /// When set, text that is not a number is refused when the box is validated.
        /// </summary>
        public bool InvokeValidation { get; set; }

        /// <summary>
        /// The item and its user unit, e.g. "Height: [m]"; empty for an undefined item.
        /// </summary>
        public string UnitToolTip
        {
            get { return CrossSectionUtil.GetEumItemString(_EUMItem); }
        }

        /// <summary>
        /// The number in the box converted to the stored unit; 0 when the text is not a number.
        /// A null provider reads the text in the current culture.
        /// </summary>
        public double GetValue(IFormatProvider provider = null)
        {
            double value;
            if (!double.TryParse(Text, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, provider, out value))
                return 0;

            EUMWrapper.eumConvertFromUserUnit((int)_EUMItem, CrossSectionUtil.GetEumBaseUnitId(_EUMItem), value, out value);
            return value;
        }

        /// <summary>
        /// Shows value, given in the stored unit, in the user unit with format.
        /// </summary>
        public void SetValue(double value, string format)
        {
            EUMWrapper.eumConvertToUserUnit((int)_EUMItem, CrossSectionUtil.GetEumBaseUnitId(_EUMItem), value, out value);
            Text = value.ToString(format);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            double value;
            if (InvokeValidation && !double.TryParse(Text, out value))
                e.Cancel = true;
            base.OnValidating(e);
        }
    }
}
