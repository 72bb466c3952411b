/*
 * Drives the real program from xUnit against stub tools. Start runs the program's entry point on
 * its own STA thread, and the test thread then waits with Until until forms and controls reach an
 * expected state. Clicks go through BeginInvoke, so a modal box that a click opens does not block
 * the test, and Answer closes such a box. The stubs keep the phone's state as files in the phone
 * folder: a mode file, a command log and partition files, which the tests set and read. Tests run
 * one at a time because the working directory and Application.OpenForms are shared by the whole
 * process.
 */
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
        /// <summary>
        /// The shared root for the base folders of all runs. The static constructor clears it once
        /// per test process.
        /// </summary>
        static readonly string runs = Path.Combine(Path.GetTempPath(), "OpenEtnaFlasher.NET.Tests");
        /// <summary>
        /// Each test instance gets a new GUID folder, so tests never share tools or phone files.
        /// </summary>
        readonly string baseDir = Path.Combine(runs, Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The folder where the stub tools keep the phone: mode, log, partitions and sdcard.
        /// </summary>
        readonly string phone;
        /// <summary>
        /// Start sets this field and ui. Dispose uses them to close the program and wait for it.
        /// </summary>
        Form window;
        Thread ui;

        // The base folders of the last run go; this run's stay until the next, as their programs may still call the tools.
        static MainWindowTests()
        {
            if (Directory.Exists(runs)) Directory.Delete(runs, true);
        }

        public MainWindowTests()
        {
            phone = Path.Combine(baseDir, "phone");
            Directory.CreateDirectory(phone);
            // The path climbs from the test binaries' folder to the stubs. cp -r copies the tools
            // folder itself, so the copy lands at baseDir/tools.
            string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/tools");
            // WaitForExit makes sure the tools are fully copied before a test calls Start.
            Process.Start("cp", "-r \"" + stubs + "\" \"" + baseDir + "\"").WaitForExit();
        }

        public void Dispose()
        {
            // The window belongs to the ui thread, so it is closed through BeginInvoke. Join then
            // waits up to 10 s for Application.Run to return.
            if (window != null && !window.IsDisposed)
                window.BeginInvoke(new MethodInvoker(window.Close));
            Assert.True(ui == null || ui.Join(10000), "the program ends when its window closes");
        }

        void Start(string mode)
        {
            // The mode file is written before the program starts, so the very first device poll
            // already sees it.
            SetMode(mode);
            Environment.CurrentDirectory = baseDir;
            // Calls Program.Main through the assembly's entry point. [STAThread] takes effect only
            // on a process's main thread, so the apartment is set here by hand. Making the thread
            // a background thread means a hung program cannot keep the test host alive.
            ui = new Thread(() => typeof(main_window).Assembly.EntryPoint.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            window = Until(() => OpenForm("main_window"), "the main window");
            // txb_test_thread gets its first text from the program's device poll. Waiting for it
            // makes each test begin after detection has run once.
            Until(() => Get<TextBox>("txb_test_thread").Text != "", "the first poll");
        }

        void SetMode(string mode)
        {
            string file = PhoneFile("mode");
            // A null mode removes the file. The stubs then report no phone, as when it is
            // unplugged.
            if (mode == null) File.Delete(file); else File.WriteAllText(file, mode);
        }

        static Form OpenForm(string type)
        {
            // ToArray takes a snapshot, because the UI thread may change OpenForms during the
            // enumeration. LastOrDefault returns the most recently opened visible form of that
            // type.
            return Application.OpenForms.Cast<Form>().ToArray().LastOrDefault(f => f.GetType().Name == type && f.Visible && !f.IsDisposed);
        }

        static T Until<T>(Func<T> found, string what)
        {
            // 150 tries of 100 ms each give about 15 s. The loop treats both null and false as
            // "not yet". It also retries InvalidOperationException, which covers Single finding no
            // control and collections changed by the other thread.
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
            // Reads the control tree from the test thread without Invoke. Find with true searches
            // nested containers such as tab pages.
            return (T)window.Controls.Find(name, true).Single();
        }

        // Selects the tab that holds the button, as a user must, then clicks it.
        static void Click(Control button)
        {
            // BeginInvoke is used rather than Invoke. A click may open a modal box that waits for
            // an answer, and Invoke would then block the test thread that has to give that answer.
            button.BeginInvoke(new MethodInvoker(() =>
            {
                // PerformClick does nothing on a control that cannot be selected, and a button on
                // a hidden tab cannot be selected. The tab is taken to be the button's
                // grandparent.
                if (button.Parent.Parent is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
                ((Button)button).PerformClick();
            }));
        }

        void SetText(string name, string text)
        {
            // Invoke is synchronous, so the text is set before the next step runs.
            window.Invoke(new MethodInvoker(() => Get<TextBox>(name).Text = text));
        }

        string Image(string name, string content)
        {
            string path = Path.Combine(baseDir, name);
            // Creates parent folders, so names with subfolders such as "with space/any.img" work.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        string PhoneFile(string name)
        {
            return Path.Combine(phone, name);
        }

        string[] Log()
        {
            // A missing log reads as empty, so a test that deletes the log can count commands from
            // zero.
            return File.Exists(PhoneFile("log")) ? File.ReadAllLines(PhoneFile("log")) : new string[0];
        }

        // Answers the message box that is up with the button so named, and returns its text.
        static string Answer(string button)
        {
            Form box = Until(() => OpenForm("MessageBoxForm"), "a message box");
            // Reads the message through the private field msgbox_text of Mono's MessageBoxForm. A
            // message box does not expose its text as a control.
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            // Removes the & mnemonic markers, so for example "&Yes" matches "Yes".
            Button answer = box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == button);
            Click(answer);
            // Waits until the box is hidden, so that a later OpenForm does not find it again.
            Until(() => !box.Visible, "the message box to close");
            return text;
        }

        /// <summary>
        /// The tests expect these buttons to be enabled only while the phone is in fastboot mode.
        /// Backup and restore need ADB instead.
        /// </summary>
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

            // Removing the mode file unplugs the phone. Every command button must then turn off.
            SetMode(null);
            Until(() => Get<Label>("lbl_pleaseconnect").Text.StartsWith("Please connect your"), "the call to connect");
            Assert.All(FlashingButtons.Concat(new[] { "btn_backup", "btn_restore" }), b => Assert.False(Get<Button>(b).Enabled, b));
            Assert.False(Get<CheckBox>("ckbx_Fastboot_ready").Checked);

            SetMode("recovery");
            Until(() => Get<CheckBox>("ckbx_ADB_ready").Checked, "ADB Ready");
            Assert.True(Get<Button>("btn_backup").Enabled && Get<Button>("btn_restore").Enabled);
            Assert.All(FlashingButtons, b => Assert.False(Get<Button>(b).Enabled, b));
            Assert.Equal("", Get<Label>("lbl_pleaseconnect").Text);
        }

        [Fact]
        public void Unlock_command_enables_every_button_without_a_phone()
        {
            Start(null);
            Until(() => Get<Label>("lbl_pleaseconnect").Text.StartsWith("Please connect your"), "the call to connect");
            // Ticks ckbx_unlock on the UI thread without any phone attached.
            window.Invoke(new MethodInvoker(() => Get<CheckBox>("ckbx_unlock").Checked = true));
            Until(() => FlashingButtons.Concat(new[] { "btn_backup", "btn_restore" }).All(b => Get<Button>(b).Enabled), "the buttons");
        }

        [Fact]
        public void Double_click_on_the_logo_shows_then_hides_the_debug_area()
        {
            Start(null);
            Control logo = Get<PictureBox>("pictureBox1");
            // OnDoubleClick is protected, so the test calls it through reflection to raise the
            // same event that a real double click raises.
            MethodInfo doubleClick = typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInvoker doubleClickLogo = () => doubleClick.Invoke(logo, new object[] { EventArgs.Empty });

            window.Invoke(doubleClickLogo);
            Assert.True(Get<CheckBox>("ckbx_debug").Checked);
            Assert.Equal(493, window.Height);
            // Showing the debug area runs adb devices, and its output appears in txb_cmd_out.
            Until(() => Get<TextBox>("txb_cmd_out").Text.Contains("List of devices attached"), "the output of adb devices");
            window.Invoke(doubleClickLogo);
            Assert.False(Get<CheckBox>("ckbx_debug").Checked);
            Assert.Equal(360, window.Height);
        }

        void ChooseImage(string browse, string path, string refusal)
        {
            Click(Get<Button>(browse));
            Form dialog = Until(() => OpenForm("DialogForm"), "the file dialog");
            // The file-name box is taken as the last control whose type is exactly ComboBox, which
            // leaves out derived types.
            ComboBox fileName = dialog.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox));
            dialog.Invoke(new MethodInvoker(() => fileName.Text = path));
            Click(dialog.Controls.OfType<Button>().Single(b => b.Text == "Open"));
            // A refused path shows a message box, which must be answered before the dialog goes
            // away.
            if (refusal != null) Assert.Equal(refusal, Answer("OK"));
            Until(() => !dialog.Visible, "the file dialog to close");
        }

        [Fact]
        public void Image_choice_takes_a_path_and_refuses_one_with_a_space()
        {
            // Mono's file dialog opens on the desktop when the folder that it last used is gone.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            Start(null);
            string spaced = Image("with space/any.img", "");
            foreach (string kind in new[] { "boot", "system" })
            {
                string chosen = Image(kind + ".img", "");
                ChooseImage("btn_browse_" + kind + "img", chosen, null);
                Assert.Equal(chosen, Get<TextBox>("txb_" + kind + "img_path").Text);
                ChooseImage("btn_browse_" + kind + "img", spaced, "Please select a path without space character.");
                // After the refusal the path box is expected to hold a single space.
                Assert.Equal(" ", Get<TextBox>("txb_" + kind + "img_path").Text);
            }
        }

        [Fact]
        public void Single_commands_wipe_and_flash_the_phone()
        {
            Start("fastboot");
            SetText("txb_bootimg_path", Image("boot.img", "new boot"));
            SetText("txb_systemimg_path", Image("system.img", "new system"));
            Until(() => Get<Button>("btn_wipe").Enabled, "the buttons");
            foreach (string wipe in new[] { "btn_wipe", "btn_wipe_gb" })
            {
                // The userdata file is refilled before each wipe, so each of the two wipe buttons
                // must empty it on its own.
                File.WriteAllText(PhoneFile("userdata"), "user data");
                Click(Get<Button>(wipe));
                Until(() => File.ReadAllText(PhoneFile("userdata")) == "", wipe);
            }
            Click(Get<Button>("btn_flash_boot"));
            Until(() => File.Exists(PhoneFile("boot")) && File.ReadAllText(PhoneFile("boot")) == "new boot", "the boot partition");
            Click(Get<Button>("btn_flash_system"));
            Until(() => File.Exists(PhoneFile("system")) && File.ReadAllText(PhoneFile("system")) == "new system", "the system partition");
            SetText("txb_systemimg_path", Image("gb-system.img", "OpenEve system"));
            Click(Get<Button>("btn_flash_system_gb"));
            Until(() => File.ReadAllText(PhoneFile("system")) == "OpenEve system", "the OpenEve system partition");

            // Two clicks handled back to back, as when the window was busy, each run their own command.
            File.Delete(PhoneFile("log"));
            // The two commands may finish in either order. That is why the log is sorted with an
            // ordinal comparison before the check.
            Click(Get<Button>("btn_wipe"));
            Click(Get<Button>("btn_flash_boot"));
            Until(() => Log().Length == 2, "both commands");
            Assert.Equal(new[] { "fastboot -w", "fastboot flash boot " + Get<TextBox>("txb_bootimg_path").Text }, Log().OrderBy(line => line, StringComparer.Ordinal));
        }

        [Fact]
        public void Recovery_buttons_boot_their_image_and_the_window_sees_recovery()
        {
            Start("fastboot");
            foreach (string[] job in new[] { new[] { "btn_amon_ra", "everarecovery.img" }, new[] { "btn_gb_recov", "gb-recovery.img" } })
            {
                // The previous recovery boot left the stub phone in recovery, so fastboot is
                // restored before each button.
                SetMode("fastboot");
                Until(() => Get<Button>(job[0]).Enabled, job[0]);
                Click(Get<Button>(job[0]));
                Until(() => Get<CheckBox>("ckbx_ADB_ready").Checked, "ADB Ready after " + job[0]);
                // The program builds tool paths with backslashes, and the expected log line is
                // built the same way. Last picks this button's command out of the log, which grows
                // across the loop.
                Assert.Equal("fastboot boot " + baseDir + "\\tools\\" + job[1], Log().Last());
            }
        }

        [Fact]
        public void Complete_updates_send_all_their_steps_in_order()
        {
            Start("fastboot");
            string boot = Image("boot.img", "new boot"), system = Image("system.img", "new system");
            SetText("txb_bootimg_path", boot);
            SetText("txb_systemimg_path", system);
            Until(() => Get<Button>("btn_complete_w_wipe").Enabled, "the buttons");
            File.WriteAllText(PhoneFile("userdata"), "user data");

            Click(Get<Button>("btn_complete_w_wipe"));
            // The log is compared in order: wipe first, then boot, then system.
            Until(() => Log().Length == 3, "three steps");
            Assert.Equal(new[] { "fastboot -w", "fastboot flash boot " + boot, "fastboot flash system " + system }, Log());
            Assert.Equal("", File.ReadAllText(PhoneFile("userdata")));
            Assert.Equal("new system", File.ReadAllText(PhoneFile("system")));

            File.Delete(PhoneFile("log"));
            File.WriteAllText(PhoneFile("userdata"), "user data");
            Click(Get<Button>("btn_complete_wo_wipe"));
            Until(() => Log().Length == 2, "two steps");
            Assert.Equal(new[] { "fastboot flash boot " + boot, "fastboot flash system " + system }, Log());
            // Without the wipe, the user data written before the click survives.
            Assert.Equal("user data", File.ReadAllText(PhoneFile("userdata")));
        }

        [Fact]
        public void Backup_on_SD_lands_on_the_card_and_shows_what_the_tool_prints()
        {
            // The boot partition is written before the start, so the stub backup has something to
            // copy to sdcard/nandroid/1/boot.
            File.WriteAllText(PhoneFile("boot"), "my boot");
            Start("recovery");
            Until(() => Get<Button>("btn_backup").Enabled, "Backup enabled");
            Click(Get<Button>("btn_backup"));
            Form backup = Until(() => OpenForm("BackupForm"), "the backup window");
            Control start = backup.Controls.Find("btn_start_backup", true).Single();
            Control output = backup.Controls.Find("txb_backup_out", true).Single();

            Click(start);
            Until(() => output.Text.Contains("Backup successful"), "the tool's output");
            Assert.Equal("my boot", File.ReadAllText(PhoneFile("sdcard/nandroid/1/boot")));
            // Unplugging before the second click checks that adb's standard error also reaches the
            // box.
            SetMode(null);
            Click(start);
            Until(() => output.Text.Contains("error: device not found"), "the tool's error");
        }

        [Fact]
        public void About_shows_the_version()
        {
            Start(null);
            Click(Get<Button>("btn_about"));
            Assert.StartsWith("OpenEtnaFlasher.NET V1.4beta", Answer("OK"));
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

            Click(Get<Button>("btn_restore"));
            // Answering No sends only the first adb kill-server. Answering Yes adds another
            // kill-server, the restore and a last kill-server, which makes four lines in all.
            Assert.Equal("Is AMON_RA recovery running ?", Answer("No"));
            Until(() => Log().Length == 1, "kill-server");
            Click(Get<Button>("btn_restore"));
            Answer("Yes");

            Until(() => Log().Length == 4, "the restore and kill-server");
            Assert.Equal(new[] { "adb kill-server", "adb kill-server", "adb shell sbin/nandroid-mobile.sh -r --defaultinput", "adb kill-server" }, Log());
            Assert.All(parts, part => Assert.Equal("saved " + part, File.ReadAllText(PhoneFile(part))));
            // The count must rise by more than one after the restore, which shows that device
            // polling started again.
            int count = int.Parse(Get<TextBox>("txb_test_thread").Text);
            Until(() => int.Parse(Get<TextBox>("txb_test_thread").Text) > count + 1, "the poll to go on");
        }

        [Fact]
        public void Closing_the_window_stops_the_adb_server()
        {
            Start(null);
            window.BeginInvoke(new MethodInvoker(window.Close));
            // Closing the window alone must send adb kill-server. Dispose then finds the window
            // disposed and only joins the thread.
            Until(() => Log().Contains("adb kill-server"), "kill-server");
        }
    }
}
