/*
 * Plots up to two per-index series of long values as connected lines with labelled point markers
 * over a numbered x axis, with a date range and totals as a header. Init stores the index range
 * and the two ListDictionary series and works out the largest value and the sums. OnPaint clears
 * usingPoints, then makes three passes over the index range. The first pass records every point
 * position, the second draws axis ticks and connecting lines, and the third draws markers and
 * value labels, asking CheckPoint to skip labels that would crowd a point in the same column. The
 * mouse wheel rescales maxValue and repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace BossManager
{
	public class DamageGraph : System.Windows.Forms.Panel
	{
		#region Fields (12) 

		private DateTime dt1;
		private DateTime dt2;
		private int maxIndex;
		/// <summary>
		/// Vertical scale: the value that reaches the top of the plotting span. Init sets it and
		/// OnMouseWheel changes it.
		/// </summary>
		private long maxValue;
		private long maxValueList;
		private int minIndex;
		private ListDictionary ldAll;
		private ListDictionary ldList;
		private string listName;
		private long total;
		private long totalList;
		/// <summary>
		/// Positions of all series points for the current paint, rebuilt at the start of each
		/// OnPaint and read by CheckPoint.
		/// </summary>
		private List<Point> usingPoints = new List<Point>();

		#endregion Fields 

		#region Constructors (1) 

		public DamageGraph()
		{
		}

		#endregion Constructors 

		#region Properties (1) 

		internal string ListName {
			set { listName = value; }
		}

		#endregion Properties 

		#region Methods (9) 

		/// <summary>
		/// Keys are cast to int and values to long when drawing, so both dictionaries must hold
		/// entries of those types. For example, values 5, 12 and 3 give maxValue 12 and total 20.
		/// </summary>
		public void Init(DateTime dt1, DateTime dt2, int minIndex, int maxIndex, ListDictionary ldAll, ListDictionary ldList)
		{
			this.minIndex = minIndex;
			this.maxIndex = maxIndex;

			this.ldAll = ldAll;
			this.ldList = ldList;

			this.dt1 = dt1;
			this.dt2 = dt2;

			maxValue = 0;
			maxValueList = 0;
			total = 0;
			totalList = 0;
			if (ldAll != null)
				foreach (System.Collections.DictionaryEntry d in ldAll) {
					if ((long)d.Value > maxValue)
						maxValue = (long)d.Value;
					total += (long)d.Value;
				}
			if (ldList != null)
				foreach (System.Collections.DictionaryEntry d in ldList) {
					if ((long)d.Value > maxValueList)
						maxValueList = (long)d.Value;
					totalList += (long)d.Value;
				}
			// With only the list series, its maximum and sum drive the scale and the first header
			// line.
			if (ldAll == null) {
				maxValue = maxValueList;
				total = totalList;
			}
		}

		/// <summary>
		/// Uses the same y formula as the drawing methods, so recorded positions match drawn ones.
		/// An index absent from ld counts as zero.
		/// </summary>
		private void CalcGraphPoints(ListDictionary ld, int index, int point)
		{
			long value = 0;
			if (ld.Contains(index)) {
				value = (long)ld[index];
			}

			// Top margin is 55, minus 10 for each absent series, because each series takes one
			// header line. With height 200, both series and value equal to maxValue, y = 200 - 20
			// - 145 = 35.
			int h = 55;
			if (ldAll == null) {
				h -= 10;
			}
			if (ldList == null) {
				h -= 10;
			}

			int y_val = ClientSize.Height - 20;
			if (maxValue > 0) {
				y_val = ClientSize.Height - 20 - (int)(((double)value / maxValue) * (ClientSize.Height - h));
			}

			Point pt = new Point(point, y_val);
			usingPoints.Add(pt);
		}

		/// <summary>
		/// Returns false when another point in column x lies within 15 pixels of y once shifted by
		/// offset. For y=100, offset 2 and another point at 110, |112-100| = 12, so false.
		/// </summary>
		protected bool CheckPoint(int x, int y, int offset)
		{
			foreach (Point pt in usingPoints) {
				if (pt.X == x && pt.Y != y) {
					int y2 = pt.Y + offset - y;
					if (y2 < 0) y2 = -y2;
					if (y2 < 15)
						return false;
				}
			}

			return true;
		}

		private Point DrawGraphLines(Graphics g, Pen pen, Pen pen2, Brush br, Font font, ListDictionary ld, int index, int point, Point prev)
		{
			// index2 ends as the key enumerated last. Later indices return (0,0), which ends the
			// line.
			int index2 = -1;
			foreach (System.Collections.DictionaryEntry de in ld) {
				index2 = (int)de.Key;
			}
			if (index > index2)
				return new Point(0, 0);
			long value = 0;
			if (ld.Contains(index)) {
				value = (long)ld[index];
			}

			int h = 55;
			if (ldAll == null) {
				h -= 10;
			}
			if (ldList == null) {
				h -= 10;
			}

			int y_val = ClientSize.Height - 20;
			if (maxValue > 0) {
				y_val = ClientSize.Height - 20 - (int)(((double)value / maxValue) * (ClientSize.Height - h));
			}

			Point pt = new Point(point, y_val);
			// An X of 0 marks no previous point, as at the first column or after a series ends, so
			// no segment is drawn.
			if (prev.X != 0)
				g.DrawLine(pen, prev, pt);

			return pt;
		}

		private Point DrawGraphPoints(Graphics g, Pen pen, Pen pen2, Brush br, Font font, ListDictionary ld, int index, int point, Point prev)
		{
			int index2 = -1;
			foreach (System.Collections.DictionaryEntry de in ld) {
				index2 = (int)de.Key;
			}
			if (index > index2)
				return new Point(0, 0);
			long value = 0;
			if (ld.Contains(index)) {
				value = (long)ld[index];
			}

			int h = 55;
			if (ldAll == null) {
				h -= 10;
			}
			if (ldList == null) {
				h -= 10;
			}

			int y_val = ClientSize.Height - 20;
			if (maxValue > 0) {
				y_val = ClientSize.Height - 20 - (int)(((double)value / maxValue) * (ClientSize.Height - h));
			}

			Point pt = new Point(point, y_val);
			// 4x4 marker centred on the point.
			g.FillRectangle(br, pt.X - 2, pt.Y - 2, 4, 4);
			if (value > 0) {
				string s = String.Format("{0:#,#}", value);
				// The label goes below the point when it still clears the axis; otherwise it goes
				// 14 pixels above, and CheckPoint is given the matching offset.
				if (pt.Y + 12 < ClientSize.Height - 20) {
					if (CheckPoint(pt.X, pt.Y, 2)) {
						SizeF sf = g.MeasureString(s, font);
						Rectangle rt = new Rectangle(pt.X - 7, pt.Y + 2, (int)sf.Width, (int)sf.Height);
						Region rt2 = new Region(rt);
						g.FillRegion(SystemBrushes.Window, rt2);
						g.DrawRectangle(pen, rt);
						g.DrawString(s, font, br, pt.X - 7, pt.Y + 2);
					}
				} else {
					if (CheckPoint(pt.X, pt.Y, -14)) {
						SizeF sf = g.MeasureString(s, font);
						Rectangle rt = new Rectangle(pt.X - 7, pt.Y - 14, (int)sf.Width, (int)sf.Height);
						Region rt2 = new Region(rt);
						g.FillRegion(SystemBrushes.Window, rt2);
						g.DrawRectangle(pen, rt);
						g.DrawString(s, font, br, pt.X - 7, pt.Y - 14);
					}
				}
			}
			return pt;
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			this.Focus();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);

			// A delta of 120 raises maxValue by 12%, which flattens the curves. Negative deltas
			// lower it, with a floor of 20. maxValue stays until the next Init.
			maxValue += (e.Delta * maxValue) / 1000;
			if (maxValue < 20)
				maxValue = 20;
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (DesignMode) return;
			if (ClientSize.Width == 0 || ClientSize.Height == 0)
				return;

			usingPoints.Clear();

			Graphics g = e.Graphics;
			Rectangle rt1 = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
			Region rg1 = new Region(rt1);
			g.FillRegion(SystemBrushes.Window, rg1);
			rg1.Dispose();

			Pen pen = new Pen(Color.Black);
			Pen pen1 = new Pen(Color.LightBlue);
			Pen pen2 = new Pen(Color.Green);
			Pen pen3 = new Pen(Color.Blue);
			Pen pen4 = new Pen(Color.LightGreen);

			g.DrawLine(pen, 0, ClientSize.Height - 20, ClientSize.Width, ClientSize.Height - 20);


			int u = 20;
			int width = this.ClientSize.Width;

			// Integer column spacing. Leftover width stays at the right.
			int w = (width - u) / (maxIndex - minIndex + 1);
			int p = u;

			Font font = new System.Drawing.Font(FontFamily.GenericSansSerif, 7.0f);

			string date = dt1.ToLongDateString();
			if (dt1.Date != dt2.Date)
				date += " - " + dt2.ToLongDateString();
			g.DrawString(date, font, Brushes.Black, 2, 0);

			string total2 = "Всего: 0 хп";
			if (total > 0)
				total2 = String.Format("Всего: {0:#,#} хп", total);
			Brush br2 = Brushes.Black;
			if (ldAll != null)
				br2 = Brushes.DarkBlue;
			else if (ldList != null) {
				br2 = Brushes.DarkGreen;
				if (listName != null)
					total2 += " (" + listName + ")";
			}
			g.DrawString(total2, font, br2, 2, 10);
			if (ldAll != null && ldList != null) {
				string total3 = "Всего: 0 хп";
				if (totalList > 0)
					total3 = String.Format("Всего: {0:#,#} хп", totalList);
				if (listName != null)
					total3 += " (" + listName + ")";
				g.DrawString(total3, font, Brushes.DarkGreen, 2, 20);
			}

			Point pt1 = new Point(0, 0);
			Point pt2 = new Point(0, 0);
			// All positions are recorded before any label is drawn, so CheckPoint sees both series
			// in every column.
			for (int i = minIndex; i <= maxIndex; i++) {
				if (ldAll != null)
					CalcGraphPoints(ldAll, i, p);
				if (ldList != null)
					CalcGraphPoints(ldList, i, p);
				p += w;
			}

			p = u;

			for (int i = minIndex; i <= maxIndex; i++) {
				g.DrawLine(pen, p, ClientSize.Height - 20, p, ClientSize.Height - 22);

				g.DrawString(i.ToString(), font, Brushes.Black, p, ClientSize.Height - 15);

				if (ldAll != null) {
					pt1 = DrawGraphLines(g, pen1, pen3, Brushes.DarkBlue, font, ldAll, i, p, pt1);
				}
				if (ldList != null) {
					pt2 = DrawGraphLines(g, pen4, pen2, Brushes.DarkGreen, font, ldList, i, p, pt2);
				}
				p += w;
			}

			// Markers and labels are drawn after all lines so they sit on top of them.
			p = u;
			for (int i = minIndex; i <= maxIndex; i++) {
				if (ldAll != null) {
					DrawGraphPoints(g, pen1, pen3, Brushes.DarkBlue, font, ldAll, i, p, pt1);
				}
				if (ldList != null) {
					DrawGraphPoints(g, pen4, pen2, Brushes.DarkGreen, font, ldList, i, p, pt2);
				}

				p += w;
			}

			font.Dispose();

			pen.Dispose();
			pen1.Dispose();
			pen4.Dispose();
			pen3.Dispose();
			pen2.Dispose();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// Positions depend on ClientSize, so a resize needs a full repaint.
			this.Invalidate();
			base.OnSizeChanged(e);
		}

		#endregion Methods 
	}
}
