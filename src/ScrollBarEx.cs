/*
 * Draws a vertical scroll bar with ControlPaint and turns clicks and navigation keys into the same
 * steps. A click becomes Up, Down, PageUp or PageDown by where it lands against the arrows and the
 * thumb, and ProcessDialogKey then moves and clamps Value, repaints and raises a scroll event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Regions
{
	/// <summary>
	/// A vertical scroll bar drawn and operated inside a worksheet region.
	/// </summary>
	public class ScrollBarEx : Control
	{
		/// <summary>
		/// Order matters: a key's index picks its entry in the targets array and the
		/// ScrollEventType raised.
		/// </summary>
		static Keys[] keys = { Keys.Up, Keys.Down, Keys.PageUp, Keys.PageDown, Keys.Home, Keys.End };
		int minimum = 0;
		int maximum = 100;
		int smallChange = 1;
		int largeChange = 10;
		public int Value;

		public ScrollBarEx()
		{
			// At this size the arrows are 25 pixel squares and the track between them is 108
			// pixels.
			Size = new Size(25, 158);
			Invalidate();
		}

		/// <summary>
		/// With the defaults the length is 108 * 10 / 101 = 10 and the top is 25 + 98 * Value / 91,
		/// so Value 91 puts the bottom at 133, against the down arrow.
		/// </summary>
		Rectangle ThumbRectangle()
		{
			int arrow = ClientRectangle.Width;
			int track = ClientRectangle.Height - 2 * arrow;
			int length = track * largeChange / (maximum - minimum + 1);
			return new Rectangle(0, arrow + (track - length) * (Value - minimum) / (maximum - largeChange + 1 - minimum), arrow, length);
		}

		public override void OnPaintBackground(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Size comes from the clip rectangle, so the layout matches ThumbRectangle only when
			// the whole control is painted.
			int arrow = e.ClipRectangle.Width;
			g.FillRectangle(SystemBrushes.ControlLight, e.ClipRectangle);
			ControlPaint.DrawScrollButton(g, 0, 0, arrow, arrow, ScrollButton.Up, ButtonState.Normal);
			ControlPaint.DrawScrollButton(g, 0, e.ClipRectangle.Height - arrow, arrow, arrow, ScrollButton.Down, ButtonState.Normal);
			ControlPaint.DrawButton(g, ThumbRectangle(), ButtonState.Normal);
		}

		public override void OnMouseDown(MouseEventArgs e)
		{
			if (Enabled)
			{
				Focus();
				Rectangle thumb = ThumbRectangle();
				// thumb.Width equals the arrow size; a click on the thumb gives Keys.None, which
				// ProcessDialogKey ignores.
				ProcessDialogKey(e.Y < thumb.Width ? Keys.Up : e.Y >= ClientRectangle.Height - thumb.Width ? Keys.Down
					: e.Y < thumb.Top ? Keys.PageUp : e.Y >= thumb.Bottom ? Keys.PageDown : Keys.None);
			}
		}

		public override bool ProcessDialogKey(Keys keyData)
		{
			int i = Array.IndexOf(keys, keyData);
			if (i < 0)
			{
				return false;
			}
			int[] targets = { Value - smallChange, Value + smallChange, Value - largeChange, Value + largeChange, minimum, maximum };
			int old = Value;
			// The upper bound leaves room for a full page: End targets 100 but lands on 100 - 10 +
			// 1 = 91.
			Value = Math.Max(minimum, Math.Min(maximum - largeChange + 1, targets[i]));
			Invalidate(ThumbRectangle());
			// SmallDecrement .. LargeIncrement are 0 .. 3, First and Last 6 and 7.
			OnScroll(new ScrollEventArgs((ScrollEventType)(i < 4 ? i : i + 2), old, Value));
			return true;
		}
	}
}
