// Stand-in for the DevExpress ribbon and bar items: a plain Form, a ToolStrip of buttons and a StatusStrip of labels.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon {
    public class RibbonForm:Form { }
    public class RibbonControl:ToolStrip { }
    public class RibbonStatusBar:StatusStrip { }
}

namespace DevExpress.XtraBars {
    public class ItemClickEventArgs:EventArgs { }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarButtonItem:ToolStripButton {
        public BarButtonItem() {
            ItemAppearance = new BarItemAppearances { Normal = new BarItemAppearance(this) };
        }
        public string Caption { get => Text; set => Text = value; }
        public BarItemAppearances ItemAppearance { get; }
        public event ItemClickEventHandler ItemClick;
        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
            ItemClick?.Invoke(this, new ItemClickEventArgs());
        }
    }
    public class BarItemAppearances {
        public BarItemAppearance Normal;
    }
    public class BarItemAppearance {
        private readonly ToolStripItem item;
        public BarItemAppearance(ToolStripItem item) { this.item = item; }
        /// <summary>
        /// Setting the color paints the button itself, and it cannot be read back, unlike
        /// DevExpress, whose appearance BackColor also has a getter.
        /// </summary>
        public Color BackColor { set { item.BackColor = value; } }
    }

    public class BarStaticItem:ToolStripStatusLabel {
        public string Caption { get => Text; set => Text = value; }
    }
}
