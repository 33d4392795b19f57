using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts an edition's main form in this process, as its Main does, on a fresh device folder.
    /// </summary>
    public abstract class EditionFixture<TForm> : DeviceFolder where TForm : Form
    {
        protected TForm form;
        readonly System.Collections.Generic.List<TForm> started = new System.Collections.Generic.List<TForm>();
        protected const string AppKey = @"\Software\EvveRix.co.uk\mPhoneSch";
        protected const string TrialKey = @"\CLSID\{A235895F-F653-4b96-B045-2F7D9061686F}\InprocServer32";
        protected readonly EvveRix.Registry.Registry registry = new EvveRix.Registry.Registry();

        /// <summary>
        /// As on the device, controls may be touched only on the thread that made them; earlier
        /// tests' forms are finalized first, without the check.
        /// </summary>
        protected EditionFixture()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Control.CheckForIllegalCrossThreadCalls = true;
        }

        protected TForm Start(params string[] args)
        {
            form = (TForm)Activator.CreateInstance(typeof(TForm), new object[] { args });
            started.Add(form);
            form.Show();
            Assert.True(WaitFor(() => form.IsDisposed || ((Field<bool>(form, "boLicensed") || !Field<Timer>(form, "Timer").Enabled) && !Field<bool>(form, "boThreadRunning"))));
            return form;
        }

        protected void Click(string menuItemOrButton)
        {
            object control = Field<object>(form, menuItemOrButton);
            if (control is MenuItem) ((MenuItem)control).PerformClick(); else Call(control, "OnClick", EventArgs.Empty);
        }

        protected string Text(string label)
        {
            return Field<Control>(form, label).Text;
        }

        protected string Registry(string root, string key, string value)
        {
            uint hKey = registry.OpenKey(root, key);
            string text = hKey == 0 ? "" : registry.ReadString(hKey, value);
            registry.CloseKey(hKey);
            return text;
        }

        protected void SetRegistry(string value, string type, string data)
        {
            uint hKey = registry.OpenKey("HKLM", AppKey);
            registry.WriteString(hKey, value, type, data);
            registry.CloseKey(hKey);
        }

        protected void SetFlag(string value, int flag)
        {
            SetRegistry(value, "REG_DWORD", Convert.ToString(Convert.ToChar(flag)));
        }

        /// <summary>A trial that started the given number of days ago.</summary>
        protected void TrialStartedDaysAgo(int days)
        {
            uint hKey = registry.CreateKey("HKCR", TrialKey);
            registry.WriteString(hKey, "Default", "REG_SZ", new EvveRix.Registration.Registration().Hash(DateTime.Today.AddDays(-days).ToShortDateString()));
            registry.CloseKey(hKey);
        }

        /// <summary>Waits until no switch is running and the radio is in the state (5 on, 1 off).</summary>
        protected bool RadioIs(string equipState)
        {
            return WaitFor(() => State("equipstate") == equipState && !Field<bool>(form, "boThreadRunning"));
        }

        protected T OpenForm<T>() where T : Form
        {
            return (T)OpenForm(typeof(T).FullName);
        }

        protected Form OpenForm(string typeName)
        {
            foreach (Form open in Application.OpenForms)
                if (open.GetType().FullName == typeName && open.Visible) return open;
            return null;
        }

        /// <summary>Waits for a minute with at least 15 seconds left, and gives it as HH:MM.</summary>
        protected static string ThisMinute()
        {
            while (DateTime.Now.Second > 45) System.Threading.Thread.Sleep(500);
            return DateTime.Now.ToString("HH:mm");
        }

        public override void Dispose()
        {
            // The forms' timers outlive them (nothing disposes them): stop every one.
            foreach (TForm each in started)
                Field<Timer>(each, "Timer").Enabled = false;
            if (form != null)
            {
                WaitFor(() => form.IsDisposed || !Field<bool>(form, "boThreadRunning"));
                EvveRix.Tapi.Tapi tapi = Field<EvveRix.Tapi.Tapi>(form, "myTapi");
                if (tapi != null) tapi.Shutdown();
                // Lets a line message already taken reach the form before it goes.
                WaitFor(() => false, 500);
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray()) open.Dispose();
            }
            Control.CheckForIllegalCrossThreadCalls = false;
            base.Dispose();
        }
    }
}
