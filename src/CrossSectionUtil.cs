/*
 * Static helpers for a WinForms cross-section GUI. They cover Win32 interop for sending window
 * messages, polling key state and reading the focused window, and registered message IDs used to
 * query the host's main window. They also format EUM item and unit labels, convert points between
 * projections, analyse grid selections and interpolate linearly. No state is kept between calls,
 * and each message-ID property registers its name again on every read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LANNOLOR.Generic.MikeZero;
using System.Diagnostics;
using LANNOLOR.Mike1D.CrossSectionModule;
using LANNOLOR.MapSuite.Core;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.CrossSection.Gui
{
    public class CrossSectionUtil
    {
        public const int VK_CONTROL = 0x11; //control key code
        public const int VK_ALT = 0x12; //ALT key code
        public const int WM_KEYDOWN = 0x100; //WM_KEYDOWN message code
        public const int WM_KEYUP = 0x101; //WM_KEYUP message code
        public const int WM_CUT = 0x300; //WM_CUT message code
        public const int WM_COPY = 0x301; //WM_COPY message code
        public const int WM_PASTE = 0x302; //WM_PASTE message code
        public const int WM_CLEAR = 0x303; //WM_CLEAR message code

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hwnd, uint wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// This overload lets the receiving window write text into a buffer the caller allocated,
        /// which is how GetProjectResultRoot reads the folder back.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hwnd, uint wMsg, System.Text.StringBuilder wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetAsyncKeyState", CharSet = CharSet.Auto)]
        private static extern short getAsyncKeyState(int nVirtKey);

        // Registered message from message thread
        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessage")]
        private static extern uint RegisterWindowMessage(string message);
        [DllImport("user32.dll", EntryPoint = "GetFocus")]
        public static extern IntPtr GetFocus();

        public static bool GetAsyncKeyState(int nVirtKey)
        {
            // Only the high-order bit (0x8000) of the native result is tested; it is set when the
            // key is down at the moment of the call.
            return Convert.ToBoolean(getAsyncKeyState(nVirtKey) & 0x8000);
        }

        /// <summary>
        /// The MIKEZeroSeviceMessageID.
        /// </summary>
        public static uint MIKEZeroSwitchBoardSeviceID
        {
            // RegisterWindowMessage returns the same ID for the same string within a session, so
            // this matches whatever any other process registers under that name.
            get { return RegisterWindowMessage("MIKEZeroSwitchBoardSevice"); }
        }

        public static uint MMIKEZeroResultFolderID
        {
            get { return RegisterWindowMessage("MZM_RESULTFOLDER"); }
        }

        public static uint MIKEZeroOpenFileID
        {
            get { return RegisterWindowMessage("MZM_OPEN_FILE"); }
        }

        /// <summary>
        /// Sends the result-folder message to this process's main window with a 256-character
        /// buffer. On a zero return it copies the buffer into strFolder and returns true; otherwise
        /// it returns false and leaves strFolder as it was.
        /// </summary>
        public static bool GetProjectResultRoot(ref string strFolder)
        {
            int BUFSIZE = 256;
            StringBuilder buffer = new StringBuilder(BUFSIZE);
            // Pre-filling with NUL characters gives the buffer a length of 256 before the native
            // side writes into it.
            for (int i = 0; i < BUFSIZE; i++)
                buffer.Append((char)0);

            IntPtr ret = SendMessage(Process.GetCurrentProcess().MainWindowHandle, MMIKEZeroResultFolderID, buffer, IntPtr.Zero);
            if (ret == IntPtr.Zero && buffer.Length > 0)
            {
                strFolder = buffer.ToString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Produces "ItemKey: [UnitKey]". If either the item or the unit is undefined, it returns
        /// an empty string without querying EUM.
        /// </summary>
        public static string GetEumItemString(eumItem item, eumUnit unit)
        {
            if (item == eumItem.eumIItemUndefined || unit == eumUnit.eumUUnitUndefined)
                return string.Empty;

            string strItem, strUnit;
            EUMWrapper.eumGetItemTypeKey((int)item, out strItem);
            EUMWrapper.eumGetUnitKey((int)unit, out strUnit);
            return string.Format("{0}: [{1}]", strItem, strUnit);
        }

        public static string GetEumItemString(eumItem item)
        {
            if (item == eumItem.eumIItemUndefined)
                return string.Empty;

            int unit;
            // Looks up the unit currently chosen for the item as its user unit and uses that in
            // the label.
            EUMWrapper.eumGetItemUserUnit((int)item, out unit);
            return GetEumItemString(item, (eumUnit)unit);
        }

        public static int GetEumBaseUnitId(eumItem item)
        {
            int unitId;
            string unitKey;
            // Reads position 1 in the item's unit sequence and returns only its ID; the key is
            // discarded.
            EUMWrapper.eumGetItemUnitSeq((int)item, 1, out unitId, out unitKey);
            return unitId;
        }

        /// <summary>
        /// Converts a point from the display (external) projection to the model (internal) one
        /// when toModel, else back. With no projection the point is returned as it is.
        /// </summary>
        public static PointShape ProjectionConvert(PointShape p, bool toModel, PrjProjection proj)
        {
            // With no projection, the same point instance is returned unchanged.
            if (proj == null)
                return p;

            return toModel ? proj.ConvertToInternalProjection(p) : proj.ConvertToExternalProjection(p);
        }

        /// <summary>
        /// Returns the DataBoundItem of each row in which every column has a selected cell. For
        /// example, with three columns, a row with cells 0, 1 and 2 selected is included, while a
        /// row with only cell 1 selected is not.
        /// </summary>
        public static List<object> IsFullRowSelect(DataGridView grid)
        {
            DataGridViewSelectedCellCollection cells = grid.SelectedCells;
            List<object> rows = new List<object>();
            Dictionary<int, HashSet<int>> myDict = new Dictionary<int, HashSet<int>>();
            foreach (DataGridViewCell cell in cells)
            {
                // The per-row HashSet counts each column once, however the selected cells are
                // enumerated.
                if (myDict.ContainsKey(cell.RowIndex))
                    myDict[cell.RowIndex].Add(cell.ColumnIndex);
                else
                    myDict.Add(cell.RowIndex, new HashSet<int>(new int[] { cell.ColumnIndex }));
            }

            foreach (int key in myDict.Keys)
            {
                if (myDict[key].Count == grid.ColumnCount)
                    rows.Add(grid.Rows[key].DataBoundItem);
            }

            return rows;
        }
        public static double InterpolValueAtX(double X, double X1, double X2, double val1, double val2)
        {
            // Example: X1=0, X2=10, val1=2, val2=6 and X=5 gives 4/10*5+2 = 4. X outside [X1, X2]
            // extrapolates along the same line.
            return ((val2 - val1) / (X2 - X1) * (X - X1) + val1);
        }
    }
}
