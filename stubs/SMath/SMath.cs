// A stand-in for the SMath host: its API and a window that does its part.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using SMath.Control;
using SMath.Manager;

namespace SMath.Math
{
	public class Store
	{
	}
}

namespace SMath.Control
{
	public abstract class RegionBase
	{
		public Size Size;
		public bool Focused;

		public virtual void OnPaint(PaintEventArgs e)
		{
		}

		public virtual void OnMouseDown(MouseEventArgs e)
		{
		}

		public virtual void OnKeyDown(KeyEventArgs e)
		{
		}

		public abstract RegionBase Clone();
	}

	public abstract class RegionEvaluable : RegionBase
	{
		public abstract void OnEvaluation(SMath.Math.Store store);
	}
}

namespace SMath.Manager
{
	public interface IPluginCustomRegion : IDisposable
	{
		void Initialize();
		MenuButton[] MenuItems { get; }
	}

	public class AssemblyInfo
	{
		public AssemblyInfo(string name, Version version, Guid guid)
		{
		}
	}

	public class DragAndDropFileType
	{
	}

	public class MenuContext
	{
	}

	public enum MenuButtonBehavior
	{
		IconAndText
	}

	public delegate void ButtonAction(MenuButtonArgs args);

	public class MenuButtonArgs
	{
		public RegionBase CurrentRegion;
	}

	public class MenuButton
	{
		public string Text;
		public ButtonAction Action;
		public MenuButtonBehavior Behavior;

		public MenuButton(string text, ButtonAction action)
		{
			Text = text;
			Action = action;
		}
	}

	public static class GlobalParams
	{
		public static string CurLang3Letter = CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName;
	}
}

namespace SMath
{
	public class Sheet : Form
	{
		List<RegionBase> regions = new List<RegionBase>();
		RegionBase focused;

		Sheet(string path)
		{
			ToolStrip bar = new ToolStrip();
			foreach (Type type in Assembly.LoadFrom(path).GetTypes())
			{
				if (typeof(IPluginCustomRegion).IsAssignableFrom(type))
				{
					IPluginCustomRegion plugin = (IPluginCustomRegion)Activator.CreateInstance(type);
					plugin.Initialize();
					foreach (MenuButton button in plugin.MenuItems)
					{
						bar.Items.Add(button.Text, null, delegate
						{
							MenuButtonArgs args = new MenuButtonArgs();
							button.Action(args);
							regions.Add(args.CurrentRegion);
							Invalidate();
						});
					}
				}
			}
			Controls.Add(bar);
		}

		Rectangle Place(int i)
		{
			return new Rectangle(new Point(10 + i * (regions[i].Size.Width + 10), 40), regions[i].Size);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			for (int i = 0; i < regions.Count; i++)
			{
				regions[i].OnPaint(new PaintEventArgs(e.Graphics, Place(i)));
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			for (int i = 0; i < regions.Count; i++)
			{
				Rectangle place = Place(i);
				if (place.Contains(e.Location))
				{
					focused = regions[i];
					focused.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X - place.X, e.Y - place.Y, 0));
				}
			}
			Invalidate();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (focused != null)
			{
				if (e.KeyData == (Keys.Control | Keys.C))
				{
					regions.Add(focused.Clone());
				}
				focused.OnKeyDown(e);
			}
			Invalidate();
		}

		static void Main(string[] args)
		{
			Application.Run(new Sheet(args[0]));
		}
	}
}
