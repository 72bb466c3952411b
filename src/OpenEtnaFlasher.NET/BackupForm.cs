/*
 * Runs a nandroid backup on the phone through adb and shows what the tool prints in a read-only
 * text box. The click handler starts adb from the tools folder under base_dir, redirects both its
 * standard output and its standard error, and hooks both streams to SortieProcessus.
 * SortieProcessus passes each non-empty line to the UI thread with Invoke. Each click starts a new
 * adb process, and the form never waits for it or stops it.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace OpenEtnaFlasher.NET
{
    public class BackupForm : Form
    {
        private String base_dir;
        private Button btn_start_backup;
        private TextBox txb_backup_out;

        public BackupForm(String base_dir)
        {
            InitializeComponent();
            this.base_dir = base_dir;
        }

        /// <summary>
        /// Runs on a pool thread once for each line that adb writes on either stream. A null Data
        /// marks the end of a stream and is skipped.
        /// </summary>
        void SortieProcessus(Object sendingProcess,
                                      DataReceivedEventArgs outLine)
        {
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                // Once the window is closed, the tool's further output has nowhere to go.
                try
                {
                    this.Invoke(new MethodInvoker(delegate { txb_backup_out.AppendText(outLine.Data + Environment.NewLine); }));
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        private void btn_start_backup_Click(object sender, EventArgs e)
        {
            Process command_process;
            // The tool path is built with a backslash, so base_dir must not end with one.
            ProcessStartInfo command_processInfo = new ProcessStartInfo(base_dir + "\\tools\\adb.exe");
            command_processInfo.Arguments = " shell sbin/nandroid-mobile.sh -b --defaultinput";
            command_processInfo.RedirectStandardError = true;
            command_processInfo.RedirectStandardOutput = true;
            command_processInfo.UseShellExecute = false;
            command_processInfo.CreateNoWindow = true;
            command_process = Process.Start(command_processInfo);

            // The handlers are attached after Process.Start. This loses no lines, because reading
            // only begins with BeginErrorReadLine and BeginOutputReadLine.
            command_process.ErrorDataReceived +=
               new DataReceivedEventHandler(SortieProcessus);
            command_process.BeginErrorReadLine();

            command_process.OutputDataReceived +=
               new DataReceivedEventHandler(SortieProcessus);
            command_process.BeginOutputReadLine();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.btn_start_backup = new System.Windows.Forms.Button();
            this.txb_backup_out = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btn_start_backup
            // 
            this.btn_start_backup.Location = new System.Drawing.Point(12, 12);
            this.btn_start_backup.Name = "btn_start_backup";
            this.btn_start_backup.Size = new System.Drawing.Size(160, 23);
            this.btn_start_backup.TabIndex = 0;
            this.btn_start_backup.Text = "Start nandroid backup";
            this.btn_start_backup.Click += new System.EventHandler(this.btn_start_backup_Click);
            // 
            // txb_backup_out
            // 
            this.txb_backup_out.Location = new System.Drawing.Point(12, 41);
            this.txb_backup_out.Multiline = true;
            this.txb_backup_out.Name = "txb_backup_out";
            this.txb_backup_out.ReadOnly = true;
            this.txb_backup_out.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txb_backup_out.Size = new System.Drawing.Size(376, 197);
            this.txb_backup_out.TabIndex = 1;
            // 
            // BackupForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 250);
            this.Controls.Add(this.txb_backup_out);
            this.Controls.Add(this.btn_start_backup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "BackupForm";
            this.Text = "Backup on SD";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
