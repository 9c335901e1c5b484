/*
 * Lets the user link a bank record to one of the company's Logo bank accounts and set its payment
 * plan, then saves the record. The constructor fills the look-up with rows read straight from the
 * firm's BANKACC table and preselects the bank's stored ERPID. Save_Click copies the chosen
 * account's reference, code and description, plus the plan text, onto the bank and writes the
 * record back through a new DbModel.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IntegrationLib;
using static IntegrationLib.Helper;

namespace SMIntegrationPackage
{
    /// <summary>
    /// The bank dialog: picks the bank's Logo bank account and payment plan and saves them.
    /// </summary>
    public class FBank : XtraForm
    {
        readonly SMBank bank;
        readonly LookUpEdit leAccount = new LookUpEdit { Width = 300 };
        readonly TextEdit txtOdemePlani = new TextEdit { Width = 300 };

        public FBank(short logoCompanyNr, SMBank bank)
        {
            this.bank = bank;
            Text = "Banka - " + bank.BankDefinition;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 130);

            using var db = new DbModel();
            leAccount.Properties.ValueMember = "LOGICALREF";
            leAccount.Properties.DisplayMember = "DEFINITION_";
            // The database name is wrapped in brackets with each ] doubled, so Logo]DB is written
            // as [Logo]]DB]. Rows map onto LogoCari, which has the same three columns. ToList
            // keeps the rows after db is disposed at the end of the constructor.
            leAccount.Properties.DataSource = db.Database.SqlQuery<LogoCari>("SELECT LOGICALREF, CODE, DEFINITION_ FROM [" + LogoDbName?.Replace("]", "]]") + "].." +
                cLogoUtils.TableNameWithFirm(logoCompanyNr.ToString(), "BANKACC")).ToList();
            leAccount.EditValue = bank.ERPID;
            txtOdemePlani.Text = bank.OdemePlani;

            Controls.Add(new Label { Text = "Logo Banka Hesabı", Location = new System.Drawing.Point(10, 13), Width = 140 });
            leAccount.Location = new System.Drawing.Point(150, 10);
            Controls.Add(leAccount);
            Controls.Add(new Label { Text = "Ödeme Planı", Location = new System.Drawing.Point(10, 48), Width = 140 });
            txtOdemePlani.Location = new System.Drawing.Point(150, 45);
            Controls.Add(txtOdemePlani);
            var save = new Button { Text = "Kaydet" };
            save.Click += Save_Click;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(new Button { Text = "Vazgeç", DialogResult = DialogResult.Cancel });
            buttons.Controls.Add(save);
            Controls.Add(buttons);
        }

        void Save_Click(object sender, EventArgs e)
        {
            // The selected row is found again in the list by LOGICALREF. With nothing chosen,
            // account is null and the bank is saved with ERPID 0 and a null code and description.
            var account = (leAccount.Properties.DataSource as List<LogoCari>)?.FirstOrDefault(p => p.LOGICALREF == ObjToInt(leAccount.EditValue));
            bank.ERPID = account?.LOGICALREF ?? 0;
            bank.ERPHesapKodu = account?.CODE;
            bank.ERPHesapAciklama = account?.DEFINITION_;
            bank.OdemePlani = txtOdemePlani.Text;
            using (var db = new DbModel())
            {
                // The bank comes from outside this context, so it is attached and marked Modified.
                // That updates every mapped column of its row, found by key.
                db.Entry(bank).State = EntityState.Modified;
                db.SaveChanges();
            }
            DialogResult = DialogResult.OK;
        }
    }
}
