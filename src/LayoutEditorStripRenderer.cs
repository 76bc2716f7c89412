using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SyreDex
{
	class LayoutEditorStripRenderer : ToolStripRenderer
	{
		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
		{
			Rectangle r = e.AffectedBounds;
			Graphics g = e.Graphics;

			SolidBrush blackbrush = new SolidBrush(Color.FromArgb(120, Color.FromArgb(20, 20, 40)));
			LinearGradientBrush b = new LinearGradientBrush(r,
				Color.FromArgb(100, Color.LightGray),
				Color.Transparent, LinearGradientMode.Vertical);

			// The dark bottom edge is drawn first, so the two fills that follow paint over it
			// within the bounds.
			g.DrawLine(Pens.DimGray, r.X, r.Y + r.Height - 1, r.X + r.Width, r.Y + r.Height - 1);
			// The translucent dark fill goes down first and the light-to-transparent vertical
			// gradient is layered on top of it.
			g.FillRectangle(blackbrush, r);
			g.FillRectangle(b, r);

			b.Dispose();
			blackbrush.Dispose();
			blackbrush = null;

		}

		/// <summary>
		/// Only pressed, checked or hovered buttons get a background; any other state leaves the
		/// strip background showing through.
		/// </summary>
		protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
		{
			Graphics g = e.Graphics;

			// AntiAlias the graphics to get nice rounded rectangles
			g.SmoothingMode = SmoothingMode.AntiAlias;

			int borderMargin = 0;

			// Get the normal button bounds as a rectangle,
			// for easier calculations later
			Rectangle r = new Rectangle(borderMargin,
				borderMargin,
				e.Item.Width - (2 * borderMargin),
				e.Item.Height - (2 * borderMargin));

			// This cast assumes every item on a strip using this renderer is a ToolStripButton.
			ToolStripButton btn = (ToolStripButton)e.Item;

			// If the button is a "clicked" button (latched pressed, or checked)
			if (btn.Pressed ||
					btn.Checked ||
					btn.Selected)
			{
				// Use a bright linear gradient to fill the button
				LinearGradientBrush linearBr =
					new LinearGradientBrush(r,
						Color.FromArgb(100, Color.White),
						Color.FromArgb(30, Color.LightGray),
						45.0f);

				// The 1 px inset and 3 px shrink keep the rounded fill and its border inside the
				// item bounds, e.g. a 24x24 button gets a 21x21 shape at (1,1).
				using (Pen fillBorder = new Pen(Color.Transparent,4))
				UIGraphics.DrawFilledRoundRect(g, fillBorder,
				linearBr, r.X+1, r.Y+1, r.Width-3, r.Height-3,3);


				// Draw a rounded rectangle with a somewhat bright
				// border
				using (Pen border = new Pen(Color.FromArgb(70, Color.White), 1))
				UIGraphics.DrawRoundRect(g,
					border,
					r.X + 1,
					r.Y + 1,
					r.Width - 3,
					r.Height - 3, 2);

				linearBr.Dispose();
				linearBr = null;
			}
		}

		/// <summary>
		/// Two adjacent 1 px lines at x=3 and x=4 form an etched separator, inset 4 px at the top
		/// and 6 px at the bottom.
		/// </summary>
		protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
		{
			e.Graphics.DrawLine(Pens.DimGray,
					new Point(3, 4),
					new Point(3, e.Item.Height - 6));

			using (Pen etch = new Pen(Color.FromArgb(100, Color.Indigo)))
			e.Graphics.DrawLine(etch,
					new Point(4, 4),
					new Point(4, e.Item.Height - 6));
		}
	}
}
