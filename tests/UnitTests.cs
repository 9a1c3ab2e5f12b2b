/*
 * Exercises the cross-section dialogs and helpers through their real controls, checking that
 * values are shown and typed in the user's chosen unit and stored in the base unit. The water
 * level and chainage units are changed with SetUserUnit, and that setting outlives each test, so
 * every test that changes it puts it back to meters in a finally block. Forms are found by control
 * name with Dialogs.Find. The last test converts a point between the two projection strings
 * declared at the top.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.CrossSection.Gui;
using LANNOLOR.Generic.MikeZero;
using LANNOLOR.MapSuite.Core;
using Xunit;

namespace LANNOLOR.CrossSection.Tests
{
    public class UnitTests
    {
        /// <summary>
        /// UTM zone 32N definition, used as the internal (stored) projection in the conversion
        /// test.
        /// </summary>
        private const string Utm32N = "PROJCS[\"WGS 84 / UTM zone 32N\",GEOGCS[\"WGS 84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]],PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"latitude_of_origin\",0],PARAMETER[\"central_meridian\",9],PARAMETER[\"scale_factor\",0.9996],PARAMETER[\"false_easting\",500000],PARAMETER[\"false_northing\",0],UNIT[\"metre\",1]]";
        /// <summary>
        /// Geographic WGS 84 definition, used as the external (displayed) projection.
        /// </summary>
        private const string Wgs84 = "GEOGCS[\"WGS 84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]";

        /// <summary>
        /// Types text into one cell as a user would. BeginEdit must come before EditingControl is
        /// read, and the result of EndEdit shows whether the grid accepted the value.
        /// </summary>
        private static bool Edit(DataGridView grid, int column, int row, string text)
        {
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            return grid.EndEdit();
        }

        /// <summary>
        /// The assert fails the test at once if the unit cannot be set for that item.
        /// </summary>
        private static void SetUserUnit(eumItem item, eumUnit unit)
        {
            Assert.True(EUMWrapper.eumSetItemUserUnit((int)item, (int)unit));
        }

        [Fact]
        public void LevelGridShowsAndTakesTypedLevelsInTheUserUnit()
        {
            var form = new ProcDataLevelsForm { Levels = new[] { 1.0, 2.0 } };
            SetUserUnit(eumItem.eumIWaterLevel, eumUnit.eumUfeet);
            try
            {
                // The form is shown and pending messages are handled before the grid is read.
                form.Show();
                Application.DoEvents();
                var grid = Dialogs.Find<MSDataGridView>(form, "gridLevel");
                // A stored level of 1.0 m is displayed as 1 / 0.3048 ≈ 3.281 ft.
                Assert.Equal("3.281", grid[0, 0].FormattedValue);
                Assert.True(Edit(grid, 0, 0, "10"));
                // Typing 10 ft stores 10 × 0.3048 = 3.048 m.
                Assert.Equal(3.048, form.Levels[0], 9);
                Assert.Equal("10", grid[0, 0].FormattedValue);
                Assert.True(Edit(grid, 0, 1, "6.562"));
                // An exact match is expected. Typing back the displayed text must leave the stored
                // 2.0 unchanged, rather than giving 6.562 × 0.3048 = 2.0000976.
                Assert.Equal(2.0, form.Levels[1]);
            }
            finally
            {
                SetUserUnit(eumItem.eumIWaterLevel, eumUnit.eumUmeter);
                form.Dispose();
            }
        }

        [Fact]
        public void ItemStringNamesTheItemAndItsUserUnit()
        {
            // Expects the default unit of meters, which relies on the other tests restoring it.
            Assert.Equal("Water Level: [m]", CrossSectionUtil.GetEumItemString(eumItem.eumIWaterLevel));
            Assert.Equal(string.Empty, CrossSectionUtil.GetEumItemString(eumItem.eumIItemUndefined));
        }

        [Fact]
        public void ChainageBoxesShowAndReadTheUserUnit()
        {
            SetUserUnit(eumItem.eumIChainage, eumUnit.eumUkilometer);
            try
            {
                var copy = new CopyCrossSectionForm { FromChainage = 2500 };
                var to = Dialogs.Find<UnitTextBox>(copy, "txtToChainage");
                // A FromChainage of 2500 m shows as 2.5 km in the "to" box.
                Assert.Equal("2.5", to.Text);
                Assert.Equal("Chainage: [km]", to.UnitToolTip);
                to.Text = "3";
                Assert.Equal(3000, copy.ToChainage, 9);
                to.Text = "three";
                // Text that does not parse reads back as a chainage of 0.
                Assert.Equal(0, copy.ToChainage);
            }
            finally
            {
                SetUserUnit(eumItem.eumIChainage, eumUnit.eumUmeter);
            }
        }

        [Fact]
        public void BulkEditorUnitBoxRefusesText()
        {
            var form = new EditCrossSectionForm();
            try
            {
                form.Show();
                Application.DoEvents();
                var datum = Dialogs.Find<UnitTextBox>(form, "unitTextBoxDatum");
                var other = Dialogs.Find<ComboBox>(form, "comboBoxRadius");
                Assert.True(datum.Focus());
                datum.Text = "abc";
                // While the box holds "abc", focus cannot move to another control. It can move
                // once the text parses.
                Assert.False(other.Focus());
                Assert.True(datum.Focused);
                datum.Text = "12.5";
                Assert.True(other.Focus());
                Assert.Equal(12.5, datum.GetValue(), 9);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void BulkEditorCombosListTheirChoicesByName()
        {
            var form = new EditCrossSectionForm();
            Func<string, string[]> texts = name =>
            {
                var combo = Dialogs.Find<ComboBox>(form, name);
                return combo.Items.Cast<object>().Select(combo.GetItemText).ToArray();
            };
            Assert.Equal(new[] { "Hydraulic Radius", "Resistance Radius" }, texts("comboBoxRadius"));
            Assert.Equal(new[] { "Strickler", "Strickler KN", "Manning", "Van Wijngaarden De Bruin", "Blasius" }, texts("comboBoxResistanceType"));
            Assert.Equal(new[] { "Single Value", "High Low Flow", "High Low Flow Version 2" }, texts("comboBoxDistribution"));
            // The combo holds enum values, so SelectedValue is compared with the enum member
            // rather than with its display text.
            Assert.Equal(LANNOLOR.Mike1D.Generic.ResistanceDistribution.SingleValue, Dialogs.Find<ComboBox>(form, "comboBoxDistribution").SelectedValue);
            form.Dispose();
        }

        [Fact]
        public void ProjectionConvertLeavesPointsWithoutProjectionAndConvertsWithOne()
        {
            var p = new ThinkGeo.MapSuite.Core.PointShape(500000, 0);
            // With no projection, the same point instance comes back.
            Assert.Same(p, CrossSectionUtil.ProjectionConvert(p, false, null));
            var proj = new PrjProjection { InternalProjectionParametersString = Utm32N, ExternalProjectionParametersString = Wgs84 };
            var shown = CrossSectionUtil.ProjectionConvert(p, false, proj);
            // Easting 500000 at northing 0 lies on the zone's central meridian, 9°, at the
            // equator.
            Assert.Equal(9, shown.X, 6);
            Assert.Equal(0, shown.Y, 6);
            // Passing true converts from displayed to stored coordinates: 10° on the equator gives
            // an easting of about 611280.65 m.
            var back = CrossSectionUtil.ProjectionConvert(new ThinkGeo.MapSuite.Core.PointShape(10, 0), true, proj);
            Assert.Equal(611280.65, back.X, 2);
        }
    }
}
