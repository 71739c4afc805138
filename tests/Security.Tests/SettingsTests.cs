using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Sony.PELVOVAN.Utility.DRSU;
using Xunit;

namespace Security.Tests
{
    public class SettingsTests
    {
        const string PolicyKey = "SYSTEM\\CurrentControlSet\\Control\\StorageDevicePolicies";

        static void Check(Form form, string radioButton)
        {
            Ui.Field<RadioButton>(form, radioButton).Checked = true;
        }

        static bool IsChecked(Form form, string radioButton)
        {
            return Ui.Field<RadioButton>(form, radioButton).Checked;
        }

        [Fact]
        public void FormsAreBuiltFromTheirResources()
        {
            ProgramRun.Passes(nameof(BuildForms), ProgramRun.NewFolder());
        }

        static void BuildForms()
        {
            foreach (Form form in new Form[] { new RalvirixSecurityForm(), new PasswordSetForm(false), new PasswordInputForm(), new PasswordRuleForm() })
            {
                Assert.False(string.IsNullOrEmpty(form.Text));
                foreach (Control control in form.Controls)
                {
                    Assert.True(control is TextBox ? ((TextBox)control).PasswordChar == '*' : control.Text.Length > 0, control.Name);
                    Assert.True(form.ClientRectangle.Contains(control.Bounds), control.Name);
                }
            }
        }

        [Fact]
        public void YesAppliesTheChangedSettingsAndRestarts()
        {
            string registry = ProgramRun.NewFolder();
            ProgramRun run = ProgramRun.Passes(nameof(ApplyAndRestart), registry, "RALVIRIX_MACHINE_ID=75", "RALVIRIX_SP_INFO=2");
            Assert.Contains("ExitWindowsEx: flags 6", run.Output);
            ProgramRun.Passes(nameof(ShowAppliedSettings), registry, "RALVIRIX_MACHINE_ID=75", "RALVIRIX_SP_INFO=2");
        }

        static void ApplyAndRestart()
        {
            ProgramRun.StorePassword("Secret123");
            Ui.Run(new RalvirixSecurityForm(),
                   Ui.Password("Secret123"),
                   Ui.On<RalvirixSecurityForm>(f =>
                   {
                       Assert.Equal(StringTable.GROUPBOX_RALVIRIX_TEXT_SP2, Ui.Field<GroupBox>(f, "groupBoxRalvirix").Text);
                       Assert.True(IsChecked(f, "radioButtonRalvirixDisabled") && IsChecked(f, "radioButtonPwuDisabled"));
                       Check(f, "radioButtonRalvirixEnabled");
                       Check(f, "radioButtonPwuEnabled");
                       Ui.Click(f, "buttonOK");
                   }),
                   Ui.Box(StringTable.RESTART_PROMOTION, DialogResult.Yes));

            Assert.Equal(1, ProgramRun.Read(PolicyKey, "WriteProtect"));
            Assert.Equal(1, ProgramRun.Read(ProgramRun.ProgramKey, "SavedStatus"));
        }

        static void ShowAppliedSettings()
        {
            Ui.Run(new RalvirixSecurityForm(),
                   Ui.Password("Secret123"),
                   Ui.On<RalvirixSecurityForm>(f =>
                   {
                       Assert.True(IsChecked(f, "radioButtonRalvirixEnabled") && IsChecked(f, "radioButtonPwuEnabled"));
                       f.Close();
                   }));
        }

        [Fact]
        public void NoPutsTheChoiceBackAndAppliesNothing()
        {
            string registry = ProgramRun.NewFolder();
            ProgramRun run = ProgramRun.Passes(nameof(DeclineRestart), registry, "RALVIRIX_MACHINE_ID=82");
            Assert.DoesNotContain("ExitWindowsEx", run.Output);
            Assert.False(File.Exists(Path.Combine(registry, "ralvirix-state")));
        }

        static void DeclineRestart()
        {
            ProgramRun.StorePassword("Secret123");
            Ui.Run(new RalvirixSecurityForm(),
                   Ui.Password("Secret123"),
                   Ui.On<RalvirixSecurityForm>(f =>
                   {
                       Assert.Equal(StringTable.LABLE_UTIL_SET_INFO_ASAMA, Ui.Field<Label>(f, "labelUtilSettingInfo").Text);
                       Check(f, "radioButtonRalvirixEnabled");
                       Check(f, "radioButtonPwuEnabled");
                       Ui.Click(f, "buttonOK");
                   }),
                   Ui.Box(StringTable.RESTART_PROMOTION, DialogResult.No),
                   Ui.On<RalvirixSecurityForm>(f =>
                   {
                       Assert.True(IsChecked(f, "radioButtonRalvirixDisabled") && IsChecked(f, "radioButtonPwuDisabled"));
                       f.Close();
                   }));

            Assert.Null(ProgramRun.Read(PolicyKey, "WriteProtect"));
        }

        [Fact]
        public void UnsupportedModelShowsTheNoticeAndCloses()
        {
            ProgramRun.Passes(nameof(StartOnUnsupportedModel), ProgramRun.NewFolder());
        }

        static void StartOnUnsupportedModel()
        {
            Ui.Run(new RalvirixSecurityForm(), Ui.Box(StringTable.MACHINE_NOT_SIROUMA, DialogResult.OK));
        }

        [Fact]
        public void SecondInstanceAsksTheRunningWindowToTheFront()
        {
            ProgramRun run = ProgramRun.Passes(nameof(StartSecondInstance), ProgramRun.NewFolder(), "RALVIRIX_MACHINE_ID=75");
            Assert.Contains("DoTwice: bring the running window to the front: Data Restriction Settings", run.Output);
        }

        static void StartSecondInstance()
        {
            using (new Mutex(true, "registerRalvirixSecurityMutex"))
            {
                typeof(RalvirixSecurityForm).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void HelpButtonIsEnabledWhenTheHelpFileIsThere()
        {
            ProgramRun.Passes(nameof(ShowHelpButton), ProgramRun.NewFolder(), "RALVIRIX_MACHINE_ID=75");
        }

        static void ShowHelpButton()
        {
            ProgramRun.StorePassword("Secret123");
            Ui.Run(new RalvirixSecurityForm(),
                   Ui.Password("Secret123"),
                   Ui.On<RalvirixSecurityForm>(f =>
                   {
                       Assert.True(Ui.Field<Button>(f, "buttonHelp").Enabled);
                       f.Close();
                   }));
        }
    }
}
