// Stand-in for DevExpress XtraLayout (not served here): a LayoutControl shows its Root group's items
// top to bottom, each item a row with its caption and control; an item's Visibility shows or hides
// its row.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never }
}

namespace DevExpress.XtraLayout
{
    public abstract class BaseLayoutItem
    {
        LayoutVisibility visibility;
        internal Panel Row;

        public string Text { get; set; }

        public LayoutVisibility Visibility
        {
            get => visibility;
            set { visibility = value; if (Row != null) Row.Visible = value != LayoutVisibility.Never; }
        }

        internal virtual Panel CreateRow()
        {
            Row = new Panel { Height = 10, Text = Text, Visible = visibility != LayoutVisibility.Never };
            return Row;
        }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }

        internal override Panel CreateRow()
        {
            base.CreateRow();
            int x = 0;
            if (!string.IsNullOrEmpty(Text))
            {
                Row.Controls.Add(new Label { Text = Text, Location = new Point(0, 6), Width = 230 });
                x = 235;
            }
            if (Control != null)
            {
                Control.Location = new Point(x, 3);
                Control.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                Row.Height = Control.Height + 6;
                Row.Controls.Add(Control);
            }
            return Row;
        }
    }

    public class EmptySpaceItem : BaseLayoutItem { }

    public class SimpleSeparator : BaseLayoutItem
    {
        internal override Panel CreateRow()
        {
            base.CreateRow();
            Row.Height = 2;
            Row.BorderStyle = BorderStyle.Fixed3D;
            return Row;
        }
    }

    /// <summary>
    /// A group nested in another gets only an empty row here, so its own Items never appear,
    /// whereas DevExpress lays them out inside the group.
    /// </summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
    }

    public class LayoutControl : FlowLayoutPanel
    {
        LayoutControlGroup root;

        public LayoutControl()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
        }

        /// <summary>Setting the group adds a row for each of its items, in order.</summary>
        public LayoutControlGroup Root
        {
            get => root;
            set
            {
                root = value;
                // Rows are built only at this assignment, so items added to the group afterwards
                // aren't shown, whereas DevExpress shows them.
                foreach (var item in value.Items) Controls.Add(item.CreateRow());
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            foreach (Control row in Controls)
            {
                row.Width = ClientSize.Width - 25;
                foreach (Control c in row.Controls)
                    if (c.Anchor.HasFlag(AnchorStyles.Right)) c.Width = row.Width - c.Left - 5;
            }
            base.OnLayout(e);
        }
    }
}
