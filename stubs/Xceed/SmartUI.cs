// Stand-in for the Xceed SmartUI component (menu bar, toolbars, status bar, explorer task pane,
// tree view and their items), written from the callers in this repo. Each bar is a real Windows
// Forms control (MenuStrip, ToolStrip, StatusStrip, TreeView, a panel of link labels) that shows
// its items; a style only changes the look.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Style = Xceed.SmartUI.UIStyle.UIStyle;

namespace Xceed.SmartUI.UIStyle
{
	public enum UIStyle { Default, Standard, Professional, XP, XPLunaBlue, UltraBlue, Office2000, Office2003, VisualStudio2003 }
}

namespace Xceed.SmartUI
{
	public static class Licenser { public static string LicenseKey; }

	public delegate void SmartItemClickEventHandler(object sender, SmartItemClickEventArgs e);

	public class SmartItemClickEventArgs : EventArgs
	{
		public SmartItemClickEventArgs(SmartItem item) { Item = item; }
		public SmartItem Item { get; }
	}

	public class SmartItemCollection : IEnumerable
	{
		readonly List<SmartItem> list = new List<SmartItem>();
		readonly Action changed;
		internal readonly SmartItem Owner;

		internal SmartItemCollection(SmartItem owner, Action changed) { Owner = owner; this.changed = changed; }

		public Padding Margins { get; set; } = new Padding(2);
		public int Count => list.Count;
		public SmartItem this[int index] => list[index];
		internal int IndexOf(SmartItem item) => list.IndexOf(item);

		public void Add(SmartItem item) { AddRange(item); }

		// The designer passes SmartItem[] or object[]; both arrive here.
		public void AddRange(params object[] items)
		{
			foreach (SmartItem i in items) { i.Collection = this; list.Add(i); }
			changed();
		}

		public IEnumerator GetEnumerator() => list.GetEnumerator();
	}

	public class SmartItem
	{
		string text, tip;
		Image image;
		Font font;
		bool visible = true, enabled = true;
		internal bool check, grouped;
		internal SmartItemCollection Collection;
		internal ToolStripItem strip;	// view on a menu, tool or status strip
		internal Control control;		// view on an explorer task pane

		public SmartItem() { Items = new SmartItemCollection(this, () => OnOwnerThread(ItemsChanged)); }
		public SmartItem(string text) : this() { this.text = text; }

		public SmartItemCollection Items { get; }
		public object Tag { get; set; }
		public string Text { get => text; set { text = value; OnOwnerThread(Sync); } }
		public Image Image { get => image; set { image = value; OnOwnerThread(Sync); } }
		public string ToolTipText { get => tip; set { tip = value; OnOwnerThread(Sync); } }
		public bool Visible { get => visible; set { visible = value; OnOwnerThread(Sync); } }
		public bool Enabled { get => enabled; set { enabled = value; OnOwnerThread(Sync); } }
		public Font Font { get => font ?? Tahoma; set { font = value; OnOwnerThread(Sync); } }
		public virtual Rectangle Bounds => strip != null ? strip.Bounds : control != null ? control.Bounds : Rectangle.Empty;

		public event SmartItemClickEventHandler Click;

		public virtual void DoClick() { Click?.Invoke(this, new SmartItemClickEventArgs(this)); }

		internal ToolStripItem Strip
		{
			get
			{
				if (strip == null)
				{
					strip = CreateStrip();
					strip.Click += (s, e) => DoClick();
					ItemsChanged();
					Sync();
				}
				return strip;
			}
		}

		internal Control View
		{
			get
			{
				if (control == null) { control = CreateView(); Sync(); }
				return control;
			}
		}

		// Items change from worker threads too (the library's events): the views are then updated on
		// the thread that owns them.
		internal virtual Control Owner => control ?? strip?.Owner;

		internal void OnOwnerThread(MethodInvoker update)
		{
			Control owner = Owner;
			if (owner != null && owner.IsHandleCreated && owner.InvokeRequired) owner.BeginInvoke(update);
			else update();
		}

		internal virtual ToolStripItem CreateStrip() => new ToolStripMenuItem();
		internal virtual Control CreateView() => new Label { AutoSize = true };

		protected virtual void ItemsChanged()
		{
			if (strip is ToolStripDropDownItem d) Fill(d.DropDownItems, Items);
		}

