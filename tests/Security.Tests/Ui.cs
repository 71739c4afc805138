using System;
using System.Reflection;
using System.Windows.Forms;

namespace Security.Tests
{
    /// <summary>
    /// Drives the program's windows: each step waits until its window is the newest one open, then
    /// acts on it from the message loop, as a user at that window would.
    /// </summary>
    public static class Ui
    {
        public class Step
        {
            public string Name;
            public Func<Form, bool> Matches;
            public Action<Form> Act;
        }

        public static void Run(Form form, params Step[] steps)
        {
            int next = 0;
            DateTime deadline = DateTime.Now.AddSeconds(30);
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                Form top = null;
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Visible) top = open;
                }
                if (next < steps.Length && top != null && steps[next].Matches(top))
                {
                    Step step = steps[next++];
                    top.BeginInvoke((MethodInvoker)delegate { Do(step, top); });
                }
                else if (DateTime.Now > deadline)
                {
                    Fail("timed out before step " + next + (next < steps.Length ? " (" + steps[next].Name + ")" : "") +
                         "; newest window: " + (top == null ? "none" : top.GetType().Name + " " + top.Text));
                }
            };
            timer.Start();
            Application.Run(form);
            timer.Stop();
            if (next != steps.Length)
            {
                Fail("the window closed before step " + next + " (" + steps[next].Name + ")");
            }
        }

        /// <summary>A message box with this text, answered with this button.</summary>
        public static Step Box(string text, DialogResult answer)
        {
            return new Step
            {
                Name = "message: " + text,
                Matches = f => f.GetType().Name == "MessageBoxForm" && Field<string>(f, "msgbox_text") == text,
                Act = f => f.DialogResult = answer
            };
        }

        public static Step On<T>(Action<T> act) where T : Form
        {
            return new Step { Name = typeof(T).Name, Matches = f => f is T, Act = f => act((T)f) };
        }

        /// <summary>Types into the password dialog and presses its OK button.</summary>
        public static Step Password(string text)
        {
            return On<Sony.PELVOVAN.Utility.DRSU.PasswordInputForm>(f =>
            {
                Field<TextBox>(f, "textBoxPsw").Text = text;
                Click(f, "buttonOK");
            });
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(Form form, string button)
        {
            Field<Button>(form, button).PerformClick();
        }

        static void Do(Step step, Form form)
        {
            try
            {
                step.Act(form);
            }
            catch (Exception ex)
            {
                Fail("step " + step.Name + " failed: " + ex);
            }
        }

        static void Fail(string message)
        {
            Console.WriteLine("Scenario failed: " + message);
            Environment.Exit(1);
        }
    }
}
