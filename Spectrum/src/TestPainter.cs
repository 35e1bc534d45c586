/*
 * Draws one of several test patterns onto the shared GlobalCollection.CurrentImage, picked by
 * TestMode and switched with SetTest. Mouse handlers forwarded from a control update state such as
 * the pointer angle, a rotation, a separation value or a window of ring indices, then call Redraw.
 * Redraw runs SizeCalc when sizes are stale and rebuilds the target bitmap when the canvas width
 * changes. It then dispatches to the drawing method for the mode and signals
 * GlobalCollection.ImageUpdated. SizeCalc derives per-mode geometry from canvas size, pixel size
 * and distance settings, and ends by calling Redraw. Redraw draws nothing while Active is false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Spectrum
{
	class TestPainter
	{
		/// <summary>
		/// DrawRect is the square holding the ANEIS ring; RightBar and LeftBar are the two FD bars.
		/// SizeCalc sets all three.
		/// </summary>
		RectangleF DrawRect;
		RectangleF RightBar;
		RectangleF LeftBar;

		/// <summary>
		/// Starts at 7, the last of the eight RG8Lines entries, so the first RG8 frame uses the
		/// largest value, 60.
		/// </summary>
		int curRG8LineIndex = 7;
		int CurrentRG8LineIndex
		{
			get { return curRG8LineIndex; }
			set
			{
				// Out-of-range values are dropped, not clamped. Until DrawRG8 fills RG8Lines,
				// Count - 1 is -1, so every set is ignored and the index stays 7.
				if (value > RG8Lines.Count - 1) return;
				if (value < 0) return;

				curRG8LineIndex = value;
			}
		}

		List<float> RG8Lines = new List<float>();

		bool SizeCalcDone = false;

		/// <summary>
		/// ANEIS geometry recomputed by SizeCalc: size is the side of the centred square, and
		/// MidX/MidY is the canvas centre used as the rotation pivot.
		/// </summary>
		float size = 10f;
		float xoffset = 0f;
		float yoffset = 0f;
		float MidX = 0f;
		float MidY = 0f;
		float barDist = 0f;
		float barHeight = 0f;
		float barWidth = 0f;
		/// <summary>
		/// Pixel gap between the two ANEIS bars; BarSep / 2 is integer division, giving 25.
		/// </summary>
		int BarSep = 50;
		/// <summary>
		/// Stored in GlobalCollection.NextRotateAngle shifted up by 100, and the getter removes the
		/// shift. Callers therefore see the plain angle in degrees; setting -90 stores 10.
		/// </summary>
		internal int RotateAngle
		{
			set { GlobalCollection.NextRotateAngle = value + 100; }
			get { return GlobalCollection.NextRotateAngle - 100; }
		}
		/// <summary>
		/// Both are set by DrawANEIS and read by Mouse_Click, so a click acts on the geometry of
		/// the last frame drawn.
		/// </summary>
		double AngleDiff = 0;
		double JumpToAngle = 0;

		PointF ScreenCentre = new PointF(0, 0);
		Pen ringPen = new Pen(Brushes.White, 12);
		Pen arcPen = new Pen(Brushes.DarkGoldenrod, 22);
		Bitmap bmpBars;

		Graphics destGfx;
		Graphics gfx;
		

		float FDBarHeight = 1;
		float FDBarWidth = 1;
        /// <summary>
        /// Step applied to the separation by each wheel notch.
        /// </summary>
        internal float FDSeperationValueIncrement = 0.1f;

		float fdSeperationValue = 0;
        private float FDSeperationValue
        {
            get { return fdSeperationValue; }
            // Rounding to two decimals stops repeated 0.1 steps from drifting. The value can then
            // return exactly to 0, and the == 0f test in UpdateFDSeperationValueString matches.
            set { fdSeperationValue = (float)Math.Round((double)value,2); }
        }
		string FDSeperationValueString = "";
		float FDXOffset = 0;
		float FDYOffset = 0;

		Color BackColor = Color.White;
		Brush LeftBarBrush = Brushes.Red;
		Brush RightBarBrush = Brushes.Green;
		Brush ForeColorBrush = Brushes.Black;

		public TestMode TestMode = TestMode.ANEIS;
		/// <summary>
		/// Set by Mouse_MouseDown and read by the following Mouse_Click.
		/// </summary>
		bool IgnoreMouseClick = false;
		bool IsLeftMouseClick = false;
		int BiggestFitIndex = 0;
		double Angle = 0;

		internal bool active = false;
		public bool Active
		{
			get { return active; }
			set { active = value; }
		}

		/// <summary>
		/// Pixel distance from the canvas centre to each of the four DUOTEST ring centres.
		/// DrawDuoTest sets it, and SizeCalc reads it through the corner properties.
		/// </summary>
		float RadiusOffset = 0;

		Pen DuoPenInner = new Pen(Color.Black, 5);
		Pen DuoPenOuter = new Pen(Color.Black,10);
		float InitialRadius = 1.5f;
		/// <summary>
		/// Ring widths for DUOTEST, filled on the first DrawDuoTest. DuoStart..DuoEnd (inclusive)
		/// is the window of indices drawn, and the wheel moves it.
		/// </summary>
		List<float> Lines = new List<float>();

		int DuoStart = 6;
		int DuoEnd = 8;

		Brush NeutralDigitSegmentBrush = new SolidBrush(Color.FromArgb(65, 65, 65));
		private DateTime lastDrawTime;

		/// <summary>
		/// CurrentImage must already exist, because the drawing surface is bound to it here.
		/// bmpBars starts at canvas size and is replaced whenever SizeCalc or Redraw sees a new
		/// size.
		/// </summary>
		public TestPainter(ref Spectrum.Controls.VSyncPictureBox _pbDest)
		{
			destGfx = Graphics.FromImage(GlobalCollection.CurrentImage);

			GlobalCollection.CanvasSizeChanged += new GlobalCollection.voidDelegate(GlobalCollection_CanvasSizeChanged);

			bmpBars = new Bitmap(GlobalCollection.CanvasSize.Width, GlobalCollection.CanvasSize.Height);
		}

		internal void Mouse_MouseWheel(MouseEventArgs e)
		{
			// Every notch moves both the RG8 index and the separation value, whatever the mode;
			// only the offsets below depend on the mode.
			if (e.Delta > 0)
			{
				CurrentRG8LineIndex += 1;

				FDSeperationValue += FDSeperationValueIncrement;
			}
			else 
			{
				CurrentRG8LineIndex -= 1;

				FDSeperationValue -= FDSeperationValueIncrement;
			}

			// Turns the separation into a pixel offset: separation / PixelSize, scaled by distance
			// / 1000. For example, 0.5 with PixelSize 0.25 and distance 1000 gives 2 px.
			// WheelChairDistance replaces MonitorDistance when WheelChair is set.
			float tempOffset =0f;
            if (GlobalCollection.WheelChair) tempOffset = ((FDSeperationValue / GlobalCollection.PixelSize) * (GlobalCollection.WheelChairDistance / 1000.0f));
            else tempOffset = ((FDSeperationValue / GlobalCollection.PixelSize) * (GlobalCollection.MonitorDistance / 1000.0f));

			switch (TestMode)
			{
				case TestMode.FDVERTWHITE:
				case TestMode.FDVERTBLACK:
					FDYOffset = tempOffset;
					break;
				case TestMode.FDHORWHITE:
				case TestMode.FDHORBLACK:
					FDXOffset = tempOffset;
					break;
				case TestMode.DUOTEST:
					// Slides the three-ring window up one index only while DuoEnd stays below both
					// the last Lines index and BiggestFitIndex. Before Lines is filled, Count - 1
					// is -1, so the window cannot move up.
					if (e.Delta > 0)
					{
						if (DuoEnd < Lines.Count - 1 && DuoEnd < BiggestFitIndex)
						{
							DuoStart++;
							DuoEnd++;
						}
					}
					else
					{						
						// Moving down stops once DuoStart reaches 0. Both ends move together, so
						// the window keeps its width.
						if (DuoStart > 0)
						{
							DuoStart--;
							DuoEnd--;
						}
					}					
					break;						
			}

			// The label and geometry are refreshed before Redraw so this frame shows the new
			// offsets; SizeCalc already ends with its own Redraw.
			UpdateFDSeperationValueString();
			SizeCalc();
			Redraw();
		}

		private void UpdateFDSeperationValueString()
		{
			// Shows the magnitude followed by a label chosen by sign; for example, -0.3 in a
			// horizontal mode gives "0.3 ∆ exo". Other modes keep the bare number.
			FDSeperationValueString = Math.Abs(FDSeperationValue).ToString();

			switch (TestMode)
			{
				case TestMode.FDVERTWHITE:
				case TestMode.FDVERTBLACK:
					if (FDSeperationValue == 0f) FDSeperationValueString += " ∆ ortho";
					else if (FDSeperationValue < 0f) FDSeperationValueString += " ∆ L hyper";
					else FDSeperationValueString += " ∆ L hypo";
					break;
				
				case TestMode.FDHORWHITE:
				case TestMode.FDHORBLACK:
					if (FDSeperationValue == 0f) FDSeperationValueString += " ∆ ortho";
					else if (FDSeperationValue < 0f) FDSeperationValueString += " ∆ exo";
					else FDSeperationValueString += " ∆ eso";
					break;
			}
		}

		internal void Mouse_MouseMove(int mX, int mY)
		{
			double deltaX = 0;
			double deltaY = 0;

			// Pointer offset from the canvas centre, with Y flipped so that up is positive.
			deltaX = mX - (GlobalCollection.CanvasSize.Width * 0.5);
			deltaY = (mY - (GlobalCollection.CanvasSize.Height * 0.5)) * -1;

			// Atan(dx/dy) gives the angle from straight up, and the quadrant fixes map it
			// clockwise into 0..360. Lower-left (-100,-100) gives 45 + 180 = 225; upper-left
			// (-100,100) gives -45 + 360 = 315. Level with the centre, dx/0 is infinite, giving 90
			// on the right or -90 + 360 on the left. At the exact centre, 0/0 yields NaN.
			double radianBuffer = Math.Atan(deltaX / deltaY);
			Angle = ((radianBuffer) * 180.0) / System.Math.PI;

			if (mY > GlobalCollection.CanvasSize.Height * 0.5) Angle += 180.0;
			else if (mX < GlobalCollection.CanvasSize.Width * 0.5) Angle += 360.0;

			Redraw();

		}

		internal void Mouse_MouseDown(MouseButtons mb)
		{
			// A middle press marks the next click to be ignored, and only a left press can trigger
			// the ANEIS jump.
			IgnoreMouseClick = false;
			if (mb == MouseButtons.Left) IsLeftMouseClick = true;
			else IsLeftMouseClick = false;
			
			if(mb == MouseButtons.Middle)
			{
				IgnoreMouseClick = true;
			}
		}

		internal void Mouse_Click()
		{
			if (Active)
			{
				if (IgnoreMouseClick) return;
				switch (this.TestMode)
				{
					case TestMode.ANEIS:
						if (IsLeftMouseClick)
						{
							try{
								// Uses the same 75..105 band (mod 180) that DrawANEIS uses to show
								// the arc, so a click only acts while the arc is shown. For
								// example, RotateAngle 0 and Angle 90 give JumpToAngle -10, and
								// the click sets RotateAngle to -90.
								if (Math.Abs(AngleDiff) % 180 < 105 && Math.Abs(AngleDiff) % 180 > 75)
								{
									RotateAngle = (int)JumpToAngle - 80;
								}
							}
							catch { }
						}
						break;
					default:
						break;
				}
			}
		}

		private void GlobalCollection_CanvasSizeChanged()
		{
			// Ignored while the screensaver runs. Otherwise geometry is marked stale and
			// recomputed now if active, or by the next Redraw.
			if (GlobalCollection.ScreensaverActive) return;

			SizeCalcDone = false;

			if (Active)
			{
				SizeCalc();
			}
		}

		private void SizeCalc()
		{
			// CanvasSize dimensions are ints, so halving uses integer division; a width of 1921
			// gives 960.
			ScreenCentre = new PointF(GlobalCollection.CanvasSize.Width / 2, GlobalCollection.CanvasSize.Height / 2);

			// A zero-sized canvas keeps the previous bitmaps, since Bitmap rejects zero
			// dimensions.
			if (GlobalCollection.CanvasSize.Width > 0 && GlobalCollection.CanvasSize.Height > 0)
			{
				bmpBars = new Bitmap(GlobalCollection.CanvasSize.Width, GlobalCollection.CanvasSize.Height);
				destGfx = Graphics.FromImage(GlobalCollection.CurrentImage);
			}

			float tempCalcPixels;
			int i;
            float tempCalcPixels2;

            switch (this.TestMode)
            {
                case TestMode.ANEIS:
                    // Fits a square of 90% of the shorter canvas side, centred. For 1920x1080 this
                    // gives size 972, xoffset 474 and yoffset 54, with bars 680.4 tall and 68.04
                    // wide.
                    if (GlobalCollection.CanvasSize.Width > GlobalCollection.CanvasSize.Height)
                    {
                        size = GlobalCollection.CanvasSize.Height * 0.9f;

                        xoffset = (GlobalCollection.CanvasSize.Width - size) * 0.5f;
                        yoffset = (GlobalCollection.CanvasSize.Height - size) * 0.5f;
                    }
                    else
                    {
                        size = GlobalCollection.CanvasSize.Width * 0.9f;

                        xoffset = (GlobalCollection.CanvasSize.Width - size) * 0.5f;
                        yoffset = (GlobalCollection.CanvasSize.Height - size) * 0.5f;
                    }

                    MidX = GlobalCollection.CanvasSize.Width / 2.0f;
                    MidY = GlobalCollection.CanvasSize.Height / 2.0f;

                    barDist = (size * 0.0163f);
                    barHeight = size * 0.7f;
                    barWidth = barHeight * 0.1f;

                    DrawRect = new RectangleF(xoffset, yoffset, size, size);
                    break;
                case TestMode.FDVERTWHITE:
                case TestMode.FDVERTBLACK:
                    // Bar length is 30% and thickness 5% of canvas height (324 and 54 at 1080).
                    // The bars lie flat: RightBar spans the half left of centre and LeftBar the
                    // half right. FDYOffset moves them down and up, so their vertical gap is twice
                    // the offset.
                    FDBarHeight = (GlobalCollection.CanvasSize.Height * 0.3f);
                    FDBarWidth = (GlobalCollection.CanvasSize.Height * 0.05f);

                    RightBar = new RectangleF(ScreenCentre.X - FDBarHeight, ScreenCentre.Y - (FDBarWidth / 2) + FDYOffset, FDBarHeight, FDBarWidth);
                    LeftBar = new RectangleF(ScreenCentre.X, ScreenCentre.Y - (FDBarWidth / 2) - FDYOffset, FDBarHeight, FDBarWidth);

                    break;

                case TestMode.FDHORWHITE:
                case TestMode.FDHORBLACK:
                    // The same sizes stand upright here. RightBar sits above the centre and shifts
                    // right by FDXOffset; LeftBar sits below and shifts left, so their horizontal
                    // gap is twice the offset.
                    FDBarHeight = (GlobalCollection.CanvasSize.Height * 0.3f);
                    FDBarWidth = (GlobalCollection.CanvasSize.Height * 0.05f);

                    RightBar = new RectangleF(ScreenCentre.X - (FDBarWidth / 2) + FDXOffset, ScreenCentre.Y - FDBarHeight, FDBarWidth, FDBarHeight);
                    LeftBar = new RectangleF(ScreenCentre.X - (FDBarWidth / 2) - FDXOffset, ScreenCentre.Y, FDBarWidth, FDBarHeight);

                    break;

                case TestMode.DUOTEST:
                    // Finds the largest index whose ring still fits. Each ring's mid-radius in
                    // pixels, tripled, is added to the lower-left and upper-right centres and
                    // checked against canvas height and width. BiggestFitIndex becomes i - 1 at
                    // the first miss (-1 if ring 0 misses), or Lines.Count if every ring fits (0
                    // while Lines is empty). The centres use RadiusOffset from the previous
                    // DrawDuoTest.
                    tempCalcPixels = InitialRadius;
                    tempCalcPixels2 = ((GlobalCollection.MonitorDistance / 1000) * (float)(Math.Tan(1)) / 60f);

                    float SumPix = 0;
                    BiggestFitIndex = Lines.Count;
                    for (i = 0; i < Lines.Count; i++)
                    {
                        tempCalcPixels += (Lines[i] * tempCalcPixels2);
                        float currPixel = CalcPixels(SumPix + InitialRadius + ((tempCalcPixels2 * Lines[i]) / 2));

                        if (LowerLeftMid.Y + (currPixel * 3) > GlobalCollection.CanvasSize.Height
                            || UpperRightMid.X + (currPixel * 3) > GlobalCollection.CanvasSize.Width)
                        {
                            BiggestFitIndex = i - 1;
                            break;
                        }
                        SumPix+= (Lines[i] * tempCalcPixels2);
                    }

                    break;
            }


            // Set before Redraw so that Redraw does not call back into SizeCalc.
            SizeCalcDone = true;
            Redraw();
		}

		/// <summary>
		/// The four DUOTEST ring centres, each offset diagonally from the canvas centre by
		/// RadiusOffset.
		/// </summary>
		private PointF UpperLeftMid
		{
			get	{ return new PointF((GlobalCollection.CanvasSize.Width / 2) - RadiusOffset,(GlobalCollection.CanvasSize.Height / 2) - RadiusOffset); }
		}

		private PointF UpperRightMid
		{
			get	{ return new PointF((GlobalCollection.CanvasSize.Width / 2) + RadiusOffset, (GlobalCollection.CanvasSize.Height / 2) - RadiusOffset); }
		}

		private PointF LowerLeftMid
		{
			get	{ return new PointF((GlobalCollection.CanvasSize.Width / 2) - RadiusOffset, (GlobalCollection.CanvasSize.Height / 2) + RadiusOffset); }
		}

		private PointF LowerRightMid
		{
			get	{ return new PointF((GlobalCollection.CanvasSize.Width / 2) + RadiusOffset, (GlobalCollection.CanvasSize.Height / 2) + RadiusOffset); }
		}

		public void DrawDuoTest()
		{
			if (Lines.Count == 0)
			{
				// Filled once on first use; SizeCalc and the wheel see an empty list until then.
				Lines.AddRange(new float[] { 6, 7.5f, 9.5f, 12f, 15f, 19f, 24f, 30f, 38f, 48f, 60f, 75f, 95, 120 });
			}

			// Any exception inside this block ends the frame without reaching the caller.
			try
			{

				destGfx.SmoothingMode = SmoothingMode.AntiAlias;

				// Clears the canvas to an opaque colour that stays in the top half, then fills the
				// bottom half red.
				destGfx.Clear(Color.FromArgb(255, 0, 255, 1));
				destGfx.FillRectangle(Brushes.Red, 0, GlobalCollection.CanvasSize.Height / 2, GlobalCollection.CanvasSize.Width, GlobalCollection.CanvasSize.Height / 2);
				// Width factor shared with SizeCalc; each ring is Lines[i] times this wide before
				// CalcPixels converts it.
				float tempCalcPixels = ((GlobalCollection.MonitorDistance / 1000) * (float)(Math.Tan(1)) / 60f);

				bool draw = true;
				float rBuffer = 0;
				// RadiusOffset first sums InitialRadius and every ring width up to DuoEnd. It then
				// becomes CalcPixels(6 + 1.2 * that sum), so the four centres move outward as the
				// window moves up.
				RadiusOffset = InitialRadius;
				for (int i = 0; i <= DuoEnd; i++)
				{
					RadiusOffset += Lines[i] * tempCalcPixels;
				}
				RadiusOffset = CalcPixels(6 + ((RadiusOffset) * 1.2f));

				// rBuffer starts as the total width of the rings before the window, so the first
				// drawn ring sits outside them.
				for (int i3 = 0; i3 < DuoStart; i3++)	rBuffer += Lines[i3] * tempCalcPixels;
				
				float rBuffer2 = 1;
				// Each ring is placed at its mid-radius (preceding widths + InitialRadius + half
				// its own width, in pixels) and stroked with a pen as wide as the ring. The draw
				// flag alternates, so only every other ring is painted: with window 6..8, rings 6
				// and 8 are drawn and 7 stays a gap.
				for (int i2 = DuoStart; i2 <= DuoEnd; i2++)
				{					
					rBuffer2 = CalcPixels(rBuffer + InitialRadius + ((tempCalcPixels * Lines[i2]) / 2));
					if (draw)
					{
						draw = false;
						DuoPenInner.Width = CalcPixels(tempCalcPixels * Lines[i2]);
						destGfx.DrawEllipse(DuoPenInner, new RectangleF(UpperLeftMid.X - rBuffer2, UpperLeftMid.Y - rBuffer2, rBuffer2 * 2, rBuffer2 * 2));
						destGfx.DrawEllipse(DuoPenInner, new RectangleF(UpperRightMid.X - rBuffer2, UpperRightMid.Y - rBuffer2, rBuffer2 * 2, rBuffer2 * 2));
						destGfx.DrawEllipse(DuoPenInner, new RectangleF(LowerLeftMid.X - rBuffer2, LowerLeftMid.Y - rBuffer2, rBuffer2 * 2, rBuffer2 * 2));
						destGfx.DrawEllipse(DuoPenInner, new RectangleF(LowerRightMid.X - rBuffer2, LowerRightMid.Y - rBuffer2, rBuffer2 * 2, rBuffer2 * 2));
						// bmpBars is laid over the canvas after each painted ring.
						destGfx.DrawImage(bmpBars, 0, 0);
					}
					else draw = true;

					rBuffer += Lines[i2] * tempCalcPixels;
				}

				// ResetRect runs from the upper-left centre minus twice the last ring radius to
				// the lower-right centre plus the same margin. The four black fills paint above,
				// left of, below and right of it.
				RectangleF ResetRect = new RectangleF(UpperLeftMid.X - rBuffer2 * 2, UpperLeftMid.Y - rBuffer2 * 2, RadiusOffset * 2 + rBuffer2 * 4, RadiusOffset * 2 + rBuffer2 * 4);

				destGfx.FillRectangle(Brushes.Black, -2, -2, GlobalCollection.CanvasSize.Width + 2, ResetRect.Y + 2);
				destGfx.FillRectangle(Brushes.Black, -2, -2, ResetRect.X + 2, GlobalCollection.CanvasSize.Height + 2);
				destGfx.FillRectangle(Brushes.Black, 0, ResetRect.Y + ResetRect.Height, GlobalCollection.CanvasSize.Width, ResetRect.Y);
				destGfx.FillRectangle(Brushes.Black, ResetRect.X + ResetRect.Width, 0, ResetRect.X + 2, GlobalCollection.CanvasSize.Height); 
				
			}
			catch (Exception error)
			{
				if (error.ToString().IndexOf("Object is currently in use elsewhere.") == -1)
				{
				}
			}
		}

		/// <summary>
		/// Divides a size by PixelSize; for example, 6 with PixelSize 0.25 gives 24 pixels.
		/// </summary>
		private float CalcPixels(float SizeInMM)
		{
			return SizeInMM / GlobalCollection.PixelSize;
		}

		public void DrawANEIS()
		{
            lastDrawTime = DateTime.Now;
            destGfx.SmoothingMode = SmoothingMode.AntiAlias;

			destGfx.Clear(Color.Black);
			// Compares the pointer angle with the rotation reduced by % 360, which keeps the sign
			// of negative rotations. The arc appears only when the pointer is 75..105 degrees (mod
			// 180) from the bars' axis.
			AngleDiff = Angle - (RotateAngle % 360);

			if (Math.Abs(AngleDiff) % 180 < 105 && Math.Abs(AngleDiff) % 180 > 75)
			{
				// JumpToAngle is RotateAngle + 170 or RotateAngle - 10 depending on the sign of
				// AngleDiff. Differences beyond 240 or -260 take the opposite choice to their
				// sign, and the arc sweeps 20 degrees from there.
				if (AngleDiff > 240) JumpToAngle = RotateAngle + 170;
				else if (AngleDiff < -260) JumpToAngle = RotateAngle - 10;
				else if (AngleDiff < 0) JumpToAngle = RotateAngle + 170;
				else JumpToAngle = RotateAngle - 10;

				destGfx.DrawArc(arcPen, DrawRect, (float)JumpToAngle, 20.0f);
			}

			destGfx.DrawEllipse(ringPen, DrawRect);
			// The displayed angle is folded into 0..179; for example, -30 becomes 150.
			int tempRotateAngle = RotateAngle % 180;
			tempRotateAngle = tempRotateAngle < 0 ? tempRotateAngle + 180 : tempRotateAngle;

			destGfx.DrawString("" + tempRotateAngle, new Font("Calibri", 33, FontStyle.Bold), Brushes.White, 56, 128);

			// Bars are drawn into a transparent bmpBars and rotated about (MidX, MidY) by moving
			// the pivot to the origin, rotating, and moving back. The result is then laid over the
			// ring.
			gfx = Graphics.FromImage(bmpBars);
			gfx.SmoothingMode = SmoothingMode.AntiAlias;

			gfx.Clear(Color.Transparent);
			gfx.TranslateTransform(MidX, MidY);
			gfx.RotateTransform(RotateAngle);
			gfx.TranslateTransform(-MidX, -MidY);

			// The green bar ends BarSep / 2 pixels left of centre and the red bar starts the same
			// distance right; both are centred vertically.
			gfx.FillRectangle(GlobalCollection.DarkGreenBrush, MidX - (barWidth + BarSep / 2), MidY - barHeight / 2, barWidth, barHeight);
			gfx.FillRectangle(GlobalCollection.DarkRedBrush, MidX + BarSep / 2, MidY - barHeight / 2, barWidth, barHeight);
			destGfx.DrawImage(bmpBars, 0, 0);
		}

		public void DrawRG8()
		{
			// Eight sizes, filled on the first draw; until then the wheel cannot change the index.
			if (RG8Lines.Count == 0)
			{
				RG8Lines.AddRange(new float[] { 12, 15, 19, 24, 30, 38, 48, 60 });
			}

			lastDrawTime = DateTime.Now;
			destGfx.SmoothingMode = SmoothingMode.AntiAlias;

			// Line size scales with PatientViewDistance and RG8Lines[index] / 6, from 2x the base
			// at index 0 (12) to 10x at index 7 (60). Dividing by PixelSize gives pixels.
			float lineSizeCM = (float)(Math.Tan(0.001454441043328608) * GlobalCollection.PatientViewDistance * (RG8Lines[curRG8LineIndex] / 6.0f));
			float lineSizePx = lineSizeCM / GlobalCollection.PixelSize;

			// Compute the digit size
			float digitSizePx = (float)(lineSizePx * 0.6);

			// Compute the ideal digit position
			float positionX = (GlobalCollection.CanvasSize.Width - digitSizePx) / 2.0f; // Compute the centered position
			float positionY = (GlobalCollection.CanvasSize.Height - lineSizePx) / 2;

			// Compute the segments sizes
			float horizontalSegmentWidthPx = digitSizePx;
			// Segment thickness is 20% of the digit width.
			float horizontalSegmentHeightPx = (float)(digitSizePx * 0.2);

			float verticalSegmentWidthPx = (float)(digitSizePx * 0.2);
			// Each vertical segment spans half the line height. The lower ones start half a
			// thickness above the midpoint, so they overlap the upper ones.
			float verticalSegmentHeightPx = (float)(lineSizePx * 0.5);

			// Clear the background
			destGfx.Clear(Color.White); // White

			// Paint the neutral digit
			DrawDigitSegment(positionX, positionY, horizontalSegmentWidthPx, horizontalSegmentHeightPx, DigitSegment.Horizontal, NeutralDigitSegmentBrush);
			// The middle bar is centred on half the line height, and the bottom bar sits flush
			// with the bottom.
			DrawDigitSegment(positionX, (float)(positionY + lineSizePx / 2.0 - horizontalSegmentHeightPx / 2.0), horizontalSegmentWidthPx, horizontalSegmentHeightPx, DigitSegment.Horizontal, NeutralDigitSegmentBrush);
			DrawDigitSegment(positionX, (float)(positionY + lineSizePx - horizontalSegmentHeightPx), horizontalSegmentWidthPx, horizontalSegmentHeightPx, DigitSegment.Horizontal, NeutralDigitSegmentBrush);

			// Paint the colored digit
			DrawDigitSegment(positionX, positionY, verticalSegmentWidthPx, verticalSegmentHeightPx, DigitSegment.Vertical, GlobalCollection.LightGreenBrush);
			// With the segment above, the greens sit upper-left and lower-right; the two reds
			// below take upper-right and lower-left.
			DrawDigitSegment(positionX + digitSizePx - verticalSegmentWidthPx, (float)(positionY + verticalSegmentHeightPx - verticalSegmentWidthPx / 2.0), verticalSegmentWidthPx, verticalSegmentHeightPx, DigitSegment.Vertical, GlobalCollection.LightGreenBrush);
			DrawDigitSegment(positionX + digitSizePx - verticalSegmentWidthPx, positionY, verticalSegmentWidthPx, verticalSegmentHeightPx, DigitSegment.Vertical, GlobalCollection.LightRedBrush);
			DrawDigitSegment(positionX, (float)(positionY + verticalSegmentHeightPx - verticalSegmentWidthPx / 2.0), verticalSegmentWidthPx, verticalSegmentHeightPx, DigitSegment.Vertical, GlobalCollection.LightRedBrush);
		}

		/// <summary>
		/// Fills a six-corner segment with pointed ends, using its thickness as the bevel length. A
		/// horizontal segment of width 60 and thickness 12 has tips at x+6 and x+54 and flat edges
		/// from x+12 to x+48. Vertical segments point up and down in the same way.
		/// </summary>
		void DrawDigitSegment(float xPos, float yPos, float sWidth, float sHeight, DigitSegment segment, Brush colorBrush)
		{
			PointF[] corners = new PointF[6];

			switch (segment)
			{
				case DigitSegment.Horizontal:
					corners[0].X = xPos + sHeight / 2f;
					corners[0].Y = yPos + sHeight / 2f;
					corners[1].X = xPos + sHeight;
					corners[1].Y = yPos;
					corners[2].X = xPos + sWidth - sHeight;
					corners[2].Y = yPos;
					corners[3].X = xPos + sWidth - sHeight / 2f;
					corners[3].Y = yPos + sHeight / 2f;
					corners[4].X = xPos + sWidth - sHeight;
					corners[4].Y = yPos + sHeight;
					corners[5].X = xPos + sHeight;
					corners[5].Y = yPos + sHeight;
					break;

				case DigitSegment.Vertical:
					corners[0].X = xPos + sWidth / 2f;
					corners[0].Y = yPos + sWidth / 2f;
					corners[1].X = xPos + sWidth;
					corners[1].Y = yPos + sWidth;
					corners[2].X = xPos + sWidth;
					corners[2].Y = yPos + sHeight - sWidth / 2f;
					corners[3].X = xPos + sWidth / 2f;
					corners[3].Y = yPos + sHeight;
					corners[4].X = xPos;
					corners[4].Y = yPos + sHeight - sWidth / 2f;
					corners[5].X = xPos;
					corners[5].Y = yPos + sWidth;
					break;
			}
			destGfx.FillPolygon(colorBrush, corners);
		}

		enum DigitSegment { Horizontal, Vertical }


		public void DrawFDBeta()
		{			
			destGfx.SmoothingMode = SmoothingMode.AntiAlias;

			// Uses colours set by SetTest and bars placed by SizeCalc, and prints
			// FDSeperationValueString.
			destGfx.Clear(BackColor);
			destGfx.FillRectangle(LeftBarBrush, LeftBar);
			destGfx.FillRectangle(RightBarBrush, RightBar);

			destGfx.DrawString(FDSeperationValueString, new Font("Tahoma", 20), ForeColorBrush, 100,80);            
		}
        
        public void Redraw()
        {
			if(Active)
			{
				if (!SizeCalcDone)
					SizeCalc();

				// Only the width is compared, so a change in height alone does not rebuild
				// CurrentImage here; a width of 0 skips the frame.
				if (GlobalCollection.CurrentImage.Width != GlobalCollection.CanvasSize.Width)
				{
					if (GlobalCollection.CanvasSize.Width == 0) return;
					// Replaces the shared image and bmpBars and rebinds the drawing surface to the
					// new image.
					GlobalCollection.CurrentImage = new Bitmap(GlobalCollection.CanvasSize.Width, GlobalCollection.CanvasSize.Height);
					bmpBars = new Bitmap(GlobalCollection.CanvasSize.Width, GlobalCollection.CanvasSize.Height);
					destGfx = Graphics.FromImage(GlobalCollection.CurrentImage);
				}

				switch (this.TestMode)
				{
					case TestMode.FDHORWHITE:
					case TestMode.FDVERTWHITE:
					case TestMode.FDHORBLACK:
					case TestMode.FDVERTBLACK:
						DrawFDBeta();
						break;
					case TestMode.ANEIS:
						DrawANEIS();
						break;
					case TestMode.RG8:
						DrawRG8();
						break;
					case TestMode.DUOTEST:
						DrawDuoTest();
						break;
				}
				// Notifies GlobalCollection after each drawn frame.
				GlobalCollection.ImageUpdated();
			}
            
			// A full garbage collection runs after every call, whether active or not.
			GC.Collect();
		}

		public void SetTest(string TestName)
		{
			// Maps display names to modes. An unknown name keeps the current mode but still resets
			// the state below.
			switch (TestName)
			{
				case "RG8":
					TestMode = TestMode.RG8;
					break;
				case "Aneisokonia":
					TestMode = TestMode.ANEIS;
					break;
				case "FD H White":
					TestMode = TestMode.FDHORWHITE;
					break;
				case "FD V White":
					TestMode = TestMode.FDVERTWHITE;
					break;
				case "FD H Black":
					TestMode = TestMode.FDHORBLACK;
					break;
				case "FD V Black":
					TestMode = TestMode.FDVERTBLACK;
					break;
				case "Duo Test":
					TestMode = TestMode.DUOTEST;
					break;
			}

			// Only FD modes set colours: white modes use light brushes and black modes dark ones,
			// and which bar is red or green differs by variant.
			switch (this.TestMode)
			{
				case TestMode.FDVERTBLACK:
					BackColor = Color.Black;					
					ForeColorBrush = Brushes.White;
					LeftBarBrush = GlobalCollection.DarkRedBrush;
					RightBarBrush = GlobalCollection.DarkGreenBrush;
					break;
				case TestMode.FDHORBLACK:
					BackColor = Color.Black;
					ForeColorBrush = Brushes.White;
					LeftBarBrush = GlobalCollection.DarkGreenBrush;
					RightBarBrush = GlobalCollection.DarkRedBrush;
					break;
				case TestMode.FDVERTWHITE:
					BackColor = Color.White;
					ForeColorBrush = Brushes.Black;
					RightBarBrush = GlobalCollection.LightRedBrush;
					LeftBarBrush = GlobalCollection.LightGreenBrush;
					break;
				case TestMode.FDHORWHITE:
					BackColor = Color.White;
					ForeColorBrush = Brushes.Black;
					RightBarBrush = GlobalCollection.LightGreenBrush;
					LeftBarBrush = GlobalCollection.LightRedBrush;
					break;
			}
			// Every switch restarts at zero separation; SizeCalc then rebuilds geometry and, if
			// active, draws.
			FDSeperationValue = 0;
			FDXOffset = 0;
			FDYOffset = 0;

			UpdateFDSeperationValueString();
			SizeCalc();
		}

	}
}
