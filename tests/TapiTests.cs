/*
 * Tests the Tapi wrapper against the simulated device in the test folder. OpenCellularLine
 * initialises Tapi, records every line message as text in a shared list and opens the device named
 * "Cellular Line"; the tests then drive the device through native equipment-state calls or by
 * writing calls.txt, and wait for the matching message. Dispose shuts Tapi down before the
 * folder's own cleanup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvveRix.Tapi;
using EvveRix.Tapi.Win32;
using Xunit;

namespace Tests
{
    public class TapiTests : DeviceFolder
    {
        readonly Tapi tapi = new Tapi();
        /// <summary>
        /// Messages are added from the event handler and read by the polling test, so every access
        /// below takes a lock on the list.
        /// </summary>
        readonly List<string> messages = new List<string>();

        Line OpenCellularLine()
        {
            tapi.Initialize();
            tapi.LineMessage += delegate(LINEMESSAGE msg) { lock (messages) messages.Add(msg.ToString()); };
            for (int i = 0; i < tapi.NumDevices; i++)
            {
                LINEDEVCAPS caps;
                tapi.GetDevCaps(i, out caps);
                if (caps.LineName == "Cellular Line")
                    return tapi.CreateLine(i, LINEMEDIAMODE.INTERACTIVEVOICE | LINEMEDIAMODE.DATAMODEM, LINECALLPRIVILEGE.MONITOR | LINECALLPRIVILEGE.OWNER);
            }
            // Null when no device carries that line name.
            return null;
        }

        bool Received(string text)
        {
            // Polls the recorded messages for up to 5 seconds.
            return WaitFor(() => { lock (messages) return messages.Contains(text); }, 5000);
        }

        public override void Dispose()
        {
            tapi.Shutdown();
            base.Dispose();
        }

        [Fact]
        public void ASetEquipmentStateIsReadBackAndReported()
        {
            Line line = OpenCellularLine();
            Assert.NotNull(line);
            // Zero is the success result; MINIMUM must then be read back and reported as a
            // device-specific message.
            Assert.Equal(0, NativeTapi.lineSetEquipmentState(line.hLine, LINEEQUIPSTATE.MINIMUM));
            LINEEQUIPSTATE state;
            LINERADIOSUPPORT radio;
            NativeTapi.lineGetEquipmentState(line.hLine, out state, out radio);
            Assert.Equal(LINEEQUIPSTATE.MINIMUM, state);
            Assert.True(Received("devspec:LINE_EQUIPSTATECHANGE:MINIMUM"));
            line.Dispose();
            // Once the line is disposed, its handle no longer works and the call returns an error.
            Assert.NotEqual(0, NativeTapi.lineGetEquipmentState(line.hLine, out state, out radio));
        }

        [Fact]
        public void AnInjectedCallConnectsAndDisconnects()
        {
            OpenCellularLine();
            File.WriteAllText(Path.Combine(Dir, "calls.txt"), "call\nhangup\n");
            Assert.True(Received("LINE_CALLSTATE:DISCONNECTED:NORMAL"));
            // A call followed by a hang-up must yield exactly these four messages in this order.
            Assert.Equal(new[] { "LINE_APPNEWCALL", "LINE_CALLINFO:MEDIAMODE", "LINE_CALLSTATE:CONNECTED", "LINE_CALLSTATE:DISCONNECTED:NORMAL" }, messages.ToArray());
        }

        [Fact]
        public void ShutdownFromInsideAHandlerReturns()
        {
            OpenCellularLine();
            bool returned = false;
            // Handlers run in the order they were added, so the first message is recorded before
            // Shutdown runs inside the handler; the test checks that Shutdown returns and that no
            // later message arrives.
            tapi.LineMessage += delegate { tapi.Shutdown(); returned = true; };
            File.WriteAllText(Path.Combine(Dir, "calls.txt"), "call\n");
            Assert.True(WaitFor(() => returned, 5000));
            Assert.Equal(new[] { "LINE_APPNEWCALL" }, messages.ToArray());
        }
    }
}
