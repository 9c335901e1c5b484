// Stand-in for DevExpress' SplashScreenManager and the namespaces the forms import (not served
// here): ShowForm shows a wait form over its owner until CloseForm.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraSplashScreen
{
    public class WaitForm : XtraForm { }

    public static class SplashScreenManager
    {
        static Form shown;

        public static void ShowForm(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
        {
            shown = (Form)Activator.CreateInstance(splashFormType);
            shown.StartPosition = FormStartPosition.CenterScreen;
            shown.Show(parentForm != null && parentForm.Visible ? parentForm : null);
            shown.Refresh();
        }

        public static void CloseForm(bool throwExceptionIfNotOpened)
        {
            shown?.Close();
            shown = null;
        }
    }
}

namespace DevExpress.Utils
{
    /// <summary>Not used; the forms import its namespace.</summary>
    public enum DefaultBoolean { Default, True, False }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>Not used; the forms import its namespace.</summary>
    public enum ObjectState { Normal }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Not used; the forms import its namespace.</summary>
    public class UserLookAndFeel { }
}
