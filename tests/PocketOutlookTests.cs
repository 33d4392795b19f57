using System;
using System.IO;
using PocketOutlook;
using Xunit;

namespace Tests
{
    public class PocketOutlookTests : DeviceFolder
    {
        [Fact]
        public void RestrictKeepsMatchingTimedAppointmentsFromThenOnAndSortPutsTheEarliestFirst()
        {
            DateTime now = new DateTime(2026, 12, 18, 9, 0, 0);
            // start, end, busy status (0 free, 1 tentative, 2 busy, 3 out of office), all day
            string[] lines = {
                now.AddHours(5) + "\t" + now.AddHours(6) + "\t2\t0\tbusy later",
                now.AddHours(2) + "\t" + now.AddHours(3) + "\t2\t0\tbusy soon",
                now.AddHours(1) + "\t" + now.AddHours(2) + "\t1\t0\ttentative",
                now.AddHours(1) + "\t" + now.AddHours(4) + "\t3\t1\tall day away",
                now.AddHours(-2) + "\t" + now.AddHours(-1) + "\t2\t0\tbusy earlier",
            };
            File.WriteAllLines(Path.Combine(Dir, "calendar.txt"), lines);

            Application outlook = new Application();
            outlook.Logon();
            ItemCollection items = outlook.GetDefaultFolder(9).Items.Restrict(
                "[Start] >= \"" + now + "\" and [AllDayEvent] = false and ([BusyStatus] = 2 or [BusyStatus] = 3)");
            Assert.Equal(2, items.Count);
            items.Sort("[Start]", false);
            Appointment first = (Appointment)(object)items.Item(1);
            Assert.Equal(now.AddHours(2), first.Start);
            Assert.Equal(now.AddHours(3), first.End);
            outlook.Logoff();
        }

        [Fact]
        public void AFailingResultRaises()
        {
            Application outlook = new Application();
            Assert.Throws<Exception>(() => outlook.GetDefaultFolder(9).Items.Item(1));
        }
    }
}
