/*
 * Shows the password dialog in boot mode with a CAdmin and starts the main window only if the
 * dialog set PermitFlag. The CAdmin is disposed when Main returns.
 */
using System;
using System.Windows.Forms;

namespace IdAdmin
{
    static class Program
    {
        //起動パスワードが合えばメイン画面を開く
        [STAThread]
        static void Main()
        {
            using (CAdmin pAdmin = new CAdmin())
            {
                FormPass pPassForm = new FormPass();
                pPassForm.InstanceFormPass(pAdmin);
                pPassForm.LoadMode = CAdmin.EnumMode.ModeBoot;
                pPassForm.ShowDialog();

                if (pPassForm.PermitFlag)
                {
                    Application.Run(new FormMain());
                }
            }
        }
    }
}
