/*
 * Shows a small centred message while the caller keeps the UI thread busy. Show(text) sets the
 * label, shows the window and runs DoEvents so that it paints at once. Close only hides it.
 */
using System;
using System.Windows.Forms;

namespace OpenEtnaFlasher.NET
{
    public class Wait : Form
    {
        private Label lbl_wait;

        public Wait()
        {
            InitializeComponent();
        }

        public void Show(String text)
        {
            lbl_wait.Text = text;
            Show();
            Application.DoEvents();
        }

        // Hides instead of disposing, so that the next Show can use the same window.
        public new void Close()
        {
            Hide();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lbl_wait = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_wait
            // 
            this.lbl_wait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_wait.Name = "lbl_wait";
            this.lbl_wait.Text = "Please wait...";
            this.lbl_wait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Wait
            // 
            this.ClientSize = new System.Drawing.Size(240, 60);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_wait);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Wait";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OpenEtnaFlasher.NET";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
