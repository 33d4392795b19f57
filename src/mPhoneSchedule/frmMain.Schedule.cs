/*
 * Runs the phone's on/off schedule from the main form and keeps the schedule controls and their
 * stored registry values in step. Timer_Tick is the heartbeat: it picks the current weekday's
 * on/off times, checks a stored "off until" deadline, searches the calendar for appointments
 * starting or ending this minute, and starts the phone-on or phone-off work. The check box and
 * time handlers enable or grey out each day's time fields, mirror Monday to the other days while
 * chkUseMonForAllDays is checked, and write each change under stAppKey. Every handler ends by
 * calling mySetWakeUp. The flags boThreadRunning, boMinAfter, boTurnPhoneOff and boExit are shared
 * between the tick, the close handler and the phone threads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Media;

using Microsoft.WindowsCE.Forms;
using PocketOutlook;

using ReflectionIT;


namespace mPhoneSchedule
{
	public partial class frmMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Asks a Yes/No question and, on Yes, puts every schedule, PIN, phone-off, Bluetooth and
        /// busy-status control back to its default. Setting Checked on a CheckBox raises
        /// CheckStateChanged only when the state actually changes, so the day handlers below run
        /// only for boxes that flip, and they then write their own registry values.
        /// </summary>
        private void mnuToolsDefault_Click(object sender, System.EventArgs e)
        {
            string myMessage = "Reset all settings to default values?";
            string myCaption = myAppName;
            MessageBoxButtons myButtons = MessageBoxButtons.YesNo;
            MessageBoxIcon myIcon = MessageBoxIcon.Question;
            MessageBoxDefaultButton myDefault = MessageBoxDefaultButton.Button1;

            DialogResult myResult;
            myResult = MessageBox.Show(myMessage, myCaption, myButtons, myIcon, myDefault);
            if (myResult == DialogResult.Yes)
            {
                // Mirror mode is switched on before chkMon is set. If chkMon flips, its handler
                // then sees mirror mode and copies Monday's state to the other six day boxes.
                chkUseMonForAllDays.Checked = true;

                chkMon.Checked = true;
                tbxMonOn.Time = new Time(7, 30);
                tbxMonOff.Time = new Time(22, 30);

                chkTue.Checked = true;
                chkWed.Checked = true;
                chkThu.Checked = true;
                chkFri.Checked = true;
                chkSat.Checked = true;
                chkSun.Checked = true;

                // The other days are disabled and greyed here directly because a box that was
                // already checked raises no CheckStateChanged. Its handler would then never run to
                // grey its fields for mirror mode.
                chkTue.Enabled = false;
                chkWed.Enabled = false;
                chkThu.Enabled = false;
                chkFri.Enabled = false;
                chkSat.Enabled = false;
                chkSun.Enabled = false;

                tbxTueOn.Enabled = false;
                tbxWedOn.Enabled = false;
                tbxThuOn.Enabled = false;
                tbxFriOn.Enabled = false;
                tbxSatOn.Enabled = false;
                tbxSunOn.Enabled = false;

                tbxTueOff.Enabled = false;
                tbxWedOff.Enabled = false;
                tbxThuOff.Enabled = false;
                tbxFriOff.Enabled = false;
                tbxSatOff.Enabled = false;
                tbxSunOff.Enabled = false;

                tbxTueOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxWedOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxThuOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxFriOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxSatOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxSunOn.BackColor = System.Drawing.SystemColors.ScrollBar;

                tbxTueOff.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxWedOff.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxThuOff.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxFriOff.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxSatOff.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxSunOff.BackColor = System.Drawing.SystemColors.ScrollBar;

                // Copies run after Monday's defaults are assigned, so every day gets 07:30 on and
                // 22:30 off. They do not depend on tbxMonOn_TimeChanged having mirrored the
                // change.
                tbxTueOn.Time = tbxMonOn.Time;
                tbxWedOn.Time = tbxMonOn.Time;
                tbxThuOn.Time = tbxMonOn.Time;
                tbxFriOn.Time = tbxMonOn.Time;
                tbxSatOn.Time = tbxMonOn.Time;
                tbxSunOn.Time = tbxMonOn.Time;
                tbxTueOff.Time = tbxMonOff.Time;
                tbxWedOff.Time = tbxMonOff.Time;
                tbxThuOff.Time = tbxMonOff.Time;
                tbxFriOff.Time = tbxMonOff.Time;
                tbxSatOff.Time = tbxMonOff.Time;
                tbxSunOff.Time = tbxMonOff.Time;

                // The PIN is cleared to an empty text.
                txtPIN.Text = "";

                // The phone-off duration defaults to "for 0 hours 0 minutes" with the until option
                // cleared. myUpdatePhoneOffUntil is called only after these values are in place.
                radFor.Checked = true;
                numForHours.Value = 0;
                numForMins.Value = 0;
                radUntil.Checked = false;

                myUpdatePhoneOffUntil();

                chkBluetoothScheduleOn.Checked = false;
                radBluetoothOn.Checked = true;
                radBluetoothDiscoverable.Checked = false;

                // Only Busy stays checked. Timer_Tick builds its calendar filter from the fields
                // inFree, inTentative, inDoNotBusy and inOutOfOffice, and it includes busy items
                // when inDoNotBusy is 0, the reverse sense of the other three.
                chkFree.Checked = false;
                chkTentative.Checked = false;
                chkBusy.Checked = true;
                chkOutOfOffice.Checked = false;
            }
            // Runs whether the user answered Yes or No.
            mySetWakeUp();
        }

		/// <summary>
		/// The periodic heartbeat. It pumps pending messages, runs the schedule checks only when no
		/// phone thread is running and the program is licensed, then handles the minimizer and the
		/// pending exit. The last two run even when the schedule checks are skipped.
		/// </summary>
		private void Timer_Tick(object sender, System.EventArgs e)
		{
            System.Windows.Forms.Application.DoEvents();

            if (!boThreadRunning && boLicensed)
            {
                // The Bluetooth status display is refreshed only when inBluetoothSchedule is 1.
                if (inBluetoothSchedule == 1)
                {
                    myDisplayBluetoothStatus();
                }
                

                bool boUseThisDay;
                // DayOfWeek counts from Sunday as 0 to Saturday as 6, so case 0 below is Sunday
                // and case 1 is Monday.
                uint inDayOfWeek = Convert.ToUInt16(DateTime.Now.DayOfWeek);
                int inCurrentScheduleHour = DateTime.Now.Hour;
                int inCurrentScheduleMin = DateTime.Now.Minute;

                // Copies the current weekday's enable flag and on/off hours and minutes into the
                // fields inOnHour, inOnMin, inOffHour and inOffMin. The default branch exists only
                // so that boUseThisDay is definitely assigned; it leaves those fields at their
                // previous values.
                switch (inDayOfWeek)
                {
                    case 0:
                        boUseThisDay = chkSun.Checked;
                        inOnHour = tbxSunOn.Time.Hours;
                        inOnMin = tbxSunOn.Time.Minutes;
                        inOffHour = tbxSunOff.Time.Hours;
                        inOffMin = tbxSunOff.Time.Minutes;
                        break;
                    case 1:
                        boUseThisDay = chkMon.Checked;
                        inOnHour = tbxMonOn.Time.Hours;
                        inOnMin = tbxMonOn.Time.Minutes;
                        inOffHour = tbxMonOff.Time.Hours;
                        inOffMin = tbxMonOff.Time.Minutes;
                        break;
                    case 2:
                        boUseThisDay = chkTue.Checked;
                        inOnHour = tbxTueOn.Time.Hours;
                        inOnMin = tbxTueOn.Time.Minutes;
                        inOffHour = tbxTueOff.Time.Hours;
                        inOffMin = tbxTueOff.Time.Minutes;
                        break;
                    case 3:
                        boUseThisDay = chkWed.Checked;
                        inOnHour = tbxWedOn.Time.Hours;
                        inOnMin = tbxWedOn.Time.Minutes;
                        inOffHour = tbxWedOff.Time.Hours;
                        inOffMin = tbxWedOff.Time.Minutes;
                        break;
                    case 4:
                        boUseThisDay = chkThu.Checked;
                        inOnHour = tbxThuOn.Time.Hours;
                        inOnMin = tbxThuOn.Time.Minutes;
                        inOffHour = tbxThuOff.Time.Hours;
                        inOffMin = tbxThuOff.Time.Minutes;
                        break;
                    case 5:
                        boUseThisDay = chkFri.Checked;
                        inOnHour = tbxFriOn.Time.Hours;
                        inOnMin = tbxFriOn.Time.Minutes;
                        inOffHour = tbxFriOff.Time.Hours;
                        inOffMin = tbxFriOff.Time.Minutes;
                        break;
                    case 6:
                        boUseThisDay = chkSat.Checked;
                        inOnHour = tbxSatOn.Time.Hours;
                        inOnMin = tbxSatOn.Time.Minutes;
                        inOffHour = tbxSatOff.Time.Hours;
                        inOffMin = tbxSatOff.Time.Minutes;
                        break;
                    default:
                        boUseThisDay = false;
                        break;
                }

                // Minutes since midnight, for example 14:05 gives 14 * 60 + 5 = 845. This is the
                // scale the PhoneOffUntil deadline is compared on.
                int inCurrentMinuteOfDay = DateTime.Now.Hour * 60 + DateTime.Now.Minute;

                //Turn the phone back on if it's off until now.
                int inPhoneOff = 0;
                // PhoneOff and PhoneOffUntil hold a manual "phone off until" deadline. When
                // PhoneOff is 1 and the deadline has been reached, the phone is turned back on and
                // both values are cleared.
                string stPhoneOffUntil = "";
                uint dwHkeyRead = myRegistry.OpenKey("HKLM", stAppKey);
                if (dwHkeyRead != 0)
                {
                    inPhoneOff = myRegistry.ReadDWord(dwHkeyRead, "PhoneOff");
                    stPhoneOffUntil = myRegistry.ReadString(dwHkeyRead, "PhoneOffUntil");
                    if (inPhoneOff == 1)
                    {
                        try
                        {
                            // The hour is read from characters 0-1 and the minute from characters
                            // 3-4, so the stored text must start with a fixed two-digit "hh?mm"
                            // layout. A shorter or non-numeric value throws, and the empty catch
                            // leaves PhoneOff set, so the check repeats on the next tick.
                            int inPhoneOffUntilHour = Convert.ToInt16(stPhoneOffUntil.Substring(0, 2));
                            int inPhoneOffUntilMin = Convert.ToInt16(stPhoneOffUntil.Substring(3, 2));
                            int inPhoneOffUntilTime = inPhoneOffUntilHour * 60 + inPhoneOffUntilMin;
                            // Text after index 5 is parsed as a date, and whole days from today
                            // are added as 1440 minutes each. For example, "01:30" dated tomorrow
                            // gives 90 + 1440 = 1530, which is not yet reached at 23:00 (1380). A
                            // past date makes the total negative, so it counts as reached.
                            if (stPhoneOffUntil.Length > 5) inPhoneOffUntilTime += (DateTime.Parse(stPhoneOffUntil.Substring(6)) - DateTime.Today).Days * 24 * 60;
                            // The test uses <= rather than ==, so a deadline whose exact minute
                            // fell between ticks still triggers on a later tick.
                            if (inPhoneOffUntilTime <= inCurrentMinuteOfDay)
                            {
                                lblSchedule.Text = "Schedule: Updating...";

                                // boMinAfter arms the minimizer check at the end of this tick.
                                boMinAfter = true;
                                myPhoneOnThread();

                                // Both values are cleared after the phone-on thread is started, so
                                // this branch fires only once per deadline.
                                myRegistry.WriteString(dwHkeyRead, "PhoneOff", "REG_DWORD", Convert.ToString(Convert.ToChar(0))); 
                                myRegistry.WriteString(dwHkeyRead, "PhoneOffUntil", "REG_SZ", ""); 
                            }
                        }
                        catch
                        {
                        }
                    }
                    // The key is closed whether or not PhoneOff was set. When OpenKey returns 0,
                    // the whole deadline check is skipped.
                    myRegistry.CloseKey(dwHkeyRead);
                }

                //If at appointed time...
                if (boUseThisDay)
                {
                        // The match is on hour and minute only, so it holds for every tick that
                        // lands inside that minute. boThreadRunning is tested again here because
                        // the deadline step above may already have started work in this same tick.
                        if (inOnHour == inCurrentScheduleHour && inOnMin == inCurrentScheduleMin && !boThreadRunning)
                        {
                            boMinAfter = true;
                            myPhoneOnThread();
                        }

                        // When the on and off times are equal, both this test and the one above
                        // succeed in the same tick. While connected, the off request is only
                        // flagged through boTurnPhoneOff for later handling.
                        if (inOffHour == inCurrentScheduleHour && inOffMin == inCurrentScheduleMin)
                        {
                            boMinAfter = true;

                            if (boPhoneIsConnected)
                            {
                                boTurnPhoneOff = true; //Can't do disconnect from outlook message interceptor on the same thread!
                            }
                            else if (!boThreadRunning && boLicensed)
                            {
                                myPhoneOffThread();
                            }
                        }
                }

                // The calendar check is entered exactly when at least one of the four busy-status
                // terms below will be added. The filter's parentheses therefore never end up
                // empty.
                if (inFree == 1 || inTentative == 1 || inDoNotBusy == 0 || inOutOfOffice == 1)
                {
                    string stFindItemFilter;
                    // The filter selects timed appointments starting now or later whose status is
                    // one of the selected ones. boAtLeastOnceMeeting only decides where " or "
                    // goes. For example, with Tentative and Busy selected, the text ends
                    // "([BusyStatus] = 1 or [BusyStatus] = 2)". The current time is written with
                    // DateTime.ToString in the device's culture format.
                    stFindItemFilter = "[Start] >= \"" + DateTime.Now.ToString() + "\" and [AllDayEvent] = false and (";

                    bool boAtLeastOnceMeeting = false;
                    if (inFree == 1)
                    {
                        stFindItemFilter = stFindItemFilter + "[BusyStatus] = 0";
                        boAtLeastOnceMeeting = true;
                    }

                    if (inTentative == 1)
                    {
                        if (boAtLeastOnceMeeting)
                        {
                            stFindItemFilter = stFindItemFilter + " or ";
                        }
                        stFindItemFilter = stFindItemFilter + "[BusyStatus] = 1";
                        boAtLeastOnceMeeting = true;
                    }

                    if (inDoNotBusy == 0)
                    {
                        if (boAtLeastOnceMeeting)
                        {
                            stFindItemFilter = stFindItemFilter + " or ";
                        }
                        stFindItemFilter = stFindItemFilter + "[BusyStatus] = 2";
                        boAtLeastOnceMeeting = true;
                    }

                    if (inOutOfOffice == 1)
                    {
                        if (boAtLeastOnceMeeting)
                        {
                            stFindItemFilter = stFindItemFilter + " or ";
                        }
                        stFindItemFilter = stFindItemFilter + "[BusyStatus] = 3";
                        boAtLeastOnceMeeting = true;
                    }

                    stFindItemFilter = stFindItemFilter + ")";
                    // A new Pocket Outlook session is created and logged on every tick that
                    // reaches here, and it is logged off at the end of this block.
                    PocketOutlook.Application myOlApplication = new PocketOutlook.Application();
                    myOlApplication.Logon(); 
                    ItemCollection olCalendarItems = myOlApplication.GetDefaultFolder(folderCalendarConst).Items.Restrict(stFindItemFilter);

                    bool boApptStartsNow = false;
                    Appointment olAppt = null;
                    if (olCalendarItems.Count > 0)
                    {
                        // Sorting on [Start] with the descending flag false puts the earliest
                        // start first. Item(1) is the first element, since this collection is
                        // indexed from 1.
                        olCalendarItems.Sort("[Start]", false);

                        olAppt = (Appointment)olCalendarItems.Item(1);
                        DateTime dtApptStart = olAppt.Start;

                        // Year, month, day, hour and minute must all equal the current ones,
                        // meaning the earliest matching appointment starts in this very minute.
                        if (dtApptStart.Year == DateTime.Now.Year)
                            if (dtApptStart.Month == DateTime.Now.Month)
                                if (dtApptStart.Day == DateTime.Now.Day)
                                    if (dtApptStart.Hour == DateTime.Now.Hour)
                                        if (dtApptStart.Minute == DateTime.Now.Minute)
                                        {
                                            boMinAfter = true;
                                            boApptStartsNow = true;

                                            // The phone is turned off only if boPhoneIsOn is set.
                                            // While connected, the request is deferred through
                                            // boTurnPhoneOff, for the reason given at the
                                            // schedule-off step above.
                                            if (boPhoneIsOn)
                                            {
                                                if (boPhoneIsConnected)
                                                {
                                                    boTurnPhoneOff = true; //Can't do disconnect from outlook message interceptor on the same thread!
                                                }
                                                else
                                                {
                                                    myPhoneOffThread();
                                                }
                                            }
                                        }

                    }
                        // The end search runs only when no appointment started this minute and the
                        // phone is off. That way the phone is turned back on when a selected
                        // appointment ends.
                        if (!boApptStartsNow && !boPhoneIsOn)
                        {
                            // Same status terms as the start filter, but on [End] >= now. The
                            // earliest-ending match is then checked for ending in this minute.
                            stFindItemFilter = "[End] >= \"" + DateTime.Now.ToString() + "\" and [AllDayEvent] = false and (";
                            boAtLeastOnceMeeting = false;
                            if (inFree == 1)
                            {
                                stFindItemFilter = stFindItemFilter + "[BusyStatus] = 0";
                                boAtLeastOnceMeeting = true;
                            }

                            if (inTentative == 1)
                            {
                                if (boAtLeastOnceMeeting)
                                {
                                    stFindItemFilter = stFindItemFilter + " or ";
                                }
                                stFindItemFilter = stFindItemFilter + "[BusyStatus] = 1";
                                boAtLeastOnceMeeting = true;
                            }

                            if (inDoNotBusy == 0)
                            {
                                if (boAtLeastOnceMeeting)
                                {
                                    stFindItemFilter = stFindItemFilter + " or ";
                                }
                                stFindItemFilter = stFindItemFilter + "[BusyStatus] = 2";
                                boAtLeastOnceMeeting = true;
                            }

                            if (inOutOfOffice == 1)
                            {
                                if (boAtLeastOnceMeeting)
                                {
                                    stFindItemFilter = stFindItemFilter + " or ";
                                }
                                stFindItemFilter = stFindItemFilter + "[BusyStatus] = 3";
                                boAtLeastOnceMeeting = true;
                            }

                            stFindItemFilter = stFindItemFilter + ")";
                            olCalendarItems = myOlApplication.GetDefaultFolder(folderCalendarConst).Items.Restrict(stFindItemFilter);


                            if (olCalendarItems.Count > 0)
                            {
                                // Sorting on [End] ascending puts the appointment that finishes
                                // soonest at Item(1).
                                olCalendarItems.Sort("[End]", false);

                                olAppt = (Appointment)olCalendarItems.Item(1);
                                DateTime dtAppEnd = olAppt.End;

                                if (dtAppEnd.Year == DateTime.Now.Year)
                                    if (dtAppEnd.Month == DateTime.Now.Month)
                                        if (dtAppEnd.Day == DateTime.Now.Day)
                                            if (dtAppEnd.Hour == DateTime.Now.Hour)
                                                if (dtAppEnd.Minute == DateTime.Now.Minute)
                                                {
                                                    // An appointment ending this minute starts the
                                                    // phone-on thread and arms the minimizer.
                                                    boMinAfter = true;
                                                    myPhoneOnThread();
                                                }
                                olAppt = null;
                            }
                        }
                        // References are dropped and the session is logged off before the tick
                        // continues, so no Outlook session is kept open between ticks.
                        olAppt = null;
                    myOlApplication.Logoff(); 
                    olCalendarItems = null;

                }

                // These three run on every licensed tick with no thread running, whether or not
                // the calendar block was entered.
                mySetWakeUp();
                myUpdatePhoneOffUntil();
                myUpdatePhoneOffFor();

            }

            // The minimizer runs only after some step set boMinAfter, and only once no phone
            // thread is running.
            if (!boThreadRunning && boMinAfter)
            {
                // Comparing short time strings limits this to minutes whose displayed time differs
                // from daLastMin.
                if (daLastMin.ToShortTimeString() != DateTime.Now.ToShortTimeString())
                {
                    // myMinimizer is called through the form's Invoke.
                    Invoke(new EventHandler(myMinimizer));
                }
            }

            // Exit waits for any running phone thread to finish. It is retried on each tick until
            // boThreadRunning is false.
            if (!boThreadRunning && boExit)
            {
                //Clean up
                if (myLine != null)
                {
                    // Each teardown step is wrapped in its own try with an empty catch, so a
                    // failure disposing the line does not stop the TAPI shutdown or the exit.
                    try
                    {
                        myLine.Dispose();
                        myLine = null;
                    }
                    catch
                    {
                    }
                }

                if (myTapi != null)
                {

                    try
                    {
                        myTapi.Shutdown();
                        myTapi = null;
                    }
                    catch
                    {
                    }
                }

                // The wake-up call for stAppPath is cancelled, then the notification icon is
                // removed and the log closed, before Application.Exit. Exit raises Closing, which
                // returns at once because boExit is already set.
                CeRunAppAtTimeCancel(stAppPath, null);
                myNotifyIcon.Remove();
                swLogFile.Close();
                System.Windows.Forms.Application.Exit();
            }
		}
        
        /// <summary>
        /// Monday is the source day, so its own time fields follow its box directly, with no
        /// mirror-mode test. Window colour marks an editable field and ScrollBar colour a greyed
        /// one, in every day handler.
        /// </summary>
        private void chkMon_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkMon.Checked)
            {
                tbxMonOn.Enabled = true;
                tbxMonOff.Enabled = true;

                tbxMonOn.BackColor = System.Drawing.SystemColors.Window;
                tbxMonOff.BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                tbxMonOn.Enabled = false;
                tbxMonOff.Enabled = false;

                tbxMonOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxMonOff.BackColor = System.Drawing.SystemColors.ScrollBar;
            }

            // In mirror mode Monday's state is copied to the other six boxes. Each box that
            // changes raises its own handler, which saves that day's flag and calls mySetWakeUp
            // again.
            if (chkUseMonForAllDays.Checked)
            {
                chkTue.Checked = chkMon.Checked;
                chkWed.Checked = chkMon.Checked;
                chkThu.Checked = chkMon.Checked;
                chkFri.Checked = chkMon.Checked;
                chkSat.Checked = chkMon.Checked;
                chkSun.Checked = chkMon.Checked;
            }

            // The stored flag is inverted: NoMonSch gets 0 when Monday is scheduled and 1 when it
            // is not. The number is passed as a one-character string whose character code is that
            // value.
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                if (chkMon.Checked)
                {
                    myRegistry.WriteString(dwHkey, "NoMonSch", "REG_DWORD", Convert.ToString(Convert.ToChar(0)));
                }
                else
                {
                    myRegistry.WriteString(dwHkey, "NoMonSch", "REG_DWORD", Convert.ToString(Convert.ToChar(1)));
                }
                myRegistry.CloseKey(dwHkey);
            }
            
            mySetWakeUp();
        }

        /// <summary>
        /// A day's time fields are editable only when the day is checked and mirror mode is off. In
        /// mirror mode they stay greyed because they only show Monday's times.
        /// </summary>
        private void chkTue_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkTue.Checked)
            {
                if (!chkUseMonForAllDays.Checked)
                {
                    tbxTueOn.Enabled = true;
                    tbxTueOff.Enabled = true;

                    tbxTueOn.BackColor = System.Drawing.SystemColors.Window;
                    tbxTueOff.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    tbxTueOn.Enabled = false;
                    tbxTueOff.Enabled = false;

                    tbxTueOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                    tbxTueOff.BackColor = System.Drawing.SystemColors.ScrollBar;
                }
            }
            else
            {
                tbxTueOn.Enabled = false;
                tbxTueOff.Enabled = false;

                tbxTueOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxTueOff.BackColor = System.Drawing.SystemColors.ScrollBar;
            }

            // NoTueSch is 0 when Tuesday is scheduled and 1 when it is not, in the same
            // one-character form as Monday's flag.
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                if (chkTue.Checked)
                {
                    myRegistry.WriteString(dwHkey, "NoTueSch", "REG_DWORD", Convert.ToString(Convert.ToChar(0)));
                }
                else
                {
                    myRegistry.WriteString(dwHkey, "NoTueSch", "REG_DWORD", Convert.ToString(Convert.ToChar(1)));
                }
                myRegistry.CloseKey(dwHkey);
            }

            mySetWakeUp();
        }

        /// <summary>
        /// Wednesday follows the same rule as Tuesday and is stored under NoWedSch.
        /// </summary>
        private void chkWed_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkWed.Checked)
            {
                if (!chkUseMonForAllDays.Checked)
                {
                    tbxWedOn.Enabled = true;
                    tbxWedOff.Enabled = true;

                    tbxWedOn.BackColor = System.Drawing.SystemColors.Window;
                    tbxWedOff.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    tbxWedOn.Enabled = false;
                    tbxWedOff.Enabled = false;

                    tbxWedOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                    tbxWedOff.BackColor = System.Drawing.SystemColors.ScrollBar;
                }
            }
            else
            {
                tbxWedOn.Enabled = false;
                tbxWedOff.Enabled = false;

                tbxWedOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxWedOff.BackColor = System.Drawing.SystemColors.ScrollBar;
            }

            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                if (chkWed.Checked)
                {
                    myRegistry.WriteString(dwHkey, "NoWedSch", "REG_DWORD", Convert.ToString(Convert.ToChar(0)));
                }
                else
                {
                    myRegistry.WriteString(dwHkey, "NoWedSch", "REG_DWORD", Convert.ToString(Convert.ToChar(1)));
                }
                myRegistry.CloseKey(dwHkey);
            }

            mySetWakeUp();
        }

        /// <summary>
        /// Thursday follows the same rule as Tuesday and is stored under NoThuSch.
        /// </summary>
        private void chkThu_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkThu.Checked)
            {
                if (!chkUseMonForAllDays.Checked)
                {
                    tbxThuOn.Enabled = true;
                    tbxThuOff.Enabled = true;

                    tbxThuOn.BackColor = System.Drawing.SystemColors.Window;
                    tbxThuOff.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    tbxThuOn.Enabled = false;
                    tbxThuOff.Enabled = false;

                    tbxThuOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                    tbxThuOff.BackColor = System.Drawing.SystemColors.ScrollBar;
                }
            }
            else
            {
                tbxThuOn.Enabled = false;
                tbxThuOff.Enabled = false;

                tbxThuOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxThuOff.BackColor = System.Drawing.SystemColors.ScrollBar;

            }

            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                if (chkThu.Checked)
                {
                    myRegistry.WriteString(dwHkey, "NoThuSch", "REG_DWORD", Convert.ToString(Convert.ToChar(0)));
                }
                else
                {
                    myRegistry.WriteString(dwHkey, "NoThuSch", "REG_DWORD", Convert.ToString(Convert.ToChar(1)));
                }
                myRegistry.CloseKey(dwHkey);
            }

            mySetWakeUp();
        }

        /// <summary>
        /// Friday follows the same rule as Tuesday and is stored under NoFriSch.
        /// </summary>
        private void chkFri_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkFri.Checked)
            {
                if (!chkUseMonForAllDays.Checked)
                {
                    tbxFriOn.Enabled = true;
                    tbxFriOff.Enabled = true;

                    tbxFriOn.BackColor = System.Drawing.SystemColors.Window;
                    tbxFriOff.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    tbxFriOn.Enabled = false;
                    tbxFriOff.Enabled = false;

                    tbxFriOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                    tbxFriOff.BackColor = System.Drawing.SystemColors.ScrollBar;
                }
            }
            else
            {
                tbxFriOn.Enabled = false;
                tbxFriOff.Enabled = false;

                tbxFriOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxFriOff.BackColor = System.Drawing.SystemColors.ScrollBar;
            }

            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                if (chkFri.Checked)
                {
                    myRegistry.WriteString(dwHkey, "NoFriSch", "REG_DWORD", Convert.ToString(Convert.ToChar(0)));
                }
                else
                {
                    myRegistry.WriteString(dwHkey, "NoFriSch", "REG_DWORD", Convert.ToString(Convert.ToChar(1)));
                }
                myRegistry.CloseKey(dwHkey);
            }

            mySetWakeUp();
        }

        /// <summary>
        /// Saturday follows the same rule as Tuesday and is stored under NoSatSch.
        /// </summary>
        private void chkSat_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkSat.Checked)
            {
                if (!chkUseMonForAllDays.Checked)
                {
                    tbxSatOn.Enabled = true;
                    tbxSatOff.Enabled = true;

                    tbxSatOn.BackColor = System.Drawing.SystemColors.Window;
                    tbxSatOff.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    tbxSatOn.Enabled = false;
                    tbxSatOff.Enabled = false;

                    tbxSatOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                    tbxSatOff.BackColor = System.Drawing.SystemColors.ScrollBar;
                }
            }
            else
            {
                tbxSatOn.Enabled = false;
                tbxSatOff.Enabled = false;

                tbxSatOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxSatOff.BackColor = System.Drawing.SystemColors.ScrollBar;
            }

            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                if (chkSat.Checked)
                {
                    myRegistry.WriteString(dwHkey, "NoSatSch", "REG_DWORD", Convert.ToString(Convert.ToChar(0)));
                }
                else
                {
                    myRegistry.WriteString(dwHkey, "NoSatSch", "REG_DWORD", Convert.ToString(Convert.ToChar(1)));
                }

                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        /// <summary>
        /// Sunday follows the same rule as Tuesday and is stored under NoSunSch. Timer_Tick reads
        /// Sunday's box and times when DayOfWeek is 0.
        /// </summary>
        private void chkSun_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkSun.Checked)
            {
                if (!chkUseMonForAllDays.Checked)
                {
                    tbxSunOn.Enabled = true;
                    tbxSunOff.Enabled = true;

                    tbxSunOn.BackColor = System.Drawing.SystemColors.Window;
                    tbxSunOff.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    tbxSunOn.Enabled = false;
                    tbxSunOff.Enabled = false;

                    tbxSunOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                    tbxSunOff.BackColor = System.Drawing.SystemColors.ScrollBar;
                }
            }
            else
            {
                tbxSunOn.Enabled = false;
                tbxSunOff.Enabled = false;

                tbxSunOn.BackColor = System.Drawing.SystemColors.ScrollBar;
                tbxSunOff.BackColor = System.Drawing.SystemColors.ScrollBar;
            }

            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                if (chkSun.Checked)
                {
                    myRegistry.WriteString(dwHkey, "NoSunSch", "REG_DWORD", Convert.ToString(Convert.ToChar(0)));
                }
                else
                {
                    myRegistry.WriteString(dwHkey, "NoSunSch", "REG_DWORD", Convert.ToString(Convert.ToChar(1)));
                }

                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        /// <summary>
        /// In mirror mode the new Monday on-time is copied to the other six days before Monday's
        /// own value is saved.
        /// </summary>
        private void tbxMonOn_TimeChanged(object sender, EventArgs e)
        {
            if (chkUseMonForAllDays.Checked)
            {
                tbxTueOn.Time = tbxMonOn.Time;
                tbxWedOn.Time = tbxMonOn.Time;
                tbxThuOn.Time = tbxMonOn.Time;
                tbxFriOn.Time = tbxMonOn.Time;
                tbxSatOn.Time = tbxMonOn.Time;
                tbxSunOn.Time = tbxMonOn.Time;
            }

            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                // The time is saved as its ToString text under MonSchOn as a string value.
                myRegistry.WriteString(dwHkey, "MonSchOn", "REG_SZ", tbxMonOn.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        /// <summary>
        /// Same as the on-time handler, for the off-times, saved under MonSchOff.
        /// </summary>
        private void tbxMonOff_TimeChanged(object sender, EventArgs e)
        {
            if (chkUseMonForAllDays.Checked)
            {
                tbxTueOff.Time = tbxMonOff.Time;
                tbxWedOff.Time = tbxMonOff.Time;
                tbxThuOff.Time = tbxMonOff.Time;
                tbxFriOff.Time = tbxMonOff.Time;
                tbxSatOff.Time = tbxMonOff.Time;
                tbxSunOff.Time = tbxMonOff.Time;
            }

            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "MonSchOff", "REG_SZ", tbxMonOff.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        /// <summary>
        /// The Tuesday to Sunday time handlers only save their own value under the day's SchOn or
        /// SchOff name and call mySetWakeUp. Only Monday's handlers mirror to other days.
        /// </summary>
        private void tbxTueOn_TimeChanged(object sender, EventArgs e)
        {
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "TueSchOn", "REG_SZ", tbxTueOn.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        private void tbxTueOff_TimeChanged(object sender, EventArgs e)
        {
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "TueSchOff", "REG_SZ", tbxTueOff.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        private void tbxWedOn_TimeChanged(object sender, EventArgs e)
        {
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "WedSchOn", "REG_SZ", tbxWedOn.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        private void tbxWedOff_TimeChanged(object sender, EventArgs e)
        {
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "WedSchOff", "REG_SZ", tbxWedOff.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        private void tbxThuOn_TimeChanged(object sender, EventArgs e)
        {
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "ThuSchOn", "REG_SZ", tbxThuOn.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        private void tbxThuOff_TimeChanged(object sender, EventArgs e)
        {
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "ThuSchOff", "REG_SZ", tbxThuOff.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        private void tbxFriOn_TimeChanged(object sender, EventArgs e)
        {
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "FriSchOn", "REG_SZ", tbxFriOn.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        private void tbxFriOff_TimeChanged(object sender, EventArgs e)
        {
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "FriSchOff", "REG_SZ", tbxFriOff.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        private void tbxSatOn_TimeChanged(object sender, EventArgs e)
        {
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "SatSchOn", "REG_SZ", tbxSatOn.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        private void tbxSatOff_TimeChanged(object sender, EventArgs e)
        {
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "SatSchOff", "REG_SZ", tbxSatOff.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        private void tbxSunOn_TimeChanged(object sender, EventArgs e)
        {
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "SunSchOn", "REG_SZ", tbxSunOn.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        private void tbxSunOff_TimeChanged(object sender, EventArgs e)
        {
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                myRegistry.WriteString(dwHkey, "SunSchOff", "REG_SZ", tbxSunOff.Time.ToString());
                myRegistry.CloseKey(dwHkey);
            }
            mySetWakeUp();
        }

        /// <summary>
        /// Turns a close request from the user into a check of the AllowClose registry value. The
        /// window closes only when that value is 1 and no phone thread is running.
        /// </summary>
        private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Application.Exit raises Closing too: the program's own exit goes through.
            if (boExit)
            {
                return;
            }
            // Cancel is set before anything else, so every path that fails to open the key or
            // finds AllowClose not equal to 1 leaves the form open.
            e.Cancel = true;
            uint dwHkey = myRegistry.OpenKey("HKLM", stAppKey);
            if (dwHkey != 0)
            {
                // The key is closed right after reading, before any cleanup starts.
                int inAllowClose = myRegistry.ReadDWord(dwHkey, "AllowClose");
                myRegistry.CloseKey(dwHkey);

                // A close request while a phone thread is running is refused outright, not queued.
                if (!boThreadRunning && inAllowClose == 1)
                {
                    //Clean up
                    if (myLine != null)
                    {
                        // Teardown mirrors the exit path in Timer_Tick, and each step has its own
                        // empty catch so one failure does not stop the rest.
                        try
                        {
                            myLine.Dispose();
                            myLine = null;
                        }
                        catch
                        {
                        }
                    }

                    if (myTapi != null)
                    {
                        try
                        {
                            myTapi.Shutdown();
                            myTapi = null;
                        }
                        catch
                        {
                        }
                    }

                    CeRunAppAtTimeCancel(stAppPath, null);
                    myNotifyIcon.Remove();
                    swLogFile.Close();
                    // boExit is set before Application.Exit so that the Closing event raised by
                    // Exit takes the early return at the top of this handler.
                    boExit = true;
                    System.Windows.Forms.Application.Exit();
                }
            }
        }

    }
}
