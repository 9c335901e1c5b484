/*
 * Shows one text box for each checked item of the given edit, prefilled with the item's Tag as
 * text. On OK it writes each box's text back into the matching item's Tag. The items and boxes are
 * paired by index.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SMIntegrationPackage
{
    /// <summary>
    /// The tag dialog of a note list: a label for each ticked item, kept in the item's Tag; OK
    /// hands the list back as cbNesnesi.
    /// </summary>
    public class FNoteTags : XtraForm
    {
        public CheckedComboBoxEdit cbNesnesi;

        public FNoteTags(CheckedComboBoxEdit nesne, string title)
        {
            cbNesnesi = nesne;
            Text = title + " - Etiketler";
            StartPosition = FormStartPosition.CenterParent;
            var items = nesne.Properties.Items.Where(p => p.CheckState == CheckState.Checked).ToList();
            var boxes = items.Select(p => new TextEdit { Text = p.Tag?.ToString(), Width = 250 }).ToList();
            for (int i = 0; i < items.Count; i++)
            {
                Controls.Add(new Label { Text = items[i].Description, Location = new System.Drawing.Point(10, 13 + 30 * i), Width = 180 });
                boxes[i].Location = new System.Drawing.Point(195, 10 + 30 * i);
                Controls.Add(boxes[i]);
            }
            var ok = new Button { Text = "Tamam", DialogResult = DialogResult.OK };
            // Tags change only on OK. Cancel or closing the window leaves them untouched, and each
            // written tag becomes a string whatever type it held before.
            ok.Click += (s, e) =>
            {
                for (int i = 0; i < items.Count; i++)
                    items[i].Tag = boxes[i].Text;
            };
            var cancel = new Button { Text = "Vazgeç", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            // The height grows by 30 pixels per row: three checked items give 80 + 90 = 170.
            ClientSize = new System.Drawing.Size(460, 80 + 30 * items.Count);
        }
    }
}
