/*
 * Runs the registration, activation and advertising side of the main form, all driven by the
 * static Settings values. LoadSettings fills Settings from a gzip-compressed XML file and
 * SaveSettings writes them back, so a change made here (activation state, the footer rotation
 * counter) lasts beyond this run only once SaveSettings has been called. SetControls applies the
 * loaded values to the window and moves the footer link rotation on. Disable greys out and blocks
 * the calculator tabs until Activate matches the stored key and calls Enable. Both embedded
 * browsers share one DocumentCompleted handler that sends pages outside the configured sites
 * elsewhere, while HttpPost and isEmail are standalone helpers for form posts and address checks.
 */
namespace BodyFatCalculator
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.IO;
    using System.IO.Compression;
    using System.Xml.Linq;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Handles both activate buttons. The sender tells which one was clicked, so the key is
        /// read from the text box beside it: buttonActivate reads textBoxActivate, and any other
        /// sender reads textBoxActivateOut.
        /// </summary>
        private void buttonActivate_Click(object sender, EventArgs e)
        {
            if (sender.Equals(buttonActivate))
            {
                Activate(textBoxActivate.Text);
            }
            else
            {
                Activate(textBoxActivateOut.Text);
            }
        } // buttonActivate_Click

        /// <summary>
        /// Owner-draw handler attached by Disable. It paints only the tab caption, 3 pixels in from
        /// the top-left of the tab bounds, in GrayText for a disabled page and in the page's
        /// ForeColor otherwise, so locked tabs look greyed and the rest look normal.
        /// </summary>
        private void PageTab_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabControl tp = sender as TabControl;
            TabPage currentTab = tp.TabPages[e.Index];

            // Equals boxes both bools and compares them, which here is the same test as
            // !currentTab.Enabled.
            if (Equals(currentTab.Enabled, false))
            {
                using (var backgroundBrush = new SolidBrush(SystemColors.GrayText))
                {
                    e.Graphics.DrawString(currentTab.Text, currentTab.Font, backgroundBrush, e.Bounds.X + 3, e.Bounds.Y + 3);
                }
            }
            else
            {
                using (var backgroundBrush = new SolidBrush(currentTab.ForeColor))
                {
                    e.Graphics.DrawString(currentTab.Text, currentTab.Font, backgroundBrush, e.Bounds.X + 3, e.Bounds.Y + 3);
                }
            }
        } // PageTab_DrawItem

        /// <summary>
        /// Pairs with the drawing above. Disabling a TabPage does not stop the user picking its
        /// tab, so selecting a disabled page is cancelled here and the current tab stays shown.
        /// </summary>
        private void PageTab_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (Equals(e.TabPage.Enabled, false))
            {
                e.Cancel = true;
            }
        } // PageTab_Selecting

        /// <summary>
        /// Sends parameters as an application/x-www-form-urlencoded POST body and returns the
        /// trimmed response text. It returns null when sending or receiving fails with a
        /// WebException, after showing the error in a message box. Other exception types are not
        /// caught and reach the caller.
        /// </summary>
        private string HttpPost(string uri, string parameters)
        {
            WebRequest webRequest = WebRequest.Create(uri);
            webRequest.ContentType = "application/x-www-form-urlencoded";
            webRequest.Method = "POST";
            // ASCII encoding turns any non-ASCII character into '?', so parameters must already be
            // URL-encoded form text such as name=value pairs joined by '&'.
            byte[] bytes = Encoding.ASCII.GetBytes(parameters);
            Stream os = null;
            try
            {
                // ContentLength must be set before the request stream is opened; the whole body is
                // then written in one call from the byte array.
                webRequest.ContentLength = bytes.Length;
                os = webRequest.GetRequestStream();
                os.Write(bytes, 0, bytes.Length);
            }
            catch (WebException ex)
            {
                MessageBox.Show(ex.Message, "HttpPost: Request error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                // The finally block closes the request stream on both the success and the error
                // path, which completes the request body before GetResponse is called.
                if (os != null)
                {
                    os.Close();
                }
            }
            // In this second phase a non-success HTTP status also surfaces as a WebException, so a
            // 404 or 500 reply shows the message box and yields null rather than the error page
            // text.
            try
            {
                WebResponse webResponse = webRequest.GetResponse();
                if (webResponse == null)
                {
                    return null;
                }
                // Disposing the reader closes the response stream; leading and trailing white
                // space is trimmed from the returned text.
                using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
                {
                    return sr.ReadToEnd().Trim();
                }
            }
            catch (WebException ex)
            {
                MessageBox.Show(ex.Message, "HttpPost: Response error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        } // HttpPost

        /// <summary>
        /// Applies the loaded Settings to the window, so it must run after LoadSettings. It sets
        /// the title and the ad tab caption, then either hides the ad tab and all six footer links
        /// when adShown is false or starts loading adURL. It then advances the footer rotation,
        /// saves it, and hooks both browsers to the shared DocumentCompleted handler.
        /// </summary>
        private void SetControls()
        {
            this.Text = Settings.formName;
            tabPageDiet.Text = Settings.adTabName;
            if (Settings.adShown == false)
            {
                // Removing the page takes the whole ad tab out of the tab strip, unlike Disable,
                // which only greys it out.
                tabControl.TabPages.Remove(tabPageDiet);
                //Bottom Buttons
                linkLabelBottom1.Visible = false;
                linkLabelBottom2.Visible = false;
                linkLabelBottom3.Visible = false;
                linkLabelBottom4.Visible = false;
                linkLabelBottom5.Visible = false;
                linkLabelBottom6.Visible = false;
            }
            else
            {
                // new Uri throws UriFormatException when adURL is not an absolute URI. Navigation
                // runs asynchronously, so the handler attached at the end of this method still
                // sees the page complete.
                webBrowser1.Url = new Uri(Settings.adURL);
            }
            // Footer rotation: cycleCount picks which of seven text/site pairs all six footer
            // links show, then moves on by one, so each call shows the next pair. Trace: a stored
            // count of 2 shows bottomText3 and bottomSite3 and saves 3. A count of 6, or any value
            // outside 0 to 5, shows pair 7 and resets the count to 0.
            if (Settings.cycleCount == 0)
            {
                Settings.cycleCount++;
                linkLabelBottom1.Text = Settings.bottomText;
                linkLabelBottom2.Text = Settings.bottomText;
                linkLabelBottom3.Text = Settings.bottomText;
                linkLabelBottom4.Text = Settings.bottomText;
                linkLabelBottom5.Text = Settings.bottomText;
                linkLabelBottom6.Text = Settings.bottomText;
                // bottomSiteLink records the site paired with the caption now shown on the links.
                Settings.bottomSiteLink = Settings.bottomSite;
            }
            else if (Settings.cycleCount == 1)
            {
                Settings.cycleCount++;
                linkLabelBottom1.Text = Settings.bottomText2;
                linkLabelBottom2.Text = Settings.bottomText2;
                linkLabelBottom3.Text = Settings.bottomText2;
                linkLabelBottom4.Text = Settings.bottomText2;
                linkLabelBottom5.Text = Settings.bottomText2;
                linkLabelBottom6.Text = Settings.bottomText2;
                Settings.bottomSiteLink = Settings.bottomSite2;
            }
            else if (Settings.cycleCount == 2)
            {
                Settings.cycleCount++;
                linkLabelBottom1.Text = Settings.bottomText3;
                linkLabelBottom2.Text = Settings.bottomText3;
                linkLabelBottom3.Text = Settings.bottomText3;
                linkLabelBottom4.Text = Settings.bottomText3;
                linkLabelBottom5.Text = Settings.bottomText3;
                linkLabelBottom6.Text = Settings.bottomText3;
                Settings.bottomSiteLink = Settings.bottomSite3;
            }
            else if (Settings.cycleCount == 3)
            {
                Settings.cycleCount++;
                linkLabelBottom1.Text = Settings.bottomText4;
                linkLabelBottom2.Text = Settings.bottomText4;
                linkLabelBottom3.Text = Settings.bottomText4;
                linkLabelBottom4.Text = Settings.bottomText4;
                linkLabelBottom5.Text = Settings.bottomText4;
                linkLabelBottom6.Text = Settings.bottomText4;
                Settings.bottomSiteLink = Settings.bottomSite4;
            }
            else if (Settings.cycleCount == 4)
            {
                Settings.cycleCount++;
                linkLabelBottom1.Text = Settings.bottomText5;
                linkLabelBottom2.Text = Settings.bottomText5;
                linkLabelBottom3.Text = Settings.bottomText5;
                linkLabelBottom4.Text = Settings.bottomText5;
                linkLabelBottom5.Text = Settings.bottomText5;
                linkLabelBottom6.Text = Settings.bottomText5;
                Settings.bottomSiteLink = Settings.bottomSite5;
            }
            else if (Settings.cycleCount == 5)
            {
                Settings.cycleCount++;
                linkLabelBottom1.Text = Settings.bottomText6;
                linkLabelBottom2.Text = Settings.bottomText6;
                linkLabelBottom3.Text = Settings.bottomText6;
                linkLabelBottom4.Text = Settings.bottomText6;
                linkLabelBottom5.Text = Settings.bottomText6;
                linkLabelBottom6.Text = Settings.bottomText6;
                Settings.bottomSiteLink = Settings.bottomSite6;
            }
            else
            {
                Settings.cycleCount = 0;
                linkLabelBottom1.Text = Settings.bottomText7;
                linkLabelBottom2.Text = Settings.bottomText7;
                linkLabelBottom3.Text = Settings.bottomText7;
                linkLabelBottom4.Text = Settings.bottomText7;
                linkLabelBottom5.Text = Settings.bottomText7;
                linkLabelBottom6.Text = Settings.bottomText7;
                Settings.bottomSiteLink = Settings.bottomSite7;
            } // if
            // Persists the advanced cycleCount at once, so the next run continues the rotation
            // from here.
            SaveSettings();
            // Both browsers share one handler, which tells them apart by sender.
            webBrowserRegister.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
            webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
        } // SetControls

        /// <summary>
        /// Puts the company name on the register page's link label.
        /// </summary>
        private void SetRegister()
        {
            linkLabelCompany1.Text = Settings.companyName;
        }

        /// <summary>
        /// Same as SetRegister, for the link label on the other registration page.
        /// </summary>
        private void SetReqRegister()
        {
            linkLabelCompany2.Text = Settings.companyName;
        }

        /// <summary>
        /// Unlocks the program only when activationKey is exactly equal, case-sensitive, to
        /// Settings.activationKey. On a match the calculator tabs are re-enabled, the registration
        /// pages are removed, the three registration flags are cleared, activated is set, and the
        /// new state is saved to the settings file. A mismatch leaves all settings untouched.
        /// </summary>
        private void Activate(string activationKey)
        {
            if (Equals(Settings.activationKey, activationKey))
            {
                Enable();
                Settings.embededRegistration = false;
                Settings.register = false;
                Settings.reqRegister = false;
                Settings.activated = true;
                SaveSettings();
            }
            else
            {
                // On failure, the box to highlight is chosen by which activation page is present:
                // textBoxActivateOut when tabPageReqVar is in the tab strip, and textBoxActivate
                // otherwise. This matches the two buttons handled in buttonActivate_Click.
                TextBox textBox = tabControl.TabPages.Contains(tabPageReqVar) ? textBoxActivateOut : textBoxActivate;
                // An empty entry and a wrong key both turn the box yellow; only the message
                // differs.
                if (activationKey == "")
                {
                    textBox.BackColor = System.Drawing.Color.Yellow;
                    MessageBox.Show("Please enter the activation code");
                }
                else
                {
                    textBox.BackColor = System.Drawing.Color.Yellow;
                    MessageBox.Show("Invalid activation Key");
                }
            }
        } // Activate

        /// <summary>
        /// Locks the calculator. Switching the tab control to owner drawing lets PageTab_DrawItem
        /// grey the captions of disabled pages, and the Selecting handler stops those pages from
        /// being opened. Both handlers stay attached after Enable, which restores normal drawing
        /// and selection through the pages' Enabled flag alone.
        /// </summary>
        private void Disable()
        {
            tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabControl.DrawItem += new DrawItemEventHandler(PageTab_DrawItem);
            tabControl.Selecting += new TabControlCancelEventHandler(PageTab_Selecting);

            tabPageMale.Enabled = false;
            tabPageFemale.Enabled = false;
            tabPageDiet.Enabled = false;
        } // Disable

        /// <summary>
        /// Reverses Disable for the three content pages and removes the four registration and
        /// activation pages. TabPages.Remove is a no-op for a page that is already absent.
        /// </summary>
        private void Enable()
        {
            tabPageMale.Enabled = true;
            tabPageFemale.Enabled = true;
            tabPageDiet.Enabled = true;
            tabControl.TabPages.Remove(tabPageVar);
            tabControl.TabPages.Remove(tabPageReqVar);
            tabControl.TabPages.Remove(tabPageActivate);
            tabControl.TabPages.Remove(tabPageRegister);
        } // Enable

        /// <summary>
        /// Reads the gzip-compressed XML file at Settings.filePath, decompressing and parsing it in
        /// one go. Values are applied only when the file's applicationID equals
        /// Settings.applicationID. On a mismatch, or on any failure such as a missing file, bad
        /// compressed data, malformed XML or an unconvertible value, a message is shown and
        /// SaveSettings overwrites the file. A conversion failure partway through keeps the values
        /// already read, and those are what gets saved.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                string applicationID = null;
                FileStream fs = new FileStream(Settings.filePath, FileMode.Open, FileAccess.Read);
                GZipStream gs = new GZipStream(fs, CompressionMode.Decompress);
                StreamReader sr1 = new StreamReader(gs);
                XDocument doc;
                try
                {
                    doc = XDocument.Parse(sr1.ReadToEnd());
                }
                finally
                {
                    // Closing the reader also closes the GZipStream and the FileStream beneath it,
                    // so the file is released before SaveSettings below reopens it for writing.
                    sr1.Close();
                }
                // Descendants matches elements by exact name at any depth, so bottomText does not
                // pick up bottomText2. When a name appears more than once, the loop keeps the last
                // value.
                foreach (string strID in from c in doc.Descendants("applicationID") select c.Value)
                {
                    applicationID = strID; // technically we can't have more than one applicationID in file.
                }
                if (applicationID == Settings.applicationID)
                {
                    // Each loop copies one element into Settings, and an absent element keeps the
                    // current value, so files lacking some keys still load. Convert.ToBoolean
                    // accepts True or False in any letter case, which is what SaveSettings writes
                    // through bool.ToString.
                    foreach (string bln in from c in doc.Descendants("register") select c.Value)
                    {
                        Settings.register = Convert.ToBoolean(bln);
                    }
                    foreach (string bln in from c in doc.Descendants("reqRegister") select c.Value)
                    {
                        Settings.reqRegister = Convert.ToBoolean(bln);
                    }
                    foreach (string bln in from c in doc.Descendants("activated") select c.Value)
                    {
                        Settings.activated = Convert.ToBoolean(bln);
                    }
                    foreach (string bln in from c in doc.Descendants("embededRegistration") select c.Value)
                    {
                        Settings.embededRegistration = Convert.ToBoolean(bln);
                    }
                    foreach (string bln in from c in doc.Descendants("adShown") select c.Value)
                    {
                        Settings.adShown = Convert.ToBoolean(bln);
                    }
                    foreach (string str in from c in doc.Descendants("activationKey") select c.Value)
                    {
                        Settings.activationKey = str;
                    }
                    foreach (string str in from c in doc.Descendants("clickBankID") select c.Value)
                    {
                        Settings.clickBankID = str;
                    }
                    foreach (string str in from c in doc.Descendants("companyName") select c.Value)
                    {
                        Settings.companyName = str;
                    }
                    foreach (string str in from c in doc.Descendants("companySite") select c.Value)
                    {
                        Settings.companySite = str;
                    }
                    foreach (string str in from c in doc.Descendants("cycleCount") select c.Value)
                    {
                        // Convert.ToInt16 throws on text that is not a number in the Int16 range,
                        // which drops into the catch below. Values 0 to 5 select a footer pair in
                        // SetControls, and any other value resets the rotation.
                        Settings.cycleCount = Convert.ToInt16(str);
                    }
                    foreach (string str in from c in doc.Descendants("bottomText") select c.Value)
                    {
                        Settings.bottomText = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomSite") select c.Value)
                    {
                        Settings.bottomSite = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomText2") select c.Value)
                    {
                        Settings.bottomText2 = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomSite2") select c.Value)
                    {
                        Settings.bottomSite2 = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomText3") select c.Value)
                    {
                        Settings.bottomText3 = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomSite3") select c.Value)
                    {
                        Settings.bottomSite3 = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomText4") select c.Value)
                    {
                        Settings.bottomText4 = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomSite4") select c.Value)
                    {
                        Settings.bottomSite4 = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomText5") select c.Value)
                    {
                        Settings.bottomText5 = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomSite5") select c.Value)
                    {
                        Settings.bottomSite5 = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomText6") select c.Value)
                    {
                        Settings.bottomText6 = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomSite6") select c.Value)
                    {
                        Settings.bottomSite6 = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomText7") select c.Value)
                    {
                        Settings.bottomText7 = str;
                    }
                    foreach (string str in from c in doc.Descendants("bottomSite7") select c.Value)
                    {
                        Settings.bottomSite7 = str;
                    }
                    foreach (string str in from c in doc.Descendants("emailPrivacy") select c.Value)
                    {
                        Settings.emailPrivacy = str;
                    }
                    foreach (string str in from c in doc.Descendants("meta_web_form_id") select c.Value)
                    {
                        Settings.meta_web_form_id = str;
                    }
                    foreach (string str in from c in doc.Descendants("listname") select c.Value)
                    {
                        Settings.listname = str;
                    }
                    foreach (string str in from c in doc.Descendants("confirmSite") select c.Value)
                    {
                        Settings.confirmSite = str;
                    }
                    foreach (string str in from c in doc.Descendants("formName") select c.Value)
                    {
                        Settings.formName = str;
                    }
                    foreach (string str in from c in doc.Descendants("adTabName") select c.Value)
                    {
                        Settings.adTabName = str;
                    }
                    foreach (string str in from c in doc.Descendants("adURL") select c.Value)
                    {
                        Settings.adURL = str;
                    }
                    foreach (string str in from c in doc.Descendants("registerURL") select c.Value)
                    {
                        Settings.registerURL = str;
                    }
                    foreach (string str in from c in doc.Descendants("thankYouURL") select c.Value)
                    {
                        Settings.thankYouURL = str;
                    }
                }
                else
                {
                    // With a mismatched applicationID none of the file's values are used, and
                    // SaveSettings replaces the file with the current in-memory values under
                    // Settings.applicationID.
                    MessageBox.Show("Invalid application ID in Settings.config file.\nWrong Re-Brander may have been used, Please use the brander that came with application.\nDefault settings used.");
                    SaveSettings();
                }
            }
            catch
            {
                // The bare catch takes every exception type. The rewrite gives the next run a
                // readable file unless saving fails too.
                MessageBox.Show("Unable to load settings from Settings.config\nDefault settings used.");
                SaveSettings();
            } // try
        } // LoadSettings

        /// <summary>
        /// Writes each setting as one child element of a configuration root, then gzip-compresses
        /// the XML text over Settings.filePath. Element order does not matter to LoadSettings,
        /// which finds each element by name. A null string setting becomes an empty element, so it
        /// reads back as an empty string rather than null.
        /// </summary>
        private void SaveSettings()
        {
            XDocument doc =
                new XDocument(new XElement("configuration",
                new XElement("applicationID", Settings.applicationID.ToString()),
                new XElement("register", Settings.register.ToString()),
                new XElement("reqRegister", Settings.reqRegister.ToString()),
                new XElement("activated", Settings.activated.ToString()),
                new XElement("embededRegistration", Settings.embededRegistration.ToString()),
                new XElement("adShown", Settings.adShown.ToString()),
                new XElement("activationKey", Settings.activationKey),
                new XElement("cycleCount", Settings.cycleCount),
                new XElement("clickBankID", Settings.clickBankID),
                new XElement("companyName", Settings.companyName),
                new XElement("companySite", Settings.companySite),
                new XElement("bottomText", Settings.bottomText),
                new XElement("bottomSite", Settings.bottomSite),
                new XElement("bottomText2", Settings.bottomText2),
                new XElement("bottomSite2", Settings.bottomSite2),
                new XElement("bottomText3", Settings.bottomText3),
                new XElement("bottomSite3", Settings.bottomSite3),
                new XElement("bottomText4", Settings.bottomText4),
                new XElement("bottomSite4", Settings.bottomSite4),
                new XElement("bottomText5", Settings.bottomText5),
                new XElement("bottomSite5", Settings.bottomSite5),
                new XElement("bottomText6", Settings.bottomText6),
                new XElement("bottomSite6", Settings.bottomSite6),
                new XElement("bottomText7", Settings.bottomText7),
                new XElement("bottomSite7", Settings.bottomSite7),
                new XElement("emailPrivacy", Settings.emailPrivacy),
                new XElement("meta_web_form_id", Settings.meta_web_form_id),
                new XElement("listname", Settings.listname),
                new XElement("formName", Settings.formName),
                new XElement("adTabName", Settings.adTabName),
                new XElement("adURL", Settings.adURL),
                new XElement("registerURL", Settings.registerURL),
                new XElement("thankYouURL", Settings.thankYouURL),
                new XElement("confirmSite", Settings.confirmSite)
                )
                );
            try
            {
                // FileMode.Create replaces any existing file. The writes then pass from text to
                // gzip to the file.
                FileStream fs = new FileStream(Settings.filePath, FileMode.Create, FileAccess.Write);
                GZipStream gs = new GZipStream(fs, CompressionMode.Compress);
                StreamWriter sw = new StreamWriter(gs);
                try
                {
                    sw.Write(doc.ToString());
                }
                finally
                {
                    // Closing the writer flushes it and closes the GZipStream, which writes the
                    // final compressed block, and then the file. Without this the file would not
                    // decompress.
                    sw.Close();
                }
            }
            catch
            {
                // Failures are reported but not rethrown, so the in-memory Settings stay in effect
                // for this run only.
                MessageBox.Show("Error saving user settings, please check permissions");
            } // try
        } // SaveSettings

        /// <summary>
        /// Shows a fixed message box on each click.
        /// </summary>
        private void webBrowser_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Click Event");
        }

        /// <summary>
        /// Set once webBrowser1 has redirected an outside page, so later outside pages in the ad
        /// browser are left alone.
        /// </summary>
        private bool webBrowser1Sent;
        /// <summary>
        /// Set by the first outside page handled in the registration browser.
        /// </summary>
        private bool webBrowserRegisterSent;
        /// <summary>
        /// Set when a second or later outside page is handled in the registration browser.
        /// </summary>
        private bool webBrowserRegister2Sent;

        /// <summary>
        /// Runs for both browsers whenever a document finishes loading. Pages at adURL, registerURL
        /// or thankYouURL are left alone, and any other page is treated as a link the user
        /// followed. In the ad browser the first such page is opened outside and the browser
        /// returns to adURL. In the other browser every such page is replaced by thankYouURL.
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            WebBrowser myBrowser = sender as WebBrowser;
            // The check compares exact strings against Uri.ToString(), which normalises the
            // address (for example by adding a trailing slash after a bare host name). The stored
            // URLs must be in that form to be recognised.
            if (!Equals(e.Url.ToString(), Settings.adURL) && !Equals(e.Url.ToString(), Settings.registerURL) && !Equals(e.Url.ToString(), Settings.thankYouURL)) // if this isn't our gateway or lead site
            {
                if (sender.Equals(webBrowser1))
                {
                    if (!webBrowser1Sent)
                    {
                        // Only absolute http or https addresses are passed on. Process.Start with
                        // a URL as FileName relies on shell execution, which opens the address in
                        // the default browser.
                        if (e.Url.IsAbsoluteUri && (e.Url.Scheme == Uri.UriSchemeHttp || e.Url.Scheme == Uri.UriSchemeHttps))
                        {
                            System.Diagnostics.Process process1 = new System.Diagnostics.Process();
                            process1.StartInfo.FileName = e.Url.AbsoluteUri;
                            process1.Start();
                        }
                        // Returning to adURL loads a recognised page, so its completion is
                        // ignored. The flag then stops any later outside page from being opened
                        // again.
                        myBrowser.Url = new Uri(Settings.adURL.ToString());
                        webBrowser1Sent = true;
                    }
                }
                else
                {
                    // Every outside page reached in this browser is replaced by the thank-you
                    // page, whose own completion is then skipped by the URL check.
                    myBrowser.Url = new Uri(Settings.thankYouURL.ToString());
                    if (webBrowserRegisterSent)
                    {
                        webBrowserRegister2Sent = true;
                    }
                    webBrowserRegisterSent = true;
                }
            }
        } // webBrowser_DocumentCompleted

        /// <summary>
        /// Returns whether inputEmail has a name@domain shape. Null and the empty string both throw
        /// ArgumentNullException rather than returning false.
        /// </summary>
        public static bool isEmail(string inputEmail)
        {
            if (inputEmail == null || inputEmail.Length == 0)
            {
                throw new ArgumentNullException("inputEmail");
            }
            // The local part allows letters, digits, underscore, hyphen and dot. The domain is
            // either dotted labels ending in a 2 to 4 letter label, or a bracketed numeric form
            // ending in 1 to 3 digits, so a final label of 5 or more letters fails to match.
            var strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                  @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                  @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            // A new Regex is built on each call.
            var re = new Regex(strRegex);
            return re.IsMatch(inputEmail);
        } // isEmail
    }
}
