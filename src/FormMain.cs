/*
 * Runs the main window for a list of records, each with a title, ID, password, registration date
 * and comment, all held by a CAdmin instance that Load creates and fills. Picking a title from the
 * combo box copies that record into the inputs, with the password masked according to the display
 * mode. Registering builds a CIdData from the inputs and hands it to pAdmin, then rebuilds the
 * combo box and writes. Deleting removes the record at the combo index, and every lookup into
 * stIdData relies on combo item i matching stIdData[i]. The form also generates random passwords,
 * copies the ID or password to the clipboard, exports every record to a text file after a
 * boot-password check, and saves its window position on close.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;

namespace IdAdmin
{
    /// <summary>
    /// ID 管理のメイン画面
    /// </summary>
    public class FormMain : Form
    {
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.Button btnOutputText;
        private System.Windows.Forms.Button btnCreatePassword;
        private System.Windows.Forms.Label lbCount;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.RichTextBox txtComment;
        private System.Windows.Forms.TextBox txtRegistDate;
        private System.Windows.Forms.Button btnInit;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnRegist;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbDisp2;
        private System.Windows.Forms.RadioButton rbDisp1;
        private System.Windows.Forms.RadioButton rbDisp0;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbCapPass;
        private System.Windows.Forms.TextBox txtId;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbCapId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbTitle;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ListBox lstSearch;
        private System.Windows.Forms.PictureBox picCopyId;
        private System.Windows.Forms.PictureBox picCopyPass;
        /// <summary>
        /// Never shown; their images are copied into picCopyId and picCopyPass to mark which value
        /// was copied last, and CopyClipBoard and SelectTitleChanged reset that mark.
        /// </summary>
        private System.Windows.Forms.PictureBox picCopyOn;
        private System.Windows.Forms.PictureBox picCopyOff;
        private System.Windows.Forms.TextBox txtPublicPassCount;
        private System.Windows.Forms.Label lbStyleSearch;
        private System.Windows.Forms.Label lbStyleReg;
        private System.Windows.Forms.PictureBox picBootPass;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Never seen at run time because the window is resized to 500 wide in Load; picBootPass
        /// borrows their images to show whether the boot password dialog is active.
        /// </summary>
        private System.Windows.Forms.PictureBox picPassOff;
        private System.Windows.Forms.PictureBox picPassOn;
        private System.Windows.Forms.Label lbVersion;

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Created in FormMain_Load, so any handler that touches it depends on Load having run
        /// first.
        /// </summary>
        private CAdmin pAdmin;
        /// <summary>
        /// 0 means search style, where typing a title lists matches in lstSearch; 1 means register
        /// style, where no search is made.
        /// </summary>
        private short m_InputStyle;
        /// <summary>
        /// 0 masks every character, 1 masks characters at odd positions and 2 shows the password as
        /// it is; only SelectDispMode assigns it.
        /// </summary>
        private short m_DispMode;
        /// <summary>
        /// Copy of lstSearch.Visible taken at the end of cbTitle_TextChanged; cbTitle_KeyDown reads
        /// it to decide whether Esc should hide the list.
        /// </summary>
        private bool m_VisibleSearchList;

        #region コンストラクタ

        /// <summary>
        /// Only builds the controls; no records are loaded until FormMain_Load.
        /// </summary>
        public FormMain()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        #endregion
        #region デストラクタ

        /// <summary>
        /// The container is disposed only on an explicit dispose and only when it was set; the base
        /// call always runs.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード
        //--------------------------------------------------------------
        // Windows フォーム デザイナで生成されたコード
        //--------------------------------------------------------------
        /// <summary>
        /// Windows フォーム デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.txtPass = new System.Windows.Forms.TextBox();
            this.btnOutputText = new System.Windows.Forms.Button();
            this.btnCreatePassword = new System.Windows.Forms.Button();
            this.lbCount = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.txtComment = new System.Windows.Forms.RichTextBox();
            this.txtRegistDate = new System.Windows.Forms.TextBox();
            this.btnInit = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnRegist = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbDisp2 = new System.Windows.Forms.RadioButton();
            this.rbDisp1 = new System.Windows.Forms.RadioButton();
            this.rbDisp0 = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.lbCapPass = new System.Windows.Forms.Label();
            this.txtId = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbCapId = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbTitle = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lstSearch = new System.Windows.Forms.ListBox();
            this.picCopyId = new System.Windows.Forms.PictureBox();
            this.picCopyPass = new System.Windows.Forms.PictureBox();
            this.picCopyOn = new System.Windows.Forms.PictureBox();
            this.picCopyOff = new System.Windows.Forms.PictureBox();
            this.txtPublicPassCount = new System.Windows.Forms.TextBox();
            this.lbStyleSearch = new System.Windows.Forms.Label();
            this.lbStyleReg = new System.Windows.Forms.Label();
            this.picBootPass = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.picPassOff = new System.Windows.Forms.PictureBox();
            this.picPassOn = new System.Windows.Forms.PictureBox();
            this.lbVersion = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCopyId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCopyPass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCopyOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCopyOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBootPass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPassOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPassOn)).BeginInit();
            this.SuspendLayout();
            // 
            // txtPass
            // 
            this.txtPass.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtPass.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtPass.Location = new System.Drawing.Point(27, 247);
            this.txtPass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPass.Name = "txtPass";
            this.txtPass.Size = new System.Drawing.Size(358, 28);
            this.txtPass.TabIndex = 5;
            // 
            // btnOutputText
            // 
            this.btnOutputText.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOutputText.Location = new System.Drawing.Point(272, 478);
            this.btnOutputText.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOutputText.Name = "btnOutputText";
            this.btnOutputText.Size = new System.Drawing.Size(110, 40);
            this.btnOutputText.TabIndex = 14;
            this.btnOutputText.Text = "テキスト出力";
            this.btnOutputText.UseVisualStyleBackColor = true;
            this.btnOutputText.Click += new System.EventHandler(this.btnOutputText_Click);
            // 
            // btnCreatePassword
            // 
            this.btnCreatePassword.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCreatePassword.Location = new System.Drawing.Point(218, 212);
            this.btnCreatePassword.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCreatePassword.Name = "btnCreatePassword";
            this.btnCreatePassword.Size = new System.Drawing.Size(112, 32);
            this.btnCreatePassword.TabIndex = 4;
            this.btnCreatePassword.Text = "パスワード発行";
            this.btnCreatePassword.UseVisualStyleBackColor = true;
            this.btnCreatePassword.Click += new System.EventHandler(this.btnCreatePassword_Click);
            // 
            // lbCount
            // 
            this.lbCount.AutoSize = true;
            this.lbCount.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lbCount.Location = new System.Drawing.Point(412, 63);
            this.lbCount.Name = "lbCount";
            this.lbCount.Size = new System.Drawing.Size(47, 17);
            this.lbCount.TabIndex = 42;
            this.lbCount.Text = "登録数";
            // 
            // lbStatus
            // 
            this.lbStatus.AutoSize = true;
            this.lbStatus.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbStatus.ForeColor = System.Drawing.Color.SteelBlue;
            this.lbStatus.Location = new System.Drawing.Point(31, 448);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(58, 17);
            this.lbStatus.TabIndex = 41;
            this.lbStatus.Text = "ステータス";
            // 
            // btnDelete
            // 
            this.btnDelete.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDelete.Location = new System.Drawing.Point(160, 478);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 40);
            this.btnDelete.TabIndex = 13;
            this.btnDelete.Text = "削除する";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // txtComment
            // 
            this.txtComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtComment.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtComment.Location = new System.Drawing.Point(27, 332);
            this.txtComment.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(358, 111);
            this.txtComment.TabIndex = 9;
            this.txtComment.Text = "";
            // 
            // txtRegistDate
            // 
            this.txtRegistDate.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtRegistDate.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtRegistDate.Location = new System.Drawing.Point(89, 6);
            this.txtRegistDate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtRegistDate.Name = "txtRegistDate";
            this.txtRegistDate.Size = new System.Drawing.Size(182, 24);
            this.txtRegistDate.TabIndex = 10;
            this.txtRegistDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnInit
            // 
            this.btnInit.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnInit.Location = new System.Drawing.Point(347, 6);
            this.btnInit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnInit.Name = "btnInit";
            this.btnInit.Size = new System.Drawing.Size(112, 32);
            this.btnInit.TabIndex = 11;
            this.btnInit.Text = "入力クリア";
            this.btnInit.UseVisualStyleBackColor = true;
            this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(386, 478);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(74, 40);
            this.btnClose.TabIndex = 15;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRegist
            // 
            this.btnRegist.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnRegist.Location = new System.Drawing.Point(24, 472);
            this.btnRegist.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnRegist.Name = "btnRegist";
            this.btnRegist.Size = new System.Drawing.Size(130, 46);
            this.btnRegist.TabIndex = 12;
            this.btnRegist.Text = "登録する";
            this.btnRegist.UseVisualStyleBackColor = true;
            this.btnRegist.Click += new System.EventHandler(this.btnRegist_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbDisp2);
            this.panel1.Controls.Add(this.rbDisp1);
            this.panel1.Controls.Add(this.rbDisp0);
            this.panel1.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.panel1.Location = new System.Drawing.Point(152, 276);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(233, 36);
            this.panel1.TabIndex = 37;
            // 
            // rbDisp2
            // 
            this.rbDisp2.AutoSize = true;
            this.rbDisp2.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbDisp2.Location = new System.Drawing.Point(161, 6);
            this.rbDisp2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDisp2.Name = "rbDisp2";
            this.rbDisp2.Size = new System.Drawing.Size(54, 23);
            this.rbDisp2.TabIndex = 8;
            this.rbDisp2.TabStop = true;
            this.rbDisp2.Text = "全て";
            this.rbDisp2.UseVisualStyleBackColor = true;
            this.rbDisp2.CheckedChanged += new System.EventHandler(this.rbDisp2_CheckedChanged);
            // 
            // rbDisp1
            // 
            this.rbDisp1.AutoSize = true;
            this.rbDisp1.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbDisp1.Location = new System.Drawing.Point(87, 6);
            this.rbDisp1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDisp1.Name = "rbDisp1";
            this.rbDisp1.Size = new System.Drawing.Size(57, 23);
            this.rbDisp1.TabIndex = 7;
            this.rbDisp1.TabStop = true;
            this.rbDisp1.Text = "一部";
            this.rbDisp1.UseVisualStyleBackColor = true;
            this.rbDisp1.CheckedChanged += new System.EventHandler(this.rbDisp1_CheckedChanged);
            // 
            // rbDisp0
            // 
            this.rbDisp0.AutoSize = true;
            this.rbDisp0.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbDisp0.Location = new System.Drawing.Point(19, 6);
            this.rbDisp0.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbDisp0.Name = "rbDisp0";
            this.rbDisp0.Size = new System.Drawing.Size(55, 23);
            this.rbDisp0.TabIndex = 6;
            this.rbDisp0.TabStop = true;
            this.rbDisp0.Text = "隠す";
            this.rbDisp0.UseVisualStyleBackColor = true;
            this.rbDisp0.CheckedChanged += new System.EventHandler(this.rbDisp0_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(31, 306);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 20);
            this.label5.TabIndex = 35;
            this.label5.Text = "コメント";
            // 
            // lbCapPass
            // 
            this.lbCapPass.BackColor = System.Drawing.Color.DodgerBlue;
            this.lbCapPass.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbCapPass.Location = new System.Drawing.Point(30, 221);
            this.lbCapPass.Name = "lbCapPass";
            this.lbCapPass.Size = new System.Drawing.Size(84, 22);
            this.lbCapPass.TabIndex = 33;
            this.lbCapPass.Text = "パスワード";
            this.lbCapPass.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbCapPass.Click += new System.EventHandler(this.lbCapPass_Click);
            // 
            // txtId
            // 
            this.txtId.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtId.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtId.Location = new System.Drawing.Point(27, 167);
            this.txtId.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtId.Name = "txtId";
            this.txtId.Size = new System.Drawing.Size(432, 28);
            this.txtId.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.label3.Location = new System.Drawing.Point(36, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 17);
            this.label3.TabIndex = 29;
            this.label3.Text = "登録日";
            // 
            // lbCapId
            // 
            this.lbCapId.BackColor = System.Drawing.Color.DodgerBlue;
            this.lbCapId.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbCapId.Location = new System.Drawing.Point(35, 140);
            this.lbCapId.Name = "lbCapId";
            this.lbCapId.Size = new System.Drawing.Size(40, 22);
            this.lbCapId.TabIndex = 27;
            this.lbCapId.Text = "ID";
            this.lbCapId.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbCapId.Click += new System.EventHandler(this.lbCapId_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(31, 61);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 20);
            this.label1.TabIndex = 25;
            this.label1.Text = "タイトル";
            // 
            // cbTitle
            // 
            this.cbTitle.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cbTitle.FormattingEnabled = true;
            this.cbTitle.Location = new System.Drawing.Point(27, 87);
            this.cbTitle.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbTitle.Name = "cbTitle";
            this.cbTitle.Size = new System.Drawing.Size(432, 28);
            this.cbTitle.TabIndex = 0;
            this.cbTitle.SelectedIndexChanged += new System.EventHandler(this.cbTitle_SelectedIndexChanged);
            this.cbTitle.TextChanged += new System.EventHandler(this.cbTitle_TextChanged);
            this.cbTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbTitle_KeyDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.label6.Location = new System.Drawing.Point(367, 63);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 17);
            this.label6.TabIndex = 45;
            this.label6.Text = "登録数";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(334, 208);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 17);
            this.label7.TabIndex = 47;
            this.label7.Text = "(ケタ数)";
            // 
            // lstSearch
            // 
            this.lstSearch.BackColor = System.Drawing.Color.Snow;
            this.lstSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstSearch.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstSearch.FormattingEnabled = true;
            this.lstSearch.ItemHeight = 20;
            this.lstSearch.Location = new System.Drawing.Point(550, 32);
            this.lstSearch.Name = "lstSearch";
            this.lstSearch.Size = new System.Drawing.Size(400, 102);
            this.lstSearch.TabIndex = 1;
            this.lstSearch.Click += new System.EventHandler(this.lstSearch_Click);
            this.lstSearch.Enter += new System.EventHandler(this.lstSearch_Enter);
            this.lstSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstSearch_KeyDown);
            // 
            // picCopyId
            // 
            this.picCopyId.Image = ((System.Drawing.Image)(resources.GetObject("picCopyId.Image")));
            this.picCopyId.Location = new System.Drawing.Point(30, 101);
            this.picCopyId.Name = "picCopyId";
            this.picCopyId.Size = new System.Drawing.Size(150, 82);
            this.picCopyId.TabIndex = 51;
            this.picCopyId.TabStop = false;
            this.picCopyId.Click += new System.EventHandler(this.picCopyId_Click);
            // 
            // picCopyPass
            // 
            this.picCopyPass.Image = ((System.Drawing.Image)(resources.GetObject("picCopyPass.Image")));
            this.picCopyPass.Location = new System.Drawing.Point(28, 180);
            this.picCopyPass.Name = "picCopyPass";
            this.picCopyPass.Size = new System.Drawing.Size(150, 82);
            this.picCopyPass.TabIndex = 52;
            this.picCopyPass.TabStop = false;
            this.picCopyPass.Click += new System.EventHandler(this.picCopyPass_Click);
            // 
            // picCopyOn
            // 
            this.picCopyOn.Image = ((System.Drawing.Image)(resources.GetObject("picCopyOn.Image")));
            this.picCopyOn.Location = new System.Drawing.Point(550, 288);
            this.picCopyOn.Name = "picCopyOn";
            this.picCopyOn.Size = new System.Drawing.Size(150, 82);
            this.picCopyOn.TabIndex = 53;
            this.picCopyOn.TabStop = false;
            this.picCopyOn.Visible = false;
            // 
            // picCopyOff
            // 
            this.picCopyOff.Image = ((System.Drawing.Image)(resources.GetObject("picCopyOff.Image")));
            this.picCopyOff.Location = new System.Drawing.Point(550, 376);
            this.picCopyOff.Name = "picCopyOff";
            this.picCopyOff.Size = new System.Drawing.Size(150, 82);
            this.picCopyOff.TabIndex = 54;
            this.picCopyOff.TabStop = false;
            this.picCopyOff.Visible = false;
            // 
            // txtPublicPassCount
            // 
            this.txtPublicPassCount.BackColor = System.Drawing.Color.White;
            this.txtPublicPassCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPublicPassCount.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtPublicPassCount.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtPublicPassCount.Location = new System.Drawing.Point(340, 227);
            this.txtPublicPassCount.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPublicPassCount.Name = "txtPublicPassCount";
            this.txtPublicPassCount.Size = new System.Drawing.Size(38, 17);
            this.txtPublicPassCount.TabIndex = 3;
            this.txtPublicPassCount.Text = "10";
            this.txtPublicPassCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lbStyleSearch
            // 
            this.lbStyleSearch.BackColor = System.Drawing.Color.ForestGreen;
            this.lbStyleSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbStyleSearch.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbStyleSearch.ForeColor = System.Drawing.Color.White;
            this.lbStyleSearch.Location = new System.Drawing.Point(143, 54);
            this.lbStyleSearch.Name = "lbStyleSearch";
            this.lbStyleSearch.Size = new System.Drawing.Size(36, 20);
            this.lbStyleSearch.TabIndex = 56;
            this.lbStyleSearch.Text = "検索";
            this.lbStyleSearch.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbStyleSearch.Click += new System.EventHandler(this.lbStyleSearch_Click);
            // 
            // lbStyleReg
            // 
            this.lbStyleReg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbStyleReg.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbStyleReg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lbStyleReg.Location = new System.Drawing.Point(105, 54);
            this.lbStyleReg.Name = "lbStyleReg";
            this.lbStyleReg.Size = new System.Drawing.Size(36, 20);
            this.lbStyleReg.TabIndex = 57;
            this.lbStyleReg.Text = "登録";
            this.lbStyleReg.Click += new System.EventHandler(this.lbStyleReg_Click);
            // 
            // picBootPass
            // 
            this.picBootPass.BackColor = System.Drawing.SystemColors.Control;
            this.picBootPass.Image = ((System.Drawing.Image)(resources.GetObject("picBootPass.Image")));
            this.picBootPass.Location = new System.Drawing.Point(399, 364);
            this.picBootPass.Name = "picBootPass";
            this.picBootPass.Size = new System.Drawing.Size(60, 60);
            this.picBootPass.TabIndex = 58;
            this.picBootPass.TabStop = false;
            this.picBootPass.Click += new System.EventHandler(this.picBootPass_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.ForeColor = System.Drawing.Color.DimGray;
            this.label2.Location = new System.Drawing.Point(391, 426);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 15);
            this.label2.TabIndex = 59;
            this.label2.Text = "起動パスワード";
            // 
            // picPassOff
            // 
            this.picPassOff.BackColor = System.Drawing.SystemColors.Control;
            this.picPassOff.Image = ((System.Drawing.Image)(resources.GetObject("picPassOff.Image")));
            this.picPassOff.Location = new System.Drawing.Point(550, 221);
            this.picPassOff.Name = "picPassOff";
            this.picPassOff.Size = new System.Drawing.Size(60, 60);
            this.picPassOff.TabIndex = 60;
            this.picPassOff.TabStop = false;
            // 
            // picPassOn
            // 
            this.picPassOn.BackColor = System.Drawing.Color.Gold;
            this.picPassOn.Image = ((System.Drawing.Image)(resources.GetObject("picPassOn.Image")));
            this.picPassOn.Location = new System.Drawing.Point(616, 221);
            this.picPassOn.Name = "picPassOn";
            this.picPassOn.Size = new System.Drawing.Size(60, 60);
            this.picPassOn.TabIndex = 61;
            this.picPassOn.TabStop = false;
            // 
            // lbVersion
            // 
            this.lbVersion.AutoSize = true;
            this.lbVersion.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbVersion.ForeColor = System.Drawing.Color.DarkGray;
            this.lbVersion.Location = new System.Drawing.Point(380, 535);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(79, 17);
            this.lbVersion.TabIndex = 62;
            this.lbVersion.Text = "ver 1.0.0.0";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 561);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.picPassOn);
            this.Controls.Add(this.picPassOff);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.picBootPass);
            this.Controls.Add(this.lbStyleReg);
            this.Controls.Add(this.lbStyleSearch);
            this.Controls.Add(this.txtPublicPassCount);
            this.Controls.Add(this.picCopyOff);
            this.Controls.Add(this.picCopyOn);
            this.Controls.Add(this.lstSearch);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.btnOutputText);
            this.Controls.Add(this.btnCreatePassword);
            this.Controls.Add(this.lbCount);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.txtRegistDate);
            this.Controls.Add(this.btnInit);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRegist);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lbCapPass);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbCapId);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbTitle);
            this.Controls.Add(this.picCopyId);
            this.Controls.Add(this.picCopyPass);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.Text = "ID 管理します";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCopyId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCopyPass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCopyOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCopyOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBootPass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPassOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPassOn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void btnInit_Click(object sender, System.EventArgs e)
        {
            ClearInputControls();

            // Reuses the register-style handler so that, after a clear, typing a new title no
            // longer brings up search matches; it sets its own status text, which the next line
            // replaces.
            lbStyleReg_Click(sender, e);

            lbStatus.Text = "入力項目をクリアしました。";
        }

        private void ClearInputControls()
        {
            // Rebuilding the combo box empties it first, so SelectedIndex drops to -1 and
            // CurrentPassWord returns "" until a title is picked again.
            DefinedComboIdData();
            cbTitle.Text = "";
            txtId.Text = "";
            txtPass.Text = "";

            // Zero-padded year/month/day, the same format FormMain_Load writes.
            txtRegistDate.Text = DateTime.Now.ToString("yyyy/MM/dd");
            txtComment.Text = "";

            lbStatus.Text = "";
        }

        /// <summary>
        /// Shows the titles found by pAdmin.SearchIdTitle under the combo box; the list is hidden
        /// first, so it stays hidden when the text is empty, the form is in register style or
        /// nothing matches.
        /// </summary>
        private void cbTitle_TextChanged(object sender, System.EventArgs e)
        {
            lstSearch.Visible = false;

            if (cbTitle.Text != "" && m_InputStyle == 0)
            {
                pAdmin.SearchIdTitle(cbTitle.Text);

                // Reads the matches from SearchIdData, which the call above is expected to have
                // refreshed for this text.
                if (pAdmin.SearchIdData.Count > 0)
                {
                    lstSearch.Items.Clear();

                    for (int i = 0; i < pAdmin.SearchIdData.Count; i++)
                    {
                        lstSearch.Items.Add(pAdmin.SearchIdData[i].strTitle);
                    }

                    lstSearch.Visible = true;
                }
            }

            // Saved after every change, so cbTitle_KeyDown sees the result of the last keystroke.
            m_VisibleSearchList = lstSearch.Visible;
        }

        private void cbTitle_KeyDown(object sender, KeyEventArgs e)
        {
            // With no list showing, keys pass through untouched.
            if (m_VisibleSearchList == false)
            {
                return;
            }

            switch (e.KeyData)
            {
                case Keys.Escape:
                    // [Esc] キー入力で、検索結果のリストボックスを非表示にします。
                    lstSearch.Visible = false;
                    cbTitle.Focus();
                   break;
          }
        }

        private void lstSearch_Click(object sender, System.EventArgs e)
        {
            SelectListSearchTitle();
        }

        private void lstSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // [enter] キー入力で検索結果を終了
            if (e.KeyData == Keys.Enter)
            {
                SelectListSearchTitle();
            }

            // [Esc] キー入力で、検索結果のリストボックスを非表示にします。
            if (e.KeyData == Keys.Escape)
            {
                lstSearch.Visible = false;
                cbTitle.Focus();
            }
        }

        /// <summary>
        /// Shared by the click and Enter paths; copies the highlighted list entry into the combo
        /// box text.
        /// </summary>
        private void SelectListSearchTitle()
        {
            string strTitle = null;

            strTitle = lstSearch.Items[lstSearch.SelectedIndex].ToString(); 
            // Setting the text raises cbTitle_TextChanged, which may search again and reshow the
            // list, so the hide below has to come after this line.
            cbTitle.Text = strTitle;

            lstSearch.Visible = false;
            cbTitle.Focus();
        }

        private void lstSearch_Enter(object sender, System.EventArgs e)
        {
            // Entering the list highlights its first entry, so pressing Enter straight away picks
            // the top match.
            lstSearch.SelectedIndex = 0;        
        }


        /// <summary>
        /// Switches to register style, turning off search suggestions; the two labels swap colours
        /// so the green one marks the active style.
        /// </summary>
        private void lbStyleReg_Click(object sender, System.EventArgs e)
        {
            lbStyleReg.ForeColor = System.Drawing.Color.White;
            lbStyleReg.BackColor = System.Drawing.Color.ForestGreen;
            lbStyleSearch.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lbStyleSearch.BackColor = System.Drawing.SystemColors.Control;

            m_InputStyle = 1;

            lbStatus.Text = "登録スタイルになりました。";
        }

        /// <summary>
        /// Switches to search style, the mode FormMain_Load starts in.
        /// </summary>
        private void lbStyleSearch_Click(object sender, System.EventArgs e)
        {
            lbStyleSearch.ForeColor = System.Drawing.Color.White;
            lbStyleSearch.BackColor = System.Drawing.Color.ForestGreen;
            lbStyleReg.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            lbStyleReg.BackColor = System.Drawing.SystemColors.Control;

            m_InputStyle = 0;

            lbStatus.Text = "検索スタイルになりました。";
        }

        private void cbTitle_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SelectTitleChanged();
        }

        /// <summary>
        /// Loads the selected record into the inputs and resets the password view to fully masked.
        /// </summary>
        private void SelectTitleChanged()
        {
            int intSelIndex = 0;

            // パラメータ情報に書き換えます
            intSelIndex = cbTitle.SelectedIndex;
            // The combo index is used directly as the stIdData index, which holds because
            // DefinedComboIdData adds titles in stIdData order.
            txtRegistDate.Text = pAdmin.stIdData[intSelIndex].strRegDate;
            txtId.Text = pAdmin.stIdData[intSelIndex].strIdName;
            // SelectDispMode is also called directly because, when rbDisp0 is already checked,
            // setting Checked raises no event and txtPass would keep the previous record's text.
            rbDisp0.Checked = true;
            SelectDispMode(0);

            txtComment.Text = pAdmin.stIdData[intSelIndex].strComment;

            lbStatus.Text = "";
            lstSearch.Visible = false;

            // A newly selected record starts with neither copy marker lit.
            picCopyId.Image = picCopyOff.Image;
            picCopyPass.Image = picCopyOff.Image;
        }

        /// <summary>
        /// Builds the text for txtPass from a stored password according to m_DispMode; an empty
        /// password always gives "".
        /// </summary>
        private string DispPassword(string strPw)
        {
            string strDispPW = null;
            strDispPW = "";

            int intCount = strPw.Length;
            if (intCount == 0)
            {
                return strDispPW;
            }

            switch (m_DispMode)
            {
            // Example: "abc" becomes "***".
            case 0:
                // 全部を隠す
                for (int i = 0; i < intCount; i++)
                {
                    strDispPW = strDispPW + "*";
                }
                break;
            case 1:
                // 一部だけ隠す
                for (int i = 0; i < intCount; i++)
                {
                    // Even positions stay visible and odd ones are masked, so "abcdef" becomes
                    // "a*c*e*" and "abcde" becomes "a*c*e".
                    if (i % 2 != 0)
                    {
                        strDispPW = strDispPW + "*";
                    }
                    else
                    {
                        strDispPW = strDispPW + strPw.Substring(i, 1);
                    }
                }
                break;
            case 2:
                // 隠さない
                strDispPW = strPw;
                break;
            }

            return strDispPW;
        }

        private void rbDisp0_CheckedChanged(object sender, System.EventArgs e)
        {
            SelectDispMode(0);
        }

        private void rbDisp1_CheckedChanged(object sender, System.EventArgs e)
        {
            SelectDispMode(1);
        }

        private void rbDisp2_CheckedChanged(object sender, System.EventArgs e)
        {
            SelectDispMode(2);
        }

        /// <summary>
        /// Re-renders the selected record's stored password, not whatever txtPass held before, so
        /// switching modes throws away edits that are not registered.
        /// </summary>
        private void SelectDispMode(int intMode)
        {
            m_DispMode = (short)intMode;
            txtPass.Text = DispPassword(CurrentPassWord());
            txtPass.Enabled = true;
            // In the masked modes the box is disabled, so masked text cannot be edited and later
            // registered as the password.
            if (intMode == 0 || intMode == 1)
            {
                txtPass.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the stored password of the selected record, or "" when no title is selected.
        /// </summary>
        private string CurrentPassWord()
        {
            string strPass = null;
            strPass = "";

            int intSelIndex = cbTitle.SelectedIndex;
            if (intSelIndex == -1)
            {
                return strPass;
            }

            strPass = pAdmin.stIdData[intSelIndex].strPassWord;
            return strPass;
        }

        /// <summary>
        /// Fills txtPass with a random alphanumeric password whose length is taken from
        /// txtPublicPassCount.
        /// </summary>
        private void btnCreatePassword_Click(object sender, System.EventArgs e)
        {
            byte b1 = 0;
            bool OKflg = false;
            string strPassWord = null;
            strPassWord = "";

            System.Security.Cryptography.RandomNumberGenerator r = System.Security.Cryptography.RandomNumberGenerator.Create();
            byte[] pRnd = new byte[1];
            byte[] pBuf = null;

            // 表示状態を強制的に「全部表示」にする
            if (!rbDisp2.Checked)
                rbDisp2.Checked = true;

            int intCount = 0;

            // Non-numeric text such as "abc" or "" stops here with a message and leaves txtPass
            // unchanged.
            if (int.TryParse(txtPublicPassCount.Text, out intCount) == false)
            {
                MessageBox.Show(
                    "ケタ数には数字を入力(半角)します.",
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                    );
                return;
            }

            // Zero or negative counts such as "-3" are refused.
            if (intCount <= 0)
            {
                MessageBox.Show("ケタ数には0以上の数字を入力(半角)します.",
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                    );
                return;
            }

            // Stored in pAdmin, which FormMain_Load reads back to pre-fill the count box.
            pAdmin.intPassChar = intCount;
            pBuf = new byte[pAdmin.intPassChar];

            for (int i = 0; i < pAdmin.intPassChar; i++)
            {
                OKflg = false;
                do
                {
                    //ランダムな 1 バイトを取得し、英数字の範囲なら採用する
                    r.GetBytes(pRnd);
                    b1 = pRnd[0];
                    // Rejection sampling: a byte is kept only if it is an ASCII digit (48 to 57),
                    // upper-case letter (65 to 90) or lower-case letter (97 to 122). For example,
                    // 65 is kept as 'A', while 200 is dropped and a new byte is drawn. 62 of the
                    // 256 byte values pass, so each character needs about four draws on average,
                    // and all 62 characters are equally likely.
                    if (47 < b1 && b1 < 58)
                        OKflg = true;
                    else if (64 < b1 && b1 < 91)
                        OKflg = true;
                    else if (96 < b1 && b1 < 123)
                        OKflg = true;
                } while (!OKflg);

                pBuf[i] = b1;
            }

            strPassWord = System.Text.Encoding.ASCII.GetString(pBuf);
            // Assigned last, because switching to show-all above runs SelectDispMode(2), which
            // reloads txtPass with the stored password and would overwrite an earlier result.
            txtPass.Text = strPassWord;
        }

        private void btnRegist_Click(object sender, System.EventArgs e)
        {
            CIdData stData = null;
            stData = new CIdData();

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // 登録時は必ずパスワード表示を「全てを表示」にする
            if (m_DispMode != 2)
            {
                // In modes 0 and 1 txtPass holds masked text, which must not be saved. Switching
                // reloads the stored password for the selected title, or "" when none is selected.
                // Only in mode 2 are typed or generated values kept.
                SelectDispMode(2);
            }

            stData.strTitle = cbTitle.Text;
            stData.strRegDate = txtRegistDate.Text;
            stData.strIdName = txtId.Text;
            stData.strPassWord = txtPass.Text;
            stData.strComment = txtComment.Text;
            // What AddIdData does with a title that already exists is decided inside CAdmin.
            pAdmin.AddIdData(stData);

            // The combo box is rebuilt before writing, and the selection is cleared until the loop
            // below sets it again.
            DefinedComboIdData();

            pAdmin.WriteIdAdmins();

            // 登録した内容を再表示します。
            for (int i = 0; i < pAdmin.IdDataCount; i++)
            {
                // Selects the first record whose title matches; setting SelectedIndex raises
                // SelectTitleChanged, which reloads the inputs and masks the password again.
                if (pAdmin.stIdData[i].strTitle == stData.strTitle)
                {
                    cbTitle.SelectedIndex = i;
                    break;
                }
            }

            lbStatus.Text = "『 " + stData.strTitle + " 』 を登録しました。";

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Rebuilds the combo box from stIdData in index order, which keeps the item-to-record
        /// mapping used everywhere else, and shows the record count.
        /// </summary>
        private void DefinedComboIdData()
        {
            cbTitle.Items.Clear();

            for (int i = 0; i < pAdmin.IdDataCount; i++)
            {
                cbTitle.Items.Add(pAdmin.stIdData[i].strTitle);
            }

            lbCount.Text = pAdmin.IdDataCount.ToString();
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            string strTitle = null;
            DialogResult result;
            int intIndex;

            // The index is taken before the dialog, so it names the record the user confirmed.
            intIndex = cbTitle.SelectedIndex;
            if (intIndex == -1)
            {
                return;
            }

            strTitle = cbTitle.Text;

            result = DialogResult.None;
            result = MessageBox.Show(
                "『 " + strTitle + " 』 を削除します。よろしいですか？",
                "ID 管理しよう！",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
                );

            // Only No cancels; Yes continues with the delete.
            if (result == DialogResult.No)
            {
                return;
            }

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            pAdmin.DelIdData(intIndex);

            DefinedComboIdData();

            pAdmin.InitialCfgFile();
            pAdmin.WriteIdAdmins();

            // Clears the inputs and status text, which is why the status message is set after this
            // call.
            ClearInputControls();

            lbStatus.Text = "『 " + strTitle + " 』 を削除しました。";

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Exports every record, passwords included, in readable form to a text file next to the
        /// running program, after a boot-password dialog and a confirmation.
        /// </summary>
        private void btnOutputText_Click(object sender, System.EventArgs e)
        {
            StreamWriter pSW = null;
            int i = 0;

            FormPass pPassForm = null;
            pPassForm = new FormPass();

            pPassForm.InstanceFormPass(pAdmin);
            pPassForm.LoadMode = CAdmin.EnumMode.ModeBoot;
            pPassForm.ShowDialog();

            // FormPass opened in ModeBoot sets PermitFlag; when it is false, nothing is written.
            if (!pPassForm.PermitFlag)
            {
                MessageBox.Show
                    ("起動パスワードが違います.",
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation
                    );
                return;
            }

            DialogResult result = DialogResult.None;
            result = MessageBox.Show
                ("全データをテキストに書き出します。よろしいですか？",
                this.Text,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
                );

            if (result == DialogResult.No)
            {
                return;
            }

            string strDir = null;
            string strFilePath = null;

            // The file sits in the folder of the entry assembly and is named ID管理.txt.
            strDir = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            strFilePath = strDir + @"\ID管理.txt";

            // With append set to false, an existing file of that name is overwritten.
            pSW = new StreamWriter(strFilePath, false);

            // 出力日時は 24 時間表記
            pSW.WriteLine("** ID管理 全データ **    " + DateTime.Now.ToString("yyyy/MM/dd HH:mm") + "\n");
            // The header line above ends with an extra \n, so a blank line comes before this
            // separator.
            pSW.WriteLine("-------------------------------------------------------------------");

            // Each record takes five lines: the title with its registration date, the ID, the
            // password, the comment and a separator.
            for (i = 0; i < pAdmin.IdDataCount; i++)
            {
                pSW.WriteLine("タイトル：" + pAdmin.stIdData[i].strTitle + "    (" + pAdmin.stIdData[i].strRegDate + " 登録)");
                pSW.WriteLine("ID：" + pAdmin.stIdData[i].strIdName);
                pSW.WriteLine("パスワード：" + pAdmin.stIdData[i].strPassWord);
                pSW.WriteLine("コメント：" + pAdmin.stIdData[i].strComment);
                pSW.WriteLine("-------------------------------------------------------------------");
            }

            pSW.Close();

            if (pSW != null) { pSW.Dispose(); }

            lbStatus.Text = "『 ID管理.txt 』 テキストに全データを出力しました。";

            MessageBox.Show
                ("テキストに全データの情報を書き出しました。情報管理には十分お気をつけください。",
                this.Text,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information
                );

            MessageBox.Show
                ("テキストは\n\n" + strFilePath + "  です。",
                this.Text,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information
                );
        }

        private void picCopyId_Click(object sender, System.EventArgs e)
        {
            CopyClipBoard("id");
        }

        private void lbCapId_Click(object sender, System.EventArgs e)
        {
            CopyClipBoard("id");
        }

        private void picCopyPass_Click(object sender, System.EventArgs e)
        {
            CopyClipBoard("pass");
        }

        private void lbCapPass_Click(object sender, System.EventArgs e)
        {
            CopyClipBoard("pass");
        }

        /// <summary>
        /// strObj selects "id" or "pass"; any other value leaves the text empty, so nothing
        /// happens.
        /// </summary>
        private void CopyClipBoard(string strObj)
        {
            string strCopyStr = null;
            string strTitle = null;
            strCopyStr = "";
            strTitle = "";

            if (strObj == "id") 
            {
                strCopyStr = txtId.Text;
                strTitle = "ID";
            }
            else if (strObj == "pass") 
            { 
                // 全て表示のときは、発行や入力で変わった分も含めて表示中のパスワードをコピーします
                strCopyStr = (m_DispMode == 2) ? txtPass.Text : CurrentPassWord();
                strTitle = "パスワード";
            }

            // Nothing is copied and the copy images stay unchanged when the chosen text is empty,
            // including when a masked password has no title selected.
            if (strCopyStr == "")
            {
                return;
            }

            // Both markers are reset first so only the value just copied shows as lit.
            picCopyId.Image = picCopyOff.Image;
            picCopyPass.Image = picCopyOff.Image;
            if (strObj == "id")
            {
                picCopyId.Image = picCopyOn.Image;
            }
            else if (strObj == "pass")
            {
                picCopyPass.Image = picCopyOn.Image;
            }

            // Passing true keeps the text on the clipboard after the program exits.
            Clipboard.SetDataObject(strCopyStr, true);
            lbStatus.Text = strTitle + " をクリップボードにコピーしました。";
        }

        private void picBootPass_Click(object sender, System.EventArgs e)
        {
            // Highlighted while the password dialog is open and put back to normal on every path
            // out.
            picBootPass.Image = picPassOn.Image;
            picBootPass.BackColor = System.Drawing.Color.Gold;

            FormPass pPassForm = null;
            pPassForm = new FormPass();
            // Saved because the dialog in ModeSet may change pAdmin.bootPass, and a No answer
            // needs the old value restored.
            string strOldPass = pAdmin.bootPass;

            pPassForm.InstanceFormPass(pAdmin);
            pPassForm.LoadMode = CAdmin.EnumMode.ModeSet;
            pPassForm.ShowDialog();

            // If PermitFlag is true and the user answers No, the previous password is put back and
            // nothing is saved; otherwise WriteAdminParam runs, also when PermitFlag is false.
            if (pPassForm.PermitFlag)
            {
                System.Windows.Forms.DialogResult result = DialogResult.None;
                result = MessageBox.Show
                    (null,
                    "起動パスワードを変更します.  よろしいですか？",
                    this.Text,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question
                    );

                if (result == DialogResult.No)
                {
                    pAdmin.bootPass = strOldPass;
                    picBootPass.Image = picPassOff.Image;
                    picBootPass.BackColor = System.Drawing.SystemColors.Control;
                    return;
                }
            }

            pAdmin.WriteAdminParam();

            picBootPass.Image = picPassOff.Image;
            picBootPass.BackColor = System.Drawing.SystemColors.Control;
        }

        private string GetVersionInfo()
        {
            string strVersion = null;

            string strDefault = "-.-.-.-";
            string strApplicationDir;
            string strPath = null;
            FileVersionInfo vis = null;
            string strVer = null;

            strApplicationDir = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            strPath = strApplicationDir + "\\IdAdmin.exe";

            if (!System.IO.File.Exists(strPath))
            {
                strVersion = strDefault;
                return strVersion;
            }

            vis = FileVersionInfo.GetVersionInfo(strPath);
            strVer = vis.FileVersion;

            if (string.IsNullOrEmpty(strVer))
            {
                strVersion = strDefault;
                return strVersion;
            }

            strVersion = strVer;

            return strVersion;
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void FormMain_Load(object sender, System.EventArgs e)
        {
            // Records are read before anything else so that every call below can use pAdmin.
            pAdmin = new CAdmin();

            pAdmin.ReadIdAdmins();

            DefinedComboIdData();

            // 登録日付を自動記入
            txtRegistDate.Text = DateTime.Now.ToString("yyyy/MM/dd");

            // The form starts in search style with the password fully masked.
            lbStyleSearch_Click(sender, e);
            rbDisp0.Checked = true;
            SelectDispMode(0);

            picCopyId.Image = picCopyOff.Image;
            picCopyPass.Image = picCopyOff.Image;

            // パスワードのケタ数は前回値を入れておく
            txtPublicPassCount.Text = pAdmin.intPassChar.ToString();

            lbStatus.Text = "";

            // lstSearch is designed at x 550 and moved here under the title combo box, so it drops
            // down over the ID area while it is shown.
            // lstSearch and txtPass are brought to the front, so both are drawn over the copy pictures.
            System.Drawing.Point pt = new System.Drawing.Point(27, 114);
            lstSearch.Location = pt;
            lstSearch.BringToFront();
            txtPass.BringToFront();
            lstSearch.Visible = false;

            picBootPass.Image = picPassOff.Image;
            picBootPass.BackColor = System.Drawing.SystemColors.Control;

            // Replaces the designer size of 692 by 561, so controls placed at x 550 or beyond lie
            // outside the window.
            System.Drawing.Size size = new System.Drawing.Size(500, 600);
            Size = size;

            // Restores the position saved by FormMain_FormClosing.
            Top = pAdmin.fTop;
            Left = pAdmin.fLeft;

            lbVersion.Text = "ver " + GetVersionInfo();

            m_VisibleSearchList = false;
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            pAdmin.fTop = Top;
            pAdmin.fLeft = Left;
            // The position is written on every close, so the next start reopens the window where
            // it was.
            pAdmin.WriteAdminParam();

            // Application.Exit ends the whole message loop, so closing this form shuts down the
            // application together with any other open forms. The closing that Application.Exit
            // raises on this form again does not call it a second time.
            if (e.CloseReason != CloseReason.ApplicationExitCall)
            {
                Application.Exit();
            }
        }
    }
}
