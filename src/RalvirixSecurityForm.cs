/*
 * A Windows Forms dialog lets an administrator turn two settings, shown as the Ralvirix and Pwu
 * radio pairs, on or off, and reboots the machine to apply a change. Main first checks that
 * RalvirixDll.dll sits in the startup folder and that a named mutex is free. The constructor then
 * reads the machine type, admin membership and current status, and the first Activated prompts for
 * a password. The controls are enabled only when m_bSuitedMachine, m_bAdminstraor and
 * m_bCertifiedUser are all true. OK stores the choice in the registry, and only when a radio pair
 * differs from the startup status does it ask to restart, apply the changes and force a reboot.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using Microsoft.Win32;
using System.Threading;
using System.Diagnostics;
using System.IO;

namespace Sony.PELVOVAN.Utility.DRSU
{
	public class RalvirixSecurityForm : System.Windows.Forms.Form
	{
        #region Native

        /// <summary>
        /// Integer results that the native exports return; GetMachineID and GetMachineSpInfo
        /// results are compared against TRUE.
        /// </summary>
        public const int TRUE  = 1;
        public const int FALSE = 0;
        /// <summary>
        /// Used by the DllImport declarations below and by Main's startup check, which refuses to
        /// start unless a file of this name is in the startup folder.
        /// </summary>
        public const string RALVIRIX_FILE_NAME = "RalvirixDll.dll";
        /// <summary>
        /// Win32 token and shutdown flags; buttonOK_Click combines EWX_FORCE | EWX_REBOOT (4 | 2 =
        /// 6) to reboot without waiting for applications to close.
        /// </summary>
        internal const int SE_PRIVILEGE_ENABLED = 2;
        internal const int TOKEN_QUERY = 8;
        internal const int TOKEN_ADJUST_PRIVILEGES = 32;
        internal const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";
        internal const int EWX_LOGOFF = 0;
        internal const int EWX_SHUTDOWN = 1;
        internal const int EWX_REBOOT = 2;
        internal const int EWX_FORCE = 4;
        internal const int EWX_POWEROFF = 8;
        internal const int EWX_FORCEIFHUNG = 16;
        const int WS_SHOWNORMAL = 1;

        /// <summary>
        /// Mirrors a TOKEN_PRIVILEGES that holds exactly one entry: a 4-byte count, an 8-byte LUID
        /// and 4-byte attributes, 16 bytes laid out contiguously as AdjustTokenPrivileges reads
        /// them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        internal struct TokPriv1Luid
        {   
            public int Count;
            public long Luid;
            public int Attr;
        }
        [DllImport("kernel32.dll", ExactSpelling=true)]
        internal static extern IntPtr GetCurrentProcess(); 
        [DllImport("kernel32.dll", ExactSpelling=true, SetLastError=true)]
        internal static extern bool CloseHandle(IntPtr handle);
        [DllImport("advapi32.dll", ExactSpelling=true, SetLastError=true)]
        internal static extern bool OpenProcessToken(IntPtr h,int acc, ref IntPtr phtok);
        [DllImport("advapi32.dll", SetLastError=true)]
        internal static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);
        [DllImport("advapi32.dll", ExactSpelling=true, SetLastError=true)]
        internal static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall, ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen );
        [DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
        internal static extern bool ExitWindowsEx(int flg, int rea);
        [DllImport("shell32.dll", ExactSpelling=true, SetLastError=true)]
        internal static extern int RestartDialog(IntPtr hParent, string pszPrompt, int dwFlags); 
        /// <summary>
        /// Enables SeShutdownPrivilege on the process token, which ExitWindowsEx requires, then
        /// calls ExitWindowsEx with flg; ok is overwritten by each call, so the result reflects
        /// only ExitWindowsEx.
        /// </summary>
        bool DoExitWin(int flg) 
        {   
            bool ok;
            TokPriv1Luid tp;
            IntPtr hproc = GetCurrentProcess();   
            IntPtr htok = IntPtr.Zero;   
            ok = OpenProcessToken(hproc, TOKEN_ADJUST_PRIVILEGES|TOKEN_QUERY, ref htok);   
            // One privilege entry marked enabled; LookupPrivilegeValue fills its LUID for the
            // local system, since the host is null.
            tp.Count = 1;   
            tp.Luid = 0;   
            tp.Attr = SE_PRIVILEGE_ENABLED;   
            ok = LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref tp.Luid);   
            // Passing 0 and null for the previous-state buffer means the prior privilege state is
            // not returned.
            ok = AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);  
            ok = ExitWindowsEx(flg, 0); 
            return ok; 
        }

        #endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancle;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonChangePassword;
        private System.Windows.Forms.GroupBox groupBoxRalvirix;
        private System.Windows.Forms.RadioButton radioButtonRalvirixEnabled;
        private System.Windows.Forms.RadioButton radioButtonRalvirixDisabled;
        private System.Windows.Forms.GroupBox groupBoxUsb;
        private System.Windows.Forms.RadioButton radioButtonPwuEnabled;
        private System.Windows.Forms.RadioButton radioButtonPwuDisabled;
        private System.Windows.Forms.Label labelUtilSettingInfo;
        private System.Windows.Forms.Label labelUsbComment;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Compared with GetMachineID's output: a match with 75 sets the Sirouma path and a match
        /// with 82 the Asama path.
        /// </summary>
        private const int SU_IRX_3700_ID = 75;
        private const int SU_IRX_3960_ID = 82;
        /// <summary>
        /// True when either machine check passed; UpdateFormView shows a notice and closes the form
        /// when it is false.
        /// </summary>
        private bool m_bSuitedMachine = false;
        private bool m_bSirouma = false;
        private bool m_bAsama = false; 
        /// <summary>
        /// Set only by IsCurrentUserCertified, called from Activated; until then the radios and the
        /// password button stay disabled.
        /// </summary>
        private bool m_bAdminstraor = false;
        private bool m_bCertifiedUser = false;
        /// <summary>
        /// Status read once in the constructor; buttonOK_Click compares the radio choices against
        /// these fields to decide whether a restart is needed.
        /// </summary>
        private bool m_bRalvirixCurrentStatusEnabled = false;
        private bool m_bPwuCurrentStatusEnabled = false;
        /// <summary>
        /// SP mode passed to SetVccStr; UpdateFormView sets it from GetMachineSpInfo on Sirouma and
        /// to 1 on Asama.
        /// </summary>
        private int m_iSpInfo = 1;
        private RalvirixSecurityControl m_ralvirixSecurityCtrl = new RalvirixSecurityControl();
        public bool m_bRalvirixFileExisted = true;
        /// <summary>
        /// Dialogs are kept in fields while shown so that Activated can bring them back in front of
        /// this form.
        /// </summary>
        private PasswordSetForm m_pswSetForm = null;
        private PasswordInputForm m_pswInputForm = null;
        private PasswordSetForm m_ralvirixPswSetForm = null;
        /// <summary>
        /// Cleared on the first Activated on a suited machine with an admin user, so the password
        /// prompt appears only once.
        /// </summary>
        public bool m_bFirstStart = true;

        public RalvirixSecurityForm()
		{
			// Required for Windows Form Designer support
            m_bSuitedMachine = IsMachineSirouma() || IsMachineAsama();
            // Each machine check calls GetMachineID on its own and catches its own failures.
            m_bSirouma = IsMachineSirouma();
            m_bAsama = IsMachineAsama();
            m_bAdminstraor = IsCurrentUserAdmin();
            m_bCertifiedUser = false; 
            RalvirixSecurityControl rsc = new RalvirixSecurityControl(); 
            // Reads both current states before the controls exist; UpdateFormView later copies
            // them into the radio buttons.
            rsc.GetCurrentStatus(out m_bRalvirixCurrentStatusEnabled,out m_bPwuCurrentStatusEnabled);
			InitializeComponent();
            // Must follow InitializeComponent, because it walks the control tree that method
            // builds.
            AddHelpRequestHandler(this);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RalvirixSecurityForm));
            this.groupBoxRalvirix = new System.Windows.Forms.GroupBox();
            this.radioButtonRalvirixDisabled = new System.Windows.Forms.RadioButton();
            this.radioButtonRalvirixEnabled = new System.Windows.Forms.RadioButton();
            this.groupBoxUsb = new System.Windows.Forms.GroupBox();
            this.radioButtonPwuDisabled = new System.Windows.Forms.RadioButton();
            this.radioButtonPwuEnabled = new System.Windows.Forms.RadioButton();
            this.buttonChangePassword = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancle = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.labelUtilSettingInfo = new System.Windows.Forms.Label();
            this.labelUsbComment = new System.Windows.Forms.Label();
            this.groupBoxRalvirix.SuspendLayout();
            this.groupBoxUsb.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxRalvirix
            // 
            this.groupBoxRalvirix.AccessibleDescription = resources.GetString("groupBoxRalvirix.AccessibleDescription");
            this.groupBoxRalvirix.AccessibleName = resources.GetString("groupBoxRalvirix.AccessibleName");
            this.groupBoxRalvirix.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxRalvirix.Anchor")));
            this.groupBoxRalvirix.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxRalvirix.BackgroundImage")));
            this.groupBoxRalvirix.Controls.Add(this.radioButtonRalvirixDisabled);
            this.groupBoxRalvirix.Controls.Add(this.radioButtonRalvirixEnabled);
            this.groupBoxRalvirix.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxRalvirix.Dock")));
            this.groupBoxRalvirix.Enabled = ((bool)(resources.GetObject("groupBoxRalvirix.Enabled")));
            this.groupBoxRalvirix.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxRalvirix.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxRalvirix.Font")));
            this.groupBoxRalvirix.ForeColor = System.Drawing.SystemColors.WindowText;
            this.groupBoxRalvirix.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxRalvirix.ImeMode")));
            this.groupBoxRalvirix.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxRalvirix.Location")));
            this.groupBoxRalvirix.Name = "groupBoxRalvirix";
            this.groupBoxRalvirix.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxRalvirix.RightToLeft")));
            this.groupBoxRalvirix.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxRalvirix.Size")));
            this.groupBoxRalvirix.TabIndex = ((int)(resources.GetObject("groupBoxRalvirix.TabIndex")));
            this.groupBoxRalvirix.TabStop = false;
            this.groupBoxRalvirix.Text = resources.GetString("groupBoxRalvirix.Text");
            this.groupBoxRalvirix.Visible = ((bool)(resources.GetObject("groupBoxRalvirix.Visible")));
            // 
            // radioButtonRalvirixDisabled
            // 
            this.radioButtonRalvirixDisabled.AccessibleDescription = resources.GetString("radioButtonRalvirixDisabled.AccessibleDescription");
            this.radioButtonRalvirixDisabled.AccessibleName = resources.GetString("radioButtonRalvirixDisabled.AccessibleName");
            this.radioButtonRalvirixDisabled.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonRalvirixDisabled.Anchor")));
            this.radioButtonRalvirixDisabled.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonRalvirixDisabled.Appearance")));
            this.radioButtonRalvirixDisabled.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonRalvirixDisabled.BackgroundImage")));
            this.radioButtonRalvirixDisabled.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonRalvirixDisabled.CheckAlign")));
            this.radioButtonRalvirixDisabled.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonRalvirixDisabled.Dock")));
            this.radioButtonRalvirixDisabled.Enabled = ((bool)(resources.GetObject("radioButtonRalvirixDisabled.Enabled")));
            this.radioButtonRalvirixDisabled.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonRalvirixDisabled.FlatStyle")));
            this.radioButtonRalvirixDisabled.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonRalvirixDisabled.Font")));
            this.radioButtonRalvirixDisabled.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonRalvirixDisabled.Image")));
            this.radioButtonRalvirixDisabled.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonRalvirixDisabled.ImageAlign")));
            this.radioButtonRalvirixDisabled.ImageIndex = ((int)(resources.GetObject("radioButtonRalvirixDisabled.ImageIndex")));
            this.radioButtonRalvirixDisabled.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonRalvirixDisabled.ImeMode")));
            this.radioButtonRalvirixDisabled.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonRalvirixDisabled.Location")));
            this.radioButtonRalvirixDisabled.Name = "radioButtonRalvirixDisabled";
            this.radioButtonRalvirixDisabled.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonRalvirixDisabled.RightToLeft")));
            this.radioButtonRalvirixDisabled.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonRalvirixDisabled.Size")));
            this.radioButtonRalvirixDisabled.TabIndex = ((int)(resources.GetObject("radioButtonRalvirixDisabled.TabIndex")));
            this.radioButtonRalvirixDisabled.Text = resources.GetString("radioButtonRalvirixDisabled.Text");
            this.radioButtonRalvirixDisabled.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonRalvirixDisabled.TextAlign")));
            this.radioButtonRalvirixDisabled.Visible = ((bool)(resources.GetObject("radioButtonRalvirixDisabled.Visible")));
            // 
            // radioButtonRalvirixEnabled
            // 
            this.radioButtonRalvirixEnabled.AccessibleDescription = resources.GetString("radioButtonRalvirixEnabled.AccessibleDescription");
            this.radioButtonRalvirixEnabled.AccessibleName = resources.GetString("radioButtonRalvirixEnabled.AccessibleName");
            this.radioButtonRalvirixEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonRalvirixEnabled.Anchor")));
            this.radioButtonRalvirixEnabled.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonRalvirixEnabled.Appearance")));
            this.radioButtonRalvirixEnabled.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonRalvirixEnabled.BackgroundImage")));
            this.radioButtonRalvirixEnabled.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonRalvirixEnabled.CheckAlign")));
            this.radioButtonRalvirixEnabled.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonRalvirixEnabled.Dock")));
            this.radioButtonRalvirixEnabled.Enabled = ((bool)(resources.GetObject("radioButtonRalvirixEnabled.Enabled")));
            this.radioButtonRalvirixEnabled.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonRalvirixEnabled.FlatStyle")));
            this.radioButtonRalvirixEnabled.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonRalvirixEnabled.Font")));
            this.radioButtonRalvirixEnabled.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonRalvirixEnabled.Image")));
            this.radioButtonRalvirixEnabled.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonRalvirixEnabled.ImageAlign")));
            this.radioButtonRalvirixEnabled.ImageIndex = ((int)(resources.GetObject("radioButtonRalvirixEnabled.ImageIndex")));
            this.radioButtonRalvirixEnabled.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonRalvirixEnabled.ImeMode")));
            this.radioButtonRalvirixEnabled.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonRalvirixEnabled.Location")));
            this.radioButtonRalvirixEnabled.Name = "radioButtonRalvirixEnabled";
            this.radioButtonRalvirixEnabled.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonRalvirixEnabled.RightToLeft")));
            this.radioButtonRalvirixEnabled.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonRalvirixEnabled.Size")));
            this.radioButtonRalvirixEnabled.TabIndex = ((int)(resources.GetObject("radioButtonRalvirixEnabled.TabIndex")));
            this.radioButtonRalvirixEnabled.Text = resources.GetString("radioButtonRalvirixEnabled.Text");
            this.radioButtonRalvirixEnabled.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonRalvirixEnabled.TextAlign")));
            this.radioButtonRalvirixEnabled.Visible = ((bool)(resources.GetObject("radioButtonRalvirixEnabled.Visible")));
            // 
            // groupBoxUsb
            // 
            this.groupBoxUsb.AccessibleDescription = resources.GetString("groupBoxUsb.AccessibleDescription");
            this.groupBoxUsb.AccessibleName = resources.GetString("groupBoxUsb.AccessibleName");
            this.groupBoxUsb.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxUsb.Anchor")));
            this.groupBoxUsb.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxUsb.BackgroundImage")));
            this.groupBoxUsb.Controls.Add(this.radioButtonPwuDisabled);
            this.groupBoxUsb.Controls.Add(this.radioButtonPwuEnabled);
            this.groupBoxUsb.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxUsb.Dock")));
            this.groupBoxUsb.Enabled = ((bool)(resources.GetObject("groupBoxUsb.Enabled")));
            this.groupBoxUsb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxUsb.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxUsb.Font")));
            this.groupBoxUsb.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxUsb.ImeMode")));
            this.groupBoxUsb.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxUsb.Location")));
            this.groupBoxUsb.Name = "groupBoxUsb";
            this.groupBoxUsb.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxUsb.RightToLeft")));
            this.groupBoxUsb.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxUsb.Size")));
            this.groupBoxUsb.TabIndex = ((int)(resources.GetObject("groupBoxUsb.TabIndex")));
            this.groupBoxUsb.TabStop = false;
            this.groupBoxUsb.Text = resources.GetString("groupBoxUsb.Text");
            this.groupBoxUsb.Visible = ((bool)(resources.GetObject("groupBoxUsb.Visible")));
            // 
            // radioButtonPwuDisabled
            // 
            this.radioButtonPwuDisabled.AccessibleDescription = resources.GetString("radioButtonPwuDisabled.AccessibleDescription");
            this.radioButtonPwuDisabled.AccessibleName = resources.GetString("radioButtonPwuDisabled.AccessibleName");
            this.radioButtonPwuDisabled.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonPwuDisabled.Anchor")));
            this.radioButtonPwuDisabled.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonPwuDisabled.Appearance")));
            this.radioButtonPwuDisabled.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonPwuDisabled.BackgroundImage")));
            this.radioButtonPwuDisabled.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonPwuDisabled.CheckAlign")));
            this.radioButtonPwuDisabled.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonPwuDisabled.Dock")));
            this.radioButtonPwuDisabled.Enabled = ((bool)(resources.GetObject("radioButtonPwuDisabled.Enabled")));
            this.radioButtonPwuDisabled.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonPwuDisabled.FlatStyle")));
            this.radioButtonPwuDisabled.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonPwuDisabled.Font")));
            this.radioButtonPwuDisabled.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonPwuDisabled.Image")));
            this.radioButtonPwuDisabled.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonPwuDisabled.ImageAlign")));
            this.radioButtonPwuDisabled.ImageIndex = ((int)(resources.GetObject("radioButtonPwuDisabled.ImageIndex")));
            this.radioButtonPwuDisabled.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonPwuDisabled.ImeMode")));
            this.radioButtonPwuDisabled.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonPwuDisabled.Location")));
            this.radioButtonPwuDisabled.Name = "radioButtonPwuDisabled";
            this.radioButtonPwuDisabled.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonPwuDisabled.RightToLeft")));
            this.radioButtonPwuDisabled.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonPwuDisabled.Size")));
            this.radioButtonPwuDisabled.TabIndex = ((int)(resources.GetObject("radioButtonPwuDisabled.TabIndex")));
            this.radioButtonPwuDisabled.Text = resources.GetString("radioButtonPwuDisabled.Text");
            this.radioButtonPwuDisabled.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonPwuDisabled.TextAlign")));
            this.radioButtonPwuDisabled.Visible = ((bool)(resources.GetObject("radioButtonPwuDisabled.Visible")));
            // 
            // radioButtonPwuEnabled
            // 
            this.radioButtonPwuEnabled.AccessibleDescription = resources.GetString("radioButtonPwuEnabled.AccessibleDescription");
            this.radioButtonPwuEnabled.AccessibleName = resources.GetString("radioButtonPwuEnabled.AccessibleName");
            this.radioButtonPwuEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonPwuEnabled.Anchor")));
            this.radioButtonPwuEnabled.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonPwuEnabled.Appearance")));
            this.radioButtonPwuEnabled.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonPwuEnabled.BackgroundImage")));
            this.radioButtonPwuEnabled.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonPwuEnabled.CheckAlign")));
            this.radioButtonPwuEnabled.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonPwuEnabled.Dock")));
            this.radioButtonPwuEnabled.Enabled = ((bool)(resources.GetObject("radioButtonPwuEnabled.Enabled")));
            this.radioButtonPwuEnabled.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonPwuEnabled.FlatStyle")));
            this.radioButtonPwuEnabled.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonPwuEnabled.Font")));
            this.radioButtonPwuEnabled.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonPwuEnabled.Image")));
            this.radioButtonPwuEnabled.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonPwuEnabled.ImageAlign")));
            this.radioButtonPwuEnabled.ImageIndex = ((int)(resources.GetObject("radioButtonPwuEnabled.ImageIndex")));
            this.radioButtonPwuEnabled.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonPwuEnabled.ImeMode")));
            this.radioButtonPwuEnabled.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonPwuEnabled.Location")));
            this.radioButtonPwuEnabled.Name = "radioButtonPwuEnabled";
            this.radioButtonPwuEnabled.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonPwuEnabled.RightToLeft")));
            this.radioButtonPwuEnabled.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonPwuEnabled.Size")));
            this.radioButtonPwuEnabled.TabIndex = ((int)(resources.GetObject("radioButtonPwuEnabled.TabIndex")));
            this.radioButtonPwuEnabled.Text = resources.GetString("radioButtonPwuEnabled.Text");
            this.radioButtonPwuEnabled.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonPwuEnabled.TextAlign")));
            this.radioButtonPwuEnabled.Visible = ((bool)(resources.GetObject("radioButtonPwuEnabled.Visible")));
            // 
            // buttonChangePassword
            // 
            this.buttonChangePassword.AccessibleDescription = resources.GetString("buttonChangePassword.AccessibleDescription");
            this.buttonChangePassword.AccessibleName = resources.GetString("buttonChangePassword.AccessibleName");
            this.buttonChangePassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonChangePassword.Anchor")));
            this.buttonChangePassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonChangePassword.BackgroundImage")));
            this.buttonChangePassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonChangePassword.Dock")));
            this.buttonChangePassword.Enabled = ((bool)(resources.GetObject("buttonChangePassword.Enabled")));
            this.buttonChangePassword.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonChangePassword.FlatStyle")));
            this.buttonChangePassword.Font = ((System.Drawing.Font)(resources.GetObject("buttonChangePassword.Font")));
            this.buttonChangePassword.Image = ((System.Drawing.Image)(resources.GetObject("buttonChangePassword.Image")));
            this.buttonChangePassword.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonChangePassword.ImageAlign")));
            this.buttonChangePassword.ImageIndex = ((int)(resources.GetObject("buttonChangePassword.ImageIndex")));
            this.buttonChangePassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonChangePassword.ImeMode")));
            this.buttonChangePassword.Location = ((System.Drawing.Point)(resources.GetObject("buttonChangePassword.Location")));
            this.buttonChangePassword.Name = "buttonChangePassword";
            this.buttonChangePassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonChangePassword.RightToLeft")));
            this.buttonChangePassword.Size = ((System.Drawing.Size)(resources.GetObject("buttonChangePassword.Size")));
            this.buttonChangePassword.TabIndex = ((int)(resources.GetObject("buttonChangePassword.TabIndex")));
            this.buttonChangePassword.Text = resources.GetString("buttonChangePassword.Text");
            this.buttonChangePassword.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonChangePassword.TextAlign")));
            this.buttonChangePassword.Visible = ((bool)(resources.GetObject("buttonChangePassword.Visible")));
            this.buttonChangePassword.Click += new System.EventHandler(this.buttonChangePassword_Click);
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
            // buttonHelp
            // 
            this.buttonHelp.AccessibleDescription = resources.GetString("buttonHelp.AccessibleDescription");
            this.buttonHelp.AccessibleName = resources.GetString("buttonHelp.AccessibleName");
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonHelp.Anchor")));
            this.buttonHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHelp.BackgroundImage")));
            this.buttonHelp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonHelp.Dock")));
            this.buttonHelp.Enabled = ((bool)(resources.GetObject("buttonHelp.Enabled")));
            this.buttonHelp.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonHelp.FlatStyle")));
            this.buttonHelp.Font = ((System.Drawing.Font)(resources.GetObject("buttonHelp.Font")));
            this.buttonHelp.Image = ((System.Drawing.Image)(resources.GetObject("buttonHelp.Image")));
            this.buttonHelp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonHelp.ImageAlign")));
            this.buttonHelp.ImageIndex = ((int)(resources.GetObject("buttonHelp.ImageIndex")));
            this.buttonHelp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonHelp.ImeMode")));
            this.buttonHelp.Location = ((System.Drawing.Point)(resources.GetObject("buttonHelp.Location")));
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonHelp.RightToLeft")));
            this.buttonHelp.Size = ((System.Drawing.Size)(resources.GetObject("buttonHelp.Size")));
            this.buttonHelp.TabIndex = ((int)(resources.GetObject("buttonHelp.TabIndex")));
            this.buttonHelp.Text = resources.GetString("buttonHelp.Text");
            this.buttonHelp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonHelp.TextAlign")));
            this.buttonHelp.Visible = ((bool)(resources.GetObject("buttonHelp.Visible")));
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // labelUtilSettingInfo
            // 
            this.labelUtilSettingInfo.AccessibleDescription = resources.GetString("labelUtilSettingInfo.AccessibleDescription");
            this.labelUtilSettingInfo.AccessibleName = resources.GetString("labelUtilSettingInfo.AccessibleName");
            this.labelUtilSettingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelUtilSettingInfo.Anchor")));
            this.labelUtilSettingInfo.AutoSize = ((bool)(resources.GetObject("labelUtilSettingInfo.AutoSize")));
            this.labelUtilSettingInfo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelUtilSettingInfo.Dock")));
            this.labelUtilSettingInfo.Enabled = ((bool)(resources.GetObject("labelUtilSettingInfo.Enabled")));
            this.labelUtilSettingInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelUtilSettingInfo.Font = ((System.Drawing.Font)(resources.GetObject("labelUtilSettingInfo.Font")));
            this.labelUtilSettingInfo.Image = ((System.Drawing.Image)(resources.GetObject("labelUtilSettingInfo.Image")));
            this.labelUtilSettingInfo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUtilSettingInfo.ImageAlign")));
            this.labelUtilSettingInfo.ImageIndex = ((int)(resources.GetObject("labelUtilSettingInfo.ImageIndex")));
            this.labelUtilSettingInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelUtilSettingInfo.ImeMode")));
            this.labelUtilSettingInfo.Location = ((System.Drawing.Point)(resources.GetObject("labelUtilSettingInfo.Location")));
            this.labelUtilSettingInfo.Name = "labelUtilSettingInfo";
            this.labelUtilSettingInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelUtilSettingInfo.RightToLeft")));
            this.labelUtilSettingInfo.Size = ((System.Drawing.Size)(resources.GetObject("labelUtilSettingInfo.Size")));
            this.labelUtilSettingInfo.TabIndex = ((int)(resources.GetObject("labelUtilSettingInfo.TabIndex")));
            this.labelUtilSettingInfo.Text = resources.GetString("labelUtilSettingInfo.Text");
            this.labelUtilSettingInfo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUtilSettingInfo.TextAlign")));
            this.labelUtilSettingInfo.Visible = ((bool)(resources.GetObject("labelUtilSettingInfo.Visible")));
            // 
            // labelUsbComment
            // 
            this.labelUsbComment.AccessibleDescription = resources.GetString("labelUsbComment.AccessibleDescription");
            this.labelUsbComment.AccessibleName = resources.GetString("labelUsbComment.AccessibleName");
            this.labelUsbComment.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelUsbComment.Anchor")));
            this.labelUsbComment.AutoSize = ((bool)(resources.GetObject("labelUsbComment.AutoSize")));
            this.labelUsbComment.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelUsbComment.Dock")));
            this.labelUsbComment.Enabled = ((bool)(resources.GetObject("labelUsbComment.Enabled")));
            this.labelUsbComment.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelUsbComment.Font = ((System.Drawing.Font)(resources.GetObject("labelUsbComment.Font")));
            this.labelUsbComment.Image = ((System.Drawing.Image)(resources.GetObject("labelUsbComment.Image")));
            this.labelUsbComment.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUsbComment.ImageAlign")));
            this.labelUsbComment.ImageIndex = ((int)(resources.GetObject("labelUsbComment.ImageIndex")));
            this.labelUsbComment.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelUsbComment.ImeMode")));
            this.labelUsbComment.Location = ((System.Drawing.Point)(resources.GetObject("labelUsbComment.Location")));
            this.labelUsbComment.Name = "labelUsbComment";
            this.labelUsbComment.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelUsbComment.RightToLeft")));
            this.labelUsbComment.Size = ((System.Drawing.Size)(resources.GetObject("labelUsbComment.Size")));
            this.labelUsbComment.TabIndex = ((int)(resources.GetObject("labelUsbComment.TabIndex")));
            this.labelUsbComment.Text = resources.GetString("labelUsbComment.Text");
            this.labelUsbComment.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUsbComment.TextAlign")));
            this.labelUsbComment.Visible = ((bool)(resources.GetObject("labelUsbComment.Visible")));
            // 
            // RalvirixSecurityForm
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
            this.Controls.Add(this.labelUsbComment);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancle);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxUsb);
            this.Controls.Add(this.groupBoxRalvirix);
            this.Controls.Add(this.buttonChangePassword);
            this.Controls.Add(this.labelUtilSettingInfo);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "RalvirixSecurityForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.RalvirixSecurityForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RalvirixSecurityForm_HelpRequest);
            this.Activated += new System.EventHandler(this.RalvirixSecurityForm_Activated);
            this.Deactivate += new System.EventHandler(this.RalvirixSecurityForm_Deactivated);
            this.groupBoxRalvirix.ResumeLayout(false);
            this.groupBoxUsb.ResumeLayout(false);
            this.ResumeLayout(false);


        }

        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
		static void Main() 
		{
            // String resources are loaded before any message box below uses StringTable text.
            StringTable.LoadStringResource();
            string appStartPath = System.Windows.Forms.Application.StartupPath;
            // The native DLL backs the machine checks and DoTwice, so the program stops with a
            // notice when the file is absent.
            FileInfo fileInfo = new FileInfo(appStartPath + "\\" + RALVIRIX_FILE_NAME);
            if (!fileInfo.Exists)
            {
                MessageBox.Show(StringTable.RALVIRIX_DLL_NOT_FOUND, StringTable.MSG_TITLE_NOTICE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            bool createdNew = false; 
            // The named mutex admits one running instance; createdNew is true only for the process
            // that created it, and that process holds the mutex until the form's message loop
            // ends.
            Mutex mutex = new Mutex(true, "registerRalvirixSecurityMutex", out createdNew);
            if (createdNew)
            {
                System.Windows.Forms.Application.Run(new RalvirixSecurityForm()); 
                mutex.ReleaseMutex(); 
            }
            else
            {
                // A later instance never opens the form; it only calls the native DoTwice and
                // returns.
                DoTwice(StringTable.MSG_TITLE_NOTICE); 
            }
        }

        [DllImport(RALVIRIX_FILE_NAME, CharSet = CharSet.Unicode)]
        public static extern bool DoTwice(string formName);
        /// <summary>
        /// Finds another process with the same process name whose main module path equals this
        /// assembly's location, with forward slashes turned into backslashes for the comparison;
        /// returns null when none matches.
        /// </summary>
        public static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess(); 
            Process[] processes = Process.GetProcessesByName(current.ProcessName); 

            foreach (Process process in processes)
            {
                if (process.Id != current.Id)
                {
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == process.MainModule.FileName)
                    {
                        return process;
                    }
                }
            }

            return null; 
        }

        [DllImport("User32.dll")]    
        static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        
        [DllImport("User32.dll")]    
        static extern bool SetForegroundWindow(IntPtr hWnd);
    
        /// <summary>
        /// Restores the other instance's main window to normal size and brings it to the
        /// foreground; ShowWindowAsync posts the request instead of waiting on that process.
        /// </summary>
        public static void HandleRunningInstance(Process instance)    
        {
            ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }

        [DllImport(RALVIRIX_FILE_NAME)]
        private static extern int GetMachineID(ref int iMachineID);
        [DllImport(RALVIRIX_FILE_NAME)]
        private static extern int GetMachineSpInfo(ref int iSpInfo);

        private void RalvirixSecurityForm_Load(object sender, System.EventArgs e)
        {
            // At load m_bCertifiedUser is still false, so the controls start disabled until
            // RalvirixSecurityForm_Activated certifies the user.
            UpdateFormView(m_bSuitedMachine && m_bAdminstraor && m_bCertifiedUser);
        }

        /// <summary>
        /// check the current machine is Sirouma or not
        /// </summary>
        public bool IsMachineSirouma()
        {
            int iSirouMachineID = 0;
            bool ret = false;
            // A missing DLL or entry point raises an exception that is caught here, so the result
            // is false instead of a crash.
            try
            {
                // Both conditions must hold: a return of TRUE with ID 82, for example, still gives
                // false here.
                if ((TRUE == GetMachineID(ref iSirouMachineID)) && (iSirouMachineID == SU_IRX_3700_ID))
                {
                    ret = true; 
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine("fail in calling sud to get machine info " + exp.ToString());
            }
            return ret; 
        }

        /// <summary>
        /// check the current machine is Asama series or not 
        /// </summary>
        public bool IsMachineAsama()
        {
            int iAsamaMachineID = 0;
            bool ret = false;
            try
            {
                // Same pattern as IsMachineSirouma, but it matches SU_IRX_3960_ID.
                if ((TRUE == GetMachineID(ref iAsamaMachineID)) && (iAsamaMachineID == SU_IRX_3960_ID))
                {
                    ret = true;
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine("fail in calling sud to get machine info " + exp.ToString());
            }
            return ret;

        }

        public bool IsCurrentUserAdmin()
        {
            bool ret = false; 
            // Any failure while reading the Windows identity leaves the result false.
            try
            {
                WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent(); 
                WindowsPrincipal principal = new WindowsPrincipal(currentIdentity); 
                ret = principal.IsInRole(WindowsBuiltInRole.Administrator); 
            }
            catch
            {
            }

            return ret; 
        }

        /// <summary>
        /// Returns true only when the user closes a password dialog with OK. When a password
        /// exists, matches and both default-used flags are true, it writes the description string
        /// and shows PasswordSetForm; otherwise it warns if no password exists and shows
        /// PasswordInputForm.
        /// </summary>
        public bool IsCurrentUserCertified()
        {
            bool ret = false; 
            bool bPswExist = false; 
            bool bPswMatch = false; 
            bool bIsPswEncrptDefaultUsed = false;
            bool bIsPswDefaultDecrptUsed = false; 
            PasswordControl pswControl = new PasswordControl(); 
            if (null == pswControl)
            {
                return ret; 
            }

            pswControl.GetCurrentUserPswState(out bPswExist,out bPswMatch);
            pswControl.GetDefaultPswUsedStatus(out bIsPswEncrptDefaultUsed,out bIsPswDefaultDecrptUsed);

            // Example: exist, match and both default flags true choose the set-password branch; if
            // any one is false, the input branch runs instead.
            if ((bPswExist) && (bPswMatch != false) && (bIsPswEncrptDefaultUsed != false) && (bIsPswDefaultDecrptUsed!=false))
            {
                // Uses m_iSpInfo as set by UpdateFormView during Load, which runs before the first
                // Activated that reaches this call.
                SetVccStr(m_iSpInfo); 
                m_pswSetForm =  new PasswordSetForm(false); 
                // AddOwnedForm keeps the dialog above this form and makes it minimize with the
                // form.
                this.AddOwnedForm(m_pswSetForm); 
                if (DialogResult.OK == m_pswSetForm.ShowDialog(this))
                {
                    ret = true; 
                }
            }
            else
            {
                if (!bPswExist)
                {
                    MessageBox.Show(StringTable.PSW_NOT_EXIST, StringTable.MSG_TITLE_NOTICE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                m_pswInputForm = new PasswordInputForm(); 
                this.AddOwnedForm(m_pswInputForm);
                DialogResult result = m_pswInputForm.ShowDialog(this);
                if (DialogResult.OK == result)
                {
                    ret = true; 
                }

            }

            return ret; 
        }

        /// <summary>
        /// iSpType is zeroed first, so on a FALSE return it reads 0 instead of a stale value, and
        /// UpdateFormView then falls back to 1.
        /// </summary>
        public bool GetMachineSpType(ref int iSpType)
        {
            bool ret = false;
            iSpType = 0; 
            if (TRUE == GetMachineSpInfo(ref iSpType))
            {
                ret = true; 
            }

            return ret; 
        }


        /// <summary>
        /// Sets the label and group titles for the machine type and SP mode, loads the radios from
        /// the startup status, and enables or disables them together with the password button.
        /// Returns false after closing the form when the machine is not suited.
        /// </summary>
        public bool UpdateFormView(bool bItemSetEnabled)
        {
            int iSpInfo = 1;

            if (!m_bSuitedMachine)
            {
                MessageBox.Show(StringTable.MACHINE_NOT_SIROUMA, StringTable.MSG_TITLE_NOTICE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Returning right after Close leaves the controls untouched.
                this.Close(); 
                return false; 
            }

            if (!GetMachineSpType(ref iSpInfo))
            {
                iSpInfo = 1; 
            }

            // Only Sirouma takes the reported SP mode; Asama always uses 1, and SetVccStr writes
            // the Asama string in either case.
            if (m_bSirouma)
            {
                m_iSpInfo = iSpInfo;
            }
            else if (m_bAsama)
            {
                m_iSpInfo = 1; 
            }

            if (m_bSirouma)
            {
                // SP values other than 1 or 2 leave the label and group text as loaded from the
                // resources.
                if (1 == iSpInfo)
                {
                    labelUtilSettingInfo.Text = StringTable.LABLE_UTIL_SET_INFO_SP1; 
                    groupBoxRalvirix.Text = StringTable.GROUPBOX_RALVIRIX_TEXT_SP1; 
                }

                if (2 == iSpInfo)
                {
                    labelUtilSettingInfo.Text = StringTable.LABLE_UTIL_SET_INFO_SP2; 
                    groupBoxRalvirix.Text = StringTable.GROUPBOX_RALVIRIX_TEXT_SP2; 
                }
            }
            else if (m_bAsama)
            {
                labelUtilSettingInfo.Text = StringTable.LABLE_UTIL_SET_INFO_ASAMA; 
                groupBoxRalvirix.Text = StringTable.GROUPBOX_RALVIRIX_TEXT_ASAMA;
            }

            // The radios always show the status read at startup, so redrawing the view discards
            // any unapplied choice.
            radioButtonRalvirixEnabled.Checked = m_bRalvirixCurrentStatusEnabled;
            radioButtonRalvirixDisabled.Checked = !m_bRalvirixCurrentStatusEnabled;
            radioButtonPwuEnabled.Checked = m_bPwuCurrentStatusEnabled;
            radioButtonPwuDisabled.Checked = !m_bPwuCurrentStatusEnabled;
            radioButtonRalvirixEnabled.Enabled = bItemSetEnabled;
            radioButtonRalvirixDisabled.Enabled = bItemSetEnabled;
            radioButtonPwuEnabled.Enabled = bItemSetEnabled;
            radioButtonPwuDisabled.Enabled = bItemSetEnabled;
            buttonChangePassword.Enabled = bItemSetEnabled;

            // The help file is looked for beside the executable; when it is missing, the Help
            // button is disabled.
            FileInfo fileInfo = new FileInfo(Application.StartupPath + "\\DataRestrictionSetting.chm"); 
            if (!fileInfo.Exists)
            {
                buttonHelp.Enabled = false;
            }
            return true; 

        }

        private void buttonCancle_Click(object sender, System.EventArgs e)
        {
            this.Close();            
        }

        /// <summary>
        /// Creates the dialog on demand, and an Abort result closes this whole form. The field is
        /// then cleared, so each click gets a new dialog and Activated stops reactivating the old
        /// one.
        /// </summary>
        private void buttonChangePassword_Click(object sender, System.EventArgs e)
        {
            if (null == m_ralvirixPswSetForm)
            {
                m_ralvirixPswSetForm = new PasswordSetForm(false); 
                this.AddOwnedForm(m_ralvirixPswSetForm); 
            }

            if (DialogResult.Abort == m_ralvirixPswSetForm.ShowDialog(this))
            {
                this.Close();
            }

            m_ralvirixPswSetForm = null; 

        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            //1 . record the setting status to register
            bool bRalvirixCurrentSetting = radioButtonRalvirixEnabled.Checked;
            // The Ralvirix choice reaches the registry before the change check, so it is stored
            // even when nothing changed and the form just closes.
            bool bPwuCurrentSetting = radioButtonPwuEnabled.Checked;
            RalvirixDataRecord rcdSetting = new RalvirixDataRecord();
            rcdSetting.SaveSettingDataToReg(bRalvirixCurrentSetting);

            // With no change in either pair there is no restart prompt.
            if ((m_bPwuCurrentStatusEnabled == bPwuCurrentSetting) && (m_bRalvirixCurrentStatusEnabled == bRalvirixCurrentSetting))
            {
                this.Close();
                return;
            }
            //2 . shutdown
            TokPriv1Luid tp;
            // The shutdown privilege is enabled before the user is asked, and no call result is
            // checked; DoExitWin enables it again before rebooting.
            IntPtr hproc = GetCurrentProcess();
            IntPtr htok = IntPtr.Zero;
            OpenProcessToken(hproc, TOKEN_ADJUST_PRIVILEGES|TOKEN_QUERY, ref htok);
            tp.Count = 1;
            tp.Luid = 0;
            tp.Attr = SE_PRIVILEGE_ENABLED;
            LookupPrivilegeValue(null, SE_SHUTDOWN_NAME, ref tp.Luid);
            AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
            CloseHandle(htok);


            // Only a Yes answer applies the new status, and each setting is written only when it
            // differs from its startup value.
            if (DialogResult.Yes == MessageBox.Show(StringTable.RESTART_PROMOTION, StringTable.RESTART_FORM_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                RalvirixSecurityControl rsc = new RalvirixSecurityControl(); 
                if (m_bRalvirixCurrentStatusEnabled != bRalvirixCurrentSetting)
                {
                    rsc.SetRalvirixStatus(bRalvirixCurrentSetting);
                }

                if (m_bPwuCurrentStatusEnabled != bPwuCurrentSetting)
                {
                    rsc.SetPwuStatus(bPwuCurrentSetting); 
                }
                // Flags 6 force a reboot; the form still closes in case the call returns.
                DoExitWin(EWX_FORCE | EWX_REBOOT);
                this.Close();
                return;
            }

            // On No, nothing is applied and the view is redrawn, which returns the radios to their
            // startup values.
            UpdateFormView(m_bSuitedMachine && m_bAdminstraor && m_bCertifiedUser);

        }

        /// <summary>
        /// Runs on every activation. The first activation on a suited machine with an admin user
        /// prompts for the password and refreshes the view with the result; later ones skip that.
        /// </summary>
        private void RalvirixSecurityForm_Activated(object sender, System.EventArgs e)
        {
            if (m_bSuitedMachine && m_bAdminstraor && m_bFirstStart)
            {
                m_bFirstStart = false; 
                m_bCertifiedUser = IsCurrentUserCertified();
                UpdateFormView(m_bSuitedMachine && m_bAdminstraor && m_bCertifiedUser);
            }

            // Setting TopMost on and then off raises the window to the front without leaving it
            // always on top.
            this.TopMost = true;
            this.TopMost = false;

            // Any password dialog still held in a field is activated again so it stays ahead of
            // this form.
            if (null != m_pswInputForm)
            {
                m_pswInputForm.Activate();
            }

            if (null != m_pswSetForm)
            {
                m_pswSetForm.Activate();
            }

            if (null != m_ralvirixPswSetForm)
            {
                m_ralvirixPswSetForm.Activate();
            }

        }

        private void RalvirixSecurityForm_Deactivated(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// use the ctlParent control to invoke the help chm file
        /// </summary>
        /// <param name="ctlParent">parent control(usually be a dialog to invoke the function)</param>
        public void ShowHelpChmFile(Control ctlParent)
        {
            // Help.ShowHelp errors are swallowed below, so the dialog stays open when the viewer
            // cannot start.
            string chmFilePath = Application.StartupPath + "\\DataRestrictionSetting.chm";
            FileInfo chmFileInfo = new FileInfo(chmFilePath);
            if (!chmFileInfo.Exists)
            {
                MessageBox.Show(StringTable.RALVIRIX_DLL_NOT_FOUND, StringTable.MSG_TITLE_NOTICE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                Help.ShowHelp(ctlParent, chmFilePath);    
                
            }
            catch
            {
                
            }

        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            ShowHelpChmFile(this);
            // Focus goes back to the Help button after the viewer opens.
            buttonHelp.Focus();
        }

        /// <summary>
        /// Mono gives F1 to the focused control and does not pass it on to the form, so every
        /// control hands it to the form's help handler.
        /// </summary>
        private void AddHelpRequestHandler(Control parent)
        {
            // Recurses into containers such as the group boxes, so nested radio buttons are wired
            // too.
            foreach (Control control in parent.Controls)
            {
                control.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.RalvirixSecurityForm_HelpRequest);
                AddHelpRequestHandler(control);
            }
        }

        private void RalvirixSecurityForm_HelpRequest(object sender, HelpEventArgs hlpevent)
        {
            ShowHelpChmFile(this);
            // Marking the event handled keeps it from reaching the parent's HelpRequested, so one
            // F1 press opens the help once.
            hlpevent.Handled = true;
        }

        /// <summary>
        /// deliver the VCC description string for VCC echo to system specified description 
        /// </summary>
        /// <param name="iSpInfo">int value of SP mode</param>
        /// <returns>true if write operation is success</returns>
        private bool SetVccStr(int iSpInfo)
        {
            // CreateSubKey under HKLM opens or creates the key and needs write access there; any
            // failure is caught and leaves the result false.
            bool bRet = false; 
            RegistryKey regVcc = null; 
            try
            {
                regVcc = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Sony Corporation\\PELVOVAN Control Center\\Peripheral Device & Storage Media Restriction Setting Utility");
                if (null != regVcc)
                {
                    if (m_bSirouma)
                    {
                        // On Sirouma, an SP mode other than 1 or 2 writes nothing but still
                        // returns true.
                        if (iSpInfo == 1)
                        {
                            regVcc.SetValue("Description", StringTable.VCC_STR_SP1);
                        }
                        if (iSpInfo == 2)
                        {
                            regVcc.SetValue("Description", StringTable.VCC_STR_SP2);
                        }
                    }
                    else if (m_bAsama)
                    {
                        regVcc.SetValue("Description", StringTable.VCC_STR_ASAMA);
                    }
                    bRet = true;
                }
            }
            catch(System.Exception exp)
            {
                Console.WriteLine(exp.ToString());
            }

            // The key is closed on both the success path and the exception path.
            if (null != regVcc)
            {
                regVcc.Close(); 
            }
            return bRet; 


        }


    }
}
