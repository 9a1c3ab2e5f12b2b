/*
 * Gates document saving on a license. The constructor hooks the cross-section list's
 * CanSaveDocument check, starts a five-minute WinForms timer and requests a license once. While a
 * license is held, each tick reconfirms it and clears the flag on a nonzero result; RequestLicense
 * is only called from Initialize, so a lost license is not requested again. Without a license,
 * saving is refused once the list holds more than ten cross sections.
 */
using System;
using System.Windows.Forms;
using LANNOLOR.CrossSection.Data;
using LANNOLOR.CrossSection.Gui.Properties;

namespace LANNOLOR.CrossSection.Gui
{
    internal class LicenseManager
    {
        private const int NO_DEMO_CROSSSECTIONS = 10;
        internal const string SP_LoseLicense = "LicenseManager_LoseLicense";
        /// <summary>
        /// Milliseconds: 300000 ms is five minutes.
        /// </summary>
        private const int interval = 300000;

        private CrossSectionObjectList root;
        private CrossSectionController controller;
        private Timer timer = new Timer();
        private bool haveLicense = false;

        public LicenseManager(CrossSectionController controller)
        {
            this.controller = controller;
            root = controller.m_General.Pfs;

            Initialize();
        }

        private void Initialize()
        {
            // Any exception is shown to the user and swallowed. haveLicense then stays false, so
            // the demo limit applies.
            try
            {
                root.CanSaveDocument += CanSaveDocument;

                timer.Interval = interval;
                timer.Tick += timer_Tick;
                timer.Start();

                RequestLicense();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Avoid nested.
            timer.Stop();

            // Reconfirmation only runs while a license is held.
            if (haveLicense)
            {
                int res = LicenseWrapperSimple.ConfirmAllLicensesWin();
                if (res != 0)
                {
                    haveLicense = false;
                }
            }

            timer.Start();
        }

        private string GetLicenseModuleName()
        {
            return "M11CS";
        }

        private bool RequestLicenseCore()
        {
            int startTimer = 1;
            string moduleName = GetLicenseModuleName();

            // After the wrapper's offset, zero means the license was granted.
            int res = LicenseWrapperSimple.RequestLicenseWin(111, moduleName, "", 2017, 0, 0, 0, string.Empty, string.Empty, startTimer);
            return res == 0;
        }

        private bool RequestLicense()
        {
            // A held license is not requested twice.
            if (!haveLicense)
            {
                haveLicense = RequestLicenseCore();
            }

            return haveLicense;
        }

        private bool HaveLicense()
        {
            return haveLicense;
        }

        /// <summary>
        /// Releases the module only if it is held. The timer is stopped either way.
        /// </summary>
        internal void ReleaseLockedLicenses()
        {
            if (haveLicense)
            {
                LicenseWrapperSimple.ReleaseLicenseWin(GetLicenseModuleName(), "");
            }

            timer.Stop();
        }

        private bool NoOfDemoCrossSectionsExceeded(out int limit)
        {
            limit = NO_DEMO_CROSSSECTIONS;
            // With no license, ten cross sections may be saved but eleven are refused.
            return !haveLicense && root.Count > limit;
        }

        public bool CanSaveDocument(out string message)
        {
            // Returns true with an empty message unless the demo limit is exceeded. In that case
            // it returns false with the resource text.
            bool hasLicense = true;

            int tmpLimit;
            hasLicense &= !NoOfDemoCrossSectionsExceeded(out tmpLimit);

            if (hasLicense)
            {
                message = string.Empty;
                return true;
            }

            message = Resources.LicenseManager_CannotSave;
            return false;
        }
    }
}
