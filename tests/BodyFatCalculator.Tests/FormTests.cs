/*
 * Drives the real Form1 through reflection. Each test writes a gzip-compressed XML settings file
 * into its own temporary folder and starts a fresh form with Settings reset to its defaults. It
 * then sets private text boxes and radio buttons, clicks buttons and links, and checks tabs,
 * colours and the message-box texts that a timer collects as it closes each box. Settings is
 * static and the closer scans every open form, so tests run one at a time under the assembly
 * attribute. Registration tests point the lead URL at a local HttpListener to read the posted
 * body.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using BodyFatCalculator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BodyFatCalculator.Tests
{
    /// <summary>
    /// xUnit creates a new instance per test, so the constructor and Dispose bracket each test with
    /// its own folder, timer and form.
    /// </summary>
    public class FormTests : IDisposable
    {
        /// <summary>
        /// Non-public instance members, used to reach Form1's control fields and the protected
        /// event raisers.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// A unique temp folder per test instance, so a saved settings file never carries over to
        /// another test.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        readonly List<string> shown = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, including inside the modal loop a message
        /// box runs. It can therefore close boxes that would otherwise block the test.
        /// </summary>
        readonly Timer closer = new Timer { Interval = 20 };
        /// <summary>
        /// The form under test; replaced by Start and disposed in Dispose.
        /// </summary>
        Form1 form;

        public FormTests()
        {
            Directory.CreateDirectory(dir);
            ResetSettings();
            // A message box is modal: read its text and close it.
            closer.Tick += (s, e) =>
            {
                // ToList copies the matches first, because closing a box changes
                // Application.OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    // Reads the box's private text field before closing it.
                    shown.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
                    box.Close();
                }
            };
            closer.Start();
        }

        public void Dispose()
        {
            closer.Stop();
            form?.Dispose();
            // The recursive delete also removes the settings file the form saved.
            Directory.Delete(dir, true);
        }

        // Settings back to its defaults, as in a new process, with its file in this test's folder.
        void ResetSettings()
        {
            // Reruns Settings' static field initializers, restoring every default, including
            // aweberSite after ListenForLead changed it.
            typeof(Settings).TypeInitializer.Invoke(null, null);
            // Must follow the reset, which sets filePath back to the relative default.
            Settings.filePath = Path.Combine(dir, "Settings.config");
        }

        /// <summary>
        /// Given elements follow a leading applicationID of BodyFatCalculator, so passing another
        /// applicationID adds a later one. Call only after ResetSettings has pointed filePath at
        /// the test folder.
        /// </summary>
        void WriteSettings(params object[] elements)
        {
            var doc = new XElement("configuration", new XElement("applicationID", "BodyFatCalculator"), elements);
            // Disposing the writer closes the GZipStream and the file, so the compressed data is
            // complete before the form reads it.
            using (var writer = new StreamWriter(new GZipStream(File.Create(Settings.filePath), CompressionMode.Compress)))
                writer.Write(doc.ToString());
        }

        /// <summary>
        /// Acts like a new process: Settings is reset, but any file the previous form saved stays,
        /// and the restart checks depend on it.
        /// </summary>
        void Start()
        {
            form?.Dispose();
            ResetSettings();
            form = new Form1();
            form.Show();
        }

        /// <summary>
        /// Reads a private Form1 field by name; with a wrong name GetField returns null and the
        /// call throws NullReferenceException.
        /// </summary>
        T Get<T>(string name) => (T)typeof(Form1).GetField(name, Private).GetValue(form);

        /// <summary>
        /// Checks the exact pages and their order in the main tab control by reference, so a page
        /// must be removed, not just disabled, to be absent.
        /// </summary>
        void AssertTabs(params string[] pages) =>
            Assert.Equal(pages.Select(Get<TabPage>), Get<TabControl>("tabControl").TabPages.Cast<TabPage>());

        /// <summary>
        /// Returns the texts of all message boxes raised during act joined by '|', or "" when none
        /// appeared. DoEvents lets queued messages, including a pending timer tick, run before the
        /// texts are read.
        /// </summary>
        string Shown(Action act)
        {
            shown.Clear();
            act();
            Application.DoEvents();
            return string.Join("|", shown);
        }

        void Select(string page, string inner = null)
        {
            // Setting SelectedTab raises the tab control's selection events, so the form can keep
            // the old tab.
            Get<TabControl>("tabControl").SelectedTab = Get<TabPage>(page);
            // The inner control name drops the 7-character "tabPage" prefix: page tabPageMale with
            // inner tabPageMaleSeven selects in tabControlMale.
            if (inner != null)
                Get<TabControl>("tabControl" + page.Substring(7)).SelectedTab = Get<TabPage>(inner);
        }

        string Click(string button) => Shown(() => Get<Button>(button).PerformClick());

        /// <summary>
        /// Calls the protected OnLinkClicked with the label's first link, raising LinkClicked as a
        /// mouse click would, and collects any boxes it shows.
        /// </summary>
        string ClickLink(string link) => Shown(() => typeof(LinkLabel).GetMethod("OnLinkClicked", Private)
            .Invoke(Get<LinkLabel>(link), new object[] { new LinkLabelLinkClickedEventArgs(Get<LinkLabel>(link).Links[0]) }));

        /// <summary>
        /// Raises KeyPress through the protected OnKeyPress; Handled true means the form's handler
        /// rejected the character.
        /// </summary>
        bool KeyHandled(string box, char key)
        {
            var e = new KeyPressEventArgs(key);
            typeof(Control).GetMethod("OnKeyPress", Private).Invoke(Get<TextBox>(box), new object[] { e });
            return e.Handled;
        }

        [Fact]
        public void StartWithoutSettingsFileUsesDefaultsWritesThemAndStaysLocked()
        {
            // Two lines separated by \n: the load failure, then the notice that defaults were
            // used; the defaults are also saved to the file.
            Assert.Equal("Unable to load settings from Settings.config\nDefault settings used.", Shown(Start));
            Assert.True(File.Exists(Settings.filePath));
            Assert.Equal("Body Fat Calculator", form.Text);
            AssertTabs("tabPageVar", "tabPageMale", "tabPageFemale");
            Assert.False(Get<TabPage>("tabPageMale").Enabled);
            Assert.False(Get<TabPage>("tabPageFemale").Enabled);
            Select("tabPageMale");
            // Selecting a disabled calculator tab leaves the registration tab selected.
            Assert.Same(Get<TabPage>("tabPageVar"), Get<TabControl>("tabControl").SelectedTab);
        }

        [Fact]
        public void StartWithAnotherApplicationIdUsesDefaults()
        {
            // LoadSettings keeps the last applicationID of the file.
            WriteSettings(new XElement("applicationID", "Other"), new XElement("formName", "Other brand"));
            // Only the start of the message is checked.
            Assert.StartsWith("Invalid application ID in Settings.config file.", Shown(Start));
            Assert.Equal("Body Fat Calculator", form.Text);
        }

        [Fact]
        public void BrandedSettingsLoadSurviveTheSaveAndStepTheBottomLinks()
        {
            WriteSettings(new XElement("formName", "Branded"), new XElement("listname", "brandlist"), new XElement("adShown", "True"),
                new XElement("adTabName", "Offers"), new XElement("register", "False"), new XElement("reqRegister", "True"),
                new XElement("cycleCount", "5"), new XElement("bottomText", "one"), new XElement("bottomText6", "six"), new XElement("bottomText7", "seven"));
            // Each pass restarts from the file the previous form saved, so the branding must
            // survive that save. linkLabelBottom4 moves on one text per start: six, seven, then
            // back to one.
            foreach (string text in new[] { "six", "seven", "one" })
            {
                // A valid branded file raises no message box.
                Assert.Equal("", Shown(Start));
                Assert.Equal("Branded", form.Text);
                Assert.Equal("brandlist", Settings.listname);
                // reqRegister with register off gives the required-registration tab, and adShown
                // adds the ad tab under the adTabName title.
                AssertTabs("tabPageReqVar", "tabPageMale", "tabPageFemale", "tabPageDiet");
                Assert.Equal("Offers", Get<TabPage>("tabPageDiet").Text);
                Assert.Equal(text, Get<LinkLabel>("linkLabelBottom4").Text);
            }
        }

        [Fact]
        public void ActivatedStartHasNoRegistrationTabs()
        {
            WriteSettings(new XElement("activated", "True"));
            Start();
            AssertTabs("tabPageMale", "tabPageFemale");
            Assert.True(Get<TabPage>("tabPageMale").Enabled);
        }

        [Fact]
        public void HelpLinksShowTheirInstructions()
        {
            WriteSettings(new XElement("activated", "True"));
            Start();
            Select("tabPageFemale", "tabPageFemaleTape");
            Assert.Contains("Adam's Apple", ClickLink("linkLabelFemaleTapeNeck"));
            Assert.Contains("navel", ClickLink("linkLabelFemaleTapeAbdomen"));
            Assert.Contains("gluteal", ClickLink("linkLabelFemaleTapeHip"));
            Select("tabPageMale", "tabPageMaleSeven");
            Assert.Contains("Subscapula - Beneath the edge of the shoulder blade", ClickLink("linkLabelMaleSevenFolds"));
        }

        [Theory]
        [InlineData("MaleTape", "Age=30 Weight=180 Height=70 Neck=15 Abdomen=34", "Pounds Inches", "17.43 31.38 148.62")]
        [InlineData("FemaleTape", "Age=28 Weight=60 Height=165 Neck=32 Abdomen=75 Hip=95", "Kilograms Centimeters", "27.43 16.46 43.54")]
        [InlineData("MaleThree", "Age=35 Weight=80 Chest=12 Thigh=15 Abdominal=20", "Kilograms", "14.77 11.81 68.19")]
        [InlineData("MaleSeven", "Age=40 Weight=200 Chest=15 Abdominal=25 Thigh=20 Tricep=12 Subscapular=18 Suprailiac=16 Midaxillary=14", "Pounds", "18.67 37.33 162.67")]
        [InlineData("FemaleThree", "Age=25 Weight=140 Tricep=18 Thigh=25 Suprailiac=14", "Pounds", "24.72 34.61 105.39")]
        [InlineData("FemaleSeven", "Age=32 Weight=65 Chest=10 Abdominal=22 Thigh=24 Tricep=17 Subscapular=14 Suprailiac=15 Midaxillary=11", "Kilograms", "22.79 14.82 50.18")]
        public void CalculatorShowsBodyFatFatWeightAndLeanWeight(string calculator, string inputs, string units, string expected)
        {
            WriteSettings(new XElement("activated", "True"));
            Start();
            // Case names map onto control names: MaleThree selects tabPageMaleThree in the Male
            // page's tab control, and Weight=80 fills textBoxMaleThreeWeight.
            Select(calculator.StartsWith("Male") ? "tabPageMale" : "tabPageFemale", "tabPage" + calculator);
            foreach (string[] field in inputs.Split(' ').Select(f => f.Split('=')))
                Get<TextBox>("textBox" + calculator + field[0]).Text = field[1];
            // Skinfold cases set only the weight unit; tape cases also set a length unit.
            foreach (string unit in units.Split(' '))
                Get<RadioButton>("radioButton" + calculator + unit).Checked = true;
            Assert.Equal("", Click("button" + calculator + "Calculate"));
            // Results are percentage, fat weight and lean weight, each to two decimals. For
            // MaleThree, 14.77% of 80 is 11.81, leaving 68.19.
            Assert.Equal(expected, string.Join(" ", new[] { "BodyFat", "Amount", "Lean" }.Select(r => Get<TextBox>("textBox" + calculator + r).Text)));
        }

        [Fact]
        public void CalculatorAsksForEveryFieldAndUnitAndFiltersKeys()
        {
            WriteSettings(new XElement("activated", "True"));
            Start();
            Select("tabPageMale", "tabPageMaleTape");
            Get<TextBox>("textBoxMaleTapeAge").Text = "30";
            // Only empty fields turn yellow; Age, already filled, does not.
            Assert.Equal("Please fill in all highlighted fields", Click("buttonMaleTapeCalculate"));
            Assert.Equal(Color.Yellow, Get<TextBox>("textBoxMaleTapeNeck").BackColor);
            Assert.NotEqual(Color.Yellow, Get<TextBox>("textBoxMaleTapeAge").BackColor);
            // Typing an accepted key resets the highlight to the normal window colour.
            Assert.False(KeyHandled("textBoxMaleTapeNeck", '5'));
            Assert.Equal(SystemColors.Window, Get<TextBox>("textBoxMaleTapeNeck").BackColor);
            Assert.False(KeyHandled("textBoxMaleTapeNeck", '.'));
            Assert.False(KeyHandled("textBoxMaleTapeNeck", '\b'));
            // Digits, '.' and backspace pass; a letter is swallowed.
            Assert.True(KeyHandled("textBoxMaleTapeNeck", 'a'));
            foreach (string field in new[] { "Weight", "Height", "Neck", "Abdomen" })
                Get<TextBox>("textBoxMaleTape" + field).Text = "50";
            // Units are checked after the fields, the weight unit before the length unit.
            Assert.Equal("Please choose either Pounds or Kilograms.", Click("buttonMaleTapeCalculate"));
            Get<RadioButton>("radioButtonMaleTapePounds").Checked = true;
            Assert.Equal("Please choose either Inches or Centimeters.", Click("buttonMaleTapeCalculate"));
            Get<RadioButton>("radioButtonMaleTapeInches").Checked = true;
            // A lone '.' counts as unfilled: the field is highlighted again and no result is
            // written.
            Get<TextBox>("textBoxMaleTapeNeck").Text = ".";
            Assert.Equal("Please fill in all highlighted fields", Click("buttonMaleTapeCalculate"));
            Assert.Equal(Color.Yellow, Get<TextBox>("textBoxMaleTapeNeck").BackColor);
            Assert.Equal("", Get<TextBox>("textBoxMaleTapeBodyFat").Text);
        }

        // A listener of the test's own takes the lead that the registration posts.
        Task<string> ListenForLead()
        {
            // Port 0 asks the OS for a free port, which the HttpListener then takes.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Set after Start, because Start's ResetSettings would restore the default URL.
            Settings.aweberSite = "http://127.0.0.1:" + port + "/";
            // Serves exactly one request: it returns the raw body, answers the request and stops.
            return Task.Run(() =>
            {
                var context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.Close();
                listener.Stop();
                return body;
            });
        }

        [Fact]
        public void PlainRegistrationChecksTheFieldsPostsTheLeadAndUnlocks()
        {
            Shown(Start);
            Select("tabPageVar");
            // The checks run in the order name, email, email format, each reporting one message
            // and highlighting its field.
            Assert.Equal("Please Enter Your Name", Click("buttonRegister"));
            Assert.Equal(Color.Yellow, Get<TextBox>("textBoxName").BackColor);
            Get<TextBox>("textBoxName").Text = "Jane Doe";
            Assert.Equal("Please Enter Your Email", Click("buttonRegister"));
            Get<TextBox>("textBoxEmail").Text = "jane.example.com";
            Assert.Equal("Please Enter A Proper Email; name@example.com", Click("buttonRegister"));
            Assert.Equal(Color.Yellow, Get<TextBox>("textBoxEmail").BackColor);

            Task<string> lead = ListenForLead();
            Get<TextBox>("textBoxEmail").Text = "jane@example.com";
            // A successful registration shows no box, posts the lead and unlocks the calculators.
            Assert.Equal("", Click("buttonRegister"));
            Assert.True(lead.Wait(5000));
            // The body is aweberParameters with the typed name and email percent-encoded.
            Assert.Equal("meta_web_form_id=&listname=bodyfatcalculator&name=Jane%20Doe&email=jane%40example.com", lead.Result);
            AssertTabs("tabPageMale", "tabPageFemale");
            Assert.True(Get<TabPage>("tabPageMale").Enabled);
            // A restart rereads the saved file and stays unlocked.
            Start();
            AssertTabs("tabPageMale", "tabPageFemale");
        }

        [Fact]
        public void RequiredRegistrationShowsTheCodeLinkAndUnlocksWithTheRightCodeOnly()
        {
            WriteSettings(new XElement("register", "False"), new XElement("reqRegister", "True"), new XElement("activationKey", "test-key-1"));
            Start();
            Select("tabPageReqVar");
            Get<TextBox>("textBoxNameReq").Text = "Jane Doe";
            Get<TextBox>("textBoxEmailReq").Text = "jane@example.com";
            Task<string> lead = ListenForLead();
            // The activation-code link stays hidden until the registration has been posted.
            Assert.False(Get<LinkLabel>("linkLabelActivatioCode").Visible);
            Assert.Equal("", Click("buttonRegisterReq"));
            Assert.True(lead.Wait(5000));
            Assert.Contains("email=jane%40example.com", lead.Result);
            Assert.True(Get<LinkLabel>("linkLabelActivatioCode").Visible);
            // Posting the lead alone does not unlock the calculators.
            Assert.False(Get<TabPage>("tabPageMale").Enabled);

            Get<TextBox>("textBoxActivateOut").Text = "wrong";
            Assert.Equal("Invalid activation Key", Click("buttonActivateOut"));
            Assert.False(Get<TabPage>("tabPageMale").Enabled);
            // Only the activationKey from the file unlocks.
            Get<TextBox>("textBoxActivateOut").Text = "test-key-1";
            Assert.Equal("", Click("buttonActivateOut"));
            AssertTabs("tabPageMale", "tabPageFemale");
            Assert.True(Get<TabPage>("tabPageMale").Enabled);
        }

        [Fact]
        public void ActivationTabRefusesEmptyAndWrongCodesAndLinksToRegistration()
        {
            WriteSettings(new XElement("embededRegistration", "True"), new XElement("activationKey", "test-key-2"));
            Start();
            // Embedded registration puts a register page and an activation page ahead of the
            // calculators.
            AssertTabs("tabPageRegister", "tabPageActivate", "tabPageMale", "tabPageFemale");
            Select("tabPageActivate");
            Assert.Equal("Please enter the activation code", Click("buttonActivate"));
            Get<TextBox>("textBoxActivate").Text = "wrong";
            Assert.Equal("Invalid activation Key", Click("buttonActivate"));
            Assert.Equal(Color.Yellow, Get<TextBox>("textBoxActivate").BackColor);
            Assert.False(Get<TabPage>("tabPageMale").Enabled);
            // The link switches the main tab control to the register page.
            ClickLink("linkLabelRegister");
            Assert.Same(Get<TabPage>("tabPageRegister"), Get<TabControl>("tabControl").SelectedTab);
        }
    }
}
