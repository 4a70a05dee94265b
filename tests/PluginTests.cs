/*
 * Exercises the scroll bar plugin. Insert builds a bar through the first menu button, as the host
 * does, and Picture paints a region into a 25 by 158 bitmap and compares the encoded bytes. Press
 * sends a key and then a left click at x 5 and the given y, and returns the resulting Value.
 */
using System.Drawing;
using System.Windows.Forms;
using Regions;
using SMath.Control;
using SMath.Manager;
using Xunit;

public class PluginTests
{
	static ScrollBarEx Insert()
	{
		PluginRegion plugin = new PluginRegion();
		plugin.Initialize();
		MenuButtonArgs args = new MenuButtonArgs();
		plugin.MenuItems[0].Action(args);
		return (ScrollBarEx)args.CurrentRegion;
	}

	static byte[] Picture(RegionBase region)
	{
		Bitmap sheet = new Bitmap(25, 158);
		region.OnPaint(new PaintEventArgs(Graphics.FromImage(sheet), new Rectangle(0, 0, 25, 158)));
		return (byte[])new ImageConverter().ConvertTo(sheet, typeof(byte[]));
	}

	static int Press(ScrollBarEx bar, Keys key, int y)
	{
		bar.OnKeyDown(new KeyEventArgs(key));
		bar.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0));
		return bar.Value;
	}

	[Fact]
	public void Registers()
	{
		PluginRegion plugin = new PluginRegion();
		plugin.Initialize();
		Assert.Equal("scrollbarex", plugin.TagName);
		MenuButton button = Assert.Single(plugin.MenuItems);
		Assert.Equal("ScrollBarEx", button.Text);
		Assert.Equal(MenuButtonBehavior.IconAndText, button.Behavior);
		Assert.Single(plugin.Dependences);
		Assert.Empty(plugin.DragAndDropFileTypes);
		Assert.Empty(plugin.GetContextMenuItems(null));
		Assert.Equal(new[] { DataFormats.UnicodeText }, plugin.SupportedClipboardFormats);
	}

	[Fact]
	public void Inserts()
	{
		Assert.IsType<ScrollBarEx>(new PluginRegion().CreateNew());
	}

	[Fact]
	public void ClickAndKeyMoveThePaintedThumb()
	{
		ScrollBarEx bar = Insert();
		byte[] before = Picture(bar);
		// A click at y 150 is at or below 158 - 25 = 133, on the down arrow, so it adds 1 to what
		// the key left; 11 means page down gave 10.
		Assert.Equal(11, Press(bar, Keys.PageDown, 150));
		Assert.NotEqual(before, Picture(bar));
	}

	[Fact]
	public void ACopyPaintsTheSame()
	{
		ScrollBarEx bar = Insert();
		Assert.Equal(Picture(bar), Picture(bar.Clone()));
	}

	[Fact]
	public void ValueStaysInRangeAndOnlyEnabledMoves()
	{
		ScrollBarEx bar = Insert();
		// Up and a click at y 5, on the up arrow, both clamp at 0; End and a click on the down
		// arrow stop at 91.
		Assert.Equal(0, Press(bar, Keys.Up, 5));
		Assert.Equal(91, Press(bar, Keys.End, 150));
		// With the thumb at its lowest, from 123 to 133, y 40 is above it, so the click pages up
		// to 81.
		Assert.Equal(81, Press(bar, Keys.Down, 40));
		// After Home the thumb spans 25 to 35, so y 100 is below it and pages down to 10.
		Assert.Equal(10, Press(bar, Keys.Home, 100));
		bar.Enabled = false;
		// A disabled bar ignores the click, and the expected 10 requires the Down key to leave the
		// value unchanged as well.
		Assert.Equal(10, Press(bar, Keys.Down, 100));
	}
}
