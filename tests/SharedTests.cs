using System;
using System.Windows.Forms;
using EvveRix.Registration;
using ReflectionIT;
using ReflectionIT.Windows.Forms;
using Xunit;

namespace Tests
{
    public class TimeTests
    {
        [Fact]
        public void NormalisesMinutesIntoHoursAndRejectsNegativeTimes()
        {
            Assert.Equal("04:20", new Time(3, 80).ToString());
            Assert.Throws<ArgumentException>(() => new Time(0, 30) - 45);
        }

        [Fact]
        public void AddsAndSubtractsAcrossTheHour()
        {
            Assert.Equal("11:05", new Time(10, 55).AddMinutes(10).ToString());
            Assert.Equal("10:55", (new Time(11, 5) - 10).ToString());
        }
    }

    public class TimeBoxTests : DeviceFolder
    {
        static void Select(TimeBox box, bool hours)
        {
            Call(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, hours ? 5 : 25, 5, 0));
        }

        /// <summary>Clicks the up or down arrow of the box's spin buttons.</summary>
        static void Spin(TimeBox box, bool up)
        {
            foreach (Control spin in box.Controls)
                foreach (Control button in spin.Controls)
                    if ((bool)button.GetType().GetField("Down").GetValue(button) != up)
                        Call(button, "OnClick", EventArgs.Empty);
        }

        [Fact]
        public void HoursWrapPast23()
        {
            TimeBox box = new TimeBox();
            box.Time = new Time(23, 30);
            Select(box, true);
            Spin(box, true);
            Assert.Equal("00:30", box.Time.ToString());
            Spin(box, false);
            Assert.Equal("23:30", box.Time.ToString());
        }

        [Fact]
        public void MinutesWrapInsideTheHourUnlessRotateCarries()
        {
            TimeBox box = new TimeBox();
            box.Time = new Time(10, 59);
            Select(box, false);
            Spin(box, true);
            Assert.Equal("10:00", box.Time.ToString());
            box.Rotate = true;
            Spin(box, false);
            Assert.Equal("09:59", box.Time.ToString());
        }

        [Fact]
        public void ResultsClampToMinimumAndMaximum()
        {
            TimeBox box = new TimeBox();
            box.Maximum = new Time(12, 0);
            box.Minimum = new Time(8, 0);
            box.HourIncrement = 5;
            box.Time = new Time(11, 30);
            Select(box, true);
            Spin(box, true);
            Assert.Equal("12:00", box.Time.ToString());
            box.Time = new Time(9, 0);
            Spin(box, false);
            Assert.Equal("08:00", box.Time.ToString());
        }

        [Fact]
        public void ReleasingBothOfTwoPressedMouseButtonsStopsTheRepeat()
        {
            TimeBox box = new TimeBox();
            int changes = 0;
            box.TimeChanged += delegate { changes++; };
            foreach (Control spin in box.Controls)
                foreach (Control button in spin.Controls)
                    if (!(bool)button.GetType().GetField("Down").GetValue(button))
                    {
                        Call(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                        Call(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                        Call(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                        Call(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                    }
            WaitFor(() => false, 1000);
            Assert.Equal(0, changes);
        }

        [Fact]
        public void TimeChangedFiresOnlyOnAChange()
        {
            TimeBox box = new TimeBox();
            int changes = 0;
            box.TimeChanged += delegate { changes++; };
            box.Time = new Time(0, 0);
            Assert.Equal(0, changes);
            Spin(box, true);
            Assert.Equal(1, changes);
        }
    }

    public class RegistryTests : DeviceFolder
    {
        const string AppKey = @"\Software\EvveRix.co.uk\mPhoneSch";

        [Fact]
        public void StringsAndOneCharacterDWordsReadBackAsWritten()
        {
            EvveRix.Registry.Registry registry = new EvveRix.Registry.Registry();
            uint key = registry.OpenKey("HKLM", AppKey);
            Assert.NotEqual(0u, key);
            registry.WriteString(key, "MonSchOn", "REG_SZ", "07:45");
            registry.WriteString(key, "AllowClose", "REG_DWORD", Convert.ToString(Convert.ToChar(1)));
            registry.CloseKey(key);

            key = registry.OpenKey("HKLM", AppKey);
            Assert.Equal("07:45", registry.ReadString(key, "MonSchOn"));
            Assert.Equal(1, registry.ReadDWord(key, "AllowClose"));
            Assert.Equal(0, registry.ReadDWord(key, "NoSuchValue"));
            registry.CloseKey(key);

            // A DWORD above 255 reads back whole.
            key = registry.OpenKey("HKLM", AppKey);
            registry.WriteString(key, "Count", "REG_DWORD", Convert.ToString(Convert.ToChar(300)));
            Assert.Equal(300, registry.ReadDWord(key, "Count"));
            registry.CloseKey(key);
        }

        [Fact]
        public void AMissingKeyOpensAsZeroUntilCreated()
        {
            EvveRix.Registry.Registry registry = new EvveRix.Registry.Registry();
            string trialKey = @"\CLSID\{A235895F-F653-4b96-B045-2F7D9061686F}\InprocServer32";
            Assert.Equal(0u, registry.OpenKey("HKCR", trialKey));
            Assert.NotEqual(0u, registry.CreateKey("HKCR", trialKey));
            Assert.NotEqual(0u, registry.OpenKey("HKCR", trialKey));
        }
    }

    public class RegistrationTests
    {
        [Fact]
        public void APinHashedAndUnhashedComesBackAsTyped()
        {
            Registration registration = new Registration();
            string hash = registration.Hash("1234");
            Assert.NotEqual("1234", hash);
            Assert.Equal("1234", registration.UnHash(hash));
        }
    }
}
