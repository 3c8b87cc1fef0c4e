// Stand-in for the Xceed grid component (Xceed.Grid and Xceed.Grid.Editors), written from the
// callers in this repo: GridControl is a Windows Forms control that paints its header rows and
// data rows itself, selects rows with the mouse and keys, ticks editable bool cells and hands the
// mouse and key events of a cell to the handlers attached to the matching DataRowTemplate cell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Xceed.Grid
{
	/// <summary>
	/// The key is only stored and never checked here, unlike Xceed's grid, which checks its licence
	/// key and fails without a valid one.
	/// </summary>
	public static class Licenser { public static string LicenseKey; }

	public enum SortDirection { None, Ascending, Descending }
	public enum HorizontalAlignment { Left, Center, Right }
	public enum VerticalAlignment { Top, Center, Bottom }

	public class EditLeftEventArgs : EventArgs { }
	public delegate void EditLeftEventHandler(object sender, EditLeftEventArgs e);

	public class VisualGridElementStyle { }

	public class Margin
	{
		public bool Visible { get; set; } = true;
		public int Width { get; set; } = 17;
	}

	// Draws a cell value in place of its text.
	public abstract class CellViewerManager
	{
		internal abstract void Paint(Graphics g, Rectangle r, object value);
	}

	public abstract class VisualGridElement : ISupportInitialize
	{
		internal GridControl grid;

		public Font Font { get; set; }

		internal virtual Rectangle Bounds => Rectangle.Empty;

		public Point PointToScreen(Point p)
		{
			Rectangle b = Bounds;
			return grid.PointToScreen(new Point(b.X + p.X, b.Y + p.Y));
		}

		internal void Invalidate() { grid?.Changed(); }

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public abstract class Row : VisualGridElement
	{
		Color fore = Color.Empty;

		public object Tag { get; set; }
		public int Height { get; set; } = 18;
		/// <summary>
		/// VerticalAlignment is stored but never read: text in this stub is always centred
		/// vertically, unlike Xceed, which places it by this setting.
		/// </summary>
		public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Center;
		public Color ForeColor { get => fore; set { fore = value; Invalidate(); } }
	}

	public class TextRow : Row
	{
		public string Text { get; set; }
	}

	public class CellCollection<T> : IEnumerable<T> where T : Cell
	{
		readonly List<T> list = new List<T>();
		readonly Row row;

		internal CellCollection(Row row) { this.row = row; }

		public int Count => list.Count;
		public T this[int index] => list[index];
		public T this[string fieldName] => list.FirstOrDefault(c => c.FieldName == fieldName);

		public void Add(T cell) { cell.ParentRow = row; cell.grid = row.grid; list.Add(cell); }

		public IEnumerator<T> GetEnumerator() => list.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
	}

	public class ColumnManagerRow : Row
	{
		public ColumnManagerRow() { Cells = new CellCollection<ColumnManagerCell>(this); }
		public CellCollection<ColumnManagerCell> Cells { get; }
	}

	public class DataRow : Row
	{
		bool selected;

		public DataRow() { Cells = new CellCollection<DataCell>(this); }

		public CellCollection<DataCell> Cells { get; }
		public bool IsSelected { get => selected; set { selected = value; Invalidate(); } }

		internal override Rectangle Bounds => grid.RowBounds(this);

		/// <summary>
		/// EndEdit only repaints. Here a cell takes a new Value at once, with no pending edit, so
		/// there is nothing to commit as Xceed's EndEdit does.
		/// </summary>
		public void EndEdit() { Invalidate(); }
		public void Remove() { grid?.DataRows.Remove(this); }
	}

	public class Cell : VisualGridElement
	{
		object value;

		public Cell() { }
		internal Cell(string fieldName) { FieldName = fieldName; }

		public string FieldName { get; private set; }
		public Row ParentRow { get; internal set; }
		public object Value { get => value; set { this.value = value; ParentRow?.Invalidate(); } }

		internal override Rectangle Bounds
		{
			get
			{
				Rectangle r = ParentRow.Bounds;
				Column c = grid.Columns[FieldName];
				return new Rectangle(grid.ColumnLeft(c), r.Y, c.Width, r.Height);
			}
		}

		public void Initialize(string fieldName) { FieldName = fieldName; }
	}

	public class ColumnManagerCell : Cell { }

	// A cell of a data row raises its own handlers, then those of the template cell of its column.
	public class DataCell : Cell
	{
		bool? readOnly;

		public DataCell() { }
		internal DataCell(string fieldName) : base(fieldName) { }

		public event MouseEventHandler MouseUp;
		public event EventHandler MouseEnter;
		public event EventHandler DoubleClick;
		public event KeyEventHandler KeyUp;
		public event EditLeftEventHandler EditLeft;

		DataCell Template => grid?.DataRowTemplate == ParentRow ? null : grid?.DataRowTemplate?.Cells[FieldName];

		public bool ReadOnly
		{
			get
			{
				if (readOnly.HasValue) return readOnly.Value;
				DataCell t = Template;
				if (t != null && t.readOnly.HasValue) return t.readOnly.Value;
				Column c = grid?.Columns[FieldName];
				return c != null && c.ReadOnlySet ? c.ReadOnly : grid != null && grid.ReadOnly;
			}
			set { readOnly = value; }
		}

		internal void RaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); Template?.MouseUp?.Invoke(this, e); }
		internal void RaiseMouseEnter() { MouseEnter?.Invoke(this, EventArgs.Empty); Template?.MouseEnter?.Invoke(this, EventArgs.Empty); }
		internal void RaiseDoubleClick() { DoubleClick?.Invoke(this, EventArgs.Empty); Template?.DoubleClick?.Invoke(this, EventArgs.Empty); }
		internal void RaiseKeyUp(KeyEventArgs e) { KeyUp?.Invoke(this, e); Template?.KeyUp?.Invoke(this, e); }
		internal void RaiseEditLeft() { EditLeft?.Invoke(this, new EditLeftEventArgs()); Template?.EditLeft?.Invoke(this, new EditLeftEventArgs()); }
	}

	public class Column
	{
		internal GridControl grid;
		internal int requestedIndex = int.MaxValue;
		bool visible = true, readOnly;
		int width = 100;
		string title;

		public Column() { }
		public Column(string fieldName, Type dataType) { Initialize(fieldName, dataType); }

		public string FieldName { get; private set; }
		public Type DataType { get; private set; }
		public string Title { get => title ?? FieldName; set { title = value; grid?.Changed(); } }
		public int Width { get => width; set { width = value; grid?.Changed(); } }
		public bool Visible { get => visible; set { visible = value; grid?.Changed(); } }
		public bool ReadOnly { get => readOnly; set { readOnly = value; ReadOnlySet = true; } }
		internal bool ReadOnlySet;
		public string FormatSpecifier { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
		public SortDirection SortDirection { get; set; }
		public CellViewerManager CellViewer { get; set; }
		public int Index => grid == null ? -1 : grid.Columns.IndexOf(this);

		// Setting the index moves the column to that place among the grid's columns.
		public int VisibleIndex
		{
			get => grid == null ? requestedIndex : grid.order.IndexOf(this);
			set { requestedIndex = value; grid?.Place(this); }
		}

		public void Initialize(string fieldName, Type dataType) { FieldName = fieldName; DataType = dataType; }
	}

	public class ColumnCollection : IEnumerable<Column>
	{
		readonly List<Column> list = new List<Column>();
		readonly GridControl grid;

		internal ColumnCollection(GridControl grid) { this.grid = grid; }

		public int Count => list.Count;
		public Column this[int index] => list[index];
		public Column this[string fieldName] => list.FirstOrDefault(c => c.FieldName == fieldName);
		internal int IndexOf(Column c) => list.IndexOf(c);

		public void Add(Column column)
		{
			list.Add(column);
			column.grid = grid;
			grid.Place(column);
			if (column.FieldName == null) return;
			DataRow t = grid.DataRowTemplate;
			if (t != null && t.Cells[column.FieldName] == null) t.Cells.Add(new DataCell(column.FieldName));
			foreach (DataRow r in grid.DataRows) r.Cells.Add(new DataCell(column.FieldName));
		}

		public IEnumerator<Column> GetEnumerator() => list.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
	}

	public class DataRowCollection : IEnumerable<DataRow>
	{
		internal readonly List<DataRow> list = new List<DataRow>();
		readonly GridControl grid;

		internal DataRowCollection(GridControl grid) { this.grid = grid; }

		public int Count => list.Count;
		public DataRow this[int index] => list[index];

		// The new row has one cell for each column; its values show once they are set.
		public DataRow AddNew()
		{
			DataRow row = new DataRow { grid = grid, Height = grid.DataRowTemplate?.Height ?? 18 };
			foreach (Column c in grid.Columns) row.Cells.Add(new DataCell(c.FieldName));
			lock (list) list.Add(row);
			grid.Changed();
			return row;
		}

		public void Remove(DataRow row)
		{
			lock (list) list.Remove(row);
			if (grid.CurrentRow == row) grid.CurrentRow = null;
			grid.Changed();
		}

		public void Clear()
		{
			lock (list) list.Clear();
			grid.CurrentRow = null;
			grid.Changed();
		}

		public IEnumerator<DataRow> GetEnumerator() { lock (list) return list.ToList().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class GridControl : Control, ISupportInitialize
	{
		internal readonly List<Column> order = new List<Column>();
		readonly VScrollBar scroll = new VScrollBar { Dock = DockStyle.Right, Visible = false };
		readonly HScrollBar hscroll = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
		DataRow template, anchor;
		DataCell hoverCell;
		List<DataRow> view;
		Row current;

		public GridControl()
		{
			Columns = new ColumnCollection(this);
			DataRows = new DataRowCollection(this);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			Controls.Add(scroll);
			Controls.Add(hscroll);
			scroll.ValueChanged += (s, e) => Invalidate();
			hscroll.ValueChanged += (s, e) => Invalidate();
		}

		public ColumnCollection Columns { get; }
		public DataRowCollection DataRows { get; }
		public List<Row> FixedHeaderRows { get; } = new List<Row>();
		public List<Column> SortedColumns { get; } = new List<Column>();
		public List<VisualGridElementStyle> DataRowTemplateStyles { get; } = new List<VisualGridElementStyle>();
		/// <summary>
		/// The side margin is never drawn. Columns start at the control's left edge whatever
		/// Visible and Width say, unlike Xceed, which keeps that width on the left for a visible
		/// margin.
		/// </summary>
		public Margin SideMargin { get; } = new Margin();
		public DataRow DataRowTemplate
		{
			get => template;
			set { template = value; value.grid = this; foreach (DataCell c in value.Cells) c.grid = this; }
		}

		public bool ReadOnly { get; set; }
		public SelectionMode SelectionMode { get; set; } = SelectionMode.MultiExtended;
		/// <summary>
		/// AllowCellNavigation, BorderStyle, GridLineBackColor, GridLineStyle, ShowFocusRectangle,
		/// ShowTreeLines, SingleClickEdit and Title are only stored: nothing in this stub reads
		/// them, while Xceed's grid uses them in drawing and editing. The current row's focus
		/// rectangle, for one, is drawn whenever the grid has focus.
		/// </summary>
		public bool AllowCellNavigation { get; set; }
		public BorderStyle BorderStyle { get; set; }
		public Color GridLineColor { get; set; } = Color.Gainsboro;
		public Color GridLineBackColor { get; set; }
		public DashStyle GridLineStyle { get; set; }
		public bool ShowFocusRectangle { get; set; }
		public bool ShowTreeLines { get; set; }
		public bool SingleClickEdit { get; set; }
		public string Title { get; set; }
		public Xceed.UI.UIStyle UIStyle { get; set; }

		public Row CurrentRow { get => current; set { current = value; Invalidate(); } }
		public List<Row> SelectedRows => Rows.Where(r => r.IsSelected).Cast<Row>().ToList();

		// Runs the call at once on the grid's own thread, or when no window exists yet.
		public new object Invoke(Delegate method) => InvokeRequired ? base.Invoke(method) : method.DynamicInvoke();

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		internal void Changed()
		{
			view = null;
			if (!IsHandleCreated) return;
			if (InvokeRequired) BeginInvoke(new MethodInvoker(Invalidate)); else Invalidate();
		}

		internal void Place(Column c)
		{
			order.Remove(c);
			order.Insert(Math.Max(0, Math.Min(c.requestedIndex, order.Count)), c);
			Changed();
		}

		// Data rows in the order shown: sorted by the first sorted column.
		List<DataRow> Rows
		{
			get
			{
				if (view != null) return view;
				List<DataRow> rows;
				lock (DataRows.list) rows = DataRows.list.ToList();
				Column s = SortedColumns.FirstOrDefault();
				if (s != null && s.SortDirection != SortDirection.None && s.Index >= 0)
				{
					Func<DataRow, object> key = r => r.Cells.Count > s.Index ? r.Cells[s.Index].Value : null;
					IComparer<object> cmp = Comparer<object>.Create(Compare);
					rows = (s.SortDirection == SortDirection.Ascending ? rows.OrderBy(key, cmp) : rows.OrderByDescending(key, cmp)).ToList();
				}
				return view = rows;
			}
		}

		static int Compare(object a, object b)
		{
			if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
			if (a.GetType() == b.GetType() && a is IComparable c) return c.CompareTo(b);
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
		}

		IEnumerable<Column> Shown => order.Where(c => c.Visible);
		/// <summary>
		/// Every data row is drawn and hit-tested at the template's height, or 18 with no template.
		/// A Height set on a single data row is ignored, unlike Xceed, where each row keeps its own
		/// height.
		/// </summary>
		int RowHeight => template?.Height ?? 18;
		/// <summary>
		/// Header rows get fixed heights, 22 for a TextRow and 20 for any other, whatever their
		/// Height, unlike Xceed, which uses each row's Height. With a column-manager row and a text
		/// row, data rows start at y 42.
		/// </summary>
		int HeaderHeight => FixedHeaderRows.Sum(r => r is TextRow ? 22 : 20);
		int PageRows => Math.Max(1, (ClientSize.Height - HeaderHeight - (hscroll.Visible ? hscroll.Height : 0)) / RowHeight);

		// The shown columns with their left edges, scrolled sideways.
		IEnumerable<(Column c, int x)> Placed()
		{
			int x = -hscroll.Value;
			foreach (Column c in Shown) { yield return (c, x); x += c.Width; }
		}

		Column ColumnAt(int x) => Placed().FirstOrDefault(p => x >= p.x && x < p.x + p.c.Width).c;
		internal int ColumnLeft(Column c) => Placed().FirstOrDefault(p => p.c == c).x;

		internal Rectangle RowBounds(DataRow r)
		{
			int i = Rows.IndexOf(r) - scroll.Value;
			return new Rectangle(0, HeaderHeight + i * RowHeight, ClientSize.Width, RowHeight);
		}

		void UpdateScroll()
		{
			int n = Rows.Count, page = PageRows;
			scroll.Visible = n > page;
			scroll.LargeChange = page;
			scroll.Maximum = Math.Max(0, n - 1);
			if (scroll.Value > Math.Max(0, n - page)) scroll.Value = Math.Max(0, n - page);
			if (!scroll.Visible) scroll.Value = 0;
			int total = Shown.Sum(c => c.Width), room = ClientSize.Width - (scroll.Visible ? scroll.Width : 0);
			hscroll.Visible = total > room;
			hscroll.LargeChange = Math.Max(1, room);
			hscroll.Maximum = Math.Max(0, total - 1);
			if (!hscroll.Visible) hscroll.Value = 0;
			else if (hscroll.Value > total - room) hscroll.Value = total - room;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			UpdateScroll();
			Graphics g = e.Graphics;
			Color head = UIStyle == Xceed.UI.UIStyle.Office2003 ? Color.FromArgb(221, 236, 254) : SystemColors.Control;
			int y = 0, w = ClientSize.Width - (scroll.Visible ? scroll.Width : 0);
			using (Pen line = new Pen(GridLineColor))
			{
				foreach (Row r in FixedHeaderRows)
				{
					if (r is TextRow t)
					{
						Rectangle b = new Rectangle(0, y, w, 22);
						using (Brush br = new SolidBrush(head)) g.FillRectangle(br, b);
						TextRenderer.DrawText(g, t.Text, t.Font ?? Font, Rectangle.Inflate(b, -4, 0), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
						y += 22;
						continue;
					}
					foreach (var (c, x) in Placed())
					{
						Rectangle b = new Rectangle(x, y, c.Width, 20);
						using (Brush br = new SolidBrush(head)) g.FillRectangle(br, b);
						ControlPaint.DrawBorder3D(g, b, Border3DStyle.RaisedInner);
						TextRenderer.DrawText(g, c.Title, Font, Rectangle.Inflate(b, -3, 0), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | Align(c));
					}
					y += 20;
				}
				List<DataRow> rows = Rows;
				for (int i = scroll.Value; i < rows.Count && y < ClientSize.Height; i++, y += RowHeight)
				{
					DataRow r = rows[i];
					Rectangle rb = new Rectangle(0, y, w, RowHeight);
					Color fore = r.ForeColor.IsEmpty ? ForeColor : r.ForeColor;
					if (r.IsSelected)
					{
						g.FillRectangle(Focused ? SystemBrushes.Highlight : SystemBrushes.ControlLight, rb);
						if (Focused) fore = SystemColors.HighlightText;
					}
					foreach (var (c, x) in Placed())
					{
						Rectangle b = new Rectangle(x, y, c.Width, RowHeight);
						if (c.Index < r.Cells.Count) DrawCell(g, c, r.Cells[c.Index], b, fore);
						g.DrawLine(line, b.Right - 1, b.Top, b.Right - 1, b.Bottom - 1);
					}
					g.DrawLine(line, 0, rb.Bottom - 1, w, rb.Bottom - 1);
					if (r == current && Focused) ControlPaint.DrawFocusRectangle(g, rb);
				}
			}
			base.OnPaint(e);
		}

		static TextFormatFlags Align(Column c) =>
			c.HorizontalAlignment == HorizontalAlignment.Right ? TextFormatFlags.Right : c.HorizontalAlignment == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;

		void DrawCell(Graphics g, Column c, DataCell cell, Rectangle b, Color fore)
		{
			object v = cell.Value;
			if (c.CellViewer != null) c.CellViewer.Paint(g, b, v);
			else if (v is bool on)
				ControlPaint.DrawCheckBox(g, b.X + (b.Width - 13) / 2, b.Y + (b.Height - 13) / 2, 13, 13, (on ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
			else if (v is Image img) Editors.GridImageBox.Draw(g, b, img);
			else if (v != null)
			{
				string s = c.FormatSpecifier != null && v is IFormattable f ? f.ToString(c.FormatSpecifier, null) : v.ToString();
				TextRenderer.DrawText(g, s, Font, Rectangle.Inflate(b, -3, 0), fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | Align(c));
			}
		}

		// The data row and the cell under a point, or nulls.
		DataCell Hit(Point p, out DataRow row, out Column col)
		{
			row = null;
			col = null;
			int h = HeaderHeight;
			if (p.Y < h) return null;
			int i = scroll.Value + (p.Y - h) / RowHeight;
			List<DataRow> rows = Rows;
			if (i >= rows.Count) return null;
			row = rows[i];
			col = ColumnAt(p.X);
			return col != null && col.Index < row.Cells.Count ? row.Cells[col.Index] : null;
		}

		void Select(DataRow row, Keys mods)
		{
			List<DataRow> rows = Rows;
			bool multi = SelectionMode == SelectionMode.MultiExtended || SelectionMode == SelectionMode.MultiSimple;
			if (SelectionMode == SelectionMode.None) return;
			if (multi && (mods & Keys.Control) != 0 || SelectionMode == SelectionMode.MultiSimple) row.IsSelected = !row.IsSelected;
			else if (multi && (mods & Keys.Shift) != 0 && anchor != null && rows.Contains(anchor))
			{
				int a = rows.IndexOf(anchor), z = rows.IndexOf(row);
				for (int i = 0; i < rows.Count; i++) rows[i].IsSelected = i >= Math.Min(a, z) && i <= Math.Max(a, z);
				return;
			}
			else foreach (DataRow r in rows) r.IsSelected = r == row;
			anchor = row;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			DataCell cell = Hit(e.Location, out DataRow row, out Column col);
			if (row == null)
			{
				if (e.Y < HeaderHeight && e.Button == MouseButtons.Left) SortBy(e.X);
				base.OnMouseDown(e);
				return;
			}
			if (e.Button == MouseButtons.Left || !row.IsSelected) Select(row, ModifierKeys);
			CurrentRow = row;
			if (e.Button == MouseButtons.Left && cell != null && col.DataType == typeof(bool) && !cell.ReadOnly)
			{
				cell.Value = !(cell.Value is bool b && b);
				cell.RaiseEditLeft();
			}
			base.OnMouseDown(e);
		}

		void SortBy(int x)
		{
			Column c = ColumnAt(x);
			if (c == null) return;
			c.SortDirection = SortedColumns.FirstOrDefault() == c && c.SortDirection == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
			SortedColumns.Clear();
			SortedColumns.Add(c);
			Changed();
		}

		// A cell takes the mouse-up; the grid's own MouseUp is raised only away from the cells.
		protected override void OnMouseUp(MouseEventArgs e)
		{
			DataCell cell = Hit(e.Location, out _, out _);
			if (cell == null) { base.OnMouseUp(e); return; }
			Rectangle b = cell.Bounds;
			cell.RaiseMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X - b.X, e.Y - b.Y, e.Delta));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			DataCell cell = Hit(e.Location, out _, out _);
			// Entering a cell counts as entering the grid again, so a tooltip set by the cell's
			// handler shows for that cell.
			if (cell != hoverCell) { hoverCell = cell; cell?.RaiseMouseEnter(); if (cell != null) base.OnMouseEnter(EventArgs.Empty); }
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e) { hoverCell = null; base.OnMouseLeave(e); }

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			Hit(e.Location, out _, out _)?.RaiseDoubleClick();
			base.OnMouseDoubleClick(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (scroll.Visible) scroll.Value = Math.Max(0, Math.Min(scroll.Maximum - scroll.LargeChange + 1, scroll.Value - Math.Sign(e.Delta) * 3));
			base.OnMouseWheel(e);
		}

		protected override bool IsInputKey(Keys keyData) => keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);

		protected override void OnKeyDown(KeyEventArgs e)
		{
			List<DataRow> rows = Rows;
			int i = rows.IndexOf(current as DataRow);
			int to = e.KeyCode == Keys.Down ? i + 1 : e.KeyCode == Keys.Up ? i - 1 : -1;
			if ((e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) && to >= 0 && to < rows.Count)
			{
				Select(rows[to], e.Modifiers & ~Keys.Control);
				CurrentRow = rows[to];
				if (to < scroll.Value) scroll.Value = to;
				else if (to >= scroll.Value + PageRows) scroll.Value = to - PageRows + 1;
			}
			base.OnKeyDown(e);
		}

		// Keys go to the current row's first cell.
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (current is DataRow r && r.Cells.Count > 0) r.Cells[Shown.FirstOrDefault()?.Index ?? 0].RaiseKeyUp(e);
			base.OnKeyUp(e);
		}

		protected override void OnGotFocus(EventArgs e) { Invalidate(); base.OnGotFocus(e); }
		protected override void OnLostFocus(EventArgs e) { Invalidate(); base.OnLostFocus(e); }
	}
}

namespace Xceed.Grid.Editors
{
	public class GridImageBox : CellViewerManager
	{
		internal override void Paint(Graphics g, Rectangle r, object value) { if (value is Image i) Draw(g, r, i); }

		internal static void Draw(Graphics g, Rectangle r, Image i)
		{
			float k = Math.Min(1f, Math.Min((float)r.Width / i.Width, (float)r.Height / i.Height));
			int w = (int)(i.Width * k), h = (int)(i.Height * k);
			g.DrawImage(i, r.X + (r.Width - w) / 2, r.Y + (r.Height - h) / 2, w, h);
		}
	}

	// Shows a value as the given control shows it once its property holds that value.
	public class ControlViewer : CellViewerManager
	{
		readonly Control control;
		readonly string property;

		public ControlViewer(Control control, string property) { this.control = control; this.property = property; }

		internal override void Paint(Graphics g, Rectangle r, object value)
		{
			if (value == null) return;
			control.GetType().GetProperty(property).SetValue(control, value);
			Rectangle b = Rectangle.Inflate(r, -2, -2);
			if (control is ProgressBar p)
			{
				g.FillRectangle(SystemBrushes.Window, b);
				int span = Math.Max(1, p.Maximum - p.Minimum);
				g.FillRectangle(SystemBrushes.Highlight, b.X, b.Y, b.Width * (p.Value - p.Minimum) / span, b.Height);
				g.DrawRectangle(SystemPens.ControlDark, b.X, b.Y, b.Width - 1, b.Height - 1);
				return;
			}
			control.Size = b.Size;
			using (Bitmap bmp = new Bitmap(b.Width, b.Height))
			{
				control.DrawToBitmap(bmp, new Rectangle(Point.Empty, b.Size));
				g.DrawImage(bmp, b.Location);
			}
		}
	}
}
