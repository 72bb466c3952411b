using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OpenEtnaFlasher.NET.Tests
{
    // Each test starts the program as Program does, with a copy of stubs/tools as its base folder's tools
    // (the stand-in phone), clicks the window's controls by Name, and reads the window and the phone.
    public class MainWindowTests : IDisposable
    {
        readonly string baseDir = Path.Combine(Path.GetTempPath(), "OpenEtnaFlasher.NET.Tests-" + Guid.NewGuid().ToString("N"));
        readonly string phone;
        Form window;
        Thread ui;

        public MainWindowTests()
        {
            phone = Path.Combine(baseDir, "phone");
            Directory.CreateDirectory(phone);
            string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/tools");
            Process.Start("cp", "-r \"" + stubs + "\" \"" + baseDir + "\"").WaitForExit();
        }

        public void Dispose()
        {
            if (window != null && !window.IsDisposed)
                window.BeginInvoke(new MethodInvoker(window.Close));
            ui?.Join(10000);
        }

        void Start(string mode)
        {
            SetMode(mode);
            Environment.CurrentDirectory = baseDir;
            ui = new Thread(() => typeof(main_window).Assembly.EntryPoint.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            window = Until(() => OpenForm("main_window"), "the main window");
        }

        void SetMode(string mode)
        {
            string file = Path.Combine(phone, "mode");
            if (mode == null) File.Delete(file); else File.WriteAllText(file, mode);
        }

        static Form OpenForm(string type)
        {
            return Application.OpenForms.Cast<Form>().ToArray().LastOrDefault(f => f.GetType().Name == type && !f.IsDisposed);
        }

        static T Until<T>(Func<T> found, string what)
        {
            for (int i = 0; i < 150; i++)
            {
                try
                {
                    T value = found();
                    if (value != null && !value.Equals(false)) return value;
                }
                catch (InvalidOperationException) { }
                Thread.Sleep(100);
            }
            throw new TimeoutException("Waited in vain for " + what);
        }

        T Get<T>(string name) where T : Control
        {
            return (T)window.Controls.Find(name, true).Single();
        }

        static void Click(Form form, string name)
        {
            Button button = (Button)form.Controls.Find(name, true).Single();
            form.BeginInvoke(new MethodInvoker(button.PerformClick));
        }

        string PhoneFile(string name)
        {
            return Path.Combine(phone, name);
        }

        string[] Log()
        {
            return File.Exists(PhoneFile("log")) ? File.ReadAllLines(PhoneFile("log")) : new string[0];
        }

        // Answers the message box that is up with the button so named, and returns its text.
        static string Answer(string button)
        {
            Form box = Until(() => OpenForm("MessageBoxForm"), "a message box");
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            Button answer = box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == button);
            box.BeginInvoke(new MethodInvoker(answer.PerformClick));
            return text;
        }

        static readonly string[] FlashingButtons = { "btn_wipe", "btn_flash_boot", "btn_flash_system", "btn_amon_ra", "btn_gb_recov",
            "btn_wipe_gb", "btn_flash_system_gb", "btn_complete_w_wipe", "btn_complete_wo_wipe" };

        [Fact]
        public void Device_detection_follows_the_phone()
        {
            Start("fastboot");
            Until(() => Get<CheckBox>("ckbx_Fastboot_ready").Checked, "Fastboot Ready");
            Assert.All(FlashingButtons, b => Assert.True(Get<Button>(b).Enabled, b));
            Assert.False(Get<Button>("btn_backup").Enabled);
            Assert.Equal("", Get<Label>("lbl_pleaseconnect").Text);
        }

        [Fact]
        public void Restore_answered_yes_puts_the_last_backup_on_the_phone_and_polling_goes_on()
        {
            string[] parts = { "boot", "system", "userdata" };
            Directory.CreateDirectory(PhoneFile("sdcard/nandroid/1"));
            foreach (string part in parts)
                File.WriteAllText(PhoneFile("sdcard/nandroid/1/" + part), "saved " + part);
            Start("recovery");
            Until(() => Get<Button>("btn_restore").Enabled, "Restore enabled");

            Click(window, "btn_restore");
            Assert.Equal("Is AMON_RA recovery running ?", Answer("No"));
            Until(() => Log().Length == 1, "kill-server");
            Click(window, "btn_restore");
            Answer("Yes");

            Until(() => Log().Length == 4, "the restore and kill-server");
            Assert.Equal(new[] { "adb kill-server", "adb kill-server", "adb shell sbin/nandroid-mobile.sh -r --defaultinput", "adb kill-server" }, Log());
            Assert.All(parts, part => Assert.Equal("saved " + part, File.ReadAllText(PhoneFile(part))));
            int count = int.Parse(Get<TextBox>("txb_test_thread").Text);
            Until(() => int.Parse(Get<TextBox>("txb_test_thread").Text) > count + 1, "the poll to go on");
        }

        [Fact]
        public void Closing_the_window_stops_the_adb_server()
        {
            Start(null);
            window.BeginInvoke(new MethodInvoker(window.Close));
            Until(() => Log().Contains("adb kill-server"), "kill-server");
        }
    }
}
