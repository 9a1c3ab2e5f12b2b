// Stand-in for DevExpress.XtraEditors.DataNavigator as CrossSectionGeometryControl and
// ProcDataLevelsForm use it: a row of small buttons, one per visible standard button and one per
// custom button. A click raises ButtonClick and, unless the handler sets Handled, does the
// button's own action on the BindingSource given as DataSource.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The kind of a navigator button. A standard button's image index is its kind's value, so
    /// image index 6 is the append image.
    /// </summary>
    public enum NavigatorButtonType
    {
        First,
        PrevPage,
        Prev,
        Next,
        NextPage,
        Last,
        Append,
        Remove,
        EndEdit,
        CancelEdit,
        Custom
    }

    public class DataNavigator : Control
    {
        // Glyph and tool tip of each image index.
        private static readonly string[] Glyphs = { "|<", "<<", "<", ">", ">>", ">|", "+", "-", "v", "x" };
        private static readonly string[] Hints =
        {
            "First", "Previous page", "Previous", "Next", "Next page", "Last", "Append", "Remove",
            "End edit", "Cancel edit"
        };

        // Rows moved by the page buttons.
        private const int PageSize = 10;

        private readonly List<Button> buttonControls = new List<Button>();
        private readonly ToolTip toolTip = new ToolTip();

        public DataNavigator()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Appearance = new NavigatorAppearance(this);
            Buttons = new NavigatorButtons(this);
            CustomButtons = new NavigatorCustomButtons(this);
            UpdateButtons();
        }

        public event NavigatorButtonClickEventHandler ButtonClick;

        public NavigatorAppearance Appearance { get; private set; }

        public NavigatorButtons Buttons { get; private set; }

        public NavigatorCustomButtons CustomButtons { get; private set; }

        /// <summary>
        /// The BindingSource the buttons act on.
        /// </summary>
        public object DataSource { get; set; }

        /// <summary>
        /// DataMember is stored but never read in this stub, whereas the library's navigator binds
        /// to the list it names within DataSource.
        /// </summary>
        public string DataMember { get; set; }

        public bool ShowToolTips
        {
            get { return toolTip.Active; }
            set { toolTip.Active = value; }
        }

        /// <summary>
        /// Makes one button control per visible button, standard buttons first.
        /// </summary>
        internal void UpdateButtons()
        {
            foreach (var control in buttonControls)
            {
                Controls.Remove(control);
                control.Dispose();
            }
            buttonControls.Clear();

            var buttons = new List<NavigatorButton>(Buttons.All);
            buttons.AddRange(CustomButtons);
            foreach (var button in buttons)
            {
                if (!button.Visible)
                    continue;
                var control = new Button();
                control.Tag = button;
                control.Margin = Padding.Empty;
                if (button.ImageIndex >= 0 && button.ImageIndex < Glyphs.Length)
                {
                    control.Text = Glyphs[button.ImageIndex];
                    toolTip.SetToolTip(control, Hints[button.ImageIndex]);
                }
                control.Click += (sender, e) => OnButtonClick((NavigatorButton)((Control)sender).Tag);
                buttonControls.Add(control);
                Controls.Add(control);
            }
            PerformLayout();
        }

        protected override Size DefaultSize
        {
            get { return new Size(200, 24); }
        }

        internal void ApplyAppearance()
        {
            BackColor = Appearance.Options.UseBackColor ? Appearance.BackColor : Color.Empty;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Square buttons side by side from the left.
            int size = ClientSize.Height;
            for (int i = 0; i < buttonControls.Count; i++)
                buttonControls[i].SetBounds(i * size, 0, size, size);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }

        private void OnButtonClick(NavigatorButton button)
        {
            var e = new NavigatorButtonClickEventArgs(button);
            ButtonClick?.Invoke(this, e);
            if (!e.Handled)
                DoAction(button.ButtonType);
        }

        private void DoAction(NavigatorButtonType type)
        {
            // Only a BindingSource is acted on in this stub, so a DataTable or list given directly
            // makes every button do nothing. The library's navigator also works with such sources.
            var source = DataSource as BindingSource;
            if (source == null)
                return;
            switch (type)
            {
                case NavigatorButtonType.First:
                    source.MoveFirst();
                    break;
                case NavigatorButtonType.PrevPage:
                    source.Position = Math.Max(source.Position - PageSize, 0);
                    break;
                case NavigatorButtonType.Prev:
                    source.MovePrevious();
                    break;
                case NavigatorButtonType.Next:
                    source.MoveNext();
                    break;
                case NavigatorButtonType.NextPage:
                    source.Position = Math.Min(source.Position + PageSize, source.Count - 1);
                    break;
                case NavigatorButtonType.Last:
                    source.MoveLast();
                    break;
                case NavigatorButtonType.Append:
                    source.AddNew();
                    // The new row becomes current (Mono's AddNew leaves the position as it was).
                    source.Position = source.Count - 1;
                    break;
                case NavigatorButtonType.Remove:
                    // Like the other buttons, nothing to do on an empty list.
                    if (source.Count > 0)
                        source.RemoveCurrent();
                    break;
                case NavigatorButtonType.EndEdit:
                    source.EndEdit();
                    break;
                case NavigatorButtonType.CancelEdit:
                    source.CancelEdit();
                    break;
            }
        }
    }

    public class NavigatorButton
    {
        private bool visible = true;

        internal NavigatorButton(NavigatorButtonType buttonType, int imageIndex)
        {
            ButtonType = buttonType;
            ImageIndex = imageIndex;
        }

        public NavigatorButtonType ButtonType { get; private set; }

        public int ImageIndex { get; private set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (Owner != null)
                    Owner.UpdateButtons();
            }
        }

        internal DataNavigator Owner { get; set; }
    }

    /// <summary>
    /// A button with no action of its own; its image index chooses its image.
    /// </summary>
    public class NavigatorCustomButton : NavigatorButton
    {
        public NavigatorCustomButton(int index, int imageIndex)
            : base(NavigatorButtonType.Custom, imageIndex)
        {
        }
    }

    public class NavigatorButtons
    {
        internal NavigatorButtons(DataNavigator owner)
        {
            All = new NavigatorButton[(int)NavigatorButtonType.Custom];
            for (int i = 0; i < All.Length; i++)
                All[i] = new NavigatorButton((NavigatorButtonType)i, i) { Owner = owner };
        }

        public NavigatorButton First { get { return All[(int)NavigatorButtonType.First]; } }

        public NavigatorButton PrevPage { get { return All[(int)NavigatorButtonType.PrevPage]; } }

        public NavigatorButton Prev { get { return All[(int)NavigatorButtonType.Prev]; } }

        public NavigatorButton Next { get { return All[(int)NavigatorButtonType.Next]; } }

        public NavigatorButton NextPage { get { return All[(int)NavigatorButtonType.NextPage]; } }

        public NavigatorButton Last { get { return All[(int)NavigatorButtonType.Last]; } }

        public NavigatorButton Append { get { return All[(int)NavigatorButtonType.Append]; } }

        public NavigatorButton Remove { get { return All[(int)NavigatorButtonType.Remove]; } }

        public NavigatorButton EndEdit { get { return All[(int)NavigatorButtonType.EndEdit]; } }

        public NavigatorButton CancelEdit { get { return All[(int)NavigatorButtonType.CancelEdit]; } }

        internal NavigatorButton[] All { get; private set; }
    }

    public class NavigatorCustomButtons : List<NavigatorCustomButton>
    {
        private readonly DataNavigator owner;

        internal NavigatorCustomButtons(DataNavigator owner)
        {
            this.owner = owner;
        }

        public new void AddRange(IEnumerable<NavigatorCustomButton> buttons)
        {
            foreach (var button in buttons)
            {
                button.Owner = owner;
                Add(button);
            }
            owner.UpdateButtons();
        }
    }

    public class NavigatorAppearance
    {
        private readonly DataNavigator owner;
        private Color backColor;

        internal NavigatorAppearance(DataNavigator owner)
        {
            this.owner = owner;
            Options = new NavigatorAppearanceOptions(owner);
        }

        public Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                owner.ApplyAppearance();
            }
        }

        public NavigatorAppearanceOptions Options { get; private set; }
    }

    public class NavigatorAppearanceOptions
    {
        private readonly DataNavigator owner;
        private bool useBackColor;

        internal NavigatorAppearanceOptions(DataNavigator owner)
        {
            this.owner = owner;
        }

        public bool UseBackColor
        {
            get { return useBackColor; }
            set
            {
                useBackColor = value;
                owner.ApplyAppearance();
            }
        }
    }

    public class NavigatorButtonClickEventArgs : EventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButton button)
        {
            Button = button;
        }

        public NavigatorButton Button { get; private set; }

        /// <summary>
        /// Set by a handler to stop the button's own action.
        /// </summary>
        public bool Handled { get; set; }
    }

    public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);
}
