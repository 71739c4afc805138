using System;
using System.Windows.Forms;

namespace Sony.PELVOVAN.Utility.DRSU
{
	/// <summary>
	/// Shows the rule that a new password must follow.
	/// </summary>
	public class PasswordRuleForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelPswRule;
		private System.Windows.Forms.Button buttonOK;

		public PasswordRuleForm()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PasswordRuleForm));
			this.labelPswRule = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelPswRule
			// 
			this.labelPswRule.Location = ((System.Drawing.Point)(resources.GetObject("labelPswRule.Location")));
			this.labelPswRule.Name = "labelPswRule";
			this.labelPswRule.Size = ((System.Drawing.Size)(resources.GetObject("labelPswRule.Size")));
			this.labelPswRule.TabIndex = ((int)(resources.GetObject("labelPswRule.TabIndex")));
			this.labelPswRule.Text = resources.GetString("labelPswRule.Text");
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
			this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
			this.buttonOK.Text = resources.GetString("buttonOK.Text");
			// 
			// PasswordRuleForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelPswRule);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasswordRuleForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);
		}
		#endregion
	}
}
