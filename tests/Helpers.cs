using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs window code on its own UI thread and answers the dialogs it opens, as a user would.
    /// </summary>
    static class Ui
    {
        public const string LENS_PORT = "/dev/ttyUSB-test-lens";
        public const string CAMERA_PORT = "/dev/ttyCL-test-cam";

        // Text of every message box that was answered, newest last
        public static List<string> Messages = new List<string>();
        private static List<KeyValuePair<string, Func<Form, bool>>> answers = new List<KeyValuePair<string, Func<Form, bool>>>();

        /// <summary>
        /// Starts a bench with the shipped profile (or the given one) on the test ports.
        /// </summary>
        public static Bench.Bench StartBench(string profile = null, string flash = null)
        {
            Environment.SetEnvironmentVariable("CLALLSERIAL_PORTS", CAMERA_PORT);
            return new Bench.Bench(profile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bench.profile"), LENS_PORT, CAMERA_PORT, flash);
        }

        /// <summary>
        /// A copy of the shipped profile with some lines replaced or added.
        /// </summary>
        public static string Profile(params string[] lines)
        {
            string path = Path.GetTempFileName();
            string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bench.profile"));
            File.WriteAllText(path, shipped + Environment.NewLine + string.Join(Environment.NewLine, lines) + Environment.NewLine);
            return path;
        }

        /// <summary>
        /// Looks at each tick at the open form whose type name is formType, until the check
        /// returns true. It runs inside the tick, so it must not open dialogs.
        /// </summary>
        public static void Answer(string formType, Func<Form, bool> check)
        {
            lock (answers)
                answers.Add(new KeyValuePair<string, Func<Form, bool>>(formType, check));
        }

        /// <summary>
        /// Answers the next open form whose type name is formType. The action runs after the tick,
        /// so message boxes it opens are answered in turn.
        /// </summary>
        public static void Answer(string formType, Action<Form> action)
        {
            Answer(formType, f => { f.BeginInvoke(action, f); return true; });
        }

        /// <summary>
        /// Answers the next file dialog (open or save) with the given path.
        /// </summary>
        public static void AnswerFile(string path)
        {
            Answer("DialogForm", f =>
            {
                f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            });
        }

        /// <summary>
        /// Runs the action on a new UI thread. A timer there answers queued dialogs, and closes
        /// any message box with OK (recording its text).
        /// </summary>
        public static void Run(Action action, int timeoutSeconds = 120)
        {
            Exception error = null;
            Messages.Clear();
            Thread t = new Thread(() =>
            {
                Application.DoEvents(); // gives the thread its message queue, which the timer needs
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => Tick();
                timer.Start();
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                timer.Stop();
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    f.Dispose();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            bool finished = t.Join(timeoutSeconds * 1000);
            lock (answers)
                answers.Clear();
            Assert.True(finished, "UI thread did not finish");
            if (error != null)
                throw new TargetInvocationException(error);
        }

        private static void Tick()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                string name = form.GetType().Name;
                lock (answers)
                {
                    int i = answers.FindIndex(a => a.Key == name);
                    if (i >= 0)
                    {
                        var answer = answers[i];
                        answers.RemoveAt(i);
                        if (!answer.Value(form))
                            answers.Insert(i, answer);
                        return;
                    }
                }
                if (name == "MessageBoxForm")
                {
                    Messages.Add(MessageText(form));
                    Button ok = All<Button>(form).FirstOrDefault(b => b.Text == "OK" || b.Text == "Yes" || b.Text == "Retry" || b.Text == "Ignore")
                                ?? All<Button>(form).FirstOrDefault();
                    if (ok != null)
                        ok.PerformClick();
                    else
                        form.Close();
                    return;
                }
            }
        }

        /// <summary>
        /// The message of a message box form.
        /// </summary>
        public static string MessageText(Form box)
        {
            FieldInfo f = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return (f != null ? f.GetValue(box) as string : null) ?? box.Text;
        }

        /// <summary>
        /// Clicks the button with the given text on a form.
        /// </summary>
        public static void Click(Form form, string text)
        {
            All<Button>(form).First(b => b.Text == text).PerformClick();
        }

        public static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                    yield return (T)c;
                foreach (T child in All<T>(c))
                    yield return child;
            }
        }

        /// <summary>
        /// A private field of an object.
        /// </summary>
        public static T Get<T>(object o, string field)
        {
            for (Type type = o.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo f = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, field);
        }

        /// <summary>
        /// Calls a private method, as its event would.
        /// </summary>
        public static object Call(object o, string method, params object[] args)
        {
            try
            {
                return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Pumps the message loop for the given time, so timers and invoked calls run.
        /// </summary>
        public static void Wait(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