		// Grouped check items act as radio buttons among the items of their collection.
		internal void SetChecked(bool value)
		{
			check = value;
			if (value && grouped && Collection != null)
				foreach (SmartItem s in Collection)
					if (s != this && s.grouped && s.check) { s.check = false; s.Sync(); }
			Sync();
		}

		internal virtual void Sync()
		{
			if (strip != null)
			{
				strip.Text = text;
				strip.Image = image;
				strip.ToolTipText = tip;
				strip.Visible = visible;
				strip.Enabled = enabled;
				strip.Font = font ?? Tahoma;
				if (strip is ToolStripMenuItem m) m.Checked = check;
				if (strip is ToolStripButton b) b.Checked = check;
			}
			if (control != null)
			{
				control.Text = text;
				control.Visible = visible;
				control.Enabled = enabled;
				if (font != null) control.Font = font;
				if (control is Label l && image != null) { l.Image = image; l.ImageAlign = ContentAlignment.MiddleLeft; l.Padding = new Padding(image.Width + 2, 0, 0, 0); }
			}
		}

		internal static void Fill(ToolStripItemCollection target, SmartItemCollection items)
		{
			target.Clear();
			foreach (SmartItem i in items) target.Add(i.Strip);
		}

		internal static readonly Font Tahoma = new Font("Tahoma", 8.25F);

		internal static ToolStripRenderMode Mode(Style style) =>
			style == Style.Standard || style == Style.Default ? ToolStripRenderMode.System : ToolStripRenderMode.Professional;
	}
}

namespace Xceed.SmartUI.Controls.MenuBar
{
	public class SmartMenuBar : MenuStrip, ISupportInitialize, IMessageFilter
	{
		Style style;
		Form form;
		bool fired;

		public SmartMenuBar() { Items = new SmartItemCollection(null, Rebuild); ShowItemToolTips = true; Font = SmartItem.Tahoma; }
		public SmartMenuBar(IContainer container) : this() { container.Add(this); }

		public new SmartItemCollection Items { get; }
		public Style UIStyle { get => style; set { style = value; RenderMode = SmartItem.Mode(value); } }

		void Rebuild() { SmartItem.Fill(base.Items, Items); }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		// Shortcuts are read from the form's keys, so an item fires even while it is hidden.
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			Form f = FindForm();
			if (f == null || f == form) return;
			form = f;
			f.KeyPreview = true;
			f.KeyDown += (s, k) => { if (Fire(Items, k.KeyData)) { k.Handled = k.SuppressKeyPress = true; fired = k.Alt; } };
			Application.AddMessageFilter(this);
		}

		// The character of an Alt shortcut must not reach the bar as a menu key (WM_SYSCHAR).
		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			if (!fired || m.Msg != 0x106) return false;
			fired = false;
			return true;
		}

		static bool Fire(SmartItemCollection items, Keys keys)
		{
			foreach (SmartItem i in items)
			{
				if (i is MenuItem m && m.Shortcut != Shortcut.None && (Keys)m.Shortcut == keys && m.Enabled) { m.DoClick(); return true; }
				if (Fire(i.Items, keys)) return true;
			}
			return false;
		}
	}

	public class MenuItem : SmartItem
	{
		Shortcut shortcut;

		public MenuItem() { }
		public MenuItem(string text) : base(text) { }

		public Shortcut Shortcut { get => shortcut; set { shortcut = value; Sync(); } }

		internal override void Sync()
		{
			base.Sync();
			if (strip is ToolStripMenuItem m && shortcut != Shortcut.None)
				m.ShortcutKeyDisplayString = TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)shortcut);
		}
	}

	public class MainMenuItem : MenuItem
	{
		public MainMenuItem() { }
		public MainMenuItem(string text) : base(text) { }
	}

	public class SeparatorMenuItem : MenuItem
	{
		internal override ToolStripItem CreateStrip() => new ToolStripSeparator();
	}

	public class CheckMenuItem : MenuItem
	{
		public CheckMenuItem() { }
		public CheckMenuItem(string text) : base(text) { }

		public bool Checked { get => check; set => SetChecked(value); }
		public bool Grouped { get => grouped; set => grouped = value; }

		public override void DoClick() { SetChecked(grouped || !check); base.DoClick(); }
	}

	public class PopupMenuItem : MenuItem
	{
		static ContextMenuStrip open;
		ContextMenuStrip menu;

		public PopupMenuItem() { }
		public PopupMenuItem(string text) : base(text) { }

		public bool HasDropDown => Items.Count > 0;

		// The bounds of the drop-down the popup opens.
		public override Rectangle Bounds => new Rectangle(Point.Empty, Menu.GetPreferredSize(Size.Empty));

		// The item views move from the item's own drop-down to this menu; they leave the first
		// one explicitly, so that they draw in the second.
		ContextMenuStrip Menu
		{
			get
			{
				if (menu == null)
				{
					menu = new ContextMenuStrip { ShowItemToolTips = true, Font = Tahoma };
					if (strip is ToolStripDropDownItem d) d.DropDownItems.Clear();
					Fill(menu.Items, Items);
				}
				return menu;
			}
		}

		protected override void ItemsChanged() { menu = null; base.ItemsChanged(); }

		// Opens under the bar's origin: a bar on no form has its Location in screen coordinates.
		public void OpenDropDown()
		{
			ToolStrip bar = strip?.Owner;
			Point p = bar == null ? Cursor.Position : bar.Parent == null ? bar.Location : bar.PointToScreen(Point.Empty);
			Padding m = Collection != null ? Collection.Margins : Padding.Empty;
			open = Menu;
			open.Show(p.X + m.Left, p.Y + m.Top);
		}
	}
}

