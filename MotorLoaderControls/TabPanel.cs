/*
 * Draws a vertical tab entirely in OnPaint: a background image sized to fit the rotated text plus
 * the icon, the text running top to bottom below the icon, and the icon centred at the top. Mouse
 * enter and leave events flip a flag that picks the hover or the normal background. Every property
 * setter invalidates the control, so changes repaint at once. Painting reads the icon's width and
 * height, so it expects an icon to be set.
 */
namespace MotorLoaderControls
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	#endregion

	[
	DesignTimeVisible(true),
	ToolboxItem(true)
	]
	public class TabPanel : UserControl
	{
		#region Variables

		[
		Bindable(true),
		EditorBrowsable(EditorBrowsableState.Always),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		DefaultValue("TabPanel")
		]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				// The base setter raises TextChanged; the text and the background height follow
				// it, so repaint too.
				base.Text = value;
				Invalidate();
			}
		}

		private Color tabColor = Color.Black;
		[
		DefaultValue(typeof(Color), "Black")
		]
		public Color TabColor
		{
			get { return tabColor; }
			set
			{
				tabColor = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Set by OnMouseEnter and cleared by OnMouseLeave; OnPaint uses it to choose between the
		/// hover and the normal background image.
		/// </summary>
		private bool mouseOver = false;

		private Image tabImageNormal;
		[
		DefaultValue(typeof(Image), "Properties.Resources.TabNormal")
		]
		public Image TabImageNormal
		{
			get { return tabImageNormal; }
			set
			{
				tabImageNormal = value;
				Invalidate();
			}
		}
		
		private Image tabImageUnderCursor;
		[
		DefaultValue(typeof(Image), "Properties.Resources.TabUnderCursor")
		]
		public Image TabImageUnderCursor
		{
			get { return tabImageUnderCursor; }
			set
			{
				tabImageUnderCursor = value;
				Invalidate();
			}
		}
		
		private Image tabIcon;
		[
		DefaultValue(typeof(Image), "Properties.Resources.HexBox")
		]
		public Image TabIcon
		{
			get { return tabIcon; }
			set
			{
				tabIcon = value;
				Invalidate();
			}
		}
		#endregion
		#region Overridable overrides

		/// \brief Repaint the control
		///
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);

			SolidBrush drawBrush	= new SolidBrush(tabColor);
			// DirectionVertical turns the text to run vertically, and NoWrap keeps it on a single
			// line so it matches the measured length used for the layout.
			StringFormat drawFormat = new StringFormat(StringFormatFlags.NoWrap |
													   StringFormatFlags.DirectionVertical |
													   StringFormatFlags.DirectionRightToLeft);

			drawFormat.Alignment		= StringAlignment.Center;
			drawFormat.LineAlignment	= StringAlignment.Center;
			drawFormat.Trimming			= StringTrimming.None;
			// Because the text is drawn vertically, its measured width is its height on screen.
			// For example, text measuring 60 px with a 32 px icon gives a background 60 + 32 + 10
			// = 102 px tall.
			float textHeight			= pe.Graphics.MeasureString(Text,Font).Width;
			
			if (mouseOver)
			{
				pe.Graphics.DrawImage(tabImageUnderCursor,
									  new Rectangle(0,
													0,
													Width,
													(int)textHeight + tabIcon.Height + 10));
			}
			else
			{
				pe.Graphics.DrawImage(tabImageNormal,
									  new Rectangle(0,
													0,
													Width,
													(int)textHeight + tabIcon.Height + 10));
			}
			
			// With a 32 px icon and 60 px text, this box spans y = 36 to 102, so the text ends at
			// the bottom edge of the background.
			pe.Graphics.DrawString(Text, Font, drawBrush, new Rectangle(0,
																		tabIcon.Height + 4,
																		Width,
																		(int)textHeight + 6), drawFormat);
			
			// The icon is drawn last so it sits on top of the background. A 32 px icon in the 124
			// px default width lands at x = 46.
			pe.Graphics.DrawImage(tabIcon, new Rectangle((Width - tabIcon.Width) / 2, 2, tabIcon.Width, tabIcon.Height));

			drawBrush.Dispose();
			drawFormat.Dispose();
		}

		/// \brief Mouse entered the control
		///
		protected override void OnMouseEnter(EventArgs e)
		{
			mouseOver = true;
			base.OnMouseEnter(e);
			Invalidate();
		}

		/// \brief Mouse left the control
		///
		protected override void OnMouseLeave(EventArgs e)
		{
			mouseOver = false;
			base.OnMouseLeave(e);
			Invalidate();
		}

		#endregion

		public TabPanel()
		{
			InitializeComponent();
			BackColor	= Color.Black;

			Text		= "TabPanel";

			// These are assigned to the fields directly, so the setters and their Invalidate calls
			// are skipped. MakeTransparent on the next line needs the icon resource to be a
			// Bitmap.
			tabImageNormal			= MotorLoaderControls.Properties.Resources.TabNormal;
			tabImageUnderCursor		= MotorLoaderControls.Properties.Resources.TabUnderCursor;
			tabIcon					= MotorLoaderControls.Properties.Resources.HexBox;
			((Bitmap)tabIcon).MakeTransparent();
		}

		#region Component designer generated code

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// \brief Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		///
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// TabPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "TabPanel";
			this.Size = new System.Drawing.Size(124, 162);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
