namespace MotorLoaderControls
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	#endregion

	/// <summary>
	/// Focusable panel with the icon in the upper half, the text in the lower half, and a border
	/// while focused.
	/// </summary>
	[
	DesignTimeVisible(true),
	ToolboxItem(true)
	]
	public class GradientPanel : UserControl
	{
		#region Variables

		[
		Bindable(true),
		DefaultValue("Text"),
		EditorBrowsable(EditorBrowsableState.Always),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				// The base setter raises TextChanged; the label is painted here, so repaint too.
				base.Text = value;
				Invalidate();
			}
		}


		private Image panelIcon;
		[
		DefaultValue(typeof(Image), null)
		]
		public Image PanelIcon
		{
			get { return panelIcon; }
			set
			{
				// The cast requires a Bitmap, and the image passed in is made transparent in
				// place.
				panelIcon = value;
				if (panelIcon != null)
				{
					((Bitmap)panelIcon).MakeTransparent();
				}
				Invalidate();
			}
		}

		#endregion
		#region Constructors

		public GradientPanel()
		{
			InitializeComponent();
			
			// this prevents flickering
			DoubleBuffered = true;

			// Matches DefaultValue, so the designer only writes Text when it differs.
			Text = "Text";
		}

		#endregion
		#region Overridables

		/// \brief Repaint the control
		///
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);

			SolidBrush drawBrush	= new SolidBrush(ForeColor);
			StringFormat drawFormat = new StringFormat();
			
			drawFormat.Alignment		= StringAlignment.Center;
			drawFormat.LineAlignment	= StringAlignment.Center;
			drawFormat.Trimming			= StringTrimming.None;
			
			if (Focused)
			{
				// One pixel smaller than the client area, because DrawRectangle covers width + 1
				// pixels.
				pe.Graphics.DrawRectangle(	Pens.SteelBlue,
											0,
											0,
											(ClientSize.Width - 1),
											(ClientSize.Height - 1));
			}

			if (panelIcon != null)
			{
				// For a 100×100 client area, the icon is at 15,5 with size 70×50 and the text box
				// is at 5,60 with size 90×35.
				pe.Graphics.DrawImage(	panelIcon,
									  new Rectangle(15,
													5,
													ClientSize.Width - 30 ,
													ClientSize.Height / 2));
			}
			
			pe.Graphics.DrawString	(Text,
									 Font,
									 drawBrush,
									 new Rectangle(5,
												  ClientSize.Height / 2 + 10,
												  ClientSize.Width - 10,
												  ClientSize.Height / 2 - 15),
									 drawFormat);

			drawBrush.Dispose();
			drawFormat.Dispose();
		}

		/// \brief The control has the focus
		///
		protected override void OnEnter(EventArgs e)
		{
			// Repaint after focus changes so the border follows Focused.
			base.OnEnter		(e);
			Invalidate();
		}

		/// \brief The control has lost the focus
		///
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave		(e);
			Invalidate();
		}

		/// \brief Preprocesses keyboard or input messages within the message loop before they are dispatched.
		///
		/// \param[in] keyData - One of the \ref Keys values that represents the key to process.
		///
		/// \returns If Value == true then
		///				The keystroke is processed only as an input key; otherwise, false.
		///			Else
		///				The default for Value equal to false
		///
		protected override bool IsInputKey(Keys keyData)
		{
			// Up and Down count as input keys, so they reach the key handlers instead of being
			// used for focus navigation.
			switch (keyData)
			{
				case Keys.Down:
				case Keys.Up:
					return true;
				default:
					return base.IsInputKey(keyData);
			}
		}

		#endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
		#endregion

	}
}
