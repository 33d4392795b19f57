/*
 * Drives the tabbed phone form through its fixture and checks each feature by what the program
 * leaves behind: registry values, keys in the device state, the device log, files under Dir and
 * the form's own controls and fields. Settings that shape startup (registry flags, the trial key,
 * state.txt, the StartUp shortcut) are written before Start, and every control lookup goes through
 * the form that Start opens. Controls are set directly or clicked through helpers, and WaitFor
 * polls anything the form updates later. A radio state of "1" is off and "5" is on, as the device
 * log's "set to 1 (off)" shows.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ReflectionIT;
using ReflectionIT.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>The tabbed edition (src/mPhoneSchedule).</summary>
    public class TabbedEditionTests : EditionFixture<mPhoneSchedule.frmMain>
    {
        /// <summary>
        /// Takes the first three letters of the English day name, e.g. Wednesday gives "Wed",
        /// matching control names such as chkWed or tbxWedOn and registry values such as WedSchOn.
        /// Being static readonly, it is worked out once when the class is first used and does not
        /// follow a change of day during a run.
        /// </summary>
        static readonly string Today = DateTime.Now.DayOfWeek.ToString().Substring(0, 3);

        /// <summary>
        /// Finds a control among the running form's fields by its field name, so it can only be
        /// used after Start has opened the form.
        /// </summary>
        T Control<T>(string name) where T : Control
        {
            return Field<T>(form, name);
        }

        /// <summary>Ticks or clears a check box as a click does.</summary>
        void Check(string name, bool value)
        {
            // A click toggles the box, so calling OnClick without this comparison would flip a box
            // that is already in the wanted state; with it, repeated calls with the same value do
            // nothing.
            if (Control<CheckBox>(name).Checked != value)
                Call(Control<CheckBox>(name), "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Reads a DWORD under the application key in HKLM, opening and closing the key on every
        /// call so no handle is left open between assertions.
        /// </summary>
        int Flag(string value)
        {
            uint hKey = registry.OpenKey("HKLM", AppKey);
            int flag = registry.ReadDWord(hKey, value);
            registry.CloseKey(hKey);
            return flag;
        }

        [Fact]
        public void FirstStartBeginsTheTrialAndUnlocksTheControlsAndTheFArgumentSwitchesOff()
        {
            // No trial key exists yet, so this start writes one and shows the full 15 days; the
            // "f" argument leaves the radio off.
            Start("f");
            Assert.True(Field<bool>(form, "boLicensed"));
            Assert.NotEqual("", Registry("HKCR", TrialKey, "Default"));
            Assert.Equal("Trial time remaining: 15 days", Text("lblDays"));
            Assert.True(RadioIs("1"));
            // The status label and buttons update after the switch, so they are polled instead of
            // read once.
            Assert.True(WaitFor(() => Text("lblPhoneStatus") == "Phone Off" && Control<Button>("btnPhoneOn").Enabled));
        }

        [Fact]
        public void AnExpiredTrialLeavesTheControlsDisabledAndIgnoresTheNArgument()
        {
            // A trial that began 20 days ago is past the 15 days shown above, so the remaining
            // time is shown as 0 rather than a negative number.
            TrialStartedDaysAgo(20);
            // Starts the device with its radio off, so the failed "n" argument can be seen as the
            // radio staying off.
            File.WriteAllText(Path.Combine(Dir, "state.txt"), "equipstate=1\n");
            Start("n");
            Assert.False(RadioIs("5"));
            Assert.False(Field<bool>(form, "boLicensed"));
            Assert.Equal("Trial time remaining: 0 days", Text("lblDays"));
            Assert.False(Control<Button>("btnPhoneOff").Enabled);
            Assert.False(Field<MenuItem>(form, "mnuToolsPhoneOff").Enabled);
            // Clicking while unlicensed must leave no PhoneOff flag behind.
            Click("btnPhoneOffUntil");
            Assert.Equal(0, Flag("PhoneOff"));
        }

        [Fact]
        public void DisableValuesGreyTheMatchingMenuItems()
        {
            // Both flags are written before Start because they are read when the form opens; the
            // About item serves as a control that is not greyed.
            SetFlag("DisableExit", 1);
            SetFlag("DisableBluetooth", 1);
            Start();
            Assert.False(Field<MenuItem>(form, "mnuToolsExit").Enabled);
            Assert.False(Field<MenuItem>(form, "mnuToolsBluetooth").Enabled);
            Assert.True(Field<MenuItem>(form, "mnuHelpAbout").Enabled);
        }

        [Fact]
        public void PhoneOnOffAndCycleSwitchTheRadioAndTheControlsFollow()
        {
            Start();
            Click("btnPhoneOff");
            Assert.True(RadioIs("1"));
            Assert.True(WaitFor(() => Text("lblPhoneStatus") == "Phone Off" && Control<Button>("btnPhoneOn").Enabled && !Control<Button>("btnPhoneOff").Enabled));
            Assert.True(Field<PictureBox>(form, "pictureBox1").Visible);
            Assert.True(Field<MenuItem>(form, "mnuToolsPhoneOn").Enabled);
            Click("mnuToolsPhoneOn");
            Assert.True(RadioIs("5"));
            Assert.True(WaitFor(() => Text("lblPhoneStatus") == "Phone On" && Field<PictureBox>(form, "pictureBox2").Visible));
            // The off-then-on cycle ends back on, so the device log is the only proof that the off
            // step took place.
            Click("mnuToolsPhoneOffOn");
            Assert.True(WaitFor(() => File.ReadAllText(Path.Combine(Dir, "device.log")).Contains("set to 1 (off)")));
            Assert.True(RadioIs("5"));
        }

        [Fact]
        public void OffForAMenuPeriodAndOffUntilOnThePhoneTabComeBackOnWhenTheTimePasses()
        {
            Start();
            // Truncates the current time to the minute, e.g. 14:07, so 180 minutes gives 17:07;
            // near midnight AddMinutes also moves the date in the expected "HH:mm yyyy-MM-dd"
            // value.
            DateTime minute = DateTime.Today.Add(TimeSpan.Parse(ThisMinute()));
            Click("mnuToolsPhoneOff180Mins");
            Assert.True(RadioIs("1"));
            string until = minute.AddMinutes(180).ToString("HH:mm");
            Assert.Equal(minute.AddMinutes(180).ToString("HH:mm yyyy-MM-dd"), Registry("HKLM", AppKey, "PhoneOffUntil"));
            Assert.Equal("Schedule: On at " + until, Text("lblSchedule"));
            // Switching on by hand ends the off period early.
            Click("mnuToolsPhoneOn");
            Assert.True(RadioIs("5"));

            minute = DateTime.Today.Add(TimeSpan.Parse(ThisMinute()));
            // One hour and thirty minutes from 14:07 makes the Until box show 15:37.
            Control<NumericUpDown>("numForHours").Value = 1;
            Control<NumericUpDown>("numForMins").Value = 30;
            until = minute.AddMinutes(90).ToString("HH:mm");
            Assert.Equal(until, Control<TimeBox>("tbxUntil").Time.ToString());
            Control<RadioButton>("radUntil").Checked = true;
            // Setting the Until time works the duration out backwards; the form takes its own
            // clock with seconds, so 45 minutes ahead can come out as 44 or 45.
            Control<TimeBox>("tbxUntil").Time = new Time(DateTime.Now.AddMinutes(45).ToString("HH:mm"));
            Assert.Equal(0m, Control<NumericUpDown>("numForHours").Value);
            Assert.InRange(Control<NumericUpDown>("numForMins").Value, 44m, 45m);
            Assert.True(WaitFor(() => Control<Button>("btnPhoneOffUntil").Enabled));
            Assert.Equal("Off Until " + Control<TimeBox>("tbxUntil").Time, Text("btnPhoneOffUntil"));
            // A time earlier in the day than now is tomorrow's: the phone stays off past the next tick.
            minute = DateTime.Today.Add(TimeSpan.Parse(ThisMinute()));
            // Fifteen minutes before now lies tomorrow, e.g. at 14:07 a time of 13:52 is 23 h 45
            // min ahead, so the hours box shows 23.
            Control<TimeBox>("tbxUntil").Time = new Time(minute.AddMinutes(-15).ToString("HH:mm"));
            Assert.Equal(23m, Control<NumericUpDown>("numForHours").Value);
            Click("btnPhoneOffUntil");
            Assert.True(RadioIs("1"));
            Assert.Equal(1, Flag("PhoneOff"));
            // 1425 minutes is 24 × 60 − 15, i.e. the same 13:52 on the next day.
            Assert.Equal(minute.AddMinutes(1425).ToString("HH:mm yyyy-MM-dd"), Registry("HKLM", AppKey, "PhoneOffUntil"));
            // The wake-up entry in the device state uses a date-first format for the same moment.
            Assert.StartsWith(minute.AddMinutes(1425).ToString("yyyy-MM-dd HH:mm"), State("wakeup"));
            // Never succeeds; it only waits 6 seconds so at least one timer tick passes while the
            // phone must stay off.
            WaitFor(() => false, 6000);
            Assert.Equal("1", State("equipstate"));

            // The period is up: the off-until time is now.
            SetRegistry("PhoneOffUntil", "REG_SZ", ThisMinute());
            // Setting the stored time to this minute ends the period: the radio comes back on and
            // the value is cleared.
            Assert.True(RadioIs("5"));
            Assert.Equal("", Registry("HKLM", AppKey, "PhoneOffUntil"));
        }

        [Fact]
        public void TheScheduleTabIsStoredAndTheTimerSwitchesAtItsMinutes()
        {
            Start();
            // Ticking first makes the clear a real click whatever the box started as; clearing
            // stores the inverted flag DoNotUseMonForAll = 1.
            Check("chkUseMonForAllDays", true);
            Check("chkUseMonForAllDays", false);
            Assert.Equal(1, Flag("DoNotUseMonForAll"));
            // The day flag is stored inverted: ticking the day writes No<Day>Sch = 0.
            Check("chk" + Today, true);
            Assert.Equal(0, Flag("No" + Today + "Sch"));
            Control<TimeBox>("tbx" + Today + "On").Time = new Time(6, 0);
            Assert.Equal("06:00", Registry("HKLM", AppKey, Today + "SchOn"));
            // An off time equal to this minute switches the radio off at once.
            Control<TimeBox>("tbx" + Today + "Off").Time = new Time(ThisMinute());
            Assert.True(RadioIs("1"));

            // Off moves to 23:59 first, so that an on time of now makes on the current switch and
            // off the next one.
            Control<TimeBox>("tbx" + Today + "Off").Time = new Time(23, 59);
            Control<TimeBox>("tbx" + Today + "On").Time = new Time(ThisMinute());
            Assert.True(RadioIs("5"));
            Assert.True(WaitFor(() => State("wakeup").StartsWith(DateTime.Now.ToString("yyyy-MM-dd") + " 23:59")));
            // The label uses the culture's short time format, so the expected text is built from a
            // fixed date with the same formatting.
            Assert.Equal("Schedule: Off at " + new DateTime(2000, 1, 1, 23, 59, 0).ToShortTimeString(), Text("lblSchedule"));
            Assert.Equal("Reason: Scheduled", Text("lblReason"));
        }

        [Fact]
        public void WithTodaysTimesPassedTheWakeUpIsTomorrowsFirstSwitch()
        {
            // In the first two minutes after midnight, today's 00:00 and 00:01 would not both be
            // past, so the test waits two minutes.
            if (DateTime.Now.Hour == 0 && DateTime.Now.Minute < 2) System.Threading.Thread.Sleep(120000);
            string tomorrow = DateTime.Now.AddDays(1).DayOfWeek.ToString().Substring(0, 3);
            Start();
            // Cleared, so each day keeps its own times instead of Monday's.
            Check("chkUseMonForAllDays", false);
            Control<TimeBox>("tbx" + Today + "On").Time = new Time(0, 0);
            Control<TimeBox>("tbx" + Today + "Off").Time = new Time(0, 1);
            Control<TimeBox>("tbx" + tomorrow + "On").Time = new Time(7, 30);
            Control<TimeBox>("tbx" + tomorrow + "Off").Time = new Time(22, 30);
            // Both of today's times are past, so the next switch is tomorrow's on time of 07:30.
            Assert.Equal("Schedule: On tomorrow at " + new DateTime(2000, 1, 1, 7, 30, 0).ToShortTimeString(), Text("lblSchedule"));
            Assert.StartsWith(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + " 07:30", State("wakeup"));
            // Overnight tomorrow: its off comes first.
            Control<TimeBox>("tbx" + tomorrow + "On").Time = new Time(22, 0);
            Control<TimeBox>("tbx" + tomorrow + "Off").Time = new Time(6, 0);
            Assert.Equal("Schedule: Off tomorrow at " + new DateTime(2000, 1, 1, 6, 0, 0).ToShortTimeString(), Text("lblSchedule"));
        }

        [Fact]
        public void BluetoothSwitchesAndTheBluetoothScheduleFollowTheRadioInItsMode()
        {
            Start();
            Assert.True(Field<MenuItem>(form, "mnuToolsBluetoothOn").Enabled);
            // Bluetooth state keys: "1" on, "2" discoverable, "0" off, as the clicks below show.
            Click("mnuToolsBluetoothOn");
            Assert.Equal("1", State("bluetooth"));
            Click("btnDiscoverable");
            Assert.Equal("2", State("bluetooth"));
            Click("mnuToolsBluetoothOff");
            Assert.Equal("0", State("bluetooth"));
            Click("btnBluetoothOn");
            Assert.Equal("1", State("bluetooth"));

            // With the Bluetooth schedule on and discoverable mode chosen (stored as BluetoothMode
            // 2), switching the phone off sets Bluetooth to 0 and switching it on restores mode 2.
            Check("chkBluetoothScheduleOn", true);
            Control<RadioButton>("radBluetoothDiscoverable").Checked = true;
            Assert.Equal(2, Flag("BluetoothMode"));
            Click("btnPhoneOff");
            Assert.True(RadioIs("1"));
            Assert.Equal("0", State("bluetooth"));
            Click("btnPhoneOn");
            Assert.True(RadioIs("5"));
            Assert.Equal("2", State("bluetooth"));
            Assert.True(WaitFor(() => Text("lblBluetooth") == "Bluetooth: On (Discoverable)"));
        }

        [Fact]
        public void AMatchingAppointmentSwitchesThePhoneOffAtItsStartAndOnAtItsEnd()
        {
            Start();
            // Only the busy case is left ticked; Free is ticked once to show it is stored, then
            // cleared.
            Check("chkBusy", true);
            Check("chkScreenOff", false);
            Check("chkFree", true);
            Assert.Equal(1, Flag("Free"));
            Check("chkFree", false);
            string calendar = Path.Combine(Dir, "calendar.txt");
            DateTime minute = DateTime.Today.Add(TimeSpan.Parse(ThisMinute()));
            // Calendar lines are tab-separated start, end, two numbers and a subject; both entries
            // start this minute, and with only Busy ticked the radio switches off.
            File.WriteAllText(calendar, minute + "\t" + minute.AddHours(1) + "\t0\t0\tfree\n" + minute + "\t" + minute.AddHours(1) + "\t2\t0\tbusy\n");
            Assert.True(RadioIs("1"));
            // The busy appointment now ends this minute, so the radio comes back on.
            File.WriteAllText(calendar, minute.AddHours(-1) + "\t" + DateTime.Today.Add(TimeSpan.Parse(ThisMinute())) + "\t2\t0\tbusy\n");
            Assert.True(RadioIs("5"));
        }

        [Fact]
        public void MinimiseOnStartUpMarksTheStartUpShortcut()
        {
            string shortcut = Path.Combine(Dir, "Windows", "StartUp", "mPhoneSchedule.lnk");
            Directory.CreateDirectory(Path.GetDirectoryName(shortcut));
            File.WriteAllText(shortcut, "9#\"a.exe\"");
            Start();
            Assert.EndsWith(".exe\" m", File.ReadAllText(shortcut));
            Check("chkMinimize", false);
            Start();
            Assert.EndsWith(".exe\"", File.ReadAllText(shortcut));
        }

        [Fact]
        public void ThePinIsStoredHashedAndUnlocksTheSimAtPowerOn()
        {
            Start();
            // Typing the PIN stores it at once in hashed form, which the registration class can
            // turn back into the digits.
            Control<TextBox>("txtPIN").Text = "2468";
            string stored = Registry("HKLM", AppKey, "PIN");
            Assert.NotEqual("2468", stored);
            Assert.Equal("2468", new EvveRix.Registration.Registration().UnHash(stored));
            Click("btnPhoneOff");
            Assert.True(RadioIs("1"));
            Click("btnPhoneOn");
            Assert.True(RadioIs("5"));
            // Switching on hands the stored PIN to the SIM.
            Assert.Equal("2468", State("simpin"));
        }

        [Fact]
        public void TheScreenIsOffDuringACallAndAScheduledOffWaitsForItsEnd()
        {
            Start();
            Check("chkScreenOff", true);
            string calls = Path.Combine(Dir, "calls.txt");
            // Writing "call" to calls.txt starts a simulated call, and with ScreenOff ticked the
            // screen goes off.
            File.WriteAllText(calls, "call\n");
            Assert.True(WaitFor(() => State("screen") == "off"));
            // A scheduled off time during the call only sets boTurnPhoneOff; the radio is switched
            // off after the hang-up.
            Control<TimeBox>("tbx" + Today + "Off").Time = new Time(ThisMinute());
            Check("chk" + Today, true);
            Assert.True(WaitFor(() => Field<bool>(form, "boTurnPhoneOff")));
            Assert.NotEqual("1", State("equipstate"));
            File.WriteAllText(calls, "hangup\n");
            Assert.True(WaitFor(() => State("screen") == "on"));
            Assert.True(RadioIs("1"));

            Check("chkScreenOff", false);
            // With ScreenOff cleared, a whole call is replayed; the file counts as consumed once
            // it is gone or empty.
            File.WriteAllText(calls, "call\nhangup\n");
            Assert.True(WaitFor(() => !File.Exists(calls) || File.ReadAllText(calls) == ""));
            // In the log after the first "power state 1", no "power state 4" may appear.
            Assert.DoesNotContain("power state 4", File.ReadAllText(Path.Combine(Dir, "device.log")).Split(new[] { "power state 1" }, StringSplitOptions.None)[1]);
        }

        [Fact]
        public void TheRadioReportsSoundUnlessAudioIsDisabled()
        {
            Start();
            Click("btnPhoneOff");
            Assert.True(WaitFor(() => (State("sound") ?? "").EndsWith("/phoneoff.wav")));
            // With audio disabled, switching on must not replace the last sound; the one-second
            // sleep gives a late sound time to show up.
            Check("chkDisableAudio", true);
            Click("btnPhoneOn");
            Assert.True(RadioIs("5"));
            System.Threading.Thread.Sleep(1000);
            Assert.EndsWith("/phoneoff.wav", State("sound"));
        }

        [Fact]
        public void DefaultSettingsResetTheControls()
        {
            Start();
            Control<TimeBox>("tbxMonOn").Time = new Time(9, 15);
            Check("chkOutOfOffice", true);
            Control<TextBox>("txtPIN").Text = "1111";
            // Answers Yes to the confirmation and returns its text; the reset puts every day back
            // to 07:30, clears the PIN and writes the defaults to the registry.
            Assert.Equal("Reset all settings to default values?", AnswerMessageBox(() => Click("mnuToolsDefault"), DialogResult.Yes));
            Assert.Equal(new Time(7, 30), Control<TimeBox>("tbxMonOn").Time);
            Assert.Equal(new Time(7, 30), Control<TimeBox>("tbxSunOn").Time);
            Assert.False(Control<CheckBox>("chkOutOfOffice").Checked);
            Assert.True(Control<CheckBox>("chkUseMonForAllDays").Checked);
            Assert.Equal("", Control<TextBox>("txtPIN").Text);
            Assert.Equal("07:30", Registry("HKLM", AppKey, "MonSchOn"));
        }

        [Fact]
        public void RegistrationRefusesAWrongKeyAboutShowsTheVersionAndHelpOpensTheIndex()
        {
            Start();
            Click("mnuToolsRegistration");
            Form registration = OpenForm("mPhoneSchedule.frmRegistration");
            // Five WXYZ blocks form a key that is refused, and the boxes stay enabled for another
            // try.
            foreach (string box in new[] { "txtReg1", "txtReg2", "txtReg3", "txtReg4", "txtReg5" })
                Field<TextBox>(registration, box).Text = "WXYZ";
            Assert.StartsWith("Incorrect registration key", AnswerMessageBox(() => Field<Button>(registration, "btnRegister").PerformClick(), DialogResult.OK));
            Assert.True(Field<TextBox>(registration, "txtReg1").Enabled);

            Click("mnuHelpAbout");
            Assert.Equal("1.0.0", Field<Label>(OpenForm<mPhoneSchedule.frmAbout>(), "lblVersion").Text);
            Click("mnuHelpIndex");
            Assert.Equal(@"\windows\peghelp.exe \windows\phoneschedule.htm#main_contents", State("process"));
        }

        [Fact]
        public void ExitClosingWhenAllowedAndTheXArgumentEndTheProgram()
        {
            Start();
            // While chkAllowClose is cleared, closing is refused and the form stays undisposed.
            form.Close();
            Assert.False(form.IsDisposed);
            Check("chkAllowClose", true);
            form.Close();
            Assert.True(form.IsDisposed);
            Start();
            // Exit also clears the wake-up time in the device state.
            Click("mnuToolsExit");
            Assert.True(form.IsDisposed);
            Assert.Equal("", State("wakeup"));
            // The "x" argument closes the form by itself after it starts, so its disposal is
            // polled.
            Start("x");
            Assert.True(WaitFor(() => form.IsDisposed));
        }
    }
}
