using System.Windows.Forms;
using Microsoft.Win32;
using Sony.PELVOVAN.Utility.DRSU;
using Xunit;

namespace Security.Tests
{
    public class PasswordTests
    {
        static readonly string[] Model = { "RALVIRIX_MACHINE_ID=75", "RALVIRIX_SP_INFO=1" };

        static bool SettingsEnabled(RalvirixSecurityForm form)
        {
            return Ui.Field<RadioButton>(form, "radioButtonRalvirixEnabled").Enabled &&
                   Ui.Field<RadioButton>(form, "radioButtonPwuDisabled").Enabled &&
                   Ui.Field<Button>(form, "buttonChangePassword").Enabled;
        }

        static void Enter(PasswordSetForm form, string oldPsw, string newPsw, string again)
        {
            if (null != oldPsw)
            {
                Ui.Field<TextBox>(form, "textBoxOldPsw").Text = oldPsw;
            }
            Ui.Field<TextBox>(form, "textBoxNewPsw").Text = newPsw;
            Ui.Field<TextBox>(form, "textBoxNewPswAgain").Text = again;
            Ui.Click(form, "buttonOK");
        }

        [Fact]
        public void WithNothingStoredThreeWrongEntriesKeepTheSettingsLocked()
        {
            ProgramRun.Passes(nameof(EnterThreeWrongPasswords), ProgramRun.NewFolder(), Model);
        }

        static void EnterThreeWrongPasswords()
        {
            Ui.Run(new RalvirixSecurityForm(),
                   Ui.Box(StringTable.PSW_NOT_EXIST, DialogResult.OK),
                   Ui.Password("wrong111"), Ui.Box(StringTable.ERROR_PSW, DialogResult.OK),
                   Ui.Password("wrong222"), Ui.Box(StringTable.ERROR_PSW, DialogResult.OK),
                   Ui.Password("wrong333"), Ui.Box(StringTable.ERROR_PSW_THREE_TIMES, DialogResult.OK),
                   Ui.On<RalvirixSecurityForm>(f =>
                   {
                       Assert.False(Ui.Field<RadioButton>(f, "radioButtonRalvirixEnabled").Enabled);
                       Assert.False(Ui.Field<Button>(f, "buttonChangePassword").Enabled);
                       f.Close();
                   }));
        }

        [Fact]
        public void UnlockCodeOpensTheSettingsAndTheNextStartCreatesAPassword()
        {
            string registry = ProgramRun.NewFolder();
            ProgramRun.Passes(nameof(EnterUnlockCode), registry, Model);
            ProgramRun.Passes(nameof(CreatePassword), registry, Model);
        }

