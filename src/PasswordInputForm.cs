/*
 * Shows a modal password prompt and closes it with OK when the entered text passes either the
 * unlock-code check or the current user's password check, both done by the PasswordControl created
 * in the constructor. Each failed attempt clears and refocuses the box and adds to a counter. On
 * the third failure the dialog closes with Abort. The Cancel button and Esc close it with Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sony.PELVOVAN.Utility.DRSU
{
	/// <summary>
	/// PasswordInputForm 的概述。
	/// </summary>
	public class PasswordInputForm :
		 System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelPsw;
		private System.Windows.Forms.TextBox textBoxPsw;
		private System.Windows.Forms.Button buttonCancle;
		private System.Windows.Forms.Button buttonOK;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
        private PasswordControl m_ralvirixPswCtrl;
        /// <summary>
        /// Failed attempts on this form instance. Load clears only the text box, so this count is
        /// never reset.
        /// </summary>
        private int m_iUserInputCount = 0;

		public PasswordInputForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

            m_ralvirixPswCtrl = new PasswordControl();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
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

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PasswordInputForm));
			this.labelPsw = new System.Windows.Forms.Label();
			this.textBoxPsw = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancle = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelPsw
			// 
			this.labelPsw.AccessibleDescription = resources.GetString("labelPsw.AccessibleDescription");
			this.labelPsw.AccessibleName = resources.GetString("labelPsw.AccessibleName");
			this.labelPsw.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPsw.Anchor")));
			this.labelPsw.AutoSize = ((bool)(resources.GetObject("labelPsw.AutoSize")));
			this.labelPsw.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPsw.Dock")));
			this.labelPsw.Enabled = ((bool)(resources.GetObject("labelPsw.Enabled")));
			this.labelPsw.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelPsw.Font = ((System.Drawing.Font)(resources.GetObject("labelPsw.Font")));
			this.labelPsw.Image = ((System.Drawing.Image)(resources.GetObject("labelPsw.Image")));
			this.labelPsw.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPsw.ImageAlign")));
			this.labelPsw.ImageIndex = ((int)(resources.GetObject("labelPsw.ImageIndex")));
			this.labelPsw.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPsw.ImeMode")));
			this.labelPsw.Location = ((System.Drawing.Point)(resources.GetObject("labelPsw.Location")));
			this.labelPsw.Name = "labelPsw";
			this.labelPsw.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPsw.RightToLeft")));
			this.labelPsw.Size = ((System.Drawing.Size)(resources.GetObject("labelPsw.Size")));
			this.labelPsw.TabIndex = ((int)(resources.GetObject("labelPsw.TabIndex")));
			this.labelPsw.Text = resources.GetString("labelPsw.Text");
			this.labelPsw.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPsw.TextAlign")));
			this.labelPsw.Visible = ((bool)(resources.GetObject("labelPsw.Visible")));
			// 
			// textBoxPsw
			// 
			this.textBoxPsw.AccessibleDescription = resources.GetString("textBoxPsw.AccessibleDescription");
			this.textBoxPsw.AccessibleName = resources.GetString("textBoxPsw.AccessibleName");
			this.textBoxPsw.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxPsw.Anchor")));
			this.textBoxPsw.AutoSize = ((bool)(resources.GetObject("textBoxPsw.AutoSize")));
			this.textBoxPsw.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxPsw.BackgroundImage")));
			this.textBoxPsw.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxPsw.Dock")));
			this.textBoxPsw.Enabled = ((bool)(resources.GetObject("textBoxPsw.Enabled")));
			this.textBoxPsw.Font = ((System.Drawing.Font)(resources.GetObject("textBoxPsw.Font")));
			this.textBoxPsw.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxPsw.ImeMode")));
			this.textBoxPsw.Location = ((System.Drawing.Point)(resources.GetObject("textBoxPsw.Location")));
			this.textBoxPsw.MaxLength = ((int)(resources.GetObject("textBoxPsw.MaxLength")));
			this.textBoxPsw.Multiline = ((bool)(resources.GetObject("textBoxPsw.Multiline")));
			this.textBoxPsw.Name = "textBoxPsw";
			this.textBoxPsw.PasswordChar = ((char)(resources.GetObject("textBoxPsw.PasswordChar")));
			this.textBoxPsw.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxPsw.RightToLeft")));
			this.textBoxPsw.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxPsw.ScrollBars")));
			this.textBoxPsw.Size = ((System.Drawing.Size)(resources.GetObject("textBoxPsw.Size")));
			this.textBoxPsw.TabIndex = ((int)(resources.GetObject("textBoxPsw.TabIndex")));
			this.textBoxPsw.Text = resources.GetString("textBoxPsw.Text");
			this.textBoxPsw.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxPsw.TextAlign")));
			this.textBoxPsw.Visible = ((bool)(resources.GetObject("textBoxPsw.Visible")));
			this.textBoxPsw.WordWrap = ((bool)(resources.GetObject("textBoxPsw.WordWrap")));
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
			// 
			// PasswordInputForm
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
			this.Controls.Add(this.buttonCancle);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxPsw);
			this.Controls.Add(this.labelPsw);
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
			this.Name = "PasswordInputForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.PswInputForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

        private void PswInputForm_Load(object sender, System.EventArgs e)
        {
            // Starts each showing of the form with an empty box.
            this.textBoxPsw.Text = "";
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            bool bIsRightPsw = false;

            // The unlock code is checked first. On a match the user password check below is
            // skipped.
            bIsRightPsw = m_ralvirixPswCtrl.IsUnlockCodeCorrect(this.textBoxPsw.Text);
            if (bIsRightPsw)
            {
                // 解除コードが正しかった時はデフォルトパスワードを書き換える
                MessageBox.Show( StringTable.SUCCESS_UNLOCK, StringTable.MSG_TITLE_NOTICE,
                                 MessageBoxButtons.OK, MessageBoxIcon.Information );
                m_ralvirixPswCtrl.ResetCurUserDefaultPsw();
                // Setting DialogResult on a modal form closes it, and the return skips the failure
                // counting.
                this.DialogResult = DialogResult.OK;
                return;
            }

            m_ralvirixPswCtrl.CheckCurrentUserPassword(this.textBoxPsw.Text, out bIsRightPsw);
            if (true == bIsRightPsw)
            {
                //修改成功退出.
                this.DialogResult = DialogResult.OK;
                return;
            }

            // The plain warning appears only while the count is 0 or 1. On the third failure the
            // count goes 2→3 and only the three-times message is shown.
            if (2 > m_iUserInputCount)
            {
                MessageBox.Show(this, StringTable.ERROR_PSW, StringTable.MSG_TITLE_NOTICE,
                                 MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            this.textBoxPsw.Text = "";
            this.textBoxPsw.Focus();

            // 错误次数控制 最多3次.
            m_iUserInputCount++;
            if (3 == m_iUserInputCount)
            {
                MessageBox.Show(this, StringTable.ERROR_PSW_THREE_TIMES, StringTable.MSG_TITLE_NOTICE,
                                 MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.textBoxPsw.Text = "";
                this.textBoxPsw.Focus();

                // Abort closes the dialog, so the count cannot pass 3 during one showing.
                this.DialogResult = DialogResult.Abort;
            }
        }
	}
}
