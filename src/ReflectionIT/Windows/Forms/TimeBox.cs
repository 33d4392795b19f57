/*
 * Shows a Time as hour and minute text around the culture's separator. The user clicks the hour or
 * minute part and then changes it with the attached spin buttons. A click sets _hourSelected or
 * _minutesSelected. The spin handlers then build a candidate Time from the selection, Rotate and
 * the increments, wrap it below 24 hours, clamp it to Minimum and Maximum, and assign it through
 * the Time property. That property repaints and raises TimeChanged only when the value actually
 * changes.
 */
namespace ReflectionIT.Windows.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	
	public class TimeBox : System.Windows.Forms.Control
	{
		private SpinButton _SpinButtons;
		private Time _time;
		private Time _minTime;
		private Time _maxTime;
		/// <summary>
		/// Set only by OnMouseDown from the click position. When neither flag is set, the spin
		/// handlers change the minutes.
		/// </summary>
		private bool _hourSelected;
		private bool _minutesSelected;
		private int _minuteIncrement;
		private int _hourIncrement;
		/// <summary>
		/// When true, minute steps carry into or borrow from the hour; when false, they wrap within
		/// the current hour.
		/// </summary>
		private bool _rotate;
		
		public event EventHandler TimeChanged;

		public TimeBox()
		{
			InitializeComponent();
			this._minTime = new Time(0, 0);
			this._maxTime = new Time(23, 59);
			this._hourIncrement = 1;
			this._minuteIncrement = 1;
		}
      
      public Time Time
      {
			get
			{
				return this._time;
			}
			set
			{
				// The comparison uses total minutes, so assigning an equal value raises no event
				// and causes no repaint.
				bool changed = (this._time != value);
				this._time = value;
				if (changed)
					{
						this.Invalidate();
						this.OnTimeChanged();
					}
      	}
		}
		
		public Time Minimum
		{
			get
			{
				return this._minTime;
			}
			set
			{
				this._minTime = value;
			}
		}

		public Time Maximum
		{
			get
			{
				return this._maxTime;
			}
			set
			{
				this._maxTime = value;
			}
		}		

		public int HourIncrement
		{
			get
			{
				return this._hourIncrement;
			}
			set
			{
				this._hourIncrement = value;
			}
		}
		
		public int MinuteIncrement
		{
			get
			{
				return this._minuteIncrement;
			}
			set
			{
				this._minuteIncrement = value;
			}
		}

		public bool Rotate
		{
			get
			{
				return this._rotate;
			}
			set
			{
				this._rotate = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Width and Height are set before _SpinButtons exists, which triggers OnResize; the null
		/// check there covers this case.
		/// </summary>
		private void InitializeComponent()
		{
         this.Width = 77;
         this.Height= 20;
			this._SpinButtons = new SpinButton();
			this._SpinButtons.Left = 40;
			this._SpinButtons.Top = 0;
			this._SpinButtons.SpinUp += new System.EventHandler(this.spinUp_Click);
			this._SpinButtons.SpinDown += new System.EventHandler(this.spinDown_Click);
			this.Controls.Add(this._SpinButtons);
		}
		
		#region Event Handlers
		
		private void spinUp_Click(object sender, EventArgs e)
		{
			// Focus is taken because OnPaint highlights the selected part only while the control
			// is focused.
			this.Focus();
         Time newTime = this._time;
         if (this._hourSelected)
         {
            // Hours step forward by HourIncrement, and the loop below brings values of 24 or more
            // back into 0–23.
            newTime = newTime.AddHours(this.HourIncrement);
         }
         else if (this.Rotate)
         {
            newTime = newTime.AddMinutes(this.MinuteIncrement);
         }
         else
         {
            // Without Rotate the minute wraps inside the hour: 10:55 with increment 10 exceeds 59,
            // so 10 − 60 = −50 is added, giving 10:05.
            if (newTime.Minutes + this.MinuteIncrement > 59)
            {
               newTime = newTime.AddMinutes(this.MinuteIncrement - 60);
            }
            else
            {
               newTime = newTime.AddMinutes(this.MinuteIncrement);
            }
         }
         // For example, 23:30 plus one hour is 24:30, which becomes 00:30.
         while (newTime.Hours >= 24)
         {
            newTime = newTime.AddHours(-24);
         }
			// Out-of-range results are clamped, not wrapped: a step past Maximum lands on Maximum.
			if (newTime > this.Maximum)
			{
				this.Time = this.Maximum;
			}
			else if (newTime < this.Minimum)
			{
				this.Time = this.Minimum;
			}
			else
			{
				this.Time = newTime;
			}
		}

		private void spinDown_Click(object sender, EventArgs e)
		{
			this.Focus();
         Time newTime = this._time;
         if (this._hourSelected)
         {
            // Adds 24 − increment hours instead of subtracting, because going below 00:00 would
            // throw. For example, 02:30 with increment 1 becomes 25:30, then 01:30 after the loop.
            newTime = newTime.AddHours(24 - this.HourIncrement);
         }
         else if (this.Rotate)
         {
            // Uses the same approach in minutes: 00:05 with increment 10 adds 1430, giving 1435
            // minutes, which is 23:55.
            newTime = newTime.AddMinutes(24 * 60 - this.MinuteIncrement);
         }
         else
         {
            // The borrow stays inside the hour: 10:05 with increment 10 adds 50 to give 10:55.
            if (newTime.Minutes - this.MinuteIncrement < 0)
            {
               newTime = newTime.AddMinutes(60 - this.MinuteIncrement);
            }
            else
            {
               newTime = newTime.AddMinutes(this.MinuteIncrement * -1);
            }
         }
			while (newTime.Hours >= 24)
         {
            newTime = newTime.AddHours(-24);
         }
			if (newTime > this.Maximum)
			{
				this.Time = this.Maximum;
			}
			else if (newTime < this.Minimum)
			{
				this.Time = this.Minimum;
			}
			else
			{
				this.Time = newTime;
			}
		}
		#endregion
		
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);
			string sep = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.TimeSeparator;
			// The separator's measured width shifts the minute text and its highlight box, so both
			// follow whatever separator the culture uses.
			int sepLength = Convert.ToInt32(e.Graphics.MeasureString(sep, this.Font).Width);
			using(Pen pen = new Pen(SystemColors.WindowFrame))
			{
				e.Graphics.DrawRectangle(pen, this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
			}
			Brush hourColor = new SolidBrush(SystemColors.ControlText);
         Brush minutesColor = new SolidBrush(SystemColors.ControlText);
			e.Graphics.DrawString(sep, this.Font, hourColor, 18, 2);
			// Highlighting happens only while the control is focused; OnLostFocus invalidates the
			// control so the highlight is removed.
			if (this.Focused)
			{
				if (this._hourSelected)
				{
               Brush backColor = new SolidBrush(SystemColors.Highlight);
					e.Graphics.FillRectangle(backColor, this.ClientRectangle.X + 3, this.ClientRectangle.Y + 3, 15, this.ClientRectangle.Height - 6);
					backColor.Dispose();
					hourColor.Dispose();
					hourColor = new SolidBrush(SystemColors.HighlightText);
				}
				if (this._minutesSelected)
				{
               Brush backColor = new SolidBrush(SystemColors.Highlight);
					e.Graphics.FillRectangle(backColor, this.ClientRectangle.X + 3 + 16 + sepLength, this.ClientRectangle.Y + 3, 15, this.ClientRectangle.Height - 6);
					backColor.Dispose();
					minutesColor.Dispose();
					minutesColor = new SolidBrush(SystemColors.HighlightText);
				}
			}
         e.Graphics.DrawString(
            String.Format("{0:00}", this._time.Hours), this.Font,
            hourColor, 4, 2);
			
         e.Graphics.DrawString(
				String.Format("{0:00}", this._time.Minutes), this.Font,
				minutesColor, 20 + sepLength, 2);
			hourColor.Dispose();
			minutesColor.Dispose();
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.Focus();
			base.OnMouseDown (e);
			// An x below 18 selects hours and 19–35 selects minutes. An x of exactly 18, or of 36
			// and beyond, clears both flags, and then no repaint is requested.
			this._hourSelected = e.X < 18;
			this._minutesSelected = (e.X > 18 & e.X < 36);
			if (this._hourSelected | this._minutesSelected)
				this.Invalidate();
		}
		
		protected virtual void OnTimeChanged()
		{
			if (TimeChanged != null)
				TimeChanged(this, new EventArgs());
		}
		
		protected override void OnLostFocus(System.EventArgs e)
		{
			base.OnLostFocus (e);
			this.Invalidate();
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
			if (this._SpinButtons != null)
			{
				// Keeps the spin buttons flush with the right edge after any resize.
				this._SpinButtons.Left = this.Width - this._SpinButtons.Width;
				this.Invalidate();
			}
		}
	}
}
