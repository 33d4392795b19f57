using System;
using System.IO;
using System.Windows.Forms;
using mPhoneSchedule_SP;
using ReflectionIT;
using ReflectionIT.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>The menu-only edition (src/mPhoneSchedule_SP).</summary>
    public class SmartphoneEditionTests : EditionFixture<mPhoneSchedule_SP.frmMain>
    {
        [Fact]
        public void FirstStartBeginsTheTrialAndTheFArgumentSwitchesOff()
        {
            Start("f");
            Assert.True(Field<bool>(form, "boLicensed"));
            Assert.NotEqual("", Registry("HKCR", TrialKey, "Default"));
            Assert.Equal("Trial time remaining: 15 days", Text("lblDays"));
            Assert.True(RadioIs("1"));
        }

        [Fact]
        public void AnExpiredTrialDisablesTheSwitchesAndIgnoresTheNArgument()
        {
            TrialStartedDaysAgo(16);
            File.WriteAllText(Path.Combine(Dir, "state.txt"), "equipstate=1\n");
            Start("n");
            Assert.False(Field<bool>(form, "boLicensed"));
            Assert.Equal("Trial time remaining: 0 days", Text("lblDays"));
            Assert.False(Field<MenuItem>(form, "mnuToolsPhoneOn").Enabled);
            Click("mnuToolsPhoneOn");
            Assert.False(RadioIs("5"));
        }

        [Fact]
        public void DisableValuesGreyTheMatchingMenuItems()
        {
            SetFlag("DisableAbout", 1);
            SetFlag("DisableOptions", 1);
            SetFlag("DisableExit", 1);
            Start();
            Assert.Equal("Phone On", Text("lblPhoneStatus"));
            Assert.False(Field<MenuItem>(form, "mnuToolsExit").Enabled);
            Assert.False(Field<MenuItem>(form, "mnuHelpAbout").Enabled);
            Assert.False(Field<MenuItem>(form, "mnuToolsOptions").Enabled);
            Assert.True(Field<MenuItem>(form, "mnuToolsRegistration").Enabled);
        }

        [Fact]
        public void TheSoftKeyAndThePhoneMenuSwitchTheRadio()
        {
            Start();
            Click("mnuToolsPhoneOff");
            Assert.True(RadioIs("1"));
            Assert.True(WaitFor(() => Text("lblPhoneStatus") == "Phone Off" && Field<MenuItem>(form, "mnuPhoneOffOn").Text == "Phone On"));
            Assert.True(Field<PictureBox>(form, "pictureBox1").Visible);
            Click("mnuPhoneOffOn");
            Assert.True(RadioIs("5"));
            Assert.True(WaitFor(() => Text("lblPhoneStatus") == "Phone On" && Field<MenuItem>(form, "mnuPhoneOffOn").Text == "Phone Off"));
            Click("mnuToolsPhoneOffOn");
            Assert.True(WaitFor(() => File.ReadAllText(Path.Combine(Dir, "device.log")).Contains("set to 1 (off)")));
            Assert.True(RadioIs("5"));
        }

        [Fact]
        public void AnOffForPeriodEndsWithThePhoneOn()
        {
            Start();
            DateTime minute = DateTime.Today.Add(TimeSpan.Parse(ThisMinute()));
            Click("mnuToolsPhoneOff30Mins");
            Assert.True(RadioIs("1"));
            string until = minute.AddMinutes(30).ToString("HH:mm");
            Assert.Equal(minute.AddMinutes(30).ToString("HH:mm yyyy-MM-dd"), Registry("HKLM", AppKey, "PhoneOffUntil"));
            Assert.True(WaitFor(() => Text("lblSchedule") == "Schedule: On at " + new DateTime(2000, 1, 1, int.Parse(until.Substring(0, 2)), int.Parse(until.Substring(3)), 0).ToShortTimeString()));
            // An until time of tomorrow earlier in the day than now keeps the phone off and wakes on its day.
            SetRegistry("PhoneOffUntil", "REG_SZ", minute.AddMinutes(-15).AddDays(1).ToString("HH:mm yyyy-MM-dd"));
            Assert.True(WaitFor(() => State("wakeup").StartsWith(minute.AddMinutes(-15).AddDays(1).ToString("yyyy-MM-dd HH:mm"))));
            WaitFor(() => false, 2000);
            Assert.Equal("1", State("equipstate"));
            // The period is up: the off-until time is now.
            SetRegistry("PhoneOffUntil", "REG_SZ", ThisMinute());
            Assert.True(RadioIs("5"));
            Assert.Equal("", Registry("HKLM", AppKey, "PhoneOffUntil"));
        }

        [Fact]
        public void TheScheduleFormSavesTheScheduleAndTheTimerSwitchesAtItsMinutes()
        {
            Start();
            Click("mnuToolsPhoneSchedule");
            frmSchedule schedule = OpenForm<frmSchedule>();
            int today = ((int)DateTime.Now.DayOfWeek + 6) % 7;
            Field<CheckBox>(schedule, "chkUseMonForAllDays").Checked = false;
            Field<CheckBox[]>(schedule, "chkDays")[today].Checked = true;
            Field<TimeBox[]>(schedule, "tbxOn")[today].Time = new Time(6, 0);
            Field<TimeBox[]>(schedule, "tbxOff")[today].Time = new Time(ThisMinute());
            Call(Field<MenuItem>(schedule, "mnuDone"), "OnClick", EventArgs.Empty);
            Assert.False(schedule.Visible);
            string day = DateTime.Now.DayOfWeek.ToString().Substring(0, 3);
            Assert.Equal("06:00", Registry("HKLM", AppKey, day + "SchOn"));
            Assert.True(RadioIs("1"));

            SetRegistry(day + "SchOn", "REG_SZ", ThisMinute());
            SetRegistry(day + "SchOff", "REG_SZ", "23:59");
            Assert.True(RadioIs("5"));
            Assert.True(WaitFor(() => State("wakeup").StartsWith(DateTime.Now.ToString("yyyy-MM-dd") + " 23:59")));
            Assert.True(WaitFor(() => Text("lblSchedule") == "Schedule: Off at " + new DateTime(2000, 1, 1, 23, 59, 0).ToShortTimeString() && Text("lblReason") == "Reason: Scheduled"));
        }

        [Fact]
        public void TheBluetoothMenuSwitchesBluetoothAndShowsItsStatus()
        {
            SetFlag("BluetoothSchedule", 1);
            Start();
            Click("mnuToolsBluetoothDiscoverable");
            Assert.Equal("2", State("bluetooth"));
            Click("mnuToolsBluetoothOn");
            Assert.Equal("1", State("bluetooth"));
            Assert.True(WaitFor(() => Text("lblBluetooth") == "Bluetooth: On (Connectable)" && !Field<MenuItem>(form, "mnuToolsBluetoothOn").Enabled));
            Click("mnuToolsBluetoothOff");
            Assert.Equal("0", State("bluetooth"));
            Assert.True(WaitFor(() => Text("lblBluetooth") == "Bluetooth: Off"));
        }

        [Fact]
        public void OptionsAreSavedShownAgainAndThePinUnlocksTheSim()
        {
            Start();
            Click("mnuToolsOptions");
            frmOptions options = OpenForm<frmOptions>();
            Field<ComboBox>(options, "cmbBluetoothMode").Text = "Discoverable";
            Field<TextBox>(options, "txtPIN").Text = "4321";
            Field<ComboBox>(options, "cmbAllowClose").Text = "Yes";
            Field<ComboBox>(options, "cmbMinimize").Text = "No";
            Field<ComboBox>(options, "cmbDisableAudio").Text = "Yes";
            Call(Field<MenuItem>(options, "mnuDone"), "OnClick", EventArgs.Empty);
            Assert.NotEqual("4321", Registry("HKLM", AppKey, "PIN"));

            Click("mnuToolsOptions");
            frmOptions again = OpenForm<frmOptions>();
            Assert.NotSame(options, again);
            Assert.Equal("Discoverable", Field<ComboBox>(again, "cmbBluetoothMode").Text);
            Assert.Equal("4321", Field<TextBox>(again, "txtPIN").Text);
            Assert.Equal("Yes", Field<ComboBox>(again, "cmbAllowClose").Text);
            Assert.Equal("No", Field<ComboBox>(again, "cmbMinimize").Text);
            Assert.Equal("Yes", Field<ComboBox>(again, "cmbDisableAudio").Text);

            Click("mnuToolsPhoneOff");
            Assert.True(RadioIs("1"));
            Click("mnuToolsPhoneOn");
            Assert.True(RadioIs("5"));
            Assert.Equal("4321", State("simpin"));
        }

        [Fact]
        public void DefaultSettingsClearTheScheduleAndOptions()
        {
            SetRegistry("MonSchOn", "REG_SZ", "09:15");
            SetFlag("AllowClose", 1);
            SetFlag("NoMinimize", 1);
            Start();
            string message = AnswerMessageBox(() => Click("mnuToolsDefault"), DialogResult.Yes);
            Assert.Equal("Reset all settings to default values?", message);
            Assert.Equal("", Registry("HKLM", AppKey, "MonSchOn"));
            Assert.Equal("", Registry("HKLM", AppKey, "NoMinimize"));
            Click("mnuToolsPhoneSchedule");
            Assert.Equal(new Time(7, 30), Field<TimeBox[]>(OpenForm<frmSchedule>(), "tbxOn")[0].Time);
        }

        [Fact]
        public void SoundsFollowTheRadioUnlessDisabledAndTheScreenIsOffDuringACall()
        {
            Start();
            Click("mnuToolsPhoneOff");
            Assert.True(WaitFor(() => (State("sound") ?? "").EndsWith("/phoneoff.wav")));
            SetFlag("DisableAudio", 1);
            Click("mnuToolsPhoneOn");
            Assert.True(RadioIs("5"));
            System.Threading.Thread.Sleep(1000);
            Assert.EndsWith("/phoneoff.wav", State("sound"));

            File.WriteAllText(Path.Combine(Dir, "calls.txt"), "call\n");
            Assert.True(WaitFor(() => State("screen") == "off"));
            File.WriteAllText(Path.Combine(Dir, "calls.txt"), "hangup\n");
            Assert.True(WaitFor(() => State("screen") == "on"));
        }

        [Fact]
        public void RegistrationRefusesAWrongKeyAndAboutShowsTheVersion()
        {
            Start();
            Click("mnuToolsRegistration");
            Form registration = OpenForm("mPhoneSchedule.frmRegistration");
            foreach (string box in new[] { "txtReg1", "txtReg2", "txtReg3", "txtReg4", "txtReg5" })
                Field<TextBox>(registration, box).Text = "ABCD";
            string message = AnswerMessageBox(() => Field<Button>(registration, "btnRegister").PerformClick(), DialogResult.OK);
            Assert.StartsWith("Incorrect registration key", message);
            Assert.Equal("", Registry("HKLM", AppKey, "Registration"));

            Click("mnuHelpAbout");
            Assert.Equal("1.0.0", Field<Label>(OpenForm<frmAbout>(), "lblVersion").Text);
        }

        [Fact]
        public void ClosingEndsTheProgramOnlyWhenAllowed()
        {
            Start();
            form.Close();
            Assert.False(form.IsDisposed);
            SetFlag("AllowClose", 1);
            form.Close();
            Assert.True(form.IsDisposed);
            Assert.Equal("", State("wakeup"));
        }

        [Fact]
        public void ExitAndTheXArgumentEndTheProgram()
        {
            Start();
            Click("mnuToolsExit");
            Assert.True(form.IsDisposed);
            Start("x");
            Assert.True(WaitFor(() => form.IsDisposed));
            Assert.Equal("", State("wakeup"));
        }
    }
}
