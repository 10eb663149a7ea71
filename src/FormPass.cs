/*
 * A borderless dialog that either sets a new boot password or checks one at startup on a CAdmin it
 * shares with the caller. Before showing it, the caller calls InstanceFormPass and sets LoadMode.
 * After it closes, the caller reads PermitFlag. A new password is only placed in pAdmin.bootPass,
 * and WriteAdminParam has to run for it to be saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IdAdmin
{
    public partial class FormPass : Form
    {
        /// <summary>
        /// Reset to false on every load. It becomes true only when a password is accepted, and
        /// Cancel sets it back to false.
        /// </summary>
        public bool PermitFlag = false;
        public CAdmin pAdmin;
        public CAdmin.EnumMode LoadMode;                    //0:PassSetting  1:BootPass
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panel2;

        public FormPass()
        {
            InitializeComponent();
        }

        public void InstanceFormPass(CAdmin pAdminOrg)
        {
            pAdmin = pAdminOrg;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string newPass = null;

            // Empty input is ignored and the dialog stays open; Enter reaches this handler through
            // AcceptButton.
            if (txtPassword.Text == "") return;
            newPass = txtPassword.Text;
            DialogResult dlResult = DialogResult.None;

            switch (LoadMode)
            {
                //パスワード設定画面
                case CAdmin.EnumMode.ModeSet:
                    dlResult = MessageBox.Show(null, "新しい起動パスワード 『 " + newPass + " 』 でよろしいですか？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // Answering No keeps the dialog open with the typed password so it can be
                    // edited.
                    if (dlResult == DialogResult.No) return;
                    pAdmin.bootPass = newPass;
                    
                    PermitFlag = true;
                    this.Close();
                    break;

                //起動パスワード照合画面
                case CAdmin.EnumMode.ModeBoot:
                    if (newPass == pAdmin.bootPass)
                    {
                        // A match on the default "0000" is still accepted, with a warning.
                        if (pAdmin.bootPass == "0000")
                        {
                            MessageBox.Show("起動パスワードが初期状態のままです。\n" +
                                            "早めに起動パスワードを変更することをお勧めします." , this.Text , MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
                        }
                        PermitFlag = true;
                        this.Close();
                    }
                    else
                    {
                        // A wrong password clears the box and keeps the dialog open; there is no
                        // limit on attempts.
                        txtPassword.Text = "";
                        txtPassword.Focus();
                    }
                    break;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            PermitFlag = false;
            this.Close();
        }

        public void FocusPass()
        {
            txtPassword.Focus();
        }

        private void FormPass_Load(object sender, EventArgs e)
        {
            int WindowWidth = 0;
            int WindowHeight = 0;
            GetWindowWorkArea(ref WindowWidth, ref WindowHeight);
            Size windowsize = new Size(400, 170);
            this.Size = windowsize;

            // Centres the form in the primary work area. For example, 1920x1040 with a 400x170
            // form gives (760, 435).
            Point lPoint = new Point(WindowWidth / 2 - this.Width / 2, WindowHeight / 2 - this.Height / 2);
            this.Location = lPoint;

            switch (LoadMode)
            {
                //パスワード設定画面
                case CAdmin.EnumMode.ModeSet:
                    lbCaption.Text = "設定する起動パスワードを入力.";
                    txtPassword.UseSystemPasswordChar = false;
                    break;
                //起動パスワード照合画面
                case CAdmin.EnumMode.ModeBoot:
                    lbCaption.Text = "起動パスワードを入力してください.";
                    // Input is masked only when checking a password; when setting one it stays
                    // visible so it can be confirmed.
                    txtPassword.UseSystemPasswordChar = true;
                    break;
            }
            // Clears the text set in the designer so the box always starts empty.
            txtPassword.Text = "";
            PermitFlag = false;
            this.ActiveControl = txtPassword;
        }

        //プライマリスクリーンの作業領域の幅と高さ
        private void GetWindowWorkArea(ref int intWidth, ref int intHeight)
        {
            Rectangle workArea = Screen.PrimaryScreen.WorkingArea;
            intWidth = workArea.Width;
            intHeight = workArea.Height;
        }
    }
}
