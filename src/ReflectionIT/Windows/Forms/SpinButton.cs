/*
 * A composite control holds two UpDownButton children side by side. Their clicks are raised again
 * as SpinUp and SpinDown, with this control as sender.
 */
using System;
using System.Windows.Forms;
using ReflectionIT.Windows.Forms;

namespace ReflectionIT.Windows.Forms
{
    public class SpinButton : System.Windows.Forms.Control
    {
        public event EventHandler SpinDown;
        public event EventHandler SpinUp;

        UpDownButton _buttonDown;
        UpDownButton _buttonUp;

        public SpinButton()
            : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places _buttonUp at x 0 and _buttonDown at x 13 inside a control 27 wide and 20 high.
        /// </summary>
        void InitializeComponent()
        {
            _buttonUp = new UpDownButton();
            _buttonUp.Down = false;
            _buttonUp.Click += new EventHandler(buttonUp_Click);
            _buttonUp.Left = 0;
            _buttonUp.Top = 0;
            Controls.Add(_buttonUp);

            _buttonDown = new UpDownButton();
            _buttonDown.Down = true;
            _buttonDown.Click += new EventHandler(buttonDown_Click);
            _buttonDown.Left = 13;
            _buttonDown.Top = 0;
            Controls.Add(_buttonDown);

            Width = 27;
            Height = 20;
        }

        void buttonUp_Click(object sender, EventArgs e)
        {
            // The null check skips raising the event when no handler is attached.
            if (SpinUp != null)
                SpinUp(this, new EventArgs());
        }

        void buttonDown_Click(object sender, EventArgs e)
        {
            if (SpinDown != null)
                SpinDown(this, new EventArgs());
        }
    }
}
