using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
    }
}
