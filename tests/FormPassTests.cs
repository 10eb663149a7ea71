/*
 * Checks the boot password dialog, shown non-modally. The password box uses the system password
 * character, and the form is centred horizontally on the primary working area. A wrong password
 * leaves PermitFlag false and clears the box; the right one sets PermitFlag.
 */
using System.Windows.Forms;
using Xunit;

namespace IdAdmin.Tests
{
    public class FormPassTests : TestFiles
    {
        [Fact]
        public void BootPasswordLetsOnlyTheRightOneThrough()
        {
            using (CAdmin pAdmin = new CAdmin())
            using (FormPass pPassForm = new FormPass())
            {
                pAdmin.bootPass = "5678";
                pPassForm.InstanceFormPass(pAdmin);
                pPassForm.LoadMode = CAdmin.EnumMode.ModeBoot;
                pPassForm.Show();
                TextBox txtPassword = Find<TextBox>(pPassForm, "txtPassword");
                Button btnOk = Find<Button>(pPassForm, "btnOk");

                Assert.True(txtPassword.UseSystemPasswordChar);
                // Left is half the working-area width minus half the form width; for example, 1920
                // and 300 give 810.
                Assert.Equal(Screen.PrimaryScreen.WorkingArea.Width / 2 - pPassForm.Width / 2, pPassForm.Left);

                txtPassword.Text = "0000";
                btnOk.PerformClick();
                Assert.False(pPassForm.PermitFlag);
                Assert.Equal("", txtPassword.Text);

                txtPassword.Text = "5678";
                btnOk.PerformClick();
                Assert.True(pPassForm.PermitFlag);
            }
        }
    }
}
