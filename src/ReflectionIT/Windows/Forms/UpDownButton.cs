/*
 * Makes a button that auto-repeats while pressed. Pressing starts a Windows Forms timer that
 * raises Click first after 400 ms and then every 200 ms. Releasing disposes the timer, and each
 * change to _mouseDown is followed by Refresh so the control redraws.
 */
using System.Windows.Forms;
using System;
using System.Drawing;

namespace ReflectionIT.Windows.Forms
{
   internal class UpDownButton : Control
   {
      private System.Windows.Forms.Timer _timer;
      public bool Down = true;
      private bool _mouseDown = false;
      public UpDownButton() : base()
      {
         this.Width = 14;
         this.Height = 20;
      }

      protected override void OnMouseDown(MouseEventArgs e)
      {
         base.OnMouseDown(e);
         this._mouseDown = true;
         this.Refresh();
         // A fresh timer is created for each press, and OnMouseUp disposes it and clears the
         // field; a timer still running from a press of another button is disposed first.
         if (this._timer != null) this._timer.Dispose();
         this._timer = new System.Windows.Forms.Timer();
         this._timer.Tick += new EventHandler(this.TimerTick);
         this._timer.Interval = 400;
         this._timer.Enabled = true;
      }

      protected override void OnMouseUp(MouseEventArgs e)
      {
         base.OnMouseUp(e);
         if (this._timer != null)
         {
            this._timer.Enabled = false;
            this._timer.Dispose();
            this._timer = null;
         }
         this._mouseDown = false;
         this.Refresh();
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         base.OnPaint(e);
         // A pressed button is drawn sunk: dark face, light arrow.
         Color face = this._mouseDown ? SystemColors.ControlDark : SystemColors.Control;
         Color arrow = this._mouseDown ? SystemColors.ControlLightLight : SystemColors.ControlText;
         using (Brush faceBrush = new SolidBrush(face))
         using (Brush arrowBrush = new SolidBrush(arrow))
         using (Pen framePen = new Pen(SystemColors.WindowFrame))
         {
            e.Graphics.FillRectangle(faceBrush, 0, 0, this.Width, this.Height);
            e.Graphics.DrawRectangle(framePen, 0, 0, this.Width - 1, this.Height - 1);
            int middle = this.Width / 2;
            int top = this.Height / 2 - 2;
            Point[] triangle = this.Down
               ? new Point[] { new Point(middle - 3, top), new Point(middle + 4, top), new Point(middle, top + 4) }
               : new Point[] { new Point(middle - 3, top + 4), new Point(middle + 4, top + 4), new Point(middle, top) };
            e.Graphics.FillPolygon(arrowBrush, triangle);
         }
      }

      protected void TimerTick(object sender, EventArgs e)
      {
         // The tick calls OnClick directly, so listeners see repeats as ordinary clicks. Lowering
         // the interval after the first tick gives the 400 ms delay followed by 200 ms repeats.
         this.OnClick(new EventArgs());
         this._timer.Interval = 200;
      }
   }
}
