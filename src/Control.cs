/*
 * Adapts a WinForms-style control surface onto an SMath region, so that control code written
 * against Windows Forms members can run as a worksheet region. Layout, style and bounds calls are
 * accepted but do nothing. Drawing is buffered: Invalidate repaints the background into an
 * offscreen bitmap, and OnPaint later copies that bitmap into the region. PluginRegion registers
 * the region with SMath under a tag name and adds a menu button that inserts a ScrollBarEx.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SMath.Control;
using SMath.Math;
using SMath.Manager;

namespace Regions
{
	public partial class Control : SMath.Control.RegionEvaluable
	{
		public Control()
		{
		}

		/// <summary>
		/// Copy constructor used by Clone; the copy refers to the same image object as the source,
		/// so it can paint before its own first Invalidate.
		/// </summary>
		public Control(Control control)
		{
			Size = control.Size;
			image = control.image;
		}

		public bool DesignMode
		{
			get { return false; }
		}

		public object Tag { get; set; }
		public virtual string Text { get; set; }

		public int Width
		{
			get { return Size.Width; }
			set { Size = new Size(value, Size.Height); }
		}

		public int Height
		{
			get { return Size.Height; }
			set { Size = new Size(Size.Width, value); }
		}

		public Rectangle ClientRectangle
		{
			get
			{
				// The client area is 8 pixels smaller than Size in each direction, anchored at the
				// origin; for example, a 100x40 control reports a 92x32 rectangle.
				return new Rectangle(new Point(0, 0), new Size(Width - 8, Height - 8));
			}
		}

		private ContextMenuStrip contextMenuStrip;
		public ContextMenuStrip ContextMenuStrip
		{
			get { return contextMenuStrip; }
			set { contextMenuStrip = value; }
		}

		private bool enabled = true;
		public bool Enabled
		{
			get { return enabled; }

			set
			{
				enabled = value;
			}
		}

		public override RegionBase Clone()
		{
			return new Control(this);
		}

		public void SuspendLayout()
		{

		}

		public void ResumeLayout(bool performLayout)
		{

		}

		public Point PointToClient(Point p)
		{
			return p;
		}

		public virtual bool ProcessDialogKey(Keys keyData)
		{
			return false;
		}

		public override void OnKeyDown(KeyEventArgs e)
		{
			// A key counts as handled only when the control is enabled and the subclass's
			// ProcessDialogKey returns true.
			e.Handled = Enabled && ProcessDialogKey(e.KeyData);
		}

		public virtual void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
		}

		public override void OnEvaluation(SMath.Math.Store store)
		{
		}

		public void SetStyle(ControlStyles style, bool b)
		{
		}

		public void Refresh()
		{
			Invalidate();
		}

		Image image;

		Graphics canvas;

		public void Invalidate()
		{
			// Each call throws away the previous bitmap and builds a new one at the current size,
			// so anything drawn earlier is lost unless OnPaintBackground draws it again.
			image = new Bitmap(Width, Height);
			canvas = Graphics.FromImage(image);
			OnPaintBackground(new PaintEventArgs(canvas, ClientRectangle));
		}

		/// <summary>
		/// The rectangle is ignored and the whole control is redrawn.
		/// </summary>
		public void Invalidate(Rectangle rectangle)
		{
			Invalidate();
		}

		public void Focus()
		{
			Focused = true;
		}

		public virtual void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
		}

		public override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);

			// The image stays null until the first Invalidate or a copy, so nothing is drawn
			// before then.
			if (image != null)
			{
				e.Graphics.DrawImage(image, e.ClipRectangle.Location);
			}
		}

		public virtual void OnScroll(ScrollEventArgs e)
		{
		}

		public virtual void OnSizeChanged(EventArgs e)
		{
		}

		public virtual void OnEnabledChanged(EventArgs e)
		{
		}

		private delegate void PaintEventHandler(System.Windows.Forms.PaintEventArgs e);

		private event PaintEventHandler Paint;
	}

	public class PluginRegion : IPluginCustomRegion
	{
		string tagName = "scrollbarex";

		public RegionBase CreateNew()
		{
			return new ScrollBarEx();
		}

		AssemblyInfo[] dependences;

		DragAndDropFileType[] dragAndDropFileTypes;

		public DragAndDropFileType[] DragAndDropFileTypes
		{
			get { return dragAndDropFileTypes; }
		}

		public MenuButton[] GetContextMenuItems(MenuContext context)
		{
			return new MenuButton[0];
		}

		MenuButton[] menuButtons;
		public MenuButton[] MenuItems
		{
			get { return menuButtons; }
		}

		public string TagName
		{
			get { return tagName; }
		}

		public string[] SupportedClipboardFormats
		{
			get { return new string[] { System.Windows.Forms.DataFormats.UnicodeText }; }
		}

		public AssemblyInfo[] Dependences
		{
			get { return dependences; }
		}

		void InsertControl(MenuButtonArgs args)
		{
			args.CurrentRegion = new ScrollBarEx();
		}

		/// <summary>
		/// Dependences, DragAndDropFileTypes and MenuItems stay null until this method runs.
		/// </summary>
		public void Initialize()
		{
			dependences = new AssemblyInfo[] { new AssemblyInfo("SMath Studio", new Version(0, 96), new Guid("a37cba83-b69c-4c71-9992-55ff666763bd")) };
			dragAndDropFileTypes = new DragAndDropFileType[0];

			MenuButton mb = new MenuButton(GlobalParams.CurLang3Letter == "RUS" ? "ScrollBarEx" : "ScrollBarEx",
				new ButtonAction(InsertControl));

			mb.Behavior = MenuButtonBehavior.IconAndText;

			menuButtons = new MenuButton[] { mb };
		}

		public void Dispose()
		{
		}
	}
}
