namespace ControlsExample
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using MotorLoaderControls;

	#endregion

	/// <summary>
	/// A form holding a TabPanel with the library's default images and two GradientPanels, each
	/// with an icon drawn here. The key that reaches a GradientPanel is written to standard output.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Form form = new Form();
			form.Text		= "MotorLoaderControls";
			form.ClientSize	= new Size(430, 200);

			TabPanel tab = new TabPanel();
			tab.Text		= "Motor loader";
			tab.TabColor	= Color.White;
			form.Controls.Add(tab);

			form.Controls.Add(MakePanel("Load", Color.Green, 170));
			form.Controls.Add(MakePanel("Unload", Color.Firebrick, 300));

			Application.Run(form);
		}

		/// \brief A GradientPanel with a disc of the given colour as its icon
		///
		static GradientPanel MakePanel(string text, Color color, int left)
		{
			Bitmap icon = new Bitmap(32, 32);
			using (Graphics graphics = Graphics.FromImage(icon))
			{
				graphics.Clear(Color.White);
				graphics.FillEllipse(new SolidBrush(color), 2, 2, 28, 28);
			}

			GradientPanel panel = new GradientPanel();
			panel.Text		= text;
			panel.PanelIcon	= icon;
			panel.Bounds	= new Rectangle(left, 20, 120, 120);
			panel.KeyDown	+= (sender, e) => Console.WriteLine(text + ": " + e.KeyCode);
			return panel;
		}
	}
}