namespace Xceed.SmartUI.Controls.ToolBar
{
	public class SmartToolBar : ToolStrip, ISupportInitialize
	{
		Style style;

		public SmartToolBar() { Items = new SmartItemCollection(null, Rebuild); GripStyle = ToolStripGripStyle.Hidden; LayoutStyle = ToolStripLayoutStyle.Flow; Font = SmartItem.Tahoma; }
		public SmartToolBar(IContainer container) : this() { container.Add(this); }

		public new SmartItemCollection Items { get; }
		public Style UIStyle { get => style; set { style = value; RenderMode = SmartItem.Mode(value); } }

		void Rebuild() { SmartItem.Fill(base.Items, Items); }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class Tool : SmartItem
	{
		public Tool() { }
		public Tool(string text) : base(text) { }

		/// <summary>
		/// Only stored in this stub and never passed to the button, unlike SmartUI, where it sets
		/// the tool's accessible name.
		/// </summary>
		public string AccessibleName { get; set; }

		internal override ToolStripItem CreateStrip() => new ToolStripButton();
	}

	public class CheckTool : Tool
	{
		public CheckTool() { }
		public CheckTool(string text) : base(text) { }

		public bool Checked { get => check; set => SetChecked(value); }
		public bool Grouped { get => grouped; set => grouped = value; }

		public override void DoClick() { SetChecked(grouped || !check); base.DoClick(); }
	}

	public class MenuTool : Tool
	{
		public MenuTool() { }
		public MenuTool(string text) : base(text) { }

		internal override ToolStripItem CreateStrip() => new ToolStripDropDownButton();
	}

	public class SeparatorTool : Tool
	{
		internal override ToolStripItem CreateStrip() => new ToolStripSeparator();
	}

	public class LabelTool : Tool
	{
		public LabelTool(string text) : base(text) { }

		/// <summary>
		/// These four are stored but ignored in this stub, where the label keeps its text's own
		/// size and the default cursor, unlike SmartUI, where they set the tool's cursor and size.
		/// </summary>
		public Cursor Cursor { get; set; }
		public bool FitHeightToLayout { get; set; }
		public int TextWidth { get; set; }
		public int Width { get; set; }

		internal override ToolStripItem CreateStrip() => new ToolStripLabel();
	}

	// A caption followed by an input control, hosted on the strip at the tool's width.
	public abstract class LabeledTool : Tool
	{
		class Box : System.Windows.Forms.Panel { public override Size GetPreferredSize(Size proposed) => Size; }

		readonly Label label = new Label { Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft };
		readonly Box panel = new Box { Font = Tahoma };
		int width = 150, textWidth;

