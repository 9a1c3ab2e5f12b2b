// Stand-in for the unit system's calls (LANNOLOR.Generic.MikeZero.EUMWrapper): a table of the
// items the editor uses (display name, unit sequence, user unit) and of their units (key, factor
// to SI). Conversions go through SI. Each item's user unit is the first of its sequence, the SI
// one, until eumSetItemUserUnit changes it.
using System.Collections.Generic;

namespace LANNOLOR.Generic.MikeZero
{
    public static class EUMWrapper
    {
        private class ItemInfo
        {
            public string Name;
            public eumUnit[] Units;
            public eumUnit UserUnit;

            public ItemInfo(string name, params eumUnit[] units)
            {
                Name = name;
                Units = units;
                UserUnit = units.Length > 0 ? units[0] : eumUnit.eumUUnitUndefined;
            }
        }

        private class UnitInfo
        {
            public string Key;
            public double ToSI;

            public UnitInfo(string key, double toSI)
            {
                Key = key;
                ToSI = toSI;
            }
        }

        private static readonly Dictionary<int, UnitInfo> units = new Dictionary<int, UnitInfo>
        {
            { (int)eumUnit.eumUmeter, new UnitInfo("m", 1.0) },
            { (int)eumUnit.eumUkilometer, new UnitInfo("km", 1000.0) },
            { (int)eumUnit.eumUfeet, new UnitInfo("ft", 0.3048) },
            { (int)eumUnit.eumUm2, new UnitInfo("m^2", 1.0) },
            { (int)eumUnit.eumUft2, new UnitInfo("ft^2", 0.3048 * 0.3048) },
            { (int)eumUnit.eumUm3PerSec, new UnitInfo("m^3/s", 1.0) },
            { (int)eumUnit.eumUft3PerSec, new UnitInfo("ft^3/s", 0.3048 * 0.3048 * 0.3048) },
            { (int)eumUnit.eumUm1d3PerSec, new UnitInfo("m^(1/3)/s", 1.0) }
        };

        private static readonly Dictionary<int, ItemInfo> items = new Dictionary<int, ItemInfo>
        {
            { (int)eumItem.eumIItemUndefined, new ItemInfo("Undefined") },
            { (int)eumItem.eumIWaterLevel, new ItemInfo("Water Level", eumUnit.eumUmeter, eumUnit.eumUfeet) },
            { (int)eumItem.eumIDistance, new ItemInfo("Distance", eumUnit.eumUmeter, eumUnit.eumUkilometer, eumUnit.eumUfeet) },
            { (int)eumItem.eumIFlowArea, new ItemInfo("Flow Area", eumUnit.eumUm2, eumUnit.eumUft2) },
            { (int)eumItem.eumIHydraulicRadius, new ItemInfo("Hydraulic Radius", eumUnit.eumUmeter, eumUnit.eumUfeet) },
            { (int)eumItem.eumIFlowWidth, new ItemInfo("Flow Width", eumUnit.eumUmeter, eumUnit.eumUfeet) },
            { (int)eumItem.eumIFloodedArea, new ItemInfo("Flooded Area", eumUnit.eumUm2, eumUnit.eumUft2) },
            { (int)eumItem.eumIConveyance, new ItemInfo("Conveyance", eumUnit.eumUm3PerSec, eumUnit.eumUft3PerSec) },
            { (int)eumItem.eumIChainage, new ItemInfo("Chainage", eumUnit.eumUmeter, eumUnit.eumUkilometer, eumUnit.eumUfeet) },
            { (int)eumItem.eumIBedResistance, new ItemInfo("Bed Resistance", eumUnit.eumUm1d3PerSec) },
            { (int)eumItem.eumIResistance, new ItemInfo("Resistance", eumUnit.eumUm1d3PerSec) },
            { (int)eumItem.eumIHeight, new ItemInfo("Height", eumUnit.eumUmeter, eumUnit.eumUfeet) },
            { (int)eumItem.eumIHorizontalDistance, new ItemInfo("Horizontal Distance", eumUnit.eumUmeter, eumUnit.eumUfeet) }
        };

        /// <summary>
        /// The item's display name, e.g. "Water Level"; empty for an unknown item.
        /// </summary>
        public static bool eumGetItemTypeKey(int item, out string key)
        {
            ItemInfo info;
            key = items.TryGetValue(item, out info) ? info.Name : string.Empty;
            return info != null;
        }

        /// <summary>
        /// The unit's display key, e.g. "m^2"; empty for an unknown unit.
        /// </summary>
        public static bool eumGetUnitKey(int unit, out string key)
        {
            UnitInfo info;
            key = units.TryGetValue(unit, out info) ? info.Key : string.Empty;
            return info != null;
        }

        public static bool eumGetItemUserUnit(int item, out int unit)
        {
            ItemInfo info;
            unit = items.TryGetValue(item, out info) ? (int)info.UserUnit : (int)eumUnit.eumUUnitUndefined;
            return info != null;
        }

        /// <summary>
        /// The seq-th unit (from 1) of the item's unit sequence and its key; the first is the SI
        /// unit values are stored in.
        /// </summary>
        public static bool eumGetItemUnitSeq(int item, int seq, out int unit, out string key)
        {
            ItemInfo info;
            if (items.TryGetValue(item, out info) && seq >= 1 && seq <= info.Units.Length)
            {
                unit = (int)info.Units[seq - 1];
                key = units[unit].Key;
                return true;
            }

            unit = (int)eumUnit.eumUUnitUndefined;
            key = string.Empty;
            return false;
        }

        /// <summary>
        /// Makes unit, one of the item's unit sequence, the item's user unit.
        /// </summary>
        public static bool eumSetItemUserUnit(int item, int unit)
        {
            ItemInfo info;
            if (!items.TryGetValue(item, out info) || !HasUnit(info, unit))
                return false;

            info.UserUnit = (eumUnit)unit;
            return true;
        }

        /// <summary>
        /// Converts value given in unit into the item's user unit; false, leaving the value as it
        /// is, when the unit is not one of the item's.
        /// </summary>
        public static bool eumConvertToUserUnit(int item, int unit, double value, out double result)
        {
            ItemInfo info;
            if (!items.TryGetValue(item, out info) || !HasUnit(info, unit) || info.UserUnit == eumUnit.eumUUnitUndefined)
            {
                result = value;
                return false;
            }

            result = value * units[unit].ToSI / units[(int)info.UserUnit].ToSI;
            return true;
        }

        /// <summary>
        /// Converts value given in the item's user unit into unit; false, leaving the value as it
        /// is, when the unit is not one of the item's.
        /// </summary>
        public static bool eumConvertFromUserUnit(int item, int unit, double value, out double result)
        {
            ItemInfo info;
            if (!items.TryGetValue(item, out info) || !HasUnit(info, unit) || info.UserUnit == eumUnit.eumUUnitUndefined)
            {
                result = value;
                return false;
            }

            result = value * units[(int)info.UserUnit].ToSI / units[unit].ToSI;
            return true;
        }

        private static bool HasUnit(ItemInfo info, int unit)
        {
            return System.Array.IndexOf(info.Units, (eumUnit)unit) >= 0;
        }
    }
}
