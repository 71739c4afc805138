/*
 * Lets the current user create or change a password through a PasswordControl instance. The
 * constructor reads the password state and the default-password status. It picks create mode only
 * when all four returned flags are true, and modify mode otherwise. Load hides the old-password
 * row in create mode, and the three text boxes share one rule for enabling OK. The OK handler
 * verifies the old or default password, checks the new one against the rules and its repeat, saves
 * it, then sets DialogResult to OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sony.PELVOVAN.Utility.DRSU
{
	/// <summary>
	/// Summary description for PasswordSetForm.
	/// </summary>
	public class PasswordSetForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Passed to IsInputDefaultPswCorrect in create mode, where no old password is typed.
		/// </summary>
		public const string DEFAULT_PSW = "SONYVAIO";

        private System.Windows.Forms.Label labelInputOldPsw;
        private System.Windows.Forms.Label labelInputNewPsw;
        private System.Windows.Forms.Label labelInputNewPswAgain;
        private System.Windows.Forms.TextBox textBoxOldPsw;
        private System.Windows.Forms.TextBox textBoxNewPsw;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TextBox textBoxNewPswAgain;
        private System.Windows.Forms.Button buttonCancle;
		/// <summary>
		/// Set once in the constructor; Load, the OK handler and every text-change handler branch
		/// on it.
		/// </summary>
		private tagPswSetFormType m_pswSetFormType;

		private System.Windows.Forms.LinkLabel linkLabelPswRule;
		private System.Windows.Forms.Label labelCreatePsw;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Every read and write of password state in this form goes through this instance.
        /// </summary>
        private PasswordControl m_ralvirixPswCtrl = new PasswordControl();

		/// <summary>
		/// These public flags are filled by the constructor's two calls, so callers can read them
		/// after construction.
		/// </summary>
		public bool m_bCurPswExisted = false; // 当前密码是否已存在
		public bool m_bDefPswExisted = false; // 默认密码是否已存在
		public bool m_bPswUsedValid = false; // 是否需要密码是否需要作用于当前用户
		public bool m_bDefPswUsedEnabled = false; // 默认密码是否可用

		/// <summary>
		/// Created on the first link click, then reused by later clicks and by Activated.
		/// </summary>
		private PasswordRuleForm m_pswRuleForm = null;

		public PasswordSetForm(bool bCenterScreen)
		{
			InitializeComponent();

			// 获取是否已设置密码
			m_ralvirixPswCtrl.GetCurrentUserPswState(out m_bCurPswExisted,
												  out m_bDefPswExisted);
			// 判断密码认证是否需要作用于当前窗口
			m_ralvirixPswCtrl.GetDefaultPswUsedStatus(out m_bPswUsedValid,
												  out m_bDefPswUsedEnabled);

			// Example: if any one flag is false, such as the default password not being in use,
			// the form opens in modify mode and asks for the old password.
			if(m_bCurPswExisted && m_bDefPswExisted && 
			   m_bPswUsedValid && m_bDefPswUsedEnabled) 
			{
				m_pswSetFormType = tagPswSetFormType.CREATE_FORM_TYPE; // 当前密码和默认密码均存在
				// InitializeComponent has already set StartPosition from resources, so this
				// override must come after it; modify mode keeps the resource value.
				if(bCenterScreen)	// 当前密码不存在设置画面居中
				{
					this.StartPosition = FormStartPosition.CenterScreen;
				}
			} 
			else 
			{
				m_pswSetFormType = tagPswSetFormType.MODIFIED_FORM_TYPE; // 当前密码或者默认密码不存在
			}

		}


		/// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PasswordSetForm));
            this.labelInputOldPsw = new System.Windows.Forms.Label();
            this.labelInputNewPsw = new System.Windows.Forms.Label();
            this.labelInputNewPswAgain = new System.Windows.Forms.Label();
            this.textBoxOldPsw = new System.Windows.Forms.TextBox();
            this.textBoxNewPsw = new System.Windows.Forms.TextBox();
            this.textBoxNewPswAgain = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancle = new System.Windows.Forms.Button();
            this.linkLabelPswRule = new System.Windows.Forms.LinkLabel();
            this.labelCreatePsw = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelInputOldPsw
            // 
            this.labelInputOldPsw.AccessibleDescription = resources.GetString("labelInputOldPsw.AccessibleDescription");
            this.labelInputOldPsw.AccessibleName = resources.GetString("labelInputOldPsw.AccessibleName");
            this.labelInputOldPsw.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelInputOldPsw.Anchor")));
            this.labelInputOldPsw.AutoSize = ((bool)(resources.GetObject("labelInputOldPsw.AutoSize")));
            this.labelInputOldPsw.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelInputOldPsw.Dock")));
            this.labelInputOldPsw.Enabled = ((bool)(resources.GetObject("labelInputOldPsw.Enabled")));
            this.labelInputOldPsw.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelInputOldPsw.Font = ((System.Drawing.Font)(resources.GetObject("labelInputOldPsw.Font")));
            this.labelInputOldPsw.Image = ((System.Drawing.Image)(resources.GetObject("labelInputOldPsw.Image")));
            this.labelInputOldPsw.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelInputOldPsw.ImageAlign")));
            this.labelInputOldPsw.ImageIndex = ((int)(resources.GetObject("labelInputOldPsw.ImageIndex")));
            this.labelInputOldPsw.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelInputOldPsw.ImeMode")));
            this.labelInputOldPsw.Location = ((System.Drawing.Point)(resources.GetObject("labelInputOldPsw.Location")));
            this.labelInputOldPsw.Name = "labelInputOldPsw";
            this.labelInputOldPsw.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelInputOldPsw.RightToLeft")));
            this.labelInputOldPsw.Size = ((System.Drawing.Size)(resources.GetObject("labelInputOldPsw.Size")));
            this.labelInputOldPsw.TabIndex = ((int)(resources.GetObject("labelInputOldPsw.TabIndex")));
            this.labelInputOldPsw.Text = resources.GetString("labelInputOldPsw.Text");
            this.labelInputOldPsw.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelInputOldPsw.TextAlign")));
            this.labelInputOldPsw.Visible = ((bool)(resources.GetObject("labelInputOldPsw.Visible")));
            // 
            // labelInputNewPsw
            // 
            this.labelInputNewPsw.AccessibleDescription = resources.GetString("labelInputNewPsw.AccessibleDescription");
            this.labelInputNewPsw.AccessibleName = resources.GetString("labelInputNewPsw.AccessibleName");
            this.labelInputNewPsw.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelInputNewPsw.Anchor")));
            this.labelInputNewPsw.AutoSize = ((bool)(resources.GetObject("labelInputNewPsw.AutoSize")));
            this.labelInputNewPsw.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelInputNewPsw.Dock")));
            this.labelInputNewPsw.Enabled = ((bool)(resources.GetObject("labelInputNewPsw.Enabled")));
            this.labelInputNewPsw.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelInputNewPsw.Font = ((System.Drawing.Font)(resources.GetObject("labelInputNewPsw.Font")));
            this.labelInputNewPsw.Image = ((System.Drawing.Image)(resources.GetObject("labelInputNewPsw.Image")));
            this.labelInputNewPsw.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelInputNewPsw.ImageAlign")));
            this.labelInputNewPsw.ImageIndex = ((int)(resources.GetObject("labelInputNewPsw.ImageIndex")));
            this.labelInputNewPsw.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelInputNewPsw.ImeMode")));
            this.labelInputNewPsw.Location = ((System.Drawing.Point)(resources.GetObject("labelInputNewPsw.Location")));
            this.labelInputNewPsw.Name = "labelInputNewPsw";
            this.labelInputNewPsw.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelInputNewPsw.RightToLeft")));
            this.labelInputNewPsw.Size = ((System.Drawing.Size)(resources.GetObject("labelInputNewPsw.Size")));
            this.labelInputNewPsw.TabIndex = ((int)(resources.GetObject("labelInputNewPsw.TabIndex")));
            this.labelInputNewPsw.Text = resources.GetString("labelInputNewPsw.Text");
            this.labelInputNewPsw.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelInputNewPsw.TextAlign")));
            this.labelInputNewPsw.Visible = ((bool)(resources.GetObject("labelInputNewPsw.Visible")));
            // 
            // labelInputNewPswAgain
            // 
            this.labelInputNewPswAgain.AccessibleDescription = resources.GetString("labelInputNewPswAgain.AccessibleDescription");
            this.labelInputNewPswAgain.AccessibleName = resources.GetString("labelInputNewPswAgain.AccessibleName");
            this.labelInputNewPswAgain.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelInputNewPswAgain.Anchor")));
            this.labelInputNewPswAgain.AutoSize = ((bool)(resources.GetObject("labelInputNewPswAgain.AutoSize")));
            this.labelInputNewPswAgain.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelInputNewPswAgain.Dock")));
            this.labelInputNewPswAgain.Enabled = ((bool)(resources.GetObject("labelInputNewPswAgain.Enabled")));
            this.labelInputNewPswAgain.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelInputNewPswAgain.Font = ((System.Drawing.Font)(resources.GetObject("labelInputNewPswAgain.Font")));
            this.labelInputNewPswAgain.Image = ((System.Drawing.Image)(resources.GetObject("labelInputNewPswAgain.Image")));
            this.labelInputNewPswAgain.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelInputNewPswAgain.ImageAlign")));
            this.labelInputNewPswAgain.ImageIndex = ((int)(resources.GetObject("labelInputNewPswAgain.ImageIndex")));
            this.labelInputNewPswAgain.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelInputNewPswAgain.ImeMode")));
            this.labelInputNewPswAgain.Location = ((System.Drawing.Point)(resources.GetObject("labelInputNewPswAgain.Location")));
            this.labelInputNewPswAgain.Name = "labelInputNewPswAgain";
            this.labelInputNewPswAgain.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelInputNewPswAgain.RightToLeft")));
            this.labelInputNewPswAgain.Size = ((System.Drawing.Size)(resources.GetObject("labelInputNewPswAgain.Size")));
            this.labelInputNewPswAgain.TabIndex = ((int)(resources.GetObject("labelInputNewPswAgain.TabIndex")));
            this.labelInputNewPswAgain.Text = resources.GetString("labelInputNewPswAgain.Text");
            this.labelInputNewPswAgain.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelInputNewPswAgain.TextAlign")));
            this.labelInputNewPswAgain.Visible = ((bool)(resources.GetObject("labelInputNewPswAgain.Visible")));
            // 
            // textBoxOldPsw
            // 
            this.textBoxOldPsw.AccessibleDescription = resources.GetString("textBoxOldPsw.AccessibleDescription");
            this.textBoxOldPsw.AccessibleName = resources.GetString("textBoxOldPsw.AccessibleName");
            this.textBoxOldPsw.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxOldPsw.Anchor")));
            this.textBoxOldPsw.AutoSize = ((bool)(resources.GetObject("textBoxOldPsw.AutoSize")));
            this.textBoxOldPsw.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxOldPsw.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxOldPsw.BackgroundImage")));
            this.textBoxOldPsw.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxOldPsw.Dock")));
            this.textBoxOldPsw.Enabled = ((bool)(resources.GetObject("textBoxOldPsw.Enabled")));
            this.textBoxOldPsw.Font = ((System.Drawing.Font)(resources.GetObject("textBoxOldPsw.Font")));
            this.textBoxOldPsw.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxOldPsw.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxOldPsw.ImeMode")));
            this.textBoxOldPsw.Location = ((System.Drawing.Point)(resources.GetObject("textBoxOldPsw.Location")));
            this.textBoxOldPsw.MaxLength = ((int)(resources.GetObject("textBoxOldPsw.MaxLength")));
            this.textBoxOldPsw.Multiline = ((bool)(resources.GetObject("textBoxOldPsw.Multiline")));
            this.textBoxOldPsw.Name = "textBoxOldPsw";
            this.textBoxOldPsw.PasswordChar = ((char)(resources.GetObject("textBoxOldPsw.PasswordChar")));
            this.textBoxOldPsw.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxOldPsw.RightToLeft")));
            this.textBoxOldPsw.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxOldPsw.ScrollBars")));
            this.textBoxOldPsw.Size = ((System.Drawing.Size)(resources.GetObject("textBoxOldPsw.Size")));
            this.textBoxOldPsw.TabIndex = ((int)(resources.GetObject("textBoxOldPsw.TabIndex")));
            this.textBoxOldPsw.Text = resources.GetString("textBoxOldPsw.Text");
            this.textBoxOldPsw.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxOldPsw.TextAlign")));
            this.textBoxOldPsw.Visible = ((bool)(resources.GetObject("textBoxOldPsw.Visible")));
            this.textBoxOldPsw.WordWrap = ((bool)(resources.GetObject("textBoxOldPsw.WordWrap")));
            this.textBoxOldPsw.TextChanged += new System.EventHandler(this.OnInputOldPswTextBoxChanged);
            // 
            // textBoxNewPsw
            // 
            this.textBoxNewPsw.AccessibleDescription = resources.GetString("textBoxNewPsw.AccessibleDescription");
            this.textBoxNewPsw.AccessibleName = resources.GetString("textBoxNewPsw.AccessibleName");
            this.textBoxNewPsw.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxNewPsw.Anchor")));
            this.textBoxNewPsw.AutoSize = ((bool)(resources.GetObject("textBoxNewPsw.AutoSize")));
            this.textBoxNewPsw.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxNewPsw.BackgroundImage")));
            this.textBoxNewPsw.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxNewPsw.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxNewPsw.Dock")));
            this.textBoxNewPsw.Enabled = ((bool)(resources.GetObject("textBoxNewPsw.Enabled")));
            this.textBoxNewPsw.Font = ((System.Drawing.Font)(resources.GetObject("textBoxNewPsw.Font")));
            this.textBoxNewPsw.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxNewPsw.ImeMode")));
            this.textBoxNewPsw.Location = ((System.Drawing.Point)(resources.GetObject("textBoxNewPsw.Location")));
            this.textBoxNewPsw.MaxLength = ((int)(resources.GetObject("textBoxNewPsw.MaxLength")));
            this.textBoxNewPsw.Multiline = ((bool)(resources.GetObject("textBoxNewPsw.Multiline")));
            this.textBoxNewPsw.Name = "textBoxNewPsw";
            this.textBoxNewPsw.PasswordChar = ((char)(resources.GetObject("textBoxNewPsw.PasswordChar")));
            this.textBoxNewPsw.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxNewPsw.RightToLeft")));
            this.textBoxNewPsw.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxNewPsw.ScrollBars")));
            this.textBoxNewPsw.Size = ((System.Drawing.Size)(resources.GetObject("textBoxNewPsw.Size")));
            this.textBoxNewPsw.TabIndex = ((int)(resources.GetObject("textBoxNewPsw.TabIndex")));
            this.textBoxNewPsw.Text = resources.GetString("textBoxNewPsw.Text");
            this.textBoxNewPsw.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxNewPsw.TextAlign")));
            this.textBoxNewPsw.Visible = ((bool)(resources.GetObject("textBoxNewPsw.Visible")));
            this.textBoxNewPsw.WordWrap = ((bool)(resources.GetObject("textBoxNewPsw.WordWrap")));
            this.textBoxNewPsw.TextChanged += new System.EventHandler(this.OnInputNewPswTextBoxChanged);
            // 
            // textBoxNewPswAgain
            // 
            this.textBoxNewPswAgain.AccessibleDescription = resources.GetString("textBoxNewPswAgain.AccessibleDescription");
            this.textBoxNewPswAgain.AccessibleName = resources.GetString("textBoxNewPswAgain.AccessibleName");
            this.textBoxNewPswAgain.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxNewPswAgain.Anchor")));
            this.textBoxNewPswAgain.AutoSize = ((bool)(resources.GetObject("textBoxNewPswAgain.AutoSize")));
            this.textBoxNewPswAgain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxNewPswAgain.BackgroundImage")));
            this.textBoxNewPswAgain.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxNewPswAgain.Dock")));
            this.textBoxNewPswAgain.Enabled = ((bool)(resources.GetObject("textBoxNewPswAgain.Enabled")));
            this.textBoxNewPswAgain.Font = ((System.Drawing.Font)(resources.GetObject("textBoxNewPswAgain.Font")));
            this.textBoxNewPswAgain.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxNewPswAgain.ImeMode")));
            this.textBoxNewPswAgain.Location = ((System.Drawing.Point)(resources.GetObject("textBoxNewPswAgain.Location")));
            this.textBoxNewPswAgain.MaxLength = ((int)(resources.GetObject("textBoxNewPswAgain.MaxLength")));
            this.textBoxNewPswAgain.Multiline = ((bool)(resources.GetObject("textBoxNewPswAgain.Multiline")));
            this.textBoxNewPswAgain.Name = "textBoxNewPswAgain";
            this.textBoxNewPswAgain.PasswordChar = ((char)(resources.GetObject("textBoxNewPswAgain.PasswordChar")));
            this.textBoxNewPswAgain.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxNewPswAgain.RightToLeft")));
            this.textBoxNewPswAgain.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxNewPswAgain.ScrollBars")));
            this.textBoxNewPswAgain.Size = ((System.Drawing.Size)(resources.GetObject("textBoxNewPswAgain.Size")));
            this.textBoxNewPswAgain.TabIndex = ((int)(resources.GetObject("textBoxNewPswAgain.TabIndex")));
            this.textBoxNewPswAgain.Text = resources.GetString("textBoxNewPswAgain.Text");
            this.textBoxNewPswAgain.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxNewPswAgain.TextAlign")));
            this.textBoxNewPswAgain.Visible = ((bool)(resources.GetObject("textBoxNewPswAgain.Visible")));
            this.textBoxNewPswAgain.WordWrap = ((bool)(resources.GetObject("textBoxNewPswAgain.WordWrap")));
            this.textBoxNewPswAgain.TextChanged += new System.EventHandler(this.OnInputNewPswAgainTextBoxChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
            this.buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
            this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
            this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
            this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
            this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
            this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
            this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
            this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
            this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
            this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
            this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
            this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
            this.buttonOK.Text = resources.GetString("buttonOK.Text");
            this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
            this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancle
            // 
            this.buttonCancle.AccessibleDescription = resources.GetString("buttonCancle.AccessibleDescription");
            this.buttonCancle.AccessibleName = resources.GetString("buttonCancle.AccessibleName");
            this.buttonCancle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancle.Anchor")));
            this.buttonCancle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancle.BackgroundImage")));
            this.buttonCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancle.Dock")));
            this.buttonCancle.Enabled = ((bool)(resources.GetObject("buttonCancle.Enabled")));
            this.buttonCancle.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancle.FlatStyle")));
            this.buttonCancle.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancle.Font")));
            this.buttonCancle.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancle.Image")));
            this.buttonCancle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancle.ImageAlign")));
            this.buttonCancle.ImageIndex = ((int)(resources.GetObject("buttonCancle.ImageIndex")));
            this.buttonCancle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancle.ImeMode")));
            this.buttonCancle.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancle.Location")));
            this.buttonCancle.Name = "buttonCancle";
            this.buttonCancle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancle.RightToLeft")));
            this.buttonCancle.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancle.Size")));
            this.buttonCancle.TabIndex = ((int)(resources.GetObject("buttonCancle.TabIndex")));
            this.buttonCancle.Text = resources.GetString("buttonCancle.Text");
            this.buttonCancle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancle.TextAlign")));
            this.buttonCancle.Visible = ((bool)(resources.GetObject("buttonCancle.Visible")));
            this.buttonCancle.Click += new System.EventHandler(this.buttonCancle_Click);
            // 
            // linkLabelPswRule
            // 
            this.linkLabelPswRule.AccessibleDescription = resources.GetString("linkLabelPswRule.AccessibleDescription");
            this.linkLabelPswRule.AccessibleName = resources.GetString("linkLabelPswRule.AccessibleName");
            this.linkLabelPswRule.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelPswRule.Anchor")));
            this.linkLabelPswRule.AutoSize = ((bool)(resources.GetObject("linkLabelPswRule.AutoSize")));
            this.linkLabelPswRule.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabelPswRule.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelPswRule.Dock")));
            this.linkLabelPswRule.Enabled = ((bool)(resources.GetObject("linkLabelPswRule.Enabled")));
            this.linkLabelPswRule.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.linkLabelPswRule.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelPswRule.Font")));
            this.linkLabelPswRule.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelPswRule.Image")));
            this.linkLabelPswRule.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelPswRule.ImageAlign")));
            this.linkLabelPswRule.ImageIndex = ((int)(resources.GetObject("linkLabelPswRule.ImageIndex")));
            this.linkLabelPswRule.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelPswRule.ImeMode")));
            this.linkLabelPswRule.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelPswRule.LinkArea")));
            this.linkLabelPswRule.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelPswRule.Location")));
            this.linkLabelPswRule.Name = "linkLabelPswRule";
            this.linkLabelPswRule.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelPswRule.RightToLeft")));
            this.linkLabelPswRule.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelPswRule.Size")));
            this.linkLabelPswRule.TabIndex = ((int)(resources.GetObject("linkLabelPswRule.TabIndex")));
            this.linkLabelPswRule.TabStop = true;
            this.linkLabelPswRule.Text = resources.GetString("linkLabelPswRule.Text");
            this.linkLabelPswRule.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelPswRule.TextAlign")));
            this.linkLabelPswRule.Visible = ((bool)(resources.GetObject("linkLabelPswRule.Visible")));
            this.linkLabelPswRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelPswRule_LinkClicked);
            // 
            // labelCreatePsw
            // 
            this.labelCreatePsw.AccessibleDescription = resources.GetString("labelCreatePsw.AccessibleDescription");
            this.labelCreatePsw.AccessibleName = resources.GetString("labelCreatePsw.AccessibleName");
            this.labelCreatePsw.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCreatePsw.Anchor")));
            this.labelCreatePsw.AutoSize = ((bool)(resources.GetObject("labelCreatePsw.AutoSize")));
            this.labelCreatePsw.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCreatePsw.Dock")));
            this.labelCreatePsw.Enabled = ((bool)(resources.GetObject("labelCreatePsw.Enabled")));
            this.labelCreatePsw.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelCreatePsw.Font = ((System.Drawing.Font)(resources.GetObject("labelCreatePsw.Font")));
            this.labelCreatePsw.Image = ((System.Drawing.Image)(resources.GetObject("labelCreatePsw.Image")));
            this.labelCreatePsw.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCreatePsw.ImageAlign")));
            this.labelCreatePsw.ImageIndex = ((int)(resources.GetObject("labelCreatePsw.ImageIndex")));
            this.labelCreatePsw.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCreatePsw.ImeMode")));
            this.labelCreatePsw.Location = ((System.Drawing.Point)(resources.GetObject("labelCreatePsw.Location")));
            this.labelCreatePsw.Name = "labelCreatePsw";
            this.labelCreatePsw.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCreatePsw.RightToLeft")));
            this.labelCreatePsw.Size = ((System.Drawing.Size)(resources.GetObject("labelCreatePsw.Size")));
            this.labelCreatePsw.TabIndex = ((int)(resources.GetObject("labelCreatePsw.TabIndex")));
            this.labelCreatePsw.Text = resources.GetString("labelCreatePsw.Text");
            this.labelCreatePsw.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCreatePsw.TextAlign")));
            this.labelCreatePsw.Visible = ((bool)(resources.GetObject("labelCreatePsw.Visible")));
            // 
            // PasswordSetForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.buttonCancle;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.labelCreatePsw);
            this.Controls.Add(this.linkLabelPswRule);
            this.Controls.Add(this.buttonCancle);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxNewPswAgain);
            this.Controls.Add(this.textBoxNewPsw);
            this.Controls.Add(this.textBoxOldPsw);
            this.Controls.Add(this.labelInputNewPswAgain);
            this.Controls.Add(this.labelInputNewPsw);
            this.Controls.Add(this.labelInputOldPsw);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "PasswordSetForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.PswSetForm_Load);
            this.Activated += new System.EventHandler(this.PswSetForm_Activated);
            this.ResumeLayout(false);

        }
        #endregion

        private void PswSetForm_Load(object sender, System.EventArgs e)
        {

			// OK starts disabled until the text-change handlers see the required boxes filled.
			this.buttonOK.Enabled = false;

			// Any TextChanged raised by clearing re-runs the enabling rule on empty text, which
			// keeps OK disabled.
			this.textBoxNewPsw.Text = "";
			this.textBoxNewPswAgain.Text = "";
			this.textBoxOldPsw.Text = "";

			// With the old-password row hidden, the enabling rule and the OK handler depend only
			// on the two new-password boxes.
			if(tagPswSetFormType.CREATE_FORM_TYPE == m_pswSetFormType) 
			{
				this.labelInputOldPsw.Enabled = false;
				this.textBoxOldPsw.Enabled    = false;
				this.textBoxOldPsw.Visible    = false;
				this.labelInputOldPsw.Visible = false;
				this.labelCreatePsw.Visible   = true;
			}

			if(tagPswSetFormType.MODIFIED_FORM_TYPE == m_pswSetFormType)
			{
				this.labelInputOldPsw.Visible = true;
			}

			if(tagPswSetFormType.INVALID_FORM_TYPE == m_pswSetFormType)
			{
				// Setting DialogResult on a modal form closes it with Abort once the handler
				// returns.
				this.DialogResult = DialogResult.Abort;
			}
		
		}

		/// <summary>
		/// 按“确认”按钮时，进行重新设置相关密码的处理
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Stays false unless the default or old password check passes; while false, nothing
			// below the mode checks runs.
			bool bRet = false;
			
			if (tagPswSetFormType.CREATE_FORM_TYPE == m_pswSetFormType) 
			{
				// 选择新建密码时，默认输入正确
				bRet = m_ralvirixPswCtrl.IsInputDefaultPswCorrect(DEFAULT_PSW);
				m_ralvirixPswCtrl.SetGuidData();
			}

			if (tagPswSetFormType.MODIFIED_FORM_TYPE == m_pswSetFormType)
			{
				// On a wrong old password, all three boxes are cleared and focus returns to the
				// old box.
				m_ralvirixPswCtrl.CheckCurrentUserPassword(textBoxOldPsw.Text, out bRet);

				if (!bRet)
				{
                    MessageBox.Show(StringTable.ERROR_PSW,
                                    StringTable.MSG_TITLE_NOTICE,
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Warning);

					this.textBoxOldPsw.Text = "";
					this.textBoxNewPsw.Text = "";
					this.textBoxNewPswAgain.Text = "";

					this.textBoxOldPsw.Focus();	
					return;
				}
			}

			// In create mode, a failed default check ends the click here with no message.
			if(bRet)
			{
				// 在输入正确的前提下再检查新密码是否符合关于密码的注册表设置
				bool bResult = true;
				m_ralvirixPswCtrl.CheckInputPswAccordToPswRule(textBoxNewPsw.Text, out bResult);
				
				// In create mode the hidden old box is empty, so this comparison only matters in
				// modify mode. There, old "abc1" with new "abc1" gets the rule message.
				if(this.textBoxNewPsw.Text == textBoxOldPsw.Text)
				{
					bResult = false;
				}

				if (!bResult) 
				{
					MessageBox.Show(StringTable.PSW_WRONG_RULE,
						StringTable.MSG_TITLE_NOTICE,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);

					this.textBoxNewPsw.Text = "";
					this.textBoxNewPswAgain.Text = "";

					this.textBoxNewPsw.Focus();	
					return;
				}

				// 在规则允许情况下再检测新密码两次输入是否一致
				if(this.textBoxNewPsw.Text != this.textBoxNewPswAgain.Text)
				{
					// Only the repeat box is cleared, so the accepted new password is kept.
					MessageBox.Show(StringTable.NEED_INPUT_SAME_PSW,
						StringTable.MSG_TITLE_NOTICE,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					
					this.textBoxNewPswAgain.Text = "";
					this.textBoxNewPswAgain.Focus();	
					return;
				}

				// Reached only after the old or default check, the rule check, the not-same check
				// and the match check all pass.
				if(m_ralvirixPswCtrl.SetCurrentUserPsw(this.textBoxNewPsw.Text)) 
				{
                    MessageBox.Show(StringTable.SUCCEED_SAVE_PSW,
                                    StringTable.MSG_TITLE_NOTICE,
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Information);

					// Closes the modal dialog. On a save failure, the form stays open with its
					// input intact.
					this.DialogResult = DialogResult.OK;

				} 
				else 
				{
                    MessageBox.Show(StringTable.FAIL_SAVE_PSW,
                                    StringTable.MSG_TITLE_NOTICE,
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Warning);
                }
			}
		}

		private void buttonCancle_Click(object sender, System.EventArgs e)
		{
            // The designer also makes this the CancelButton with DialogResult Cancel, so Escape
            // and a click both end with Cancel.
            Close();
		}

		private void linkLabelPswRule_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if(null == m_pswRuleForm)
			{
				m_pswRuleForm = new PasswordRuleForm();
				this.AddOwnedForm(m_pswRuleForm);
			}
			// A form closed after ShowDialog is hidden rather than disposed, so the same instance
			// can be shown again.
			m_pswRuleForm.ShowDialog(this);
		}

		/// <summary>
		/// All three text handlers apply the same rule: create mode needs both new boxes filled,
		/// modify mode needs all three. For example, in modify mode with the old box empty, OK
		/// stays disabled.
		/// </summary>
		private void OnInputNewPswTextBoxChanged(object sender, System.EventArgs e)
		{
			if(tagPswSetFormType.CREATE_FORM_TYPE == m_pswSetFormType) 
			{
				if(textBoxNewPsw.Text != "" && textBoxNewPswAgain.Text != "")
				{
					this.buttonOK.Enabled = true;
				} 
				else 
				{
					this.buttonOK.Enabled = false;
				}
			}

			if(tagPswSetFormType.MODIFIED_FORM_TYPE == m_pswSetFormType)
			{
				if(textBoxOldPsw.Text != "" && textBoxNewPsw.Text != "" && textBoxNewPswAgain.Text != "")
				{
					this.buttonOK.Enabled = true;
					return;
				} 
				else 
				{
					this.buttonOK.Enabled = false;
				}
			}
		}

		private void OnInputNewPswAgainTextBoxChanged(object sender, System.EventArgs e)
		{

			if(tagPswSetFormType.CREATE_FORM_TYPE == m_pswSetFormType) 
			{
				if(textBoxNewPsw.Text != "" && textBoxNewPswAgain.Text != "")
				{
					this.buttonOK.Enabled = true;
				} 
				else 
				{
					this.buttonOK.Enabled = false;
				}
			}

			if(tagPswSetFormType.MODIFIED_FORM_TYPE == m_pswSetFormType)
			{
				if(textBoxOldPsw.Text != "" && textBoxNewPsw.Text != "" && textBoxNewPswAgain.Text != "")
				{
					this.buttonOK.Enabled = true;
					return;
				} 
				else 
				{
					this.buttonOK.Enabled = false;
				}
			}

		}

		private void OnInputOldPswTextBoxChanged(object sender, System.EventArgs e)
		{

			if(tagPswSetFormType.CREATE_FORM_TYPE == m_pswSetFormType) 
			{
				if(textBoxNewPsw.Text != "" && textBoxNewPswAgain.Text != "")
				{
					this.buttonOK.Enabled = true;
				} 
				else 
				{
					this.buttonOK.Enabled = false;
				}
			}

			if(tagPswSetFormType.MODIFIED_FORM_TYPE == m_pswSetFormType)
			{
				if(textBoxOldPsw.Text != "" && textBoxNewPsw.Text != "" && textBoxNewPswAgain.Text != "")
				{
					this.buttonOK.Enabled = true;
					return;
				} 
				else 
				{
					this.buttonOK.Enabled = false;
				}
			}

		}

		/// <summary>
		/// Brings the rule form forward whenever this form is activated, once that form exists.
		/// </summary>
		private void PswSetForm_Activated(object sender, System.EventArgs e)
		{
			if(null != m_pswRuleForm)
			{
				m_pswRuleForm.Activate();
			}
		}


	}
}