		internal LabeledTool(string text, Control input) : base(text)
		{
			input.Dock = DockStyle.Fill;
			panel.Controls.Add(input);
			panel.Controls.Add(label);
			panel.Height = input.Height;
			Sync();
		}

		public int Width { get => width; set { width = value; Sync(); } }
		public int TextWidth { get => textWidth; set { textWidth = value; Sync(); } }

		internal override ToolStripItem CreateStrip() => new ToolStripControlHost(panel);

		internal override void Sync()
		{
			base.Sync();
			label.Text = Text;
			label.Width = textWidth > 0 ? textWidth : TextRenderer.MeasureText(Text ?? "", label.Font).Width + 6;
			panel.Width = width;
		}
	}

	public class TextBoxTool : LabeledTool
	{
		public TextBoxTool(string text) : this(text, new TextBox()) { }
		TextBoxTool(string text, TextBox box) : base(text, box)
		{
			VirtualTextBox = box;
			box.KeyUp += (s, e) => KeyUp?.Invoke(this, e);
		}

		public TextBox VirtualTextBox { get; }
		public event KeyEventHandler KeyUp;
	}

	public class ComboBoxTool : LabeledTool
	{
		readonly ComboBox combo;
		ComboBoxItem selected;

		public ComboBoxTool(string text) : this(text, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }) { }
		ComboBoxTool(string text, ComboBox box) : base(text, box)
		{
			combo = box;
			box.SelectionChangeCommitted += (s, e) => { if (box.SelectedIndex >= 0) Items[box.SelectedIndex].DoClick(); };
		}

		public ComboBoxItem SelectedItem
		{
			get => selected;
			set { selected = value; combo.SelectedIndex = value == null ? -1 : Items.IndexOf(value); }
		}

		protected override void ItemsChanged()
		{
			combo.Items.Clear();
			foreach (SmartItem i in Items) combo.Items.Add(i.Text);
		}
	}

	public class ComboBoxItem : SmartItem
	{
		public ComboBoxItem(string text) : base(text) { }

		// Choosing an item makes it the selection of its combo box, then raises its Click.
		public override void DoClick()
		{
			if (Collection?.Owner is ComboBoxTool tool) tool.SelectedItem = this;
			base.DoClick();
		}
	}
}

namespace Xceed.SmartUI.Controls.StatusBar
{
	public class SmartStatusBar : StatusStrip, ISupportInitialize
	{
		Style style;

		public SmartStatusBar() { Items = new SmartItemCollection(null, Rebuild); Font = SmartItem.Tahoma; }
		public SmartStatusBar(IContainer container) : this() { container.Add(this); }

		public new SmartItemCollection Items { get; }
		public Style UIStyle { get => style; set { style = value; RenderMode = SmartItem.Mode(value); } }

		void Rebuild() { SmartItem.Fill(base.Items, Items); }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class Panel : SmartItem
	{
		internal override ToolStripItem CreateStrip() =>
			new ToolStripStatusLabel { BorderSides = ToolStripStatusLabelBorderSides.All, BorderStyle = Border3DStyle.SunkenOuter };
	}
}

namespace Xceed.SmartUI.Controls.ExplorerTaskPane
{
	// Groups show as headers with their tasks as links below; other items show as text.
	public class SmartExplorerTaskPane : FlowLayoutPanel, ISupportInitialize
	{
		Style style;

		public SmartExplorerTaskPane()
		{
			Items = new SmartItemCollection(null, Rebuild);
			Dock = DockStyle.Left;
			FlowDirection = FlowDirection.TopDown;
			WrapContents = false;
			Padding = new Padding(6);
			UIStyle = Style.Default;
		}
		public SmartExplorerTaskPane(IContainer container) : this() { container.Add(this); }

		public SmartItemCollection Items { get; }
		public Style UIStyle
		{
			get => style;
			set { style = value; BackColor = value == Style.Office2003 ? Color.FromArgb(214, 223, 247) : Color.FromArgb(228, 234, 246); }
		}

		internal void Rebuild()
		{
			SuspendLayout();
			Controls.Clear();
			foreach (SmartItem i in Items)
			{
				Controls.Add(i.View);
				if (i is Group)
					foreach (SmartItem t in i.Items) { t.View.Margin = new Padding(14, 3, 3, 3); Controls.Add(t.View); }
			}
			Fit();
			ResumeLayout();
		}

