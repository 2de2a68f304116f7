/*
 * Runs the main window of a body-fat calculator. Six calculate handlers cover a tape, three-site
 * and seven-site method for both male and female. Each reads its text boxes, checks them and
 * converts units, then writes rounded results from MaleCalculator, FemaleCalculator and
 * ConversionCalculator into output boxes. A failed input is marked yellow, and the KeyPress
 * handlers clear that mark when the user types in the box again. The constructor reads activation
 * and registration flags in Settings and removes tab pages so only those for the current state
 * remain. The registration handlers store name and email in Settings, post them with HttpPost and
 * open confirmation links, while the other link and menu handlers open Settings sites or show
 * measurement instructions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Linq.Expressions;

namespace BodyFatCalculator

{
    public partial class Form1 : System.Windows.Forms.Form  //Form
    {
        /// <summary>
        /// Shared text for the first check in all six calculate handlers. It is shown once per
        /// click, however many boxes failed to parse.
        /// </summary>
        private string messageBoxMessage = "Please fill in all highlighted fields";
        public Form1()
        {
            // InitializeComponent runs first so that tabControl, its pages and webBrowserRegister
            // exist before the code below removes pages or sets a URL. LoadSettings and
            // SetControls run before the branch that reads the Settings flags.
            InitializeComponent();
            LoadSettings();
            SetControls();

            // Four layouts can result. When activated, all four registration pages are removed and
            // Disable is not called. With embededRegistration, the browser loads registerURL and
            // only tabPageRegister and tabPageActivate remain of those four. With register set, or
            // with neither register nor reqRegister set, only tabPageVar remains and SetRegister
            // runs. With reqRegister set and register clear, only tabPageReqVar remains and
            // SetReqRegister runs. Every layout that is not activated ends with a call to Disable.
            if (!Settings.activated)
            {
                // embededRegistration is checked before register and reqRegister, so when it is
                // set those two flags are never read.
                if (!Settings.embededRegistration)
                {
                    if (!Settings.register)
                    {
                        // reqRegister is read only when register is false. For example,
                        // register=false with reqRegister=true picks the ReqVar page, while
                        // register=true ignores reqRegister entirely.
                        if (!Settings.reqRegister)
                        {
                            // Removes the same three pages and makes the same two calls as the
                            // register branch below. A window with both register and reqRegister
                            // clear therefore looks the same as one with register set.
                            tabControl.TabPages.Remove(tabPageReqVar);
                            tabControl.TabPages.Remove(tabPageRegister);
                            tabControl.TabPages.Remove(tabPageActivate);
                            SetRegister();
                            Disable();
                        }
                        else
                        {
                            // Leaves tabPageReqVar as the only registration page; the register
                            // path leaves tabPageVar instead. SetReqRegister is called before the
                            // pages are removed, while SetRegister in the other branches is called
                            // after.
                            SetReqRegister();
                            tabControl.TabPages.Remove(tabPageVar);
                            tabControl.TabPages.Remove(tabPageRegister);
                            tabControl.TabPages.Remove(tabPageActivate);
                            Disable();
                        }   
                    }
                    else
                    {
                        tabControl.TabPages.Remove(tabPageReqVar);
                        tabControl.TabPages.Remove(tabPageRegister);
                        tabControl.TabPages.Remove(tabPageActivate);
                        SetRegister();
                        Disable();
                    }
                }
                else
                {
                    // new Uri throws UriFormatException when registerURL is not an absolute URI.
                    // That exception leaves the constructor, so this setting must hold a full
                    // address for the form to open.
                    webBrowserRegister.Url = new Uri(Settings.registerURL);
                    tabControl.TabPages.Remove(tabPageReqVar);
                    tabControl.TabPages.Remove(tabPageVar);
                    Disable();
                }
            }
            else
            {
                // In the activated state every registration-related page is removed and Disable is
                // skipped. Only pages not named in this constructor stay visible.
                tabControl.TabPages.Remove(tabPageVar);
                tabControl.TabPages.Remove(tabPageReqVar);
                tabControl.TabPages.Remove(tabPageRegister);
                tabControl.TabPages.Remove(tabPageActivate);
            }
        }

        /// <summary>
        /// Opens Settings.bottomSiteLink through Process.Start. Any exception, such as no program
        /// being registered for the address, is caught and dropped, so a failed launch leaves the
        /// form unchanged and shows no message.
        /// </summary>
        private void linkLabelNORVATOR_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Settings.bottomSiteLink);
            }
            catch (Exception ex)
            {

            }
        }//Link

        /// <summary>
        /// Shared KeyPress filter for the numeric boxes. Digits, backspace and '.' pass through and
        /// reset the box from yellow to the normal window colour; any other key is blocked. More
        /// than one '.' is allowed, and pasted text never goes through KeyPress, so the TryParse
        /// checks in the calculate handlers are still needed. For example, typing 1.2.3 is accepted
        /// here but turns the box yellow on Calculate.
        /// </summary>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b' || e.KeyChar == '.')
            {
                // The cast requires every control wired to this handler to be a TextBox; any other
                // sender throws InvalidCastException.
                TextBox textBox = (TextBox)sender;
                textBox.BackColor = SystemColors.Window;
                return;
            }
            // Setting Handled stops the character from reaching the box, and any yellow mark stays
            // because the colour reset above is skipped.
            e.Handled = true;
        }//KeyPress

        /// <summary>
        /// Unlike textBox_KeyPress, every key clears the yellow mark and nothing is filtered, so
        /// these boxes accept free text such as names and email addresses.
        /// </summary>
        private void textBoxReg_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            textBox.BackColor = SystemColors.Window;
            return;
        }//KeyPress2

        /// <summary>
        /// Male tape method. Every empty or non-numeric field is marked yellow before the single
        /// message box appears, so the user sees all the gaps at once rather than one per click. The unit
        /// checks run only after all fields hold numbers.
        /// </summary>
        private void buttonMaleTapeCalculate_Click(object sender, EventArgs e)
        {
            bool error = false;
            if (!double.TryParse(textBoxMaleTapeAge.Text, out _)) { textBoxMaleTapeAge.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleTapeWeight.Text, out _)) { textBoxMaleTapeWeight.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleTapeHeight.Text, out _)) { textBoxMaleTapeHeight.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleTapeNeck.Text, out _)) { textBoxMaleTapeNeck.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleTapeAbdomen.Text, out _)) { textBoxMaleTapeAbdomen.BackColor = Color.Yellow; error = true; }
            if (error)
            {
                MessageBox.Show(messageBoxMessage);
            }//textbox!!=0
            else
            {
                // The unit radio buttons are examined only after every box parsed. Weight units
                // come before length units, so one click reports at most one of these two
                // problems.
                if (!radioButtonMaleTapePounds.Checked && !radioButtonMaleTapeKilograms.Checked)
                {
                    radioButtonMaleTapeKilograms.BackColor = Color.Yellow;
                    radioButtonMaleTapePounds.BackColor = Color.Yellow;
                    MessageBox.Show("Please choose either Pounds or Kilograms.");
                }//Lbs or kgs!=1
                else
                {
                    if (!radioButtonMaleTapeInches.Checked && !radioButtonMaleTapeCentimeters.Checked)
                    {
                        radioButtonMaleTapeCentimeters.BackColor = Color.Yellow;
                        radioButtonMaleTapeInches.BackColor = Color.Yellow;
                        MessageBox.Show("Please choose either Inches or Centimeters.");
                    }//in or cm!=1
                    else
                    {
                        // Age is passed through unchanged whichever units are selected.
                        double maleTapeAge = Convert.ToDouble(textBoxMaleTapeAge.Text.ToString());
                        double maleTapeWeightIN, maleTapeHeight, maleTapeNeck, maleTapeAbdomen;
                        // quickPounds is true exactly when Kilograms is selected, and then the
                        // results below are shown as the calculator returns them. Choosing Pounds
                        // sets it false, and the weight results then go through ConvertToPounds.
                        bool quickPounds = true;
                        if (radioButtonMaleTapePounds.Checked)
                        {
                            quickPounds = false;
                            // Pounds input goes through ConvertToKilo, so the calculator always
                            // gets weight in the same unit as a Kilograms entry, whichever button
                            // the user picked.
                            maleTapeWeightIN = ConversionCalculator.ConvertToKilo(Convert.ToDouble(textBoxMaleTapeWeight.Text.ToString()));
                        }
                        else
                        {
                            maleTapeWeightIN = Convert.ToDouble(textBoxMaleTapeWeight.Text.ToString());
                        }
                        // Inches converts height, neck and abdomen with ConvertToCentimeters, so
                        // every length reaches the calculator in the unit of a Centimeters entry.
                        // The weight and length groups are independent, so pounds with centimetres
                        // or kilograms with inches both work.
                        if (radioButtonMaleTapeInches.Checked)
                        {
                            maleTapeHeight = ConversionCalculator.ConvertToCentimeters(Convert.ToDouble(textBoxMaleTapeHeight.Text.ToString()));
                            maleTapeNeck = ConversionCalculator.ConvertToCentimeters(Convert.ToDouble(textBoxMaleTapeNeck.Text.ToString()));
                            maleTapeAbdomen = ConversionCalculator.ConvertToCentimeters(Convert.ToDouble(textBoxMaleTapeAbdomen.Text.ToString()));
                        }
                        else
                        {
                            maleTapeHeight = Convert.ToDouble(textBoxMaleTapeHeight.Text.ToString());
                            maleTapeNeck = Convert.ToDouble(textBoxMaleTapeNeck.Text.ToString());
                            maleTapeAbdomen = Convert.ToDouble(textBoxMaleTapeAbdomen.Text.ToString());
                        }//Inches or Cm
                        // The percentage does not depend on the weight unit, so it is rounded and
                        // shown with no pounds conversion. Math.Round with a digit count rounds
                        // halves to even, and ToString formats with the current culture.
                        textBoxMaleTapeBodyFat.Text = (Math.Round(MaleCalculator.TapeBodyFatPercentage(maleTapeAge,
                            maleTapeWeightIN, maleTapeHeight, maleTapeNeck, maleTapeAbdomen), 2)).ToString();
                        // When Pounds was chosen, the fat amount goes through ConvertToPounds
                        // before rounding, the reverse of the input conversion above. Rounding
                        // last keeps the two-place result from carrying conversion error.
                        if (quickPounds)
                        {
                            textBoxMaleTapeAmount.Text = (Math.Round(MaleCalculator.TapePoundsOfBF(maleTapeAge,
                                maleTapeWeightIN, maleTapeHeight, maleTapeNeck, maleTapeAbdomen), 2)).ToString();
                        }
                        else
                            textBoxMaleTapeAmount.Text = (Math.Round(ConversionCalculator.ConvertToPounds(MaleCalculator.TapePoundsOfBF(maleTapeAge,
                                maleTapeWeightIN, maleTapeHeight, maleTapeNeck, maleTapeAbdomen)), 2)).ToString();
                        // Lean weight follows the same unit rule. Each output calls the calculator
                        // again with identical arguments rather than reusing an earlier result.
                        if (quickPounds)
                        {
                            textBoxMaleTapeLean.Text = (Math.Round(MaleCalculator.TapeLeanBodyWeight(maleTapeAge,
                                maleTapeWeightIN, maleTapeHeight, maleTapeNeck, maleTapeAbdomen), 2)).ToString();
                        }
                        else
                            textBoxMaleTapeLean.Text = (Math.Round(ConversionCalculator.ConvertToPounds(MaleCalculator.TapeLeanBodyWeight(maleTapeAge,
                                maleTapeWeightIN, maleTapeHeight, maleTapeNeck, maleTapeAbdomen)), 2)).ToString();
                    }
                }
            }
        }//Male Tape Calculate

        /// <summary>
        /// Follows the same two-stage check as the tape handler, but has no length-unit choice.
        /// Only weight depends on the Pounds/Kilograms selection; the chest, thigh and abdominal
        /// skinfolds are passed through as typed.
        /// </summary>
        private void buttonMaleThreeCalculate_Click(object sender, EventArgs e)
        {
            bool error = false;
            if (!double.TryParse(textBoxMaleThreeAge.Text, out _)) { textBoxMaleThreeAge.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleThreeWeight.Text, out _)) { textBoxMaleThreeWeight.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleThreeChest.Text, out _)) { textBoxMaleThreeChest.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleThreeThigh.Text, out _)) { textBoxMaleThreeThigh.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleThreeAbdominal.Text, out _)) { textBoxMaleThreeAbdominal.BackColor = Color.Yellow; error = true; }
            if (error)
            {
                MessageBox.Show(messageBoxMessage);
            }//textbox!!=0
            else
            {
                // Because there is no Inches/Centimeters pair on this form, this weight-unit check
                // is the last condition before the calculation runs.
                if (!radioButtonMaleThreePounds.Checked && !radioButtonMaleThreeKilograms.Checked)
                {
                    radioButtonMaleThreeKilograms.BackColor = Color.Yellow;
                    radioButtonMaleThreePounds.BackColor = Color.Yellow;
                    MessageBox.Show("Please choose either Pounds or Kilograms.");
                }//Lbs or Kgs = 1
                else
                {

                    // Every skinfold value is read before the weight unit is examined, and none of
                    // them go through ConversionCalculator.
                    double maleThreeAge = Convert.ToDouble(textBoxMaleThreeAge.Text.ToString());
                    // Starts at 0 but is always overwritten by the if/else below, so the
                    // calculator never receives this placeholder.
                    double maleThreeWeight = 0;
                    double maleThreeChest = Convert.ToDouble(textBoxMaleThreeChest.Text.ToString());
                    double maleThreeThigh = Convert.ToDouble(textBoxMaleThreeThigh.Text.ToString());
                    double maleThreeAbdominal = Convert.ToDouble(textBoxMaleThreeAbdominal.Text.ToString());
                    bool quickPounds = true;
                    if (radioButtonMaleThreePounds.Checked)
                    {
                        quickPounds = false;
                        maleThreeWeight = ConversionCalculator.ConvertToKilo(Convert.ToDouble(textBoxMaleThreeWeight.Text.ToString()));
                    }
                    else
                    {
                        maleThreeWeight = Convert.ToDouble(textBoxMaleThreeWeight.Text.ToString());
                    }//Weight either constant or with conversion
                    // Arguments are passed as age, weight, chest, thigh, abdominal, in the same
                    // order the boxes were read. All are double, so the compiler would not catch
                    // two swapped arguments.
                    textBoxMaleThreeBodyFat.Text = (Math.Round(MaleCalculator.ThreeFoldBodyFatPercentage(maleThreeAge, maleThreeWeight, maleThreeChest, maleThreeThigh, maleThreeAbdominal), 2)).ToString();
                    // Kilograms selected: the amount is shown as returned. Pounds selected: it is
                    // converted with ConvertToPounds first, matching the tape handlers.
                    if (quickPounds)
                    {
                        textBoxMaleThreeAmount.Text = (Math.Round(MaleCalculator.ThreeFoldPoundsOfBf(maleThreeAge, maleThreeWeight, maleThreeChest, maleThreeThigh, maleThreeAbdominal), 2)).ToString();
                    }
                    else
                        textBoxMaleThreeAmount.Text = (Math.Round(ConversionCalculator.ConvertToPounds(MaleCalculator.ThreeFoldPoundsOfBf(maleThreeAge, maleThreeWeight, maleThreeChest, maleThreeThigh, maleThreeAbdominal)), 2)).ToString();
                    // Lean weight uses the same quickPounds choice as the amount, so both weight
                    // outputs are always in the same unit.
                    if (quickPounds)
                    {
                        textBoxMaleThreeLean.Text = (Math.Round(MaleCalculator.ThreeFoldLeanBodyWeight(maleThreeAge, maleThreeWeight, maleThreeChest, maleThreeThigh, maleThreeAbdominal), 2)).ToString();
                    }
                    else
                        textBoxMaleThreeLean.Text = (Math.Round(ConversionCalculator.ConvertToPounds(MaleCalculator.ThreeFoldLeanBodyWeight(maleThreeAge, maleThreeWeight, maleThreeChest, maleThreeThigh, maleThreeAbdominal)), 2)).ToString();
                }
            }
        }//Male Three Calculate

        /// <summary>
        /// Male seven-site skinfold. All nine fields must hold numbers before unit selection is
        /// checked, and the skinfold readings are passed without unit conversion.
        /// </summary>
        private void buttonMaleSevenCalculate_Click(object sender, EventArgs e)
        {
            bool error = false;
            // The error flag gathers failures from all nine boxes instead of stopping at the
            // first, so one click marks every unparsable box yellow.
            if (!double.TryParse(textBoxMaleSevenAge.Text, out _)) { textBoxMaleSevenAge.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleSevenWeight.Text, out _)) { textBoxMaleSevenWeight.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleSevenChest.Text, out _)) { textBoxMaleSevenChest.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleSevenThigh.Text, out _)) { textBoxMaleSevenThigh.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleSevenAbdominal.Text, out _)) { textBoxMaleSevenAbdominal.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleSevenTricep.Text, out _)) { textBoxMaleSevenTricep.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleSevenSubscapular.Text, out _)) { textBoxMaleSevenSubscapular.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleSevenSuprailiac.Text, out _)) { textBoxMaleSevenSuprailiac.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxMaleSevenMidaxillary.Text, out _)) { textBoxMaleSevenMidaxillary.BackColor = Color.Yellow; error = true; }

            if (error)
            {
                MessageBox.Show(messageBoxMessage);
            }//textbox!!=0
            else
            {
                // Only the weight radio pair is checked; this form has no length-unit choice, so
                // the skinfold readings need no conversion step.
                if (!radioButtonMaleSevenPounds.Checked && !radioButtonMaleSevenKilograms.Checked)
                {
                    radioButtonMaleSevenKilograms.BackColor = Color.Yellow;
                    radioButtonMaleSevenPounds.BackColor = Color.Yellow;
                    MessageBox.Show("Please choose either Pounds or Kilograms.");
                }//Lbs or Kgs = 1
                else
                {
                    double maleSevenAge = Convert.ToDouble(textBoxMaleSevenAge.Text.ToString());
                    // Placeholder value; the if/else below always assigns the real weight before
                    // any calculator call.
                    double maleSevenWeight = 0;
                    double maleSevenChest = Convert.ToDouble(textBoxMaleSevenChest.Text.ToString());
                    double maleSevenThigh = Convert.ToDouble(textBoxMaleSevenThigh.Text.ToString());
                    double maleSevenAbdominal = Convert.ToDouble(textBoxMaleSevenAbdominal.Text.ToString());
                    double maleSevenTricep = Convert.ToDouble(textBoxMaleSevenTricep.Text.ToString());
                    double maleSevenSubscapular = Convert.ToDouble(textBoxMaleSevenSubscapular.Text.ToString());
                    double maleSevenSuprailiac = Convert.ToDouble(textBoxMaleSevenSuprailiac.Text.ToString());
                    double maleSevenMidaxillary = Convert.ToDouble(textBoxMaleSevenMidaxillary.Text.ToString());
                    // true means Kilograms is selected. It decides whether the amount and lean
                    // outputs below go through ConvertToPounds.
                    bool quickPounds = true;
                    if (radioButtonMaleSevenPounds.Checked)
                    {
                        quickPounds = false;
                        maleSevenWeight = ConversionCalculator.ConvertToKilo(Convert.ToDouble(textBoxMaleSevenWeight.Text.ToString()));
                    }
                    else
                    {
                        maleSevenWeight = Convert.ToDouble(textBoxMaleSevenWeight.Text.ToString());
                    }//Weight either constant or with conversion
                    // The skinfolds are passed as chest, abdominal, thigh, tricep, subscapular,
                    // suprailiac, midaxillary. This is not the order the boxes were read, since
                    // abdominal comes before thigh here. Because every argument is double, a swap
                    // would compile silently.
                    textBoxMaleSevenBodyFat.Text = (Math.Round(MaleCalculator.SevenFoldBodyFatPercentage(maleSevenAge, maleSevenWeight, maleSevenChest, maleSevenAbdominal, maleSevenThigh, maleSevenTricep, maleSevenSubscapular, maleSevenSuprailiac, maleSevenMidaxillary), 2)).ToString();
                    // The same quickPounds rule applies as in the other handlers: amount and lean
                    // weight are converted to pounds only when Pounds was selected for the input.
                    if (quickPounds)
                    {
                        textBoxMaleSevenAmount.Text = (Math.Round(MaleCalculator.SevenFoldPoundsOfBF(maleSevenAge, maleSevenWeight, maleSevenChest, maleSevenAbdominal, maleSevenThigh, maleSevenTricep, maleSevenSubscapular, maleSevenSuprailiac, maleSevenMidaxillary), 2)).ToString();
                    }
                    else
                        textBoxMaleSevenAmount.Text = (Math.Round(ConversionCalculator.ConvertToPounds(MaleCalculator.SevenFoldPoundsOfBF(maleSevenAge, maleSevenWeight, maleSevenChest, maleSevenAbdominal, maleSevenThigh, maleSevenTricep, maleSevenSubscapular, maleSevenSuprailiac, maleSevenMidaxillary)), 2)).ToString();
                    if (quickPounds)
                    {
                        textBoxMaleSevenLean.Text = (Math.Round(MaleCalculator.SevenFoldLeanBodyWeight(maleSevenAge, maleSevenWeight, maleSevenChest, maleSevenAbdominal, maleSevenThigh, maleSevenTricep, maleSevenSubscapular, maleSevenSuprailiac, maleSevenMidaxillary), 2)).ToString();
                    }
                    else
                        textBoxMaleSevenLean.Text = (Math.Round(ConversionCalculator.ConvertToPounds(MaleCalculator.SevenFoldLeanBodyWeight(maleSevenAge, maleSevenWeight, maleSevenChest, maleSevenAbdominal, maleSevenThigh, maleSevenTricep, maleSevenSubscapular, maleSevenSuprailiac, maleSevenMidaxillary)), 2)).ToString();
                }
            }
        }//Male Seven Calculate

        /// <summary>
        /// Works like the male tape handler with one more measurement, hip. It is checked,
        /// converted and passed last to each FemaleCalculator tape method.
        /// </summary>
        private void buttonFemaleTapeCalculate_Click(object sender, EventArgs e)
        {
            bool error = false;
            if (!double.TryParse(textBoxFemaleTapeAge.Text, out _)) { textBoxFemaleTapeAge.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleTapeWeight.Text, out _)) { textBoxFemaleTapeWeight.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleTapeHeight.Text, out _)) { textBoxFemaleTapeHeight.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleTapeNeck.Text, out _)) { textBoxFemaleTapeNeck.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleTapeAbdomen.Text, out _)) { textBoxFemaleTapeAbdomen.BackColor = Color.Yellow; error = true; }
            // Hip is included in the same check, so a bad hip value is marked yellow in the same
            // click as any other bad box.
            if (!double.TryParse(textBoxFemaleTapeHip.Text, out _)) { textBoxFemaleTapeHip.BackColor = Color.Yellow; error = true; }
            if (error)
            {
                MessageBox.Show(messageBoxMessage);
            }//textbox!!=0
            else
            {
                // Weight units are checked before length units, so if neither group has a
                // selection, only the Pounds/Kilograms message appears on this click.
                if (!radioButtonFemaleTapePounds.Checked && !radioButtonFemaleTapeKilograms.Checked)
                {
                    radioButtonFemaleTapeKilograms.BackColor = Color.Yellow;
                    radioButtonFemaleTapePounds.BackColor = Color.Yellow;
                    MessageBox.Show("Please choose either Pounds or Kilograms.");
                }//Lbs or kgs!=1
                else
                {
                    if (!radioButtonFemaleTapeInches.Checked && !radioButtonFemaleTapeCentimeters.Checked)
                    {
                        radioButtonFemaleTapeCentimeters.BackColor = Color.Yellow;
                        radioButtonFemaleTapeInches.BackColor = Color.Yellow;
                        MessageBox.Show("Please choose either Inches or Centimeters.");
                    }//in or cm!=1
                    else
                    {
                        double femaleTapeAge = Convert.ToDouble(textBoxFemaleTapeAge.Text.ToString());
                        // These variables start unassigned; the compiler accepts their later use
                        // because each if/else below assigns them on both paths.
                        double femaleTapeWeight, femaleTapeHeight, femaleTapeNeck, femaleTapeAbdomen, femaleTapeHip;
                        bool quickPounds = true;
                        if (radioButtonFemaleTapePounds.Checked)
                        {
                            quickPounds = false;
                            femaleTapeWeight = ConversionCalculator.ConvertToKilo(Convert.ToDouble(textBoxFemaleTapeWeight.Text.ToString()));
                        }
                        else
                        {
                            femaleTapeWeight = Convert.ToDouble(textBoxFemaleTapeWeight.Text.ToString());
                        }
                        // All four lengths, hip included, follow the single Inches/Centimeters
                        // choice; hip has no separate unit.
                        if (radioButtonFemaleTapeInches.Checked)
                        {
                            femaleTapeHeight = ConversionCalculator.ConvertToCentimeters(Convert.ToDouble(textBoxFemaleTapeHeight.Text.ToString()));
                            femaleTapeNeck = ConversionCalculator.ConvertToCentimeters(Convert.ToDouble(textBoxFemaleTapeNeck.Text.ToString()));
                            femaleTapeAbdomen = ConversionCalculator.ConvertToCentimeters(Convert.ToDouble(textBoxFemaleTapeAbdomen.Text.ToString()));
                            femaleTapeHip = ConversionCalculator.ConvertToCentimeters(Convert.ToDouble(textBoxFemaleTapeHip.Text.ToString()));
                        }
                        else
                        {
                            femaleTapeHeight = Convert.ToDouble(textBoxFemaleTapeHeight.Text.ToString());
                            femaleTapeNeck = Convert.ToDouble(textBoxFemaleTapeNeck.Text.ToString());
                            femaleTapeAbdomen = Convert.ToDouble(textBoxFemaleTapeAbdomen.Text.ToString());
                            femaleTapeHip = Convert.ToDouble(textBoxFemaleTapeHip.Text.ToString());
                        }//Inches or Cm
                        // Six arguments are passed: age, weight, height, neck, abdomen, hip. The
                        // same list goes to all three FemaleCalculator tape methods below.
                        textBoxFemaleTapeBodyFat.Text = (Math.Round(FemaleCalculator.TapeBodyFatPercentage(femaleTapeAge,
                            femaleTapeWeight, femaleTapeHeight, femaleTapeNeck, femaleTapeAbdomen, femaleTapeHip), 2)).ToString();
                        // As in the male version, results are converted to pounds only when Pounds
                        // was selected for the input weight.
                        if (quickPounds)
                        {
                            textBoxFemaleTapeAmount.Text = (Math.Round(FemaleCalculator.TapePoundsOfBF(femaleTapeAge,
                                femaleTapeWeight, femaleTapeHeight, femaleTapeNeck, femaleTapeAbdomen, femaleTapeHip), 2)).ToString();
                        }
                        else
                            textBoxFemaleTapeAmount.Text = (Math.Round(ConversionCalculator.ConvertToPounds(FemaleCalculator.TapePoundsOfBF(femaleTapeAge,
                                femaleTapeWeight, femaleTapeHeight, femaleTapeNeck, femaleTapeAbdomen, femaleTapeHip)), 2)).ToString();
                        // Lean weight uses the same arguments and the same unit rule as the fat
                        // amount above.
                        if (quickPounds)
                        {
                            textBoxFemaleTapeLean.Text = (Math.Round(FemaleCalculator.TapeLeanBodyWeight(femaleTapeAge,
                                femaleTapeWeight, femaleTapeHeight, femaleTapeNeck, femaleTapeAbdomen, femaleTapeHip), 2)).ToString();
                        }
                        else
                            textBoxFemaleTapeLean.Text = (Math.Round(ConversionCalculator.ConvertToPounds(FemaleCalculator.TapeLeanBodyWeight(femaleTapeAge,
                                femaleTapeWeight, femaleTapeHeight, femaleTapeNeck, femaleTapeAbdomen, femaleTapeHip)), 2)).ToString();
                    }
                }
            }
        }//Female Tape Calculate

        /// <summary>
        /// Uses the tricep, thigh and suprailiac skinfolds instead of the male chest, thigh and
        /// abdominal sites; otherwise it follows buttonMaleThreeCalculate_Click step for step.
        /// </summary>
        private void buttonFemaleThreeCalculate_Click(object sender, EventArgs e)
        {
            bool error = false;
            if (!double.TryParse(textBoxFemaleThreeAge.Text, out _)) { textBoxFemaleThreeAge.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleThreeWeight.Text, out _)) { textBoxFemaleThreeWeight.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleThreeTricep.Text, out _)) { textBoxFemaleThreeTricep.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleThreeThigh.Text, out _)) { textBoxFemaleThreeThigh.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleThreeSuprailiac.Text, out _)) { textBoxFemaleThreeSuprailiac.BackColor = Color.Yellow; error = true; }

            // The message appears only after all five boxes have been checked and marked.
            if (error)
            {
                MessageBox.Show(messageBoxMessage);
            }//textbox!!=0
            else
            {
                // Only a weight unit is needed here, because the skinfold readings are never
                // converted.
                if (!radioButtonFemaleThreePounds.Checked && !radioButtonFemaleThreeKilograms.Checked)
                {
                    radioButtonFemaleThreeKilograms.BackColor = Color.Yellow;
                    radioButtonFemaleThreePounds.BackColor = Color.Yellow;
                    MessageBox.Show("Please choose either Pounds or Kilograms.");
                }//Lbs or Kgs = 1
                else
                {

                    double femaleThreeAge = Convert.ToDouble(textBoxFemaleThreeAge.Text.ToString());
                    // Always overwritten by the if/else below before any calculator call.
                    double femaleThreeWeight = 0;
                    double femaleThreeTricep = Convert.ToDouble(textBoxFemaleThreeTricep.Text.ToString());
                    double femaleThreeThigh = Convert.ToDouble(textBoxFemaleThreeThigh.Text.ToString());
                    double femaleThreeSuprailiac = Convert.ToDouble(textBoxFemaleThreeSuprailiac.Text.ToString());
                    bool quickPounds = true;
                    if (radioButtonFemaleThreePounds.Checked)
                    {
                        quickPounds = false;
                        femaleThreeWeight = ConversionCalculator.ConvertToKilo(Convert.ToDouble(textBoxFemaleThreeWeight.Text.ToString()));
                    }
                    else
                    {
                        femaleThreeWeight = Convert.ToDouble(textBoxFemaleThreeWeight.Text.ToString());
                    }//Weight either constant or with conversion
                    // Passed as age, weight, tricep, thigh, suprailiac, the same order as the
                    // boxes were read.
                    textBoxFemaleThreeBodyFat.Text = (Math.Round(FemaleCalculator.ThreeFoldBodyFatPercentage(femaleThreeAge, femaleThreeWeight, femaleThreeTricep, femaleThreeThigh, femaleThreeSuprailiac), 2)).ToString();
                    // When Kilograms is selected the amount is shown directly; when Pounds is
                    // selected it is converted back with ConvertToPounds.
                    if (quickPounds)
                    {
                        textBoxFemaleThreeAmount.Text = (Math.Round(FemaleCalculator.ThreeFoldPoundsOfBf(femaleThreeAge, femaleThreeWeight, femaleThreeTricep, femaleThreeThigh, femaleThreeSuprailiac), 2)).ToString();
                    }
                    else
                        textBoxFemaleThreeAmount.Text = (Math.Round(ConversionCalculator.ConvertToPounds(FemaleCalculator.ThreeFoldPoundsOfBf(femaleThreeAge, femaleThreeWeight, femaleThreeTricep, femaleThreeThigh, femaleThreeSuprailiac)), 2)).ToString();
                    // Lean weight repeats the calculator call with the same arguments and the same
                    // unit choice.
                    if (quickPounds)
                    {
                        textBoxFemaleThreeLean.Text = (Math.Round(FemaleCalculator.ThreeFoldLeanBodyWeight(femaleThreeAge, femaleThreeWeight, femaleThreeTricep, femaleThreeThigh, femaleThreeSuprailiac), 2)).ToString();
                    }
                    else
                        textBoxFemaleThreeLean.Text = (Math.Round(ConversionCalculator.ConvertToPounds(FemaleCalculator.ThreeFoldLeanBodyWeight(femaleThreeAge, femaleThreeWeight, femaleThreeTricep, femaleThreeThigh, femaleThreeSuprailiac)), 2)).ToString();
                }
            }
        }//Female Three Calculate

        /// <summary>
        /// Uses the same seven skinfold sites and argument order as the male seven-site handler,
        /// with FemaleCalculator in place of MaleCalculator.
        /// </summary>
        private void buttonFemaleSevenCalculate_Click(object sender, EventArgs e)
        {
            bool error = false;
            if (!double.TryParse(textBoxFemaleSevenAge.Text, out _)) { textBoxFemaleSevenAge.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleSevenWeight.Text, out _)) { textBoxFemaleSevenWeight.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleSevenChest.Text, out _)) { textBoxFemaleSevenChest.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleSevenThigh.Text, out _)) { textBoxFemaleSevenThigh.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleSevenAbdominal.Text, out _)) { textBoxFemaleSevenAbdominal.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleSevenTricep.Text, out _)) { textBoxFemaleSevenTricep.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleSevenSubscapular.Text, out _)) { textBoxFemaleSevenSubscapular.BackColor = Color.Yellow; error = true; }
            if (!double.TryParse(textBoxFemaleSevenSuprailiac.Text, out _)) { textBoxFemaleSevenSuprailiac.BackColor = Color.Yellow; error = true; }
            // Midaxillary is the last of nine checks, all run in full before any message is shown.
            if (!double.TryParse(textBoxFemaleSevenMidaxillary.Text, out _)) { textBoxFemaleSevenMidaxillary.BackColor = Color.Yellow; error = true; }

            if (error)
            {
                MessageBox.Show(messageBoxMessage);
            }//textbox!!=0
            else
            {
                // With every box parsed, the missing weight unit is the only remaining reason to
                // stop before calculating.
                if (!radioButtonFemaleSevenPounds.Checked && !radioButtonFemaleSevenKilograms.Checked)
                {
                    radioButtonFemaleSevenKilograms.BackColor = Color.Yellow;
                    radioButtonFemaleSevenPounds.BackColor = Color.Yellow;
                    MessageBox.Show("Please choose either Pounds or Kilograms.");
                }//Lbs or Kgs = 1
                else
                {
                    double femaleSevenAge = Convert.ToDouble(textBoxFemaleSevenAge.Text.ToString());
                    double femaleSevenWeight = 0;
                    double femaleSevenChest = Convert.ToDouble(textBoxFemaleSevenChest.Text.ToString());
                    double femaleSevenThigh = Convert.ToDouble(textBoxFemaleSevenThigh.Text.ToString());
                    double femaleSevenAbdominal = Convert.ToDouble(textBoxFemaleSevenAbdominal.Text.ToString());
                    double femaleSevenTricep = Convert.ToDouble(textBoxFemaleSevenTricep.Text.ToString());
                    double femaleSevenSubscapular = Convert.ToDouble(textBoxFemaleSevenSubscapular.Text.ToString());
                    double femaleSevenSuprailiac = Convert.ToDouble(textBoxFemaleSevenSuprailiac.Text.ToString());
                    double femaleSevenMidaxillary = Convert.ToDouble(textBoxFemaleSevenMidaxillary.Text.ToString());
                    // Set false below when Pounds is chosen; it then decides whether the outputs
                    // go through ConvertToPounds.
                    bool quickPounds = true;
                    if (radioButtonFemaleSevenPounds.Checked)
                    {
                        quickPounds = false;
                        femaleSevenWeight = ConversionCalculator.ConvertToKilo(Convert.ToDouble(textBoxFemaleSevenWeight.Text.ToString()));
                    }
                    else
                    {
                        femaleSevenWeight = Convert.ToDouble(textBoxFemaleSevenWeight.Text.ToString());
                    }//Weight either constant or with conversion
                    // Abdominal is passed before thigh, matching the male seven-site call rather
                    // than the order the boxes were read in.
                    textBoxFemaleSevenBodyFat.Text = (Math.Round(FemaleCalculator.SevenFoldBodyFatPercentage(femaleSevenAge, femaleSevenWeight, femaleSevenChest, femaleSevenAbdominal, femaleSevenThigh, femaleSevenTricep, femaleSevenSubscapular, femaleSevenSuprailiac, femaleSevenMidaxillary), 2)).ToString();
                    // The amount is in the selected weight unit: returned as is for Kilograms,
                    // converted for Pounds.
                    if (quickPounds)
                    {
                        textBoxFemaleSevenAmount.Text = (Math.Round(FemaleCalculator.SevenFoldPoundsOfBF(femaleSevenAge, femaleSevenWeight, femaleSevenChest, femaleSevenAbdominal, femaleSevenThigh, femaleSevenTricep, femaleSevenSubscapular, femaleSevenSuprailiac, femaleSevenMidaxillary), 2)).ToString();
                    }
                    else
                        textBoxFemaleSevenAmount.Text = (Math.Round(ConversionCalculator.ConvertToPounds(FemaleCalculator.SevenFoldPoundsOfBF(femaleSevenAge, femaleSevenWeight, femaleSevenChest, femaleSevenAbdominal, femaleSevenThigh, femaleSevenTricep, femaleSevenSubscapular, femaleSevenSuprailiac, femaleSevenMidaxillary)), 2)).ToString();
                    // Lean weight follows the same rule, so the amount and lean outputs never show
                    // different units.
                    if (quickPounds)
                    {
                        textBoxFemaleSevenLean.Text = (Math.Round(FemaleCalculator.SevenFoldLeanBodyWeight(femaleSevenAge, femaleSevenWeight, femaleSevenChest, femaleSevenAbdominal, femaleSevenThigh, femaleSevenTricep, femaleSevenSubscapular, femaleSevenSuprailiac, femaleSevenMidaxillary), 2)).ToString();
                    }
                    else
                        textBoxFemaleSevenLean.Text = (Math.Round(ConversionCalculator.ConvertToPounds(FemaleCalculator.SevenFoldLeanBodyWeight(femaleSevenAge, femaleSevenWeight, femaleSevenChest, femaleSevenAbdominal, femaleSevenThigh, femaleSevenTricep, femaleSevenSubscapular, femaleSevenSuprailiac, femaleSevenMidaxillary)), 2)).ToString();
                }
            }
        }//Female Seven Calculate

        /// <summary>
        /// Application.Exit asks every open form to close and then ends the message loop; a
        /// FormClosing handler can still cancel the close.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }//Menu Exit Program

        /// <summary>
        /// Opens Settings.companySite; like the other link handlers, a failed launch is caught and
        /// ignored without telling the user.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Settings.companySite);
            }
            catch (Exception ex)
            {

            }
        }//Menu About

        /// <summary>
        /// Lists the same seven sites as the seven-site forms' boxes. Each three-site form uses a
        /// subset of them: chest, abdomen and thigh for men; triceps, suprailiac and thigh for
        /// women.
        /// </summary>
        private void Folds_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("Triceps - The back of the upper arm" + "\n\n" + "Chest - The mid-chest, just forward of the armpit" + "\n\n" + "Subscapula - Beneath the edge of the shoulder blade" + "\n\n" + "Midaxillary - Midline of the side of the torso" + "\n\n" + "Abdomen - Next to the belly button" + "\n\n" + "Suprailiac - Just above the iliac crest of the hip bone" + "\n\n" + "Thigh - Middle of the upper thigh");
        }//Link Folds

        /// <summary>
        /// Shows fixed instructions only; nothing on the form changes. Neck is measured on both the
        /// male and female tape forms.
        /// </summary>
        private void NeckTape_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("Measure the neck circumference at a point just below the larynx (Adam's Apple) and perpendicular to the long axis of the neck. " +
            "Do not place the tape measure over the Adam's Apple. Service member should look straight ahead during measurement, with shoulders down " +
            "(not hunched). The tape will be as close to horizontal as anatomically feasible (the tape line in the front of the neck should be at the " +
            "same height as the tape line in the back of the neck). Care should be taken so as not to involve the shoulder/neck muscles (trapezius) in the " +
            "measurement.");
        }//Link Neck Taking

        /// <summary>
        /// The abdomen measurement is a box on both tape forms, so this text serves both.
        /// </summary>
        private void AbdomenTape_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("Measure abdominal circumference against the skin at the navel (belly button), level and parallel to the floor. " +
            "Arms are at the sides.  Record the measurement at the end of member's normal, relaxed exhalation. ");
        }//Link Abdomen Taking

        /// <summary>
        /// Hip appears only on the female tape form, which is the only one that passes a hip value
        /// to its calculator.
        /// </summary>
        private void HipTape_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("Measure the hip circumference while facing the Service member's right side by placing the tape around the hips so that it passes" +
            " over the greatest protrusion of the gluteal muscles (buttocks) as viewed from the side. Make sure the tape is level and parallel to the floor. " +
            "Apply sufficient tension on the tape to minimize the effect of clothing.");
        }//Link Hip Taking

        /// <summary>
        /// Opens Settings.confirmSite, the same address both registration buttons open after
        /// posting the details.
        /// </summary>
        private void linkLabelActivatioCode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
             try
            {
                System.Diagnostics.Process.Start(Settings.confirmSite); 
            }
            catch (Exception ex)
            {
    
            }
        }//Link Activation

        /// <summary>
        /// Settings.emailPrivacy goes straight to Process.Start, so it can be any address or path
        /// the shell knows how to open.
        /// </summary>
        private void linkLabelPrivacy1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Settings.emailPrivacy);
            }
            catch (Exception ex)
            {
                
            }
        }//Link Privacy

        /// <summary>
        /// Only changes the selected tab; nothing is checked or sent here.
        /// </summary>
        private void linkLabelRegister_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tabControl.SelectedTab = tabPageRegister;
        }

        /// <summary>
        /// The checks stop at the first problem: empty name, then empty email, then isEmail. At
        /// most one box turns yellow per click, and a name made only of spaces counts as filled in.
        /// </summary>
        private void buttonRegister_Click(object sender, EventArgs e)
        {
            if (textBoxName.Text == "")
            {
                textBoxName.BackColor = System.Drawing.Color.Yellow;
                MessageBox.Show("Please Enter Your Name");
            }//textbox!="" = 1
            else
            {
                if (textBoxEmail.Text == "")
                {
                    textBoxEmail.BackColor = System.Drawing.Color.Yellow;
                    MessageBox.Show("Please Enter Your Email");
                }//textbox!="" = 1
                else
                {
                    // Values are stored and sent only after all three checks pass; a rejected
                    // email leaves Settings unchanged.
                    if (isEmail(textBoxEmail.Text.ToString()))
                    {
                        // Name and email are written to Settings before
                        // Settings.aweberParameters() is evaluated, so anything that method reads
                        // from those fields sees the new values.
                        Settings.name = textBoxName.Text.ToString();
                        Settings.email = textBoxEmail.Text.ToString();
                        // HttpPost and then Activate run on the UI thread before confirmSite is
                        // opened. An exception from either is not caught here, so the browser
                        // launch below would not happen.
                        HttpPost(Settings.aweberSite, Settings.aweberParameters());
                        Activate(Settings.activationKey);
                        // Only the final launch is wrapped in try/catch; if it fails, registration
                        // has already been posted and nothing tells the user.
                        try
                        {
                            System.Diagnostics.Process.Start(Settings.confirmSite);
                        }
                        catch (Exception ex)
                        {
                            
                        }
                    }//Email syntax = 1
                    else
                    {
                        textBoxEmail.BackColor = System.Drawing.Color.Yellow;
                        MessageBox.Show("Please Enter A Proper Email; name@example.com");
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same checks and the same storing in Settings as buttonRegister_Click, using the
        /// Req boxes. Instead of calling Activate, it shows linkLabelActivatioCode.
        /// </summary>
        private void buttonRegisterReq_Click(object sender, EventArgs e)
        {

            if (textBoxNameReq.Text == "")
            {
                textBoxNameReq.BackColor = System.Drawing.Color.Yellow;
                MessageBox.Show("Please Enter Your Name");
            }//textbox!="" = 1
            else
            {
                if (textBoxEmailReq.Text == "")
                {
                    textBoxEmailReq.BackColor = System.Drawing.Color.Yellow;
                    MessageBox.Show("Please Enter Your Email");
                }//textbox!="" = 1
                else
                {
                    if (isEmail(textBoxEmailReq.Text.ToString()))
                    {
                        Settings.name = textBoxNameReq.Text.ToString();
                        Settings.email = textBoxEmailReq.Text.ToString();
                        HttpPost(Settings.aweberSite, Settings.aweberParameters());
                        // Showing this link lets the user reopen confirmSite later, since
                        // linkLabelActivatioCode_LinkClicked opens the same address.
                        linkLabelActivatioCode.Visible = true;
                        try
                        {
                            System.Diagnostics.Process.Start(Settings.confirmSite);
                        }
                        catch (Exception ex)
                        {

                        }
                    }//Email syntax = 1
                    else
                    {
                        textBoxEmailReq.BackColor = System.Drawing.Color.Yellow;
                        MessageBox.Show("Please Enter A Proper Email; name@example.com");
                    }
                }
            }
        }
    }
}
