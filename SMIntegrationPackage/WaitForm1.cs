/*
 * A small fixed wait window for DevExpress's splash screen manager: one centred label fills a 260
 * by 60 client area, with no control box and no taskbar entry.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;

namespace SMIntegrationPackage
{
    /// <summary>
    /// Shown while the Logo look-ups are read.
    /// </summary>
    public class WaitForm1 : WaitForm
    {
        public WaitForm1()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(260, 60);
            Controls.Add(new Label { Text = "Lütfen bekleyiniz...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
