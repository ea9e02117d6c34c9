/*
 * Checks GradientPanel and TabPanel by painting them on a shown form and reading pixels from the
 * result. xUnit builds the class anew for each test and disposes it afterwards, so every test
 * starts with an empty 300×200 form. Paint pumps pending messages before drawing, so that focus,
 * text and hover changes appear. Settle pumps for longer after the real cursor is moved.
 */
namespace Tests
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.Resources;
	using System.Threading;
	using System.Windows.Forms;
	using MotorLoaderControls;
	using Xunit;

	#endregion

	/// <summary>
	/// The controls as a form holds them, read from what they paint.
	/// </summary>
	public class ControlsTests : IDisposable
	{
		private readonly Form form = new Form();

		public ControlsTests()
		{
			form.ClientSize = new Size(300, 200);
			// The form is shown so its controls get handles and can take focus; Focus on a control
			// of a hidden form would not move focus.
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		/// \brief What the control paints, as it stands now
		///
		private static Bitmap Paint(Control control)
		{
			// Processes queued messages first, so an invalidation or focus change made just before
			// is painted into the bitmap.
			Application.DoEvents();
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
			return bitmap;
		}

		/// \brief A 32×32 image of one colour, framed in another
		///
		private static Bitmap Framed(Color color, Color frame)
		{
			Bitmap bitmap = new Bitmap(32, 32);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(frame);
				// Leaves a 4-pixel frame: pixels 4 to 27 in each direction take color and the rest
				// keep frame, so (3,3) is frame and (16,16) is color.
				graphics.FillRectangle(new SolidBrush(color), 4, 4, 24, 24);
			}
			return bitmap;
		}

		private GradientPanel AddPanel(int left)
		{
			GradientPanel panel = new GradientPanel();
			panel.Bounds	= new Rectangle(left, 0, 100, 100);
			panel.BackColor	= Color.Yellow;
			panel.ForeColor	= Color.Black;
			form.Controls.Add(panel);
			return panel;
		}

		private static bool HasDarkPixel(Bitmap bitmap, int top, int bottom)
		{
			for (int y = top; y < bottom; y++)
				for (int x = 0; x < bitmap.Width; x++)
					if (bitmap.GetPixel(x, y).GetBrightness() < 0.3)
						return true;
			return false;
		}

		[Fact]
		public void GradientPanelPaintsTransparentIconAboveAndTextBelow()
		{
			GradientPanel panel = AddPanel(0);
			panel.Text		= "Motor";
			panel.PanelIcon	= Framed(Color.Red, Color.White);

			Bitmap painted = Paint(panel);

			// (50,30) must fall on the red square, and (16,6) must show yellow rather than white.
			// No dark pixel may appear above y 50, while the black text must leave one between y
			// 60 and 95.
			Assert.Equal(Color.Red.ToArgb(), painted.GetPixel(50, 30).ToArgb());
			Assert.Equal(Color.Yellow.ToArgb(), painted.GetPixel(16, 6).ToArgb());
			Assert.False(HasDarkPixel(painted, 0, 50));
			Assert.True(HasDarkPixel(painted, 60, 95));
		}

		[Fact]
		public void GradientPanelHasTheBorderOnlyWhileFocused()
		{
			GradientPanel first	= AddPanel(0);
			GradientPanel second	= AddPanel(150);

			first.Focus();
			// x 0 and x 99 are the left and right edges of a 100-wide panel: SteelBlue there marks
			// the border, yellow its absence.
			Assert.Equal(Color.SteelBlue.ToArgb(), Paint(first).GetPixel(0, 50).ToArgb());
			Assert.Equal(Color.Yellow.ToArgb(), Paint(second).GetPixel(0, 50).ToArgb());

			second.Focus();
			Assert.Equal(Color.Yellow.ToArgb(), Paint(first).GetPixel(0, 50).ToArgb());
			Assert.Equal(Color.SteelBlue.ToArgb(), Paint(second).GetPixel(99, 50).ToArgb());
		}

		[Fact]
		public void GradientPanelKeepsUpAndDownAsInputKeys()
		{
			GradientPanel first	= AddPanel(0);
			AddPanel(150);
			first.Focus();

			foreach (Keys key in new[] { Keys.Up, Keys.Down })
			{
				// 0x100 is WM_KEYDOWN with the key code as wParam; false means Up or Down was not
				// used for navigation, so focus stays, while Left returns true.
				Message message = Message.Create(first.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
				Assert.False(first.PreProcessMessage(ref message));
				Assert.True(first.Focused);
			}

			Message left = Message.Create(first.Handle, 0x100, (IntPtr)Keys.Left, IntPtr.Zero);
			Assert.True(first.PreProcessMessage(ref left));
		}

		[Fact]
		public void TabPanelPaintsTheLibrarysDefaultImages()
		{
			TabPanel tab = new TabPanel();
			form.Controls.Add(tab);
			ResourceManager resources = new ResourceManager("MotorLoaderControls.Properties.Resources", typeof(TabPanel).Assembly);
			Bitmap normal	= (Bitmap)resources.GetObject("TabNormal");
			Bitmap icon		= (Bitmap)resources.GetObject("HexBox");

			Bitmap painted = Paint(tab);

			Assert.Equal(normal.GetPixel(3, 3).ToArgb(), painted.GetPixel(3, 3).ToArgb());
			// Expects the icon's centre pixel centred horizontally in the tab and at y 18, that
			// is, with the icon's top at y 2.
			Assert.Equal(icon.GetPixel(16, 16).ToArgb(), painted.GetPixel((tab.Width - icon.Width) / 2 + 16, 18).ToArgb());
		}

		[Fact]
		public void TabPanelSwapsItsBackgroundWhileTheMouseIsOverIt()
		{
			TabPanel tab = new TabPanel();
			tab.TabImageNormal		= Framed(Color.Red, Color.Red);
			tab.TabImageUnderCursor	= Framed(Color.Blue, Color.Blue);
			form.Controls.Add(tab);

			// Moving the real cursor makes the system send mouse enter and leave messages; Settle
			// gives them time to arrive before the tab is painted.
			Cursor.Position = tab.PointToScreen(new Point(5, 5));
			Settle();
			Assert.Equal(Color.Blue.ToArgb(), Paint(tab).GetPixel(3, 3).ToArgb());

			Cursor.Position = form.PointToScreen(new Point(tab.Width + 20, 5));
			Settle();
			Assert.Equal(Color.Red.ToArgb(), Paint(tab).GetPixel(3, 3).ToArgb());
		}

		[Fact]
		public void TextSetAfterShownIsRepaintedAndAnnounced()
		{
			GradientPanel panel = AddPanel(0);
			TabPanel tab = new TabPanel();
			form.Controls.Add(tab);
			Application.DoEvents();

			foreach (Control control in new Control[] { panel, tab })
			{
				int changed = 0, invalidated = 0;
				control.TextChanged	+= (sender, e) => changed++;
				control.Invalidated	+= (sender, e) => invalidated++;

				// Each control must raise TextChanged exactly once per set and invalidate itself
				// at least once, so text changed after showing gets repainted.
				control.Text = "Changed";

				Assert.Equal("Changed", control.Text);
				Assert.Equal(1, changed);
				Assert.True(invalidated > 0);
			}
		}

		private static void Settle()
		{
			for (int i = 0; i < 10; i++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}
	}
}
