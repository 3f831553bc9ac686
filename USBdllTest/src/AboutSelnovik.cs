/*
 * Fixed-size About dialog naming the program and SELNOVIK.com; its OK button, which is also the
 * Enter key through AcceptButton, closes it.
 */
using System;
using System.Windows.Forms;

namespace USBdllTest
{
    //-------- About box, opened by the SELNOVIK.com link of FormUSBdll
    public class AboutSelnovik : Form
    {
        private Label lProgram;
        private Label lWeb;
        private Button bOK;

        public AboutSelnovik()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lProgram = new System.Windows.Forms.Label();
            this.lWeb = new System.Windows.Forms.Label();
            this.bOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lProgram
            // 
            this.lProgram.AutoSize = true;
            this.lProgram.Location = new System.Drawing.Point(12, 15);
            this.lProgram.Name = "lProgram";
            this.lProgram.Text = "Incubator Shaker Control";
            // 
            // lWeb
            // 
            this.lWeb.AutoSize = true;
            this.lWeb.Location = new System.Drawing.Point(12, 40);
            this.lWeb.Name = "lWeb";
            this.lWeb.Text = "SELNOVIK.com";
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(95, 70);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.Text = "OK";
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // AboutSelnovik
            // 
            this.AcceptButton = this.bOK;
            this.ClientSize = new System.Drawing.Size(265, 105);
            this.Controls.Add(this.lProgram);
            this.Controls.Add(this.lWeb);
            this.Controls.Add(this.bOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AboutSelnovik";
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
