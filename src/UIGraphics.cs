/*
 * UIGraphics provides static GDI+ helpers that build GraphicsPath outlines for rounded, chipped
 * and slanted rectangles. Each Draw method builds a path, strokes it (or fills it and then strokes
 * it), and disposes it. Each Make method returns a path that the caller owns and must dispose.
 * Other helpers draw rotated text, a shaded text box and a direction-pointing triangle, measure a
 * text box, and test whether a point lies inside a polygon.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SyreDex
{
	class UIGraphics
	{
		/// <summary>
		/// The outline runs clockwise from the top edge, with a 90-degree arc in a 2*radius square
		/// at each corner. GDI+ angles run clockwise from the positive x-axis, so the first arc
		/// starts at 270, the top.
		/// </summary>
		public static GraphicsPath MakeRoundedRect(float X, float Y, float width, float height, float radius)
		{ 
			GraphicsPath gp = new GraphicsPath(); 
			gp.AddLine(X + radius, Y, X + width - (radius * 2), Y); 
			gp.AddArc(X + width - (radius * 2), Y, radius * 2, radius * 2, 270, 90); 
			gp.AddLine(X + width, Y + radius, X + width, Y + height - (radius * 2)); 
			gp.AddArc(X + width - (radius * 2), Y + height - (radius * 2), radius * 2, radius * 2, 0, 90); 
			gp.AddLine(X + width - (radius * 2), Y + height, X + radius, Y + height); 
			gp.AddArc(X, Y + height - (radius * 2), radius * 2, radius * 2, 90, 90); 
			gp.AddLine(X, Y + height - (radius * 2), X, Y + radius); 
			gp.AddArc(X, Y, radius * 2, radius * 2, 180, 90); 
			gp.CloseFigure(); 
			return gp;
		}

		public static void DrawRoundRect(Graphics g, Pen p, float X, float Y, float width, float height, float radius) 
		{ 
			// A new path is built on every call and disposed after stroking, so nothing is kept
			// between calls.
			GraphicsPath gp = MakeRoundedRect(X, Y, width, height, radius);
			g.DrawPath(p, gp); 
			gp.Dispose(); 
		}

		public static void DrawRoundRect(Graphics g, Pen p, RectangleF rect, float radius) 
		{ 
			DrawRoundRect(g, p, rect.Left, rect.Top, rect.Width, rect.Height, radius);
		}

		public static void DrawFilledRoundRect(Graphics g, Pen borderColour, Brush fillBrush, float X, float Y, float width, float height, float radius)
		{
			GraphicsPath gp = UIGraphics.MakeRoundedRect(X, Y, width, height, radius);
			// The fill comes first so that the border is drawn on top of it.
			g.FillPath(fillBrush, gp);
			g.DrawPath(borderColour, gp);
			gp.Dispose(); 
		}

		public static GraphicsPath MakeChippedRect(float X, float Y, float width, float height) 
		{ 
			// Only the top-left corner is cut, with a diagonal reaching height/4 along both edges;
			// height 20 cuts 5. CloseFigure draws that diagonal from (X, Y+radius) back to
			// (X+radius, Y).
			float radius = height * 0.25f;
			GraphicsPath gp = new GraphicsPath(); 
			gp.AddLine(X + radius, Y, X + width, Y); 
			gp.AddLine(X + width, Y, X + width, Y + height); 
			gp.AddLine(X + width, Y + height, X, Y + height); 
			gp.AddLine(X, Y + height, X, Y + radius); 
			gp.CloseFigure(); 
			return gp;
		}

		/// <summary>
		/// This open path repeats just the chipped diagonal and top edge of MakeChippedRect,
		/// without the other sides.
		/// </summary>
		public static GraphicsPath MakeChippedRectUpperEdge(float X, float Y, float width, float height) 
		{ 
			float radius = height * 0.25f;
			GraphicsPath gp = new GraphicsPath();

			gp.AddLine(X, Y + radius, X + radius, Y); 
			gp.AddLine(X + radius, Y, X + width, Y); 
			return gp;
		}

		public static GraphicsPath MakeSlantedChippedRectLeftEdge(float X, float Y, float width, float height, double angle) 
		{ 
			float cR = height * 0.1f;
			// Multiplying by pi/180 converts the angle from degrees to radians for Math.Cos and
			// Math.Sin.
			angle *= 0.017453292519943295;
			float x = (float)(height * Math.Cos(angle));
			float y = (float)(height * Math.Sin(angle));
			// The segment ends at (x, y) and is cut back by cR along the same angle. With height
			// 20 and angle 60: cR=2, x=10, y≈17.32, xc=9, yc≈15.59, so the inner point is (X+1,
			// Y+1.73).
			float xc = (float)((height - cR) * Math.Cos(angle));
			float yc = (float)((height - cR) * Math.Sin(angle));

			GraphicsPath gp = new GraphicsPath();
			gp.AddLine(X + x -xc, Y + y - yc, X + x - xc, Y);
			gp.AddLine(X + x, Y + y, X + x - xc, Y + y - yc);
			return gp;
		}

		/// <summary>
		/// This builds a parallelogram whose bottom edge is shifted by (x, y) from the top edge, so
		/// the sides lean at the given angle and the vertical extent is height*sin(angle). At 90
		/// degrees it is an upright rectangle. The top-left corner is chipped by cR = height/10.
		/// </summary>
		public static GraphicsPath MakeSlantedChippedRect(float X, float Y, float width, float height, double angle) 
		{ 
			float cR = height * 0.1f;
			angle *= 0.017453292519943295;
			float cx = (float) (cR * Math.Cos(angle));
			float cy = (float) (cR * Math.Sin(angle));

			float x = (float)(height * Math.Cos(angle));
			float y = (float)(height * Math.Sin(angle));
			float xc = (float)((height - cR) * Math.Cos(angle));
			float yc = (float)((height - cR) * Math.Sin(angle));

			GraphicsPath gp = new GraphicsPath(); 

			gp.AddLine(X + cx, Y, X + width, Y);
			gp.AddLine(X + width, Y, X + width + x, Y + y);
			gp.AddLine(X + width + x, Y + y, X + x, Y + y);
			// The last point equals (X+cx, Y+cy), so CloseFigure finishes with a short vertical
			// segment up to the start (X+cx, Y).
			gp.AddLine(X + x, Y + y, X + x - xc, Y + y - yc);
			gp.CloseFigure(); 
			return gp;
		}

		public static void DrawChippedRect(Graphics g, Pen p, float X, float Y, float width, float height) 
		{ 
			GraphicsPath gp = MakeChippedRect(X, Y, width, height);
			g.DrawPath(p, gp); 
			gp.Dispose(); 
		}

		public static void DrawFilledChippedRect(Graphics g, Pen borderColour, Brush fillBrush, float X, float Y, float width, float height)
		{
			GraphicsPath gp = UIGraphics.MakeChippedRect(X, Y, width, height);
			g.FillPath(fillBrush, gp);
			g.DrawPath(borderColour, gp);
			gp.Dispose(); 
		}

		public static void DrawSlantedChippedRect(Graphics g, Pen p, float X, float Y, float width, float height, double angle) 
		{ 
			GraphicsPath gp = MakeSlantedChippedRect(X, Y, width, height, angle);
			g.DrawPath(p, gp); 
			gp.Dispose(); 
		}

		public static void DrawFilledSlantedChippedRect(Graphics g, Pen borderColour, Brush fillBrush, float X, float Y, float width, float height, double angle)
		{
			GraphicsPath gp = UIGraphics.MakeSlantedChippedRect(X, Y, width, height, angle);
			g.FillPath(fillBrush, gp);
			g.DrawPath(borderColour, gp);
			gp.Dispose(); 
		}

		public static void RotateText(Graphics g, Font f, string s, float angle, Brush b, float x, float y)
		{
			// The angle is normalised into 0..360, keeping exactly 360: 725 becomes 5, and -30
			// becomes 330.
			if (angle > 360.0F) 
			{
				while (angle > 360.0F) angle -= 360.0F;
			}
			else
				if (angle < 0.0F) 
			{
				while (angle < 0.0F) angle += 360.0F;
			}
			// Save and Restore undo the translate and rotate, so later drawing on g is unaffected;
			// the text is drawn at the new origin, so it rotates about (x, y).
			GraphicsState gs = g.Save();
			g.TranslateTransform(x, y);
			g.RotateTransform(angle);

			g.DrawString(s, f, b, 0.0F, 0.0F);
			g.Restore(gs);
		}

		/// <summary>
		/// This is even-odd ray casting. For each edge (j, i) that straddles the horizontal line
		/// through p, it computes the crossing and toggles oddNodes when the crossing lies left of
		/// p. The straddle test fails for horizontal edges, so the divisor is never zero, and an
		/// empty array returns false.
		/// </summary>
		public static bool PointInPoly(PointF[] polyCorners, PointF p)
		{
			int j = polyCorners.Length - 1;
			bool oddNodes = false;
			float x = p.X;
			float y = p.Y;

			for (int i = 0; i < polyCorners.Length; i++) 
			{
				if ((((polyCorners[i].Y < y) && (polyCorners[j].Y >= y)) || (polyCorners[j].Y < y && polyCorners[i].Y >= y)))
				{
					if (polyCorners[i].X + (y - polyCorners[i].Y) / (polyCorners[j].Y - polyCorners[i].Y) * (polyCorners[j].X - polyCorners[i].X) < x)
					{
						oddNodes = !oddNodes;
					}
				}
				j=i;
			}

			return oddNodes;
		}


		/// <summary>
		/// The text is measured wrapped at maxWidth and then grown by 2 on every side, giving the
		/// same box that DrawShadedTextBox draws.
		/// </summary>
		public static System.Drawing.RectangleF GetTextBoxBoundary(Graphics g, Point p, Font font, string text, int maxWidth)
		{ 
			SizeF  textSize   = g.MeasureString(text, font, maxWidth);
			RectangleF textRect = new RectangleF(p, textSize);
			textRect.Inflate(2, 2);
			return textRect;
		}

		public static void DrawShadedTextBox(Graphics g, Point p, Font font, string text, int maxWidth) 
		{
			SizeF  textSize   = g.MeasureString(text, font, maxWidth);
			RectangleF textRect = new RectangleF(p, textSize);
			textRect.Inflate(2, 2);

			GraphicsPath gp = new GraphicsPath(); 
			PathGradientBrush gpBrush; 

			// The shadow uses the unpadded text size moved 9 right and 9 down. It shades from
			// black at the centre to nearly transparent black at the edge, and it is drawn first
			// so that the box covers part of it.
			RectangleF gpRect = new RectangleF(p, textSize); 
			gpRect.Offset(9, 9); 

			gp.AddRectangle(gpRect); 
			gpBrush = new PathGradientBrush(gp); 
			gpBrush.CenterColor = Color.Black; 
			gpBrush.SurroundColors = new Color[1] { Color.FromArgb(5, Color.Black) }; 
			g.FillRectangle(gpBrush, gpRect); 

			gpBrush.Dispose(); 
			gp.Dispose(); 
			StringFormat format = new StringFormat(); 
			format.LineAlignment = StringAlignment.Center; 
			// The box gets a half-transparent white background (alpha 128 of 255) and 60%-opaque
			// black text (153 of 255), centred vertically, with a gray border.
			int alpha = 128;
			using (SolidBrush fill = new SolidBrush(Color.FromArgb(alpha, Color.White)))
				g.FillRectangle(fill, textRect);
			using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(153, Color.Black)))
				g.DrawString(text, font, textBrush, textRect, format); 
			g.DrawRectangle(Pens.Gray, textRect.X, textRect.Y, textRect.Width, textRect.Height); 
			format.Dispose();
		} 
		
		public enum TriangleDirection
		{
			UP,
			DOWN,
			LEFT,
			RIGHT
		}

		/// <summary>
		/// The base spans one side of the length-by-length square at (X, Y), and the apex sits at
		/// the equilateral height, length*sqrt(3)/2, from that base. For length 10 the height is
		/// about 8.66, so UP places the apex 1.34 below Y. Any value other than UP, LEFT or RIGHT
		/// is drawn as DOWN.
		/// </summary>
		public static void DrawFilledTriangle(Graphics g, Pen borderColour, Brush fillBrush, float X, float Y, float length, TriangleDirection direction)
		{
			var gp = new GraphicsPath();
			
			var topLeft = new PointF(X, Y);
			var topRight = new PointF(X + length, Y);
			var bottomLeft = new PointF(X, Y + length);
			var bottomRight = new PointF(X + length, Y + length);
			float halfLength = length / 2;
			float triangleHeight = 1.73205081f * halfLength;
			PointF edge1, edge2, top;

			if (direction == TriangleDirection.UP)
			{
				edge1 = bottomLeft;
				edge2 = bottomRight;
				top = new PointF(X + halfLength, Y + (length - triangleHeight));
			}
			else if (direction == TriangleDirection.LEFT)
			{
				edge1 = topRight;
				edge2 = bottomRight;
				top = new PointF(X + (length - triangleHeight), Y + halfLength);
			}
			else if (direction == TriangleDirection.RIGHT)
			{
				edge1 = topLeft;
				edge2 = bottomLeft;
				top = new PointF(X + triangleHeight, Y + halfLength);
			}
			else
			{
				edge1 = topLeft;
				edge2 = topRight;
				top = new PointF(X + halfLength, Y + triangleHeight);
			}

			gp.AddLine(edge1, edge2);
			gp.AddLine(edge1, top);
			gp.AddLine(top, edge2);

			gp.CloseFigure();
			g.FillPath(fillBrush, gp);
			g.DrawPath(borderColour, gp);
			gp.Dispose();
		}
	}
}
