/*
 * The program's icon in the notification area (the tray) while it runs: a click on it raises Click,
 * Remove takes it away.
 */
using System;
using System.Drawing;

namespace EvveRix.NotifyIcon
{
    public class NotifyIcon
    {
        public event EventHandler Click;

        private System.Windows.Forms.NotifyIcon m_trayIcon;

        public NotifyIcon()
        {
            m_trayIcon = new System.Windows.Forms.NotifyIcon();
            m_trayIcon.Icon = SystemIcons.Application;
            m_trayIcon.Text = "Phone Schedule";
            m_trayIcon.Click += delegate(object sender, EventArgs e) { if (Click != null) Click(this, e); };
            m_trayIcon.Visible = true;
        }

        public void Remove()
        {
            m_trayIcon.Visible = false;
            m_trayIcon.Dispose();
        }
    }
}
