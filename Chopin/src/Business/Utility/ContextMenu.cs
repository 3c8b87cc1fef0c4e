/*
 * Builds a popup menu item by item and shows it at a given point. Items go into one root
 * PopupMenuItem, or under a given parent item for one overload. Show wraps the root in a new
 * SmartMenuBar, places it so the popup ends just above and left of the point, and opens its
 * drop-down.
 */
using System.Drawing;
using Chopin.UI;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.UIStyle;

namespace  Chopin.Business.Utility {
    public class ContextMenu {
        /// <summary>
        /// The root popup; AddPopup, most AddItem overloads and Items all use its item collection.
        /// </summary>
        protected PopupMenuItem _popupMenu = new PopupMenuItem();

        public ContextMenu() {
        }

        public void AddPopup(string text, string image) {
            PopupMenuItem popup = new PopupMenuItem(text);
            // An empty image name means no image; any other value names an image resource that
            // App.GetImageFromAssembly loads.
            if (image != "") {
                popup.Image = App.GetImageFromAssembly(image);
            }
            _popupMenu.Items.Add(popup);
        }

        public void AddItem(string text, SmartItemClickEventHandler handler, string image, bool isDefault, string tooltip) {
            MenuItem item = new MenuItem(text);
            if (image != "") {
                item.Image = App.GetImageFromAssembly(image);
            }
            item.Click += handler;
            if (isDefault) {
                // The default item keeps the same font family and size, only set in bold.
                item.Font = new Font(item.Font.FontFamily, item.Font.Size, FontStyle.Bold);
            }
            item.ToolTipText = tooltip;
            _popupMenu.Items.Add(item);
        }

        public void AddItem(string text, SmartItemClickEventHandler handler, string image, bool isDefault) {
            MenuItem item = new MenuItem(text);
            if (image != "") {
                item.Image = App.GetImageFromAssembly(image);
            }
            item.Click += handler;
            if (isDefault) {
                item.Font = new Font(item.Font.FontFamily, item.Font.Size, FontStyle.Bold);
            }
            _popupMenu.Items.Add(item);
        }

        public void AddItem(string text, SmartItemClickEventHandler handler, string image) {
            MenuItem item = new MenuItem(text);
            if (image != "") {
                item.Image = App.GetImageFromAssembly(image);
            }
            item.Click += handler;
            _popupMenu.Items.Add(item);
        }

        /// <summary>
        /// Adds the item under the given parent, such as a popup from Items, rather than under the
        /// root.
        /// </summary>
        public void AddItem(string text, SmartItemClickEventHandler handler, string image, SmartItem parent) {
            MenuItem item = new MenuItem(text);
            if (image != "") {
                item.Image = App.GetImageFromAssembly(image);
            }
            item.Click += handler;
            parent.Items.Add(item);
        }

        public void AddItem(string text, SmartItemClickEventHandler handler) {
            MenuItem item = new MenuItem(text);
            item.Click += handler;
            _popupMenu.Items.Add(item);
        }

        public void Show(Point p) {
            SmartMenuBar menuBar = new SmartMenuBar();
            menuBar.UIStyle = UIStyle.Professional;
            menuBar.Items.Add(_popupMenu);
            menuBar.Dock = System.Windows.Forms.DockStyle.None;
            // Moves the point up and left by the popup's size plus the bar's margins plus 3
            // pixels. For example, a 120×80 popup with margins of 2 turns point (500, 400) into
            // (375, 315).
            p.Offset(-_popupMenu.Bounds.Width - menuBar.Items.Margins.Left - 3, -_popupMenu.Bounds.Height - menuBar.Items.Margins.Top - 3);
            menuBar.Location = p;
            // The drop-down is opened only when HasDropDown reports one.
            if (_popupMenu.HasDropDown) {
                _popupMenu.OpenDropDown();
            }
        }

        /// <summary>
        /// Exposes the root's collection, so callers can reach added items, for example to pass one
        /// as a parent to AddItem.
        /// </summary>
        public SmartItemCollection Items {
            get {
                return _popupMenu.Items;
            }
        }
    }
}
