/*
 * Runs a Windows Forms front end that drives the adb and fastboot executables under a tools folder
 * below the working directory. It can wipe the phone, flash boot and system images, boot recovery
 * images, and back up or restore. Single-command buttons hand a path and argument string to
 * ExecCmd on a new thread, and its output and error lines are marshalled back into two log boxes.
 * Update buttons instead run fastboot steps in order on the UI thread, waiting for each process to
 * exit. A polling thread started in the constructor repeatedly runs "adb devices" and "fastboot
 * devices" and passes both outputs to ADBCheck, which enables or disables the action buttons.
 * SemProcess keeps the poll's processes and the restore sequence's processes from running at the
 * same time, and the unlock check box keeps every action enabled whatever is detected.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace OpenEtnaFlasher.NET
{
    /// <summary>
    /// Main window; all device commands are built from txb_base_dir plus a fixed tools subpath, so
    /// moving the tools folder means editing that box.
    /// </summary>
    public class main_window : Form
    {
        private Button btn_wipe;
        private Button btn_browse_bootimg;
        private TextBox txb_bootimg_path;
        private Button btn_flash_boot;
        private OpenFileDialog openFD_bootimg_path;
        private Button btn_browse_systemimg;
        private TextBox txb_systemimg_path;
        private Button btn_flash_system;
        private OpenFileDialog openFD_systemimg_path;
        private PictureBox pictureBox1;
        private Button btn_about;
        private Button btn_complete_w_wipe;
        private Button btn_complete_wo_wipe;
        private Button btn_backup;
        private Button btn_amon_ra;
        /// <summary>
        /// Root for every tool path; the polling thread reads it through Invoke on each pass, so an
        /// edit takes effect on the next poll.
        /// </summary>
        private TextBox txb_base_dir;
        private GroupBox gbx_configuration;
        private GroupBox gbx_single;
        private GroupBox gbx_script;
        private Button btn_restore;
        /// <summary>
        /// Initial and maximum count are both 1, so this works as a mutex; only ThreadCompteur and
        /// btn_restore_Click wait on it, and ExecCmd and the complete-update handlers run processes
        /// without it.
        /// </summary>
        private Semaphore SemProcess = new Semaphore(1, 1);
        private TextBox txb_cmd_error;
        /// <summary>
        /// txt_cmd and txt_arg hold the last command and arguments built by a handler; handlers
        /// copy their values into a String[] before starting ExecCmd, so later edits do not affect
        /// a running command.
        /// </summary>
        private TextBox txt_cmd;
        private TextBox txt_arg;
        private TextBox txb_cmd_out;
        /// <summary>
        /// Checked by ADBCheck when the adb output mentions recovery mode; together with the
        /// Fastboot box it decides whether the connect prompt is shown.
        /// </summary>
        private CheckBox ckbx_ADB_ready;
        private CheckBox ckbx_Fastboot_ready;
        /// <summary>
        /// Shows the polling thread's iteration count; a number that keeps rising means the poll
        /// loop is still alive.
        /// </summary>
        public TextBox txb_test_thread;
        private Label lbl_pleaseconnect;
        private CheckBox ckbx_debug;
        /// <summary>
        /// When checked, ADBCheck enables the actions even if no device is detected.
        /// </summary>
        private CheckBox ckbx_unlock;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private GroupBox groupBox1;
        private Button btn_flash_system_gb;
        private Button btn_wipe_gb;
        private Button btn_gb_recov;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Every action button starts disabled and is only enabled by ADBCheck once the poll sees a
        /// device or unlock is checked.
        /// </summary>
        public main_window()
        {
            InitializeComponent();
            // The working directory becomes the base directory, so the program must be started
            // from the folder that contains tools.
            txb_base_dir.Text = Directory.GetCurrentDirectory();
            btn_backup.Enabled = false;
            btn_restore.Enabled = false;
            btn_wipe.Enabled = false;
            btn_flash_boot.Enabled = false;
            btn_flash_system.Enabled = false;
            btn_amon_ra.Enabled = false;
            btn_wipe_gb.Enabled = false;
            btn_flash_system_gb.Enabled = false;
            btn_gb_recov.Enabled = false;
            btn_complete_w_wipe.Enabled = false;
            btn_complete_wo_wipe.Enabled = false;
            // Shrinks the window so the debug controls below stay hidden; pictureBox1_DoubleClick
            // toggles between this height and 493.
            Height = 360;
            txt_cmd.Text = txb_base_dir.Text + "\\tools\\adb.exe";
            txt_arg.Text = "devices";
            // Runs an initial "adb devices" through ExecCmd so its output appears in the log
            // boxes.
            Thread T1 = new Thread(ExecCmd);
            T1.Start(new String[] { txt_cmd.Text, txt_arg.Text });
            // The poll thread is not marked as a background thread; its loop ends only through
            // Thread.Abort when a call back into the form fails.
            Thread T2 = new Thread(ThreadCompteur);
            T2.Start();
        }

        /// <summary>
        /// Runs on the UI thread through Invoke from SortieErrProcessus; each line gets its own
        /// newline because the async reader strips line endings.
        /// </summary>
        private void SetErrText(String s)
        {
            txb_cmd_error.AppendText(s);
            txb_cmd_error.AppendText(Environment.NewLine);
        }

        private void SetOutText(String s)
        {
            txb_cmd_out.AppendText(s);
            txb_cmd_out.AppendText(Environment.NewLine);
        }

        /// <summary>
        /// Raised on a thread-pool thread once per stderr line of a process started by ExecCmd; a
        /// null Data marks end of stream, and it is skipped here together with empty lines.
        /// </summary>
        void SortieErrProcessus(Object sendingProcess,
                                      DataReceivedEventArgs outLine)
        {
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                SetErrTextHandler SetErrTextDeleg = new SetErrTextHandler(SetErrText);
                try
                {
                    // Invoke blocks the reader thread until the UI thread has appended the line,
                    // so lines keep their order in the box.
                    this.Invoke(SetErrTextDeleg, new object[] { outLine.Data });
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        /// <summary>
        /// Same as SortieErrProcessus but for stdout, appending to txb_cmd_out.
        /// </summary>
        void SortieOutProcessus(Object sendingProcess,
                                      DataReceivedEventArgs outLine)
        {
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                SetOutTextHandler SetOutTextDeleg = new SetOutTextHandler(SetOutText);
                try
                {
                    this.Invoke(SetOutTextDeleg, new object[] { outLine.Data });
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        /// <summary>
        /// Thread entry point; cmd must be a String[] of {executable path, argument string}, and
        /// any other shape throws an InvalidCastException on this thread.
        /// </summary>
        private void ExecCmd(Object cmd)
        {
            String command = ((String[])cmd)[0];
            String arg = ((String[])cmd)[1];
            Wait waitDisplay = new Wait();
            waitDisplay.Show();
            Process command_process;
            ProcessStartInfo command_processInfo = new ProcessStartInfo(command);
            command_processInfo.RedirectStandardError = true;
            command_processInfo.RedirectStandardOutput = true;
            command_processInfo.UseShellExecute = false;
            command_processInfo.CreateNoWindow = true;
            command_processInfo.Arguments = arg;
            // Process.Start throws here if the executable is missing, and on this worker thread
            // that exception is not caught.
            command_process = Process.Start(command_processInfo);

            // Handlers are attached before BeginErrorReadLine and BeginOutputReadLine, which start
            // the async reads that raise them.
            command_process.ErrorDataReceived +=
               new DataReceivedEventHandler(SortieErrProcessus);
            command_process.BeginErrorReadLine();

            command_process.OutputDataReceived +=
               new DataReceivedEventHandler(SortieOutProcessus);
            command_process.BeginOutputReadLine();

            // The wait display closes right after the process starts; the method does not wait for
            // exit, so output keeps arriving through the handlers after this thread ends.
            waitDisplay.Close();
        }

        /// <summary>
        /// Delegate types used to marshal log appends, the poll counter and the detection results
        /// onto the UI thread with Control.Invoke.
        /// </summary>
        private delegate void SetErrTextHandler(string s);
        private delegate void SetOutTextHandler(string s);
        public delegate void delegUpdateADBCheck(String retour1, String retour2);
        public delegate void delegUpdateCompteur(int valeur);

        /// <summary>
        /// A path with a space is rejected by putting a single space in the text box; e.Cancel is
        /// not set, so the dialog closes in both cases.
        /// </summary>
        private void openFD_bootimg_path_FileOk(object sender, CancelEventArgs e)
        {

            if (openFD_bootimg_path.FileName.Contains(" "))
            {
                MessageBox.Show("Please select a path without space character.", "Error");
                txb_bootimg_path.Text = " ";
            }
            else
            {
                txb_bootimg_path.Text = openFD_bootimg_path.FileName;
            }
        }

        /// <summary>
        /// Same space check as the boot dialog, applied to the system image path.
        /// </summary>
        private void openFD_systemimg_path_FileOk(object sender, CancelEventArgs e)
        {

            if (openFD_systemimg_path.FileName.Contains(" "))
            {
                MessageBox.Show("Please select a path without space character.", "Error");
                txb_systemimg_path.Text = " ";
            }
            else
            {
                txb_systemimg_path.Text = openFD_systemimg_path.FileName;
            }
        }

        private void btn_about_Click(object sender, EventArgs e)
        {
            MessageBox.Show("OpenEtnaFlasher.NET V1.4beta\n\nOpenetna/Eve rom can be found at\nhttp://www.rom-site.example\n\nJ. Doe\njdoe@mail.example", "OpenEtnaFlasher.NET");
        }

        private void btn_browse_bootimg_Click(object sender, EventArgs e)
        {
            openFD_bootimg_path.ShowDialog();
        }
        private void btn_browse_systemimg_Click(object sender, EventArgs e)
        {
            openFD_systemimg_path.ShowDialog();
        }

        /// <summary>
        /// fastboot -w runs on a new thread so the UI stays responsive; its output reaches the log
        /// boxes through ExecCmd.
        /// </summary>
        private void btn_wipe_Click(object sender, EventArgs e)
        {
            txt_cmd.Text = txb_base_dir.Text + "\\tools\\fastboot.exe";
            txt_arg.Text = " -w";
            Thread T1 = new Thread(ExecCmd);
            T1.Start(new String[] { txt_cmd.Text, txt_arg.Text });
        }

        private void btn_flash_boot_Click(object sender, EventArgs e)
        {
            txt_cmd.Text = txb_base_dir.Text + "\\tools\\fastboot.exe";
            // The path is normalized to Unicode form C and quoted; for C:\img\boot.img the
            // arguments become  flash boot "C:\img\boot.img".
            txt_arg.Text = " flash boot \"" + txb_bootimg_path.Text.Normalize() + "\"";
            Thread T1 = new Thread(ExecCmd);
            T1.Start(new String[] { txt_cmd.Text, txt_arg.Text });
        }

        private void btn_flash_system_Click(object sender, EventArgs e)
        {
            txt_cmd.Text = txb_base_dir.Text + "\\tools\\fastboot.exe";
            txt_arg.Text = " flash system \"" + txb_systemimg_path.Text.Normalize() + "\"";
            Thread T1 = new Thread(ExecCmd);
            T1.Start(new String[] { txt_cmd.Text, txt_arg.Text });
        }
        /// <summary>
        /// Runs wipe, flash boot and flash system in that order on the UI thread, each blocking in
        /// WaitForExit before the next starts. Output is redirected but never read, so nothing from
        /// these steps reaches the log boxes.
        /// </summary>
        private void btn_complete_w_wipe_Click(object sender, EventArgs e)
        {
            Process command_process;
            ProcessStartInfo command_processInfo;
            Wait waitDisplay = new Wait();
            String dir;

            waitDisplay.Show("Wiping phone");

            dir = txb_base_dir.Text + "\\tools\\fastboot.exe";
            command_processInfo = new ProcessStartInfo(dir);
            command_processInfo.RedirectStandardError = true;
            command_processInfo.RedirectStandardOutput = true;
            command_processInfo.UseShellExecute = false;
            command_processInfo.CreateNoWindow = true;

            command_processInfo.Arguments = " -w ";
            command_process = Process.Start(command_processInfo);
            // The window does not repaint or respond while fastboot runs here.
            command_process.WaitForExit();

            waitDisplay.Close();

            waitDisplay.Show("Flashing boot");

            dir = txb_base_dir.Text + "\\tools\\fastboot.exe";
            command_processInfo = new ProcessStartInfo(dir);

            // Reads whatever the boot path box holds when the button is pressed; a rejected path
            // leaves a single space there.
            String cheminBoot = txb_bootimg_path.Text.Normalize();
            command_processInfo.Arguments = " flash boot \"" + cheminBoot + "\"";
            command_processInfo.RedirectStandardError = true;
            command_processInfo.RedirectStandardOutput = true;
            command_processInfo.UseShellExecute = false;
            command_processInfo.CreateNoWindow = true;

            command_process = Process.Start(command_processInfo);

            command_process.WaitForExit();

            waitDisplay.Close();

            waitDisplay.Show("Flashing system");

            dir = txb_base_dir.Text + "\\tools\\fastboot.exe";
            command_processInfo = new ProcessStartInfo(dir);

            String cheminSys = txb_systemimg_path.Text.Normalize();
            command_processInfo.Arguments = " flash system \"" + cheminSys + "\"";
            command_processInfo.RedirectStandardError = true;
            command_processInfo.RedirectStandardOutput = true;
            command_processInfo.UseShellExecute = false;
            command_processInfo.CreateNoWindow = true;

            command_process = Process.Start(command_processInfo);

            command_process.WaitForExit();

            waitDisplay.Close();
            command_process.Close();
        }
        /// <summary>
        /// Same sequence as btn_complete_w_wipe_Click without the initial fastboot -w step.
        /// </summary>
        private void btn_complete_wo_wipe_Click(object sender, EventArgs e)
        {
            Process command_process;
            ProcessStartInfo command_processInfo;
            Wait waitDisplay = new Wait();
            String dir;

            waitDisplay.Show("Flashing boot");

            dir = txb_base_dir.Text + "\\tools\\fastboot.exe";
            command_processInfo = new ProcessStartInfo(dir);

            String cheminBoot = txb_bootimg_path.Text.Normalize();
            command_processInfo.Arguments = " flash boot \"" + cheminBoot + "\"";
            command_processInfo.RedirectStandardError = true;
            command_processInfo.RedirectStandardOutput = true;
            command_processInfo.UseShellExecute = false;
            command_processInfo.CreateNoWindow = true;

            command_process = Process.Start(command_processInfo);

            command_process.WaitForExit();

            waitDisplay.Close();

            waitDisplay.Show("Flashing system");

            dir = txb_base_dir.Text + "\\tools\\fastboot.exe";
            command_processInfo = new ProcessStartInfo(dir);

            String cheminSys = txb_systemimg_path.Text.Normalize();
            command_processInfo.Arguments = " flash system \"" + cheminSys + "\"";
            command_processInfo.RedirectStandardError = true;
            command_processInfo.RedirectStandardOutput = true;
            command_processInfo.UseShellExecute = false;
            command_processInfo.CreateNoWindow = true;

            command_process = Process.Start(command_processInfo);

            command_process.WaitForExit();

            waitDisplay.Close();
            command_process.Close();
        }

        /// <summary>
        /// fastboot boot sends the recovery image from the tools folder to the phone and starts it
        /// without writing it to flash.
        /// </summary>
        private void btn_amon_ra_Click(object sender, EventArgs e)
        {
            txt_cmd.Text = txb_base_dir.Text + "\\tools\\fastboot.exe";
            txt_arg.Text = " boot \"" + txb_base_dir.Text + "\\tools\\everarecovery.img\"";
            Thread T1 = new Thread(ExecCmd);
            T1.Start(new String[] { txt_cmd.Text, txt_arg.Text });
        }
		
		private void btn_backup_Click(object sender, EventArgs e)
        {
			// The backup form receives the base directory and is shown modelessly, so this handler
			// returns at once.
			BackupForm backupForm = new BackupForm(txb_base_dir.Text);
			backupForm.Show();
        }
        /// <summary>
        /// Kills the adb server, asks whether the recovery is running, and on Yes runs the restore
        /// script on the phone and then kills the server again. Each process is run between WaitOne
        /// and Release, so the poll cannot start adb or fastboot during a step.
        /// </summary>
        private void btn_restore_Click(object sender, EventArgs e)
        {
            Process command_process;
            ProcessStartInfo command_processInfo;
            Wait waitDisplay = new Wait();

            waitDisplay.Show("Restarting ADB");

            String dir = txb_base_dir.Text + "\\tools\\adb.exe";
            command_processInfo = new ProcessStartInfo(dir);

            command_processInfo.Arguments = " kill-server";
            command_processInfo.RedirectStandardError = true;
            command_processInfo.RedirectStandardOutput = true;
            command_processInfo.UseShellExecute = false;
            command_processInfo.CreateNoWindow = true;
            // Holding the semaphore across WaitForExit blocks the poll thread for the whole step,
            // and the UI thread too, since this runs in a click handler.
            SemProcess.WaitOne();
            command_process = Process.Start(command_processInfo);
            command_process.WaitForExit();
            waitDisplay.Close();
            command_process.Close();
            SemProcess.Release();

            // Any answer other than Yes ends the handler after the first kill-server.
            if (DialogResult.Yes == MessageBox.Show("Is AMON_RA recovery running ?", "Nandroid Restore", MessageBoxButtons.YesNo))
            {
                waitDisplay.Show("Restoring Nand");

                dir = txb_base_dir.Text + "\\tools\\adb.exe";
                command_processInfo = new ProcessStartInfo(dir);

                // Runs the shell script on the device through adb; its output is redirected but
                // not read.
                command_processInfo.Arguments = " shell sbin/nandroid-mobile.sh -r --defaultinput";
                command_processInfo.RedirectStandardError = true;
                command_processInfo.RedirectStandardOutput = true;
                command_processInfo.UseShellExecute = false;
                command_processInfo.CreateNoWindow = true;
                SemProcess.WaitOne();
                command_process = Process.Start(command_processInfo);
                command_process.WaitForExit();
                waitDisplay.Close();
                command_process.Close();

                SemProcess.Release();
                // After this second kill-server, the poll's next "adb devices" call starts a new
                // adb server.
                waitDisplay.Show("Restarting ADB");

                dir = txb_base_dir.Text + "\\tools\\adb.exe";
                command_processInfo = new ProcessStartInfo(dir);

                command_processInfo.Arguments = " kill-server";
                command_processInfo.RedirectStandardError = true;
                command_processInfo.RedirectStandardOutput = true;
                command_processInfo.UseShellExecute = false;
                command_processInfo.CreateNoWindow = true;
                SemProcess.WaitOne();
                command_process = Process.Start(command_processInfo);
                command_process.WaitForExit();
                waitDisplay.Close();
                command_process.Close();
                SemProcess.Release();
            }
        }

        /// <summary>
        /// Each pass sleeps 500 ms, updates the counter, runs "adb devices", sleeps another 500 ms,
        /// runs "fastboot devices", then calls ADBCheck, so the buttons are refreshed about once a
        /// second plus process run time.
        /// </summary>
        private void ThreadCompteur()
        {
            Int32 i = 0;
            // The current thread is always alive while it runs this check, so the condition never
            // ends the loop; exits come only from the Abort calls below.
            while (Thread.CurrentThread.IsAlive)
            {
                i++;

                Thread.Sleep(500);

                String retour1;
                Process command_process1;
                ProcessStartInfo command_processInfo1;
                String dir1, arg1, base_dir = null;


                // Update compteur
                try
                {
                    delegUpdateCompteur d = new delegUpdateCompteur(UpdateCompteur);
                    this.Invoke(d, new object[] { i });
                    // txb_base_dir belongs to the UI thread, so its text is fetched through Invoke
                    // instead of read directly.
                    base_dir = (String)this.Invoke(new Func<String>(delegate { return txb_base_dir.Text; }));
                }
                catch
                {
                    // Invoke fails once the form is closed or disposed, and aborting the thread
                    // ends the loop.
                    Thread.CurrentThread.Abort();
                }

                // Defaults to a single space so that, if adb cannot run, ADBCheck finds no
                // recovery device.
                retour1 = " ";
                
                dir1 = base_dir + "\\tools\\adb.exe";
                arg1 = "devices";
                command_processInfo1 = new ProcessStartInfo(dir1);
                command_processInfo1.RedirectStandardError = true;
                command_processInfo1.RedirectStandardOutput = true;
                command_processInfo1.UseShellExecute = false;
                command_processInfo1.CreateNoWindow = true;

                command_processInfo1.Arguments = arg1;
                try
                {
                    SemProcess.WaitOne();
                    command_process1 = Process.Start(command_processInfo1);
                    // ReadToEnd blocks until adb closes stdout, and the semaphore is held for that
                    // whole time.
                    retour1 = command_process1.StandardOutput.ReadToEnd();
                    SemProcess.Release();
                }
                catch
                {
                    // The semaphore is released before aborting so that btn_restore_Click is not
                    // left waiting on it.
                    SemProcess.Release();
                    Thread.CurrentThread.Abort();
                }

                // petite pause
                Thread.Sleep(500);

                String retour2;

                // Defaults to a single space, which ADBCheck treats as no device in fastboot mode.
                retour2 = " ";

                Process command_process2;
                ProcessStartInfo command_processInfo2;

                dir1 = base_dir + "\\tools\\fastboot.exe";
                arg1 = "devices";
                command_processInfo2 = new ProcessStartInfo(dir1);
                command_processInfo2.RedirectStandardError = true;
                command_processInfo2.RedirectStandardOutput = true;
                command_processInfo2.UseShellExecute = false;
                command_processInfo2.CreateNoWindow = true;

                command_processInfo2.Arguments = arg1;
                try
                {
                    SemProcess.WaitOne();
                    command_process2 = Process.Start(command_processInfo2);
                    retour2 = command_process2.StandardOutput.ReadToEnd();
                    SemProcess.Release();
                }
                catch
                {
                    SemProcess.Release();
                }


                // update RZ info

                try
                {
                    // Detection results are applied on the UI thread because ADBCheck changes
                    // controls directly.
                    delegUpdateADBCheck d = new delegUpdateADBCheck(ADBCheck);
                    this.Invoke(d, new object[] { retour1, retour2 });
                }
                catch
                {
                    Thread.CurrentThread.Abort();
                }
            }

        }

        /// <summary>
        /// Called through Invoke with the poll iteration count.
        /// </summary>
        public void UpdateCompteur(int valeur)
        {
            txb_test_thread.Text = valeur + "";
        }

        /// <summary>
        /// Runs on the UI thread once per poll, and its results overwrite any manual change to the
        /// check boxes. For example, adb output containing "SERIAL\trecovery" enables backup and
        /// restore; output without "recovery" disables them unless unlock is checked.
        /// </summary>
        public void ADBCheck(String retour1, String retour2)
        {
            // Substring match anywhere in the adb output, so one device in recovery among several
            // is enough.
            if (retour1.Contains("recovery"))
            {
                ckbx_ADB_ready.Checked = true;
                ckbx_ADB_ready.Enabled = true;
                btn_backup.Enabled = true;
                btn_restore.Enabled = true;
            }
            else
            {
                ckbx_ADB_ready.Checked = false;
                ckbx_ADB_ready.Enabled = false;

                if (ckbx_unlock.Checked)
                {
                    btn_backup.Enabled = true;
                    btn_restore.Enabled = true;
                }
                else
                {
                    btn_backup.Enabled = false;
                    btn_restore.Enabled = false;
                }
            }

            // Exact equality with this literal, so only output identical to that single line
            // counts; any other text, including extra devices or the " " default, falls to the
            // else branch.
            if (retour2 == "?\tfastboot\r\n")
            {
                ckbx_Fastboot_ready.Checked = true;
                ckbx_Fastboot_ready.Enabled = true;
                btn_wipe.Enabled = true;
                btn_flash_boot.Enabled = true;
                btn_flash_system.Enabled = true;
                btn_amon_ra.Enabled = true;
                btn_gb_recov.Enabled = true;
                btn_wipe_gb.Enabled = true;
                btn_flash_system_gb.Enabled = true;
                btn_complete_w_wipe.Enabled = true;
                btn_complete_wo_wipe.Enabled = true;
            }
            else
            {
                ckbx_Fastboot_ready.Checked = false;
                ckbx_Fastboot_ready.Enabled = false;

                // Unlock keeps every fastboot action enabled when no device is detected.
                if (ckbx_unlock.Checked)
                {
                    btn_wipe.Enabled = true;
                    btn_flash_boot.Enabled = true;
                    btn_flash_system.Enabled = true;
                    btn_amon_ra.Enabled = true;
                    btn_gb_recov.Enabled = true;
                    btn_wipe_gb.Enabled = true;
                    btn_flash_system_gb.Enabled = true;
                    btn_complete_w_wipe.Enabled = true;
                    btn_complete_wo_wipe.Enabled = true;
                }
                else
                {
                    btn_wipe.Enabled = false;
                    btn_flash_boot.Enabled = false;
                    btn_flash_system.Enabled = false;
                    btn_amon_ra.Enabled = false;
                    btn_gb_recov.Enabled = false;
                    btn_wipe_gb.Enabled = false;
                    btn_flash_system_gb.Enabled = false;
                    btn_complete_w_wipe.Enabled = false;
                    btn_complete_wo_wipe.Enabled = false;
                }
            }

            // The connect prompt is cleared when either mode is detected and shown when neither
            // is.
            if (ckbx_Fastboot_ready.Checked || ckbx_ADB_ready.Checked)
            {
                lbl_pleaseconnect.Text = "";
            }
            else
            {
                lbl_pleaseconnect.Text = "Please connect your\r\nphone in fastboot\r\nor recovery mode";
            }

        }

        /// <summary>
        /// Starts adb kill-server on a separate thread so closing is not delayed; lines arriving
        /// after the form is gone fall into the output handlers' InvalidOperationException catch.
        /// </summary>
        private void main_window_FormClosing(object sender, FormClosingEventArgs e)
        {
            txt_cmd.Text = txb_base_dir.Text + "\\tools\\adb.exe";
            txt_arg.Text = "kill-server";
            Thread T1 = new Thread(ExecCmd);
            T1.Start(new String[] { txt_cmd.Text, txt_arg.Text });
        }

        /// <summary>
        /// Double-clicking the logo toggles the debug check box and the window height between 360
        /// and 493, showing or hiding the lower debug controls.
        /// </summary>
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            if (!ckbx_debug.Checked)
            {
                ckbx_debug.Checked = true;
                Height = 493;
            }
            else
            {
                ckbx_debug.Checked = false;
                Height = 360;
            }
        }

        /// <summary>
        /// Boots the GB recovery image from the tools folder without flashing it, as the AMON_Ra
        /// button does with its own image.
        /// </summary>
        private void btn_gb_recov_Click(object sender, EventArgs e)
        {
            txt_cmd.Text = txb_base_dir.Text + "\\tools\\fastboot.exe";
            txt_arg.Text = " boot \"" + txb_base_dir.Text + "\\tools\\gb-recovery.img\"";
            Thread T1 = new Thread(ExecCmd);
            T1.Start(new String[] { txt_cmd.Text, txt_arg.Text });
        }
        /// <summary>
        /// Same command as btn_wipe_Click.
        /// </summary>
        private void btn_wipe_gb_Click(object sender, EventArgs e)
        {
            txt_cmd.Text = txb_base_dir.Text + "\\tools\\fastboot.exe";
            txt_arg.Text = " -w";
            Thread T1 = new Thread(ExecCmd);
            T1.Start(new String[] { txt_cmd.Text, txt_arg.Text });
        }

        /// <summary>
        /// Uses the same system image path box as the first tab.
        /// </summary>
        private void btn_flash_system_gb_Click(object sender, EventArgs e)
        {
            txt_cmd.Text = txb_base_dir.Text + "\\tools\\fastboot.exe";
            txt_arg.Text = " flash system \"" + txb_systemimg_path.Text.Normalize() + "\"";
            Thread T1 = new Thread(ExecCmd);
            T1.Start(new String[] { txt_cmd.Text, txt_arg.Text });
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // form is disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout code. The constructor then disables every action button and overrides
        /// the window height; only the two wipe buttons also start disabled here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(main_window));
            this.btn_wipe = new System.Windows.Forms.Button();
            this.btn_browse_bootimg = new System.Windows.Forms.Button();
            this.txb_bootimg_path = new System.Windows.Forms.TextBox();
            this.btn_flash_boot = new System.Windows.Forms.Button();
            this.openFD_bootimg_path = new System.Windows.Forms.OpenFileDialog();
            this.btn_browse_systemimg = new System.Windows.Forms.Button();
            this.txb_systemimg_path = new System.Windows.Forms.TextBox();
            this.btn_flash_system = new System.Windows.Forms.Button();
            this.openFD_systemimg_path = new System.Windows.Forms.OpenFileDialog();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btn_about = new System.Windows.Forms.Button();
            this.btn_complete_w_wipe = new System.Windows.Forms.Button();
            this.btn_complete_wo_wipe = new System.Windows.Forms.Button();
            this.btn_backup = new System.Windows.Forms.Button();
            this.btn_amon_ra = new System.Windows.Forms.Button();
            this.txb_base_dir = new System.Windows.Forms.TextBox();
            this.gbx_configuration = new System.Windows.Forms.GroupBox();
            this.gbx_single = new System.Windows.Forms.GroupBox();
            this.btn_restore = new System.Windows.Forms.Button();
            this.gbx_script = new System.Windows.Forms.GroupBox();
            this.txb_cmd_error = new System.Windows.Forms.TextBox();
            this.txt_cmd = new System.Windows.Forms.TextBox();
            this.txt_arg = new System.Windows.Forms.TextBox();
            this.txb_cmd_out = new System.Windows.Forms.TextBox();
            this.ckbx_ADB_ready = new System.Windows.Forms.CheckBox();
            this.ckbx_Fastboot_ready = new System.Windows.Forms.CheckBox();
            this.txb_test_thread = new System.Windows.Forms.TextBox();
            this.lbl_pleaseconnect = new System.Windows.Forms.Label();
            this.ckbx_debug = new System.Windows.Forms.CheckBox();
            this.ckbx_unlock = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_flash_system_gb = new System.Windows.Forms.Button();
            this.btn_wipe_gb = new System.Windows.Forms.Button();
            this.btn_gb_recov = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.gbx_configuration.SuspendLayout();
            this.gbx_single.SuspendLayout();
            this.gbx_script.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_wipe
            // 
            this.btn_wipe.Enabled = false;
            this.btn_wipe.Location = new System.Drawing.Point(207, 25);
            this.btn_wipe.Name = "btn_wipe";
            this.btn_wipe.Size = new System.Drawing.Size(75, 23);
            this.btn_wipe.TabIndex = 2;
            this.btn_wipe.Text = "wipe phone";
            this.btn_wipe.UseVisualStyleBackColor = true;
            this.btn_wipe.Click += new System.EventHandler(this.btn_wipe_Click);
            // 
            // btn_browse_bootimg
            // 
            this.btn_browse_bootimg.Location = new System.Drawing.Point(6, 25);
            this.btn_browse_bootimg.Name = "btn_browse_bootimg";
            this.btn_browse_bootimg.Size = new System.Drawing.Size(123, 23);
            this.btn_browse_bootimg.TabIndex = 3;
            this.btn_browse_bootimg.Text = "boot IMG path...";
            this.btn_browse_bootimg.UseVisualStyleBackColor = true;
            this.btn_browse_bootimg.Click += new System.EventHandler(this.btn_browse_bootimg_Click);
            // 
            // txb_bootimg_path
            // 
            this.txb_bootimg_path.Location = new System.Drawing.Point(135, 25);
            this.txb_bootimg_path.Name = "txb_bootimg_path";
            this.txb_bootimg_path.Size = new System.Drawing.Size(349, 20);
            this.txb_bootimg_path.TabIndex = 4;
            // 
            // btn_flash_boot
            // 
            this.btn_flash_boot.Location = new System.Drawing.Point(207, 55);
            this.btn_flash_boot.Name = "btn_flash_boot";
            this.btn_flash_boot.Size = new System.Drawing.Size(75, 23);
            this.btn_flash_boot.TabIndex = 5;
            this.btn_flash_boot.Text = "flash boot";
            this.btn_flash_boot.UseVisualStyleBackColor = true;
            this.btn_flash_boot.Click += new System.EventHandler(this.btn_flash_boot_Click);
            // 
            // openFD_bootimg_path
            // 
            this.openFD_bootimg_path.FileName = "boot.img";
            this.openFD_bootimg_path.InitialDirectory = "current_dir";
            this.openFD_bootimg_path.FileOk += new System.ComponentModel.CancelEventHandler(this.openFD_bootimg_path_FileOk);
            // 
            // btn_browse_systemimg
            // 
            this.btn_browse_systemimg.Location = new System.Drawing.Point(6, 55);
            this.btn_browse_systemimg.Name = "btn_browse_systemimg";
            this.btn_browse_systemimg.Size = new System.Drawing.Size(123, 23);
            this.btn_browse_systemimg.TabIndex = 6;
            this.btn_browse_systemimg.Text = "system IMG path...";
            this.btn_browse_systemimg.UseVisualStyleBackColor = true;
            this.btn_browse_systemimg.Click += new System.EventHandler(this.btn_browse_systemimg_Click);
            // 
            // txb_systemimg_path
            // 
            this.txb_systemimg_path.Location = new System.Drawing.Point(135, 55);
            this.txb_systemimg_path.Name = "txb_systemimg_path";
            this.txb_systemimg_path.Size = new System.Drawing.Size(349, 20);
            this.txb_systemimg_path.TabIndex = 7;
            // 
            // btn_flash_system
            // 
            this.btn_flash_system.Location = new System.Drawing.Point(207, 84);
            this.btn_flash_system.Name = "btn_flash_system";
            this.btn_flash_system.Size = new System.Drawing.Size(75, 24);
            this.btn_flash_system.TabIndex = 8;
            this.btn_flash_system.Text = "flash system";
            this.btn_flash_system.UseVisualStyleBackColor = true;
            this.btn_flash_system.Click += new System.EventHandler(this.btn_flash_system_Click);
            // 
            // openFD_systemimg_path
            // 
            this.openFD_systemimg_path.FileName = "system.img";
            this.openFD_systemimg_path.FileOk += new System.ComponentModel.CancelEventHandler(this.openFD_systemimg_path_FileOk);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(312, 66);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            // 
            // btn_about
            // 
            this.btn_about.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_about.Location = new System.Drawing.Point(460, 1);
            this.btn_about.Name = "btn_about";
            this.btn_about.Size = new System.Drawing.Size(51, 23);
            this.btn_about.TabIndex = 10;
            this.btn_about.Text = "About";
            this.btn_about.UseVisualStyleBackColor = true;
            this.btn_about.Click += new System.EventHandler(this.btn_about_Click);
            // 
            // btn_complete_w_wipe
            // 
            this.btn_complete_w_wipe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_complete_w_wipe.Location = new System.Drawing.Point(6, 25);
            this.btn_complete_w_wipe.Name = "btn_complete_w_wipe";
            this.btn_complete_w_wipe.Size = new System.Drawing.Size(171, 23);
            this.btn_complete_w_wipe.TabIndex = 11;
            this.btn_complete_w_wipe.Text = "Complete Update with Wipe";
            this.btn_complete_w_wipe.UseVisualStyleBackColor = true;
            this.btn_complete_w_wipe.Click += new System.EventHandler(this.btn_complete_w_wipe_Click);
            // 
            // btn_complete_wo_wipe
            // 
            this.btn_complete_wo_wipe.Location = new System.Drawing.Point(6, 55);
            this.btn_complete_wo_wipe.Name = "btn_complete_wo_wipe";
            this.btn_complete_wo_wipe.Size = new System.Drawing.Size(171, 23);
            this.btn_complete_wo_wipe.TabIndex = 12;
            this.btn_complete_wo_wipe.Text = "Complete Update without Wipe";
            this.btn_complete_wo_wipe.UseVisualStyleBackColor = true;
            this.btn_complete_wo_wipe.Click += new System.EventHandler(this.btn_complete_wo_wipe_Click);
            // 
            // btn_backup
            // 
            this.btn_backup.Location = new System.Drawing.Point(6, 55);
            this.btn_backup.Name = "btn_backup";
            this.btn_backup.Size = new System.Drawing.Size(170, 23);
            this.btn_backup.TabIndex = 13;
            this.btn_backup.Text = "Backup on SD";
            this.btn_backup.UseVisualStyleBackColor = true;
            this.btn_backup.Click += new System.EventHandler(this.btn_backup_Click);
            // 
            // btn_amon_ra
            // 
            this.btn_amon_ra.Location = new System.Drawing.Point(6, 25);
            this.btn_amon_ra.Name = "btn_amon_ra";
            this.btn_amon_ra.Size = new System.Drawing.Size(170, 23);
            this.btn_amon_ra.TabIndex = 14;
            this.btn_amon_ra.Text = "Launch AMON_Ra Recovery";
            this.btn_amon_ra.UseVisualStyleBackColor = true;
            this.btn_amon_ra.Click += new System.EventHandler(this.btn_amon_ra_Click);
            // 
            // txb_base_dir
            // 
            this.txb_base_dir.Location = new System.Drawing.Point(12, 339);
            this.txb_base_dir.Name = "txb_base_dir";
            this.txb_base_dir.Size = new System.Drawing.Size(253, 20);
            this.txb_base_dir.TabIndex = 15;
            // 
            // gbx_configuration
            // 
            this.gbx_configuration.Controls.Add(this.txb_systemimg_path);
            this.gbx_configuration.Controls.Add(this.btn_browse_bootimg);
            this.gbx_configuration.Controls.Add(this.txb_bootimg_path);
            this.gbx_configuration.Controls.Add(this.btn_browse_systemimg);
            this.gbx_configuration.Location = new System.Drawing.Point(12, 84);
            this.gbx_configuration.Name = "gbx_configuration";
            this.gbx_configuration.Size = new System.Drawing.Size(499, 88);
            this.gbx_configuration.TabIndex = 16;
            this.gbx_configuration.TabStop = false;
            this.gbx_configuration.Text = "Configuration";
            // 
            // gbx_single
            // 
            this.gbx_single.Controls.Add(this.btn_restore);
            this.gbx_single.Controls.Add(this.btn_flash_system);
            this.gbx_single.Controls.Add(this.btn_amon_ra);
            this.gbx_single.Controls.Add(this.btn_wipe);
            this.gbx_single.Controls.Add(this.btn_flash_boot);
            this.gbx_single.Controls.Add(this.btn_backup);
            this.gbx_single.Location = new System.Drawing.Point(5, 6);
            this.gbx_single.Name = "gbx_single";
            this.gbx_single.Size = new System.Drawing.Size(307, 119);
            this.gbx_single.TabIndex = 17;
            this.gbx_single.TabStop = false;
            this.gbx_single.Text = "Single Command";
            // 
            // btn_restore
            // 
            this.btn_restore.Location = new System.Drawing.Point(6, 84);
            this.btn_restore.Name = "btn_restore";
            this.btn_restore.Size = new System.Drawing.Size(170, 24);
            this.btn_restore.TabIndex = 15;
            this.btn_restore.Text = "Restore last backup";
            this.btn_restore.UseVisualStyleBackColor = true;
            this.btn_restore.Click += new System.EventHandler(this.btn_restore_Click);
            // 
            // gbx_script
            // 
            this.gbx_script.Controls.Add(this.btn_complete_wo_wipe);
            this.gbx_script.Controls.Add(this.btn_complete_w_wipe);
            this.gbx_script.Location = new System.Drawing.Point(318, 6);
            this.gbx_script.Name = "gbx_script";
            this.gbx_script.Size = new System.Drawing.Size(186, 119);
            this.gbx_script.TabIndex = 17;
            this.gbx_script.TabStop = false;
            this.gbx_script.Text = "Global Command";
            // 
            // txb_cmd_error
            // 
            this.txb_cmd_error.Location = new System.Drawing.Point(271, 339);
            this.txb_cmd_error.Multiline = true;
            this.txb_cmd_error.Name = "txb_cmd_error";
            this.txb_cmd_error.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txb_cmd_error.Size = new System.Drawing.Size(240, 55);
            this.txb_cmd_error.TabIndex = 19;
            // 
            // txt_cmd
            // 
            this.txt_cmd.Location = new System.Drawing.Point(12, 365);
            this.txt_cmd.Name = "txt_cmd";
            this.txt_cmd.Size = new System.Drawing.Size(253, 20);
            this.txt_cmd.TabIndex = 20;
            // 
            // txt_arg
            // 
            this.txt_arg.Location = new System.Drawing.Point(12, 391);
            this.txt_arg.Name = "txt_arg";
            this.txt_arg.Size = new System.Drawing.Size(253, 20);
            this.txt_arg.TabIndex = 21;
            // 
            // txb_cmd_out
            // 
            this.txb_cmd_out.Location = new System.Drawing.Point(271, 401);
            this.txb_cmd_out.Multiline = true;
            this.txb_cmd_out.Name = "txb_cmd_out";
            this.txb_cmd_out.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txb_cmd_out.Size = new System.Drawing.Size(240, 57);
            this.txb_cmd_out.TabIndex = 22;
            // 
            // ckbx_ADB_ready
            // 
            this.ckbx_ADB_ready.AutoSize = true;
            this.ckbx_ADB_ready.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbx_ADB_ready.Location = new System.Drawing.Point(334, 5);
            this.ckbx_ADB_ready.Name = "ckbx_ADB_ready";
            this.ckbx_ADB_ready.Size = new System.Drawing.Size(88, 18);
            this.ckbx_ADB_ready.TabIndex = 24;
            this.ckbx_ADB_ready.Text = "ADB Ready";
            this.ckbx_ADB_ready.UseVisualStyleBackColor = true;
            // 
            // ckbx_Fastboot_ready
            // 
            this.ckbx_Fastboot_ready.AutoSize = true;
            this.ckbx_Fastboot_ready.Location = new System.Drawing.Point(334, 29);
            this.ckbx_Fastboot_ready.Name = "ckbx_Fastboot_ready";
            this.ckbx_Fastboot_ready.Size = new System.Drawing.Size(101, 17);
            this.ckbx_Fastboot_ready.TabIndex = 25;
            this.ckbx_Fastboot_ready.Text = "Fastboot Ready";
            this.ckbx_Fastboot_ready.UseVisualStyleBackColor = true;
            // 
            // txb_test_thread
            // 
            this.txb_test_thread.Location = new System.Drawing.Point(165, 438);
            this.txb_test_thread.Name = "txb_test_thread";
            this.txb_test_thread.Size = new System.Drawing.Size(100, 20);
            this.txb_test_thread.TabIndex = 26;
            // 
            // lbl_pleaseconnect
            // 
            this.lbl_pleaseconnect.AutoSize = true;
            this.lbl_pleaseconnect.Location = new System.Drawing.Point(333, 49);
            this.lbl_pleaseconnect.Name = "lbl_pleaseconnect";
            this.lbl_pleaseconnect.Size = new System.Drawing.Size(16, 13);
            this.lbl_pleaseconnect.TabIndex = 27;
            this.lbl_pleaseconnect.Text = "...";
            // 
            // ckbx_debug
            // 
            this.ckbx_debug.AutoSize = true;
            this.ckbx_debug.Location = new System.Drawing.Point(12, 417);
            this.ckbx_debug.Name = "ckbx_debug";
            this.ckbx_debug.Size = new System.Drawing.Size(56, 17);
            this.ckbx_debug.TabIndex = 28;
            this.ckbx_debug.Text = "debug";
            this.ckbx_debug.UseVisualStyleBackColor = true;
            // 
            // ckbx_unlock
            // 
            this.ckbx_unlock.AutoSize = true;
            this.ckbx_unlock.Location = new System.Drawing.Point(12, 440);
            this.ckbx_unlock.Name = "ckbx_unlock";
            this.ckbx_unlock.Size = new System.Drawing.Size(107, 17);
            this.ckbx_unlock.TabIndex = 29;
            this.ckbx_unlock.Text = "unlock command";
            this.ckbx_unlock.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(4, 176);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(515, 157);
            this.tabControl1.TabIndex = 30;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gbx_script);
            this.tabPage1.Controls.Add(this.gbx_single);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(507, 131);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "OpenEtna";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(507, 131);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "OpenEve";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_gb_recov);
            this.groupBox1.Controls.Add(this.btn_flash_system_gb);
            this.groupBox1.Controls.Add(this.btn_wipe_gb);
            this.groupBox1.Location = new System.Drawing.Point(5, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(307, 119);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Single Command";
            // 
            // btn_flash_system_gb
            // 
            this.btn_flash_system_gb.Location = new System.Drawing.Point(207, 84);
            this.btn_flash_system_gb.Name = "btn_flash_system_gb";
            this.btn_flash_system_gb.Size = new System.Drawing.Size(75, 24);
            this.btn_flash_system_gb.TabIndex = 8;
            this.btn_flash_system_gb.Text = "flash system";
            this.btn_flash_system_gb.UseVisualStyleBackColor = true;
            this.btn_flash_system_gb.Click += new System.EventHandler(this.btn_flash_system_gb_Click);
            // 
            // btn_wipe_gb
            // 
            this.btn_wipe_gb.Enabled = false;
            this.btn_wipe_gb.Location = new System.Drawing.Point(207, 25);
            this.btn_wipe_gb.Name = "btn_wipe_gb";
            this.btn_wipe_gb.Size = new System.Drawing.Size(75, 23);
            this.btn_wipe_gb.TabIndex = 2;
            this.btn_wipe_gb.Text = "wipe phone";
            this.btn_wipe_gb.UseVisualStyleBackColor = true;
            this.btn_wipe_gb.Click += new System.EventHandler(this.btn_wipe_gb_Click);
            // 
            // btn_gb_recov
            // 
            this.btn_gb_recov.Location = new System.Drawing.Point(5, 25);
            this.btn_gb_recov.Name = "btn_gb_recov";
            this.btn_gb_recov.Size = new System.Drawing.Size(171, 23);
            this.btn_gb_recov.TabIndex = 15;
            this.btn_gb_recov.Text = "Launch GB Recovery";
            this.btn_gb_recov.UseVisualStyleBackColor = true;
            this.btn_gb_recov.Click += new System.EventHandler(this.btn_gb_recov_Click);
            // 
            // main_window
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 468);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.ckbx_unlock);
            this.Controls.Add(this.ckbx_debug);
            this.Controls.Add(this.lbl_pleaseconnect);
            this.Controls.Add(this.txb_test_thread);
            this.Controls.Add(this.ckbx_Fastboot_ready);
            this.Controls.Add(this.ckbx_ADB_ready);
            this.Controls.Add(this.txb_cmd_out);
            this.Controls.Add(this.txt_arg);
            this.Controls.Add(this.txt_cmd);
            this.Controls.Add(this.txb_cmd_error);
            this.Controls.Add(this.gbx_configuration);
            this.Controls.Add(this.txb_base_dir);
            this.Controls.Add(this.btn_about);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "main_window";
            this.Text = "OpenEtnaFlasher.NET";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.main_window_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.gbx_configuration.ResumeLayout(false);
            this.gbx_configuration.PerformLayout();
            this.gbx_single.ResumeLayout(false);
            this.gbx_script.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