        static void EnterUnlockCode()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ProgramRun.ProgramKey))
            {
                key.SetValue("UnlockCode", "Unlock42");
            }
            Ui.Run(new RalvirixSecurityForm(),
                   Ui.Box(StringTable.PSW_NOT_EXIST, DialogResult.OK),
                   Ui.Password("Unlock42"),
                   Ui.Box(StringTable.SUCCESS_UNLOCK, DialogResult.OK),
                   Ui.On<RalvirixSecurityForm>(f =>
                   {
                       Assert.True(SettingsEnabled(f));
                       f.Close();
                   }));
        }

        static void CreatePassword()
        {
            Ui.Run(new RalvirixSecurityForm(),
                   Ui.On<PasswordSetForm>(f =>
                   {
                       Assert.False(Ui.Field<TextBox>(f, "textBoxOldPsw").Visible);
                       Enter(f, null, "short1", "short1");
                   }),
                   Ui.Box(StringTable.PSW_WRONG_RULE, DialogResult.OK),
                   Ui.On<PasswordSetForm>(f => Enter(f, null, "Good1234", "Good1235")),
                   Ui.Box(StringTable.NEED_INPUT_SAME_PSW, DialogResult.OK),
                   Ui.On<PasswordSetForm>(f => Enter(f, null, "Good1234", "Good1234")),
                   Ui.Box(StringTable.SUCCEED_SAVE_PSW, DialogResult.OK),
                   Ui.On<RalvirixSecurityForm>(f =>
                   {
                       Assert.True(SettingsEnabled(f));
                       f.Close();
                   }));

            Assert.Equal(StringTable.VCC_STR_SP1, ProgramRun.Read("SOFTWARE\\" + RalvirixDataRecord.RALVIRIX_SONY_CORP_FOLDER_NAME +
                "\\PELVOVAN Control Center\\" + RalvirixDataRecord.RALVIRIX_FILE_FOLDER_NAME, "Description"));
            bool bRight;
            Assert.True(new PasswordControl().CheckCurrentUserPassword("Good1234", out bRight));
        }

        [Fact]
        public void RightPasswordOpensTheSettingsAndAChangedPasswordOpensTheNextStart()
        {
            string registry = ProgramRun.NewFolder();
            ProgramRun.Passes(nameof(ChangePassword), registry, Model);
            ProgramRun.Passes(nameof(EnterChangedPassword), registry, Model);
        }

        static void ChangePassword()
        {
            Assert.NotEmpty(StringTable.PSW_REPEATED_TO_OLD);
            ProgramRun.StorePassword("Secret123");
            Ui.Run(new RalvirixSecurityForm(),
                   Ui.Password("Secret123"),
                   Ui.On<RalvirixSecurityForm>(f =>
                   {
                       Assert.True(SettingsEnabled(f));
                       Ui.Click(f, "buttonChangePassword");
                   }),
                   Ui.On<PasswordSetForm>(f =>
                   {
                       Assert.True(Ui.Field<TextBox>(f, "textBoxOldPsw").Visible);
                       Enter(f, "Wrong999", "New12345", "New12345");
                   }),
                   Ui.Box(StringTable.ERROR_PSW, DialogResult.OK),
                   Ui.On<PasswordSetForm>(f => Enter(f, "Secret123", "Secret123", "Secret123")),
                   Ui.Box(StringTable.PSW_WRONG_RULE, DialogResult.OK),
                   Ui.On<PasswordSetForm>(f => Enter(f, "Secret123", "New12345", "New12345")),
                   Ui.Box(StringTable.SUCCEED_SAVE_PSW, DialogResult.OK),
                   Ui.On<RalvirixSecurityForm>(f => f.Close()));
        }

        static void EnterChangedPassword()
        {
            Ui.Run(new RalvirixSecurityForm(),
                   Ui.Password("New12345"),
                   Ui.On<RalvirixSecurityForm>(f =>
                   {
                       Assert.True(SettingsEnabled(f));
                       f.Close();
                   }));
        }

        [Fact]
        public void PasswordRuleTakesEightToSixteenAsciiLettersAndDigits()
        {
            PasswordControl control = new PasswordControl();
            bool bResult;
            foreach (string good in new[] { "abcD1234", "ABCDEFGHijkl5678" })
            {
                Assert.True(control.CheckInputPswAccordToPswRule(good, out bResult), good);
            }
            foreach (string bad in new[] { "", "abcD123", "ABCDEFGHijkl56789", "abcD123!", "abcD 123", "abcdé123", "abcd\uFF11234" })
            {
                Assert.False(control.CheckInputPswAccordToPswRule(bad, out bResult), bad);
            }
        }

        [Fact]
        public void RuleLinkOpensTheRuleDialogEachTime()
        {
            ProgramRun.Passes(nameof(OpenRuleDialogTwice), ProgramRun.NewFolder());
        }

        static void ClickRuleLink(PasswordSetForm form)
        {
            LinkLabel link = Ui.Field<LinkLabel>(form, "linkLabelPswRule");
            typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        static void OpenRuleDialogTwice()
        {
            Ui.Run(new PasswordSetForm(true),
                   Ui.On<PasswordSetForm>(ClickRuleLink),
                   Ui.On<PasswordRuleForm>(f =>
                   {
                       Assert.Contains("8 to 16", Ui.Field<Label>(f, "labelPswRule").Text);
                       Ui.Click(f, "buttonOK");
                   }),
                   Ui.On<PasswordSetForm>(ClickRuleLink),
                   Ui.On<PasswordRuleForm>(f => Ui.Click(f, "buttonOK")),
                   Ui.On<PasswordSetForm>(f => f.Close()));
        }
    }
}
