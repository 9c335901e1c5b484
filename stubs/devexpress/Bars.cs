// Stand-in for DevExpress XtraBars' backstage view (not served here): a column of tab and button
// items on the left, the selected tab's client control on the right; a button item raises
// ItemClick.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Alerter
{
    /// <summary>Not used; the form imports its namespace.</summary>
    public class AlertControl { }
}

namespace DevExpress.XtraBars.Ribbon
{
    public abstract class BackstageViewItemBase
    {
        public string Caption { get; set; }
    }

    public class BackstageViewItemSeparator : BackstageViewItemBase { }

    public class BackstageViewTabItem : BackstageViewItemBase
    {
        internal Button Button;
        public BackstageViewClientControl ContentControl { get; set; }
    }

    public class BackstageViewItemEventArgs : EventArgs
    {
        public BackstageViewItemEventArgs(BackstageViewItemBase item) { Item = item; }
        public BackstageViewItemBase Item { get; }
    }

    public delegate void BackstageViewItemEventHandler(object sender, BackstageViewItemEventArgs e);

    public class BackstageViewButtonItem : BackstageViewItemBase
    {
        public event BackstageViewItemEventHandler ItemClick;
        internal void OnClick() => ItemClick?.Invoke(this, new BackstageViewItemEventArgs(this));
    }

    public class BackstageViewClientControl : Panel { }

    public class BackstageViewItemCollection
    {
        readonly BackstageViewControl owner;
        internal BackstageViewItemCollection(BackstageViewControl owner) { this.owner = owner; }
        public void AddRange(BackstageViewItemBase[] items) { foreach (var i in items) owner.Add(i); }
    }

    public class BackstageViewControl : Panel
    {
        readonly FlowLayoutPanel menu = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 200, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.SteelBlue };
        readonly Panel client = new Panel { Dock = DockStyle.Fill };
        BackstageViewTabItem selectedTab;

        public BackstageViewControl()
        {
            Items = new BackstageViewItemCollection(this);
            Controls.Add(client);
            Controls.Add(menu);
        }

        public BackstageViewItemCollection Items { get; }

        internal void Add(BackstageViewItemBase item)
        {
            if (item is BackstageViewItemSeparator)
            {
                menu.Controls.Add(new Label { Height = 2, Width = 190, BorderStyle = BorderStyle.Fixed3D });
                return;
            }
            // The button takes Caption once, here, so a caption set after the item is added never
            // shows, whereas a DevExpress backstage item redraws with its new caption.
            var b = new Button { Text = item.Caption, Width = 190, Height = 32, FlatStyle = FlatStyle.Flat, ForeColor = Color.White, TextAlign = ContentAlignment.MiddleLeft };
            menu.Controls.Add(b);
            if (item is BackstageViewTabItem tab)
            {
                tab.Button = b;
                tab.ContentControl.Dock = DockStyle.Fill;
                tab.ContentControl.Visible = false;
                client.Controls.Add(tab.ContentControl);
                b.Click += (s, e) => SelectedTab = tab;
            }
            else if (item is BackstageViewButtonItem button)
                b.Click += (s, e) => button.OnClick();
        }

        public BackstageViewTabItem SelectedTab
        {
            get => selectedTab;
            set
            {
                if (selectedTab != null) { selectedTab.ContentControl.Visible = false; selectedTab.Button.BackColor = Color.Empty; }
                selectedTab = value;
                value.ContentControl.Visible = true;
                value.Button.BackColor = Color.RoyalBlue;
            }
        }
    }
}
