using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Sony.PELVOVAN.Utility.DRSU;

// The scenarios share one display, where a window that another run covers may not be activated.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// Runs one scenario in a child process of this executable, which lies beside Security.exe and
    /// the stand-ins, so Application.StartupPath is that folder as in a real start. Each run gets
    /// the registry folder and stand-in settings that the test gives.
    /// </summary>
    public class ProgramRun
    {
        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string TempRoot = Path.Combine(Path.GetTempPath(), "security-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string ProgramKey = "Software\\" + RalvirixDataRecord.RALVIRIX_SONY_CORP_FOLDER_NAME +
                                                   "\\" + RalvirixDataRecord.RALVIRIX_FILE_FOLDER_NAME;

        public int ExitCode;
        public string Output;

        static ProgramRun()
        {
            AppDomain.CurrentDomain.DomainUnload += delegate { if (Directory.Exists(TempRoot)) Directory.Delete(TempRoot, true); };
        }

        /// <summary>A new folder for one test's registry and stand-in state, removed when the tests end.</summary>
        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(TempRoot, Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>
        /// Runs the static method named scenario with settings such as "RALVIRIX_MACHINE_ID=75".
        /// </summary>
        static ProgramRun Start(string scenario, string registry, params string[] settings)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, "Security.Tests.exe") + "\" " + scenario);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Mono's own configuration sends kernel32.dll imports into the runtime, where the preloaded stand-in is found.
            info.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(Folder, "kernel32.dll");
            info.EnvironmentVariables.Remove("RALVIRIX_MACHINE_ID");
            info.EnvironmentVariables.Remove("RALVIRIX_SP_INFO");
            info.EnvironmentVariables["RALVIRIX_STATE_FILE"] = Path.Combine(registry, "ralvirix-state");
            foreach (string setting in settings)
            {
                string[] pair = setting.Split(new[] { '=' }, 2);
                info.EnvironmentVariables[pair[0]] = pair[1];
            }

            using (Process process = Process.Start(info))
            {
                string errors = null;
                process.ErrorDataReceived += (s, e) => errors += e.Data + "\n";
                process.BeginErrorReadLine();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return new ProgramRun { ExitCode = process.ExitCode, Output = output + errors };
            }
        }

        /// <summary>
        /// Runs the scenario and checks that it passed.
        /// </summary>
        public static ProgramRun Passes(string scenario, string registry, params string[] settings)
        {
            ProgramRun run = Start(scenario, registry, settings);
            Xunit.Assert.True(run.ExitCode == 0, run.Output);
            return run;
        }

        /// <summary>
        /// The child's entry point: loads the strings as Main does, then runs the scenario.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                StringTable.LoadStringResource();
                foreach (Type type in typeof(ProgramRun).Assembly.GetTypes())
                {
                    MethodInfo method = type.GetMethod(args[0], BindingFlags.NonPublic | BindingFlags.Static);
                    if (method != null)
                    {
                        method.Invoke(null, null);
                        return 0;
                    }
                }
                Console.WriteLine("No scenario " + args[0]);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Scenario failed: " + (ex.InnerException ?? ex));
            }
            return 1;
        }

        public static void StorePassword(string password)
        {
            PasswordControl control = new PasswordControl();
            control.SetGuidData();
            control.SetCurrentUserPsw(password);
        }

        public static object Read(string key, string name)
        {
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key))
            {
                return regKey == null ? null : regKey.GetValue(name);
            }
        }
    }
}
