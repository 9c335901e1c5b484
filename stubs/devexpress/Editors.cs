// Stand-in for DevExpress XtraEditors (not served here): the form, editors and message box that the
// settings program uses, each a plain System.Windows.Forms control that shows its value and raises
// the events the program handles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form { }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
    }

    public class TextEdit : TextBox { }

    public class PictureEdit : PictureBox
    {
        public PictureEdit() { SizeMode = PictureBoxSizeMode.Zoom; Height = 100; }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit() { AutoSize = true; }
    }

    public static class XtraMessageBox
    {
        /// <summary>
        /// Both overloads show the standard Windows message box, without the DevExpress skin that
        /// XtraMessageBox applies.
        /// </summary>
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBox.Show(text, caption, buttons, icon);
    }

    /// <summary>A date picker whose unticked box stands for no date (EditValue null).</summary>
    public class DateEdit : DateTimePicker
    {
        public DateEdit() { Format = DateTimePickerFormat.Short; ShowCheckBox = true; Checked = false; }

        public object EditValue
        {
            get => Checked ? (object)Value : null;
            set
            {
                if (value is DateTime d) { Value = d; Checked = true; }
                else Checked = false;
            }
        }

        public DateTime DateTime => Checked ? Value : DateTime.MinValue;
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            // The drop-down list style stops typing, whereas DevExpress' ComboBoxEdit by default
            // also accepts typed text that isn't in Items.
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; }

        /// <summary>An index past the items selects nothing.</summary>
        public new int SelectedIndex
        {
            get => base.SelectedIndex;
            set => base.SelectedIndex = value >= 0 && value < Items.Count ? value : -1;
        }
    }

    /// <summary>
    /// A drop-down of the DataSource's rows showing DisplayMember; EditValue is the picked row's
    /// ValueMember. A value set in code selects the row whose key equals it (or prints the same).
    /// </summary>
    public class LookUpEdit : ComboBox
    {
        object editValue;
        bool filling;

        class Row
        {
            public object Value; public string Text;
            public override string ToString() => Text;
        }

        public LookUpEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemLookUpEdit(this);
        }

        public RepositoryItemLookUpEdit Properties { get; }

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get => editValue;
            set
            {
                bool changed = !Equals(editValue, value);
                editValue = value;
                ShowValue();
                if (changed) EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void Fill()
        {
            filling = true;
            Items.Clear();
            if (Properties.DataSource is IEnumerable rows)
                foreach (var r in rows)
                    Items.Add(new Row { Value = Member(r, Properties.ValueMember), Text = Convert.ToString(Member(r, Properties.DisplayMember)) });
            filling = false;
            ShowValue();
        }

        static object Member(object row, string name) =>
            string.IsNullOrEmpty(name) ? row : TypeDescriptor.GetProperties(row)[name]?.GetValue(row);

        void ShowValue()
        {
            filling = true;
            base.SelectedIndex = Items.Cast<Row>().ToList().FindIndex(r => Equals(r.Value, editValue) ||
                (r.Value != null && editValue != null && r.Value.ToString() == editValue.ToString()));
            filling = false;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!filling && SelectedItem is Row r) EditValue = r.Value;
        }
    }

    /// <summary>A group of radio buttons, one per item; EditValue is the chosen item's value.</summary>
    public class RadioGroup : FlowLayoutPanel
    {
        object editValue;
        bool setting;

        public RadioGroup()
        {
            Properties = new RepositoryItemRadioGroup(this);
            Height = 28;
        }

        public RepositoryItemRadioGroup Properties { get; }

        public event EventHandler SelectedIndexChanged;

        internal void AddButton(RadioGroupItem item)
        {
            var rb = new RadioButton { Text = item.Description, AutoSize = true, Tag = item };
            rb.CheckedChanged += (s, e) => { if (rb.Checked && !setting) EditValue = item.Value; };
            Controls.Add(rb);
        }

        public object EditValue
        {
            get => editValue;
            set
            {
                int old = SelectedIndex;
                editValue = value;
                int i = SelectedIndex;
                setting = true;
                for (int k = 0; k < Controls.Count; k++) ((RadioButton)Controls[k]).Checked = k == i;
                setting = false;
                if (i != old) SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int SelectedIndex
        {
            get => Properties.Items.FindIndex(p => Equals(p.Value, editValue) ||
                (p.Value != null && editValue != null && p.Value.ToString() == editValue.ToString()));
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
        }
    }

    /// <summary>
    /// The checked items shown as a ticked list, with the editor's extra buttons (index 1 on) beside
    /// it; clicking one raises ButtonClick.
    /// </summary>
    public class CheckedComboBoxEdit : UserControl
    {
        internal readonly CheckedListBox List = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
        readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, FlowDirection = FlowDirection.TopDown };

        public CheckedComboBoxEdit()
        {
            Properties = new RepositoryItemCheckedComboBoxEdit(this);
            Height = 90;
            Controls.Add(List);
            Controls.Add(buttons);
            List.ItemCheck += (s, e) => Properties.Items[e.Index].checkState = e.NewValue;
        }

        public RepositoryItemCheckedComboBoxEdit Properties { get; }

        public event ButtonPressedEventHandler ButtonClick;

        internal void AddButton(EditorButton button)
        {
            var b = new Button { Text = button.Caption, AutoSize = true };
            b.Click += (s, e) => ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
            buttons.Controls.Add(b);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItemCollection : IEnumerable
    {
        readonly ComboBox owner;
        internal ComboBoxItemCollection(ComboBox owner) { this.owner = owner; }
        public int Count => owner.Items.Count;
        public void Add(object item) => owner.Items.Add(item);
        public void AddRange(IEnumerable items) { foreach (var i in items) owner.Items.Add(i); }
        public IEnumerator GetEnumerator() => owner.Items.GetEnumerator();
    }

    public class CheckedListBoxItem
    {
        internal CheckedComboBoxEdit owner;
        internal CheckState checkState;

        public CheckedListBoxItem(object value, string description) { Value = value; Description = description; }

        public object Value { get; set; }
        public string Description { get; set; }
        public object Tag { get; set; }

        public CheckState CheckState
        {
            get => checkState;
            set
            {
                checkState = value;
                int i = owner?.List.Items.IndexOf(this) ?? -1;
                if (i >= 0) owner.List.SetItemCheckState(i, value);
            }
        }

        public override string ToString() => Description;
    }

    public class CheckedListBoxItemCollection : IEnumerable<CheckedListBoxItem>
    {
        readonly CheckedComboBoxEdit owner;
        readonly List<CheckedListBoxItem> items = new List<CheckedListBoxItem>();
        internal CheckedListBoxItemCollection(CheckedComboBoxEdit owner) { this.owner = owner; }

        public int Count => items.Count;
        public CheckedListBoxItem this[int index] => items[index];

        public void Add(object value, string description)
        {
            var item = new CheckedListBoxItem(value, description) { owner = owner };
            items.Add(item);
            owner.List.Items.Add(item);
        }

        public List<object> GetCheckedValues() =>
            items.Where(p => p.CheckState == CheckState.Checked).Select(p => p.Value).ToList();

        public IEnumerator<CheckedListBoxItem> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public class EditorButton
    {
        public EditorButton(string caption) { Caption = caption; }
        public string Caption { get; set; }
        public int Index { get; internal set; }
    }

    /// <summary>Index 0 is the editor's own drop-down button; added buttons follow it.</summary>
    public class EditorButtonCollection
    {
        readonly CheckedComboBoxEdit owner;
        readonly List<EditorButton> buttons = new List<EditorButton> { new EditorButton("▼") };
        internal EditorButtonCollection(CheckedComboBoxEdit owner) { this.owner = owner; }

        public EditorButton this[int index] => buttons[index];

        public void Add(EditorButton button)
        {
            button.Index = buttons.Count;
            buttons.Add(button);
            owner.AddButton(button);
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
    }

    public class SpinEventArgs : EventArgs
    {
        public SpinEventArgs(bool isSpinUp) { IsSpinUp = isSpinUp; }
        public bool IsSpinUp { get; }
    }

    public delegate void SpinEventHandler(object sender, SpinEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem { }

    public class RepositoryItemComboBox : RepositoryItem
    {
        internal RepositoryItemComboBox(ComboBox owner) { Items = new ComboBoxItemCollection(owner); }
        public ComboBoxItemCollection Items { get; }
    }

    public class RepositoryItemLookUpEdit : RepositoryItem
    {
        readonly LookUpEdit owner;
        object dataSource;
        internal RepositoryItemLookUpEdit(LookUpEdit owner) { this.owner = owner; }

        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }

        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; owner.Fill(); }
        }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItem
    {
        internal RepositoryItemCheckedComboBoxEdit(CheckedComboBoxEdit owner)
        {
            Items = new CheckedListBoxItemCollection(owner);
            Buttons = new EditorButtonCollection(owner);
        }

        public CheckedListBoxItemCollection Items { get; }
        public EditorButtonCollection Buttons { get; }
    }

    public class RadioGroupItemCollection : List<RadioGroupItem>
    {
        readonly RadioGroup owner;
        internal RadioGroupItemCollection(RadioGroup owner) { this.owner = owner; }

        public new void Add(RadioGroupItem item)
        {
            base.Add(item);
            owner.AddButton(item);
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        internal RepositoryItemRadioGroup(RadioGroup owner) { Items = new RadioGroupItemCollection(owner); }
        public RadioGroupItemCollection Items { get; }
    }

    /// <summary>Shown in a grid as an up and a down button on each row; a click raises Spin.</summary>
    public class RepositoryItemSpinEdit : RepositoryItem
    {
        /// <summary>
        /// A click only raises Spin with its direction: no value is stepped and the arguments carry
        /// no Handled flag, whereas a DevExpress spin editor steps its own value unless a handler
        /// sets Handled.
        /// </summary>
        public event SpinEventHandler Spin;
        internal void OnSpin(object sender, bool up) => Spin?.Invoke(sender, new SpinEventArgs(up));
    }
}