		void Fit()
		{
			int w = ClientSize.Width - Padding.Horizontal;
			foreach (Control c in Controls)
				if (c.AutoSize) c.MaximumSize = new Size(Math.Max(w - c.Margin.Horizontal, 20), 0);
				else c.Width = w;
		}

		protected override void OnResize(EventArgs e) { base.OnResize(e); Fit(); }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class Group : SmartItem
	{
		bool special;

		public Group() { }
		public Group(string text) : base(text) { }

		public bool SpecialGroup { get => special; set { special = value; Sync(); } }

		internal override Control CreateView() => new Label { Height = 24, TextAlign = ContentAlignment.MiddleLeft, Margin = new Padding(0, 8, 0, 2) };

		protected override void ItemsChanged() { (control?.Parent as SmartExplorerTaskPane)?.Rebuild(); }

		internal override void Sync()
		{
			base.Sync();
			if (control == null) return;
			control.Font = new Font(Font, FontStyle.Bold);
			control.BackColor = special ? Color.FromArgb(33, 93, 198) : Color.White;
			control.ForeColor = special ? Color.White : Color.FromArgb(33, 93, 198);
		}
	}

	public class Task : SmartItem
	{
		ToolTip tip;

		public Task() { }
		public Task(string text) : base(text) { }

		internal override Control CreateView()
		{
			LinkLabel l = new LinkLabel { AutoSize = true, LinkBehavior = LinkBehavior.HoverUnderline };
			l.LinkClicked += (s, e) => DoClick();
			return l;
		}

		internal override void Sync()
		{
			base.Sync();
			if (control == null || ToolTipText == null) return;
			if (tip == null) tip = new ToolTip();
			tip.SetToolTip(control, ToolTipText);
		}
	}
}

namespace Xceed.SmartUI.Controls.TreeView
{
	public class SmartTreeView : System.Windows.Forms.TreeView, ISupportInitialize
	{
		public SmartTreeView()
		{
			Items = new SmartItemCollection(null, () => Attach(Nodes, Items));
			ShowNodeToolTips = true;
			NodeMouseClick += (s, e) =>
			{
				if (e.Button != MouseButtons.Left || !e.Node.Bounds.Contains(e.Location)) return;
				SelectedNode = e.Node;
				((Node)e.Node.Tag).DoClick();
			};
			AfterSelect += (s, e) => { if (e.Action == TreeViewAction.ByKeyboard) ((Node)e.Node.Tag).DoClick(); };
		}
		public SmartTreeView(IContainer container) : this() { container.Add(this); }

		public SmartItemCollection Items { get; }
		/// <summary>
		/// Only stored in this stub and never applied to the tree, unlike SmartUI, where the style
		/// changes how the tree is drawn.
		/// </summary>
		public Style UIStyle { get; set; }

		internal static void Attach(TreeNodeCollection nodes, SmartItemCollection items)
		{
			foreach (Node n in items)
			{
				if (!nodes.Contains(n.node)) nodes.Add(n.node);
				n.Sync();
			}
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class Node : SmartItem
	{
		internal readonly TreeNode node = new TreeNode();
		bool expanded = true;

		public Node(string text) : base(text) { node.Tag = this; Sync(); }

		public bool Expanded { get => expanded; set { expanded = value; OnOwnerThread(Sync); } }
		public bool Selected => node.TreeView != null && node.TreeView.SelectedNode == node;

		public void Select() { if (node.TreeView != null) node.TreeView.SelectedNode = node; }

		protected override void ItemsChanged() { SmartTreeView.Attach(node.Nodes, Items); Sync(); }

		internal override Control Owner => node.TreeView;

		internal override void Sync()
		{
			node.Text = Text;
			node.ToolTipText = ToolTipText;
			System.Windows.Forms.TreeView tree = node.TreeView;
			if (tree == null) return;
			if (Image != null)
			{
				if (tree.ImageList == null) tree.ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
				string key = Image.GetHashCode().ToString();
				if (!tree.ImageList.Images.ContainsKey(key)) tree.ImageList.Images.Add(key, Image);
				node.ImageKey = node.SelectedImageKey = key;
			}
			if (expanded) node.Expand(); else node.Collapse();
		}
	}
}
