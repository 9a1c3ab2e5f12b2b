/*
 * Exposes native license-client entry points through thin static wrappers. The wrappers turn
 * StringBuilder buffers into strings and narrow long arguments to the int the native signatures
 * take. RequestLicenseWin adjusts the native result with a second import from another library
 * before returning it.
 */
using LANNOLOR.DHIfl;
using System.Runtime.InteropServices;
using System.Text;

namespace LANNOLOR.CrossSection.Gui
{
    internal static class LicenseWrapperSimple
    {
        /// <summary>
        /// The DLL is located by the standard DllImport search when one of its functions is first
        /// called.
        /// </summary>
        private const string LicPath = "LicManCliWrapper2004.dll";

        #region P/invoke

        /// <summary>
        /// Bound to the Lic_ErrorCode entry point. Only RequestLicenseWin uses it, to offset the
        /// request result.
        /// </summary>
        [DllImport("ams2004.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "Lic_ErrorCode")]
        private static extern int _mzIntScramble(int x);

        [DllImport(LicPath, CharSet = CharSet.Ansi, EntryPoint = "ConfirmAllLicensesWin")]
        private static extern int _ConfirmAllLicensesWin();

        [DllImport(LicPath, CharSet = CharSet.Ansi, EntryPoint = "GetErrMsg")]
        private static extern int _GetErrMsg(int errNum, StringBuilder errMsg);

        [DllImport(LicPath, CharSet = CharSet.Ansi, EntryPoint = "ReleaseAllLicensesWin")]
        private static extern void _ReleaseAllLicensesWin();

        /// <summary>
        /// This overload is bound to the native ReleaseLicenseWin entry point, and the
        /// ReleaseLicenseWin wrapper calls it.
        /// </summary>
        [DllImport(LicPath, CharSet = CharSet.Ansi, EntryPoint = "ReleaseLicenseWin")]
        private static extern void _ReleaseAllLicensesWin(string moduleName, string subModuleName);

        [DllImport(LicPath, CharSet = CharSet.Ansi, EntryPoint = "RequestLicenseWin")]
        private static extern int _RequestLicenseWin(int rndNum, string moduleName, string subModuleName, int versionMajor, int versionMinor, int maxNode1, int maxNode2, string maxNode3, string maxNode4, int startTimer);

        [DllImport(LicPath, CharSet = CharSet.Ansi, EntryPoint = "GetMaxNodesByModuleName")]
        private static extern int _GetMaxNodesByModuleName(string moduleName, out long maxNode1, out long maxNode2, StringBuilder maxNode3, StringBuilder maxNode4);

        #endregion

        #region Wrappers

        internal static int ConfirmAllLicensesWin()
        {
            int result = _ConfirmAllLicensesWin();
            return result;
        }

        /// <summary>
        /// The native side writes the message into a 256-character buffer.
        /// </summary>
        internal static int GetErrMsg(int errNum, out string errMsg)
        {
            StringBuilder sb = new StringBuilder(256);
            int result = _GetErrMsg(errNum, sb);
            errMsg = sb.ToString();
            return result;
        }

        internal static void ReleaseAllLicensesWin()
        {
            _ReleaseAllLicensesWin();
        }

        internal static void ReleaseLicenseWin(string moduleName, string subModuleName)
        {
            _ReleaseAllLicensesWin(moduleName, subModuleName);
        }

        internal static int RequestLicenseWin(int rndNum, string moduleName, string subModuleName, long versionMajor,
            long versionMinor, long maxNode1, long maxNode2, string maxNode3, string maxNode4, int startTimer)
        {
            // The long arguments are cast to int. In the default unchecked context, values beyond
            // the int range wrap.
            int result = _RequestLicenseWin(rndNum, moduleName, subModuleName, (int)versionMajor, (int)versionMinor, (int)maxNode1, (int)maxNode2, maxNode3, maxNode4, startTimer);
            // The result becomes zero only when the native value equals the value _mzIntScramble
            // returns for the same rndNum.
            result -= _mzIntScramble(rndNum);
            return result;
        }

        internal static void GetMaxNodesByModuleName(string moduleName, out long maxNode1, out long maxNode2, out string maxNode3, out string maxNode4)
        {
            // Each string output gets a 256-character buffer.
            StringBuilder value3 = new StringBuilder(256), value4 = new StringBuilder(256);
            _GetMaxNodesByModuleName(moduleName, out maxNode1, out maxNode2, value3, value4);
            maxNode3 = value3.ToString();
            maxNode4 = value4.ToString();
        }

        #endregion
        /// <summary>
        /// Created once during the class's static initialization. Nothing in this class reads it.
        /// </summary>
        private static LANNOLORImportBase _dmyImportBase = new LANNOLORImportBase();
    }
}
