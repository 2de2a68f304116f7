/*
 * Keeps each setting as a mutable public static field that other code reads and writes directly.
 * The field initializers double as the reset point: rerunning the type initializer restores all of
 * them. Registration builds its posted lead from four of these fields through aweberParameters.
 */
using System;

namespace BodyFatCalculator
{
    /// <summary>
    /// Program-wide settings. LoadSettings reads them from the gzip-compressed Settings.config and
    /// SaveSettings writes them back; the values here are the defaults of an unbranded copy.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Compared with the applicationID in a loaded file; the tests show that a file naming
        /// another ID is rejected and the defaults are kept.
        /// </summary>
        public static string applicationID = "BodyFatCalculator";
        /// <summary>
        /// A relative name, so it resolves against the process's current directory.
        /// </summary>
        public static string filePath = "Settings.config";

        // A fresh copy is locked and asks for the plain registration.
        public static bool activated = false;
        /// <summary>
        /// Together with reqRegister and embededRegistration, this picks the registration tabs of a
        /// locked copy. Per the tests, register gives the plain page, reqRegister with register off
        /// gives the required page, and embededRegistration gives a register page plus an
        /// activation page.
        /// </summary>
        public static bool register = true;
        public static bool reqRegister = false;
        public static bool embededRegistration = false;
        public static bool adShown = false;
        /// <summary>
        /// Loaded and saved with the rest; in the tests the bottomText shown on linkLabelBottom4
        /// steps on one entry per start and wraps after the seventh.
        /// </summary>
        public static int cycleCount = 0;

        // Placeholder only: a branded Settings.config carries the real key.
        public static string activationKey = "(set by the re-brander)";
        public static string clickBankID = "";

        public static string formName = "Body Fat Calculator";
        public static string companyName = "Body Fat Calculator";
        public static string companySite = "http://www.example.com/";
        public static string emailPrivacy = "http://www.example.com/privacy";
        public static string confirmSite = "http://www.example.com/confirm";
        public static string adTabName = "Diet";
        public static string adURL = "http://www.example.com/ad";
        public static string registerURL = "http://www.example.com/register";
        public static string thankYouURL = "http://www.example.com/thankyou";

        public static string bottomText = "Visit our sponsor";
        public static string bottomText2 = "Visit our sponsor";
        public static string bottomText3 = "Visit our sponsor";
        public static string bottomText4 = "Visit our sponsor";
        public static string bottomText5 = "Visit our sponsor";
        public static string bottomText6 = "Visit our sponsor";
        public static string bottomText7 = "Visit our sponsor";
        public static string bottomSite = "http://www.example.com/sponsor";
        public static string bottomSite2 = "http://www.example.com/sponsor";
        public static string bottomSite3 = "http://www.example.com/sponsor";
        public static string bottomSite4 = "http://www.example.com/sponsor";
        public static string bottomSite5 = "http://www.example.com/sponsor";
        public static string bottomSite6 = "http://www.example.com/sponsor";
        public static string bottomSite7 = "http://www.example.com/sponsor";
        /// <summary>
        /// Static initializers run in textual order, so this copies bottomSite's default once;
        /// later assignments to bottomSite do not change it.
        /// </summary>
        public static string bottomSiteLink = bottomSite;

        // The lead that the registration pages post to the mailing-list service.
        public static string aweberSite = "http://www.aweber.com/scripts/addlead.pl";
        public static string meta_web_form_id = "";
        public static string listname = "bodyfatcalculator";
        /// <summary>
        /// The tests see the name and email typed on the registration page arrive in the posted
        /// lead.
        /// </summary>
        public static string name = "";
        public static string email = "";

        public static string aweberParameters()
        {
            return "meta_web_form_id=" + Uri.EscapeDataString(meta_web_form_id) +
                "&listname=" + Uri.EscapeDataString(listname) +
                "&name=" + Uri.EscapeDataString(name) +
                "&email=" + Uri.EscapeDataString(email);
        }
    }
}
