using System.Drawing;
using System.Windows.Forms;

namespace InnoLock
{
    partial class FormLoading
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblStatus = new Label();
            this.lblStatusEx = new Label();
            this.SuspendLayout();
            this.lblStatus.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblStatus.Location = new System.Drawing.Point(12, 15);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(360, 15);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Please wait...";
            this.lblStatusEx.ForeColor = SystemColors.ControlDarkDark;
            this.lblStatusEx.Location = new System.Drawing.Point(12, 38);
            this.lblStatusEx.Name = "lblStatusEx";
            this.lblStatusEx.Size = new System.Drawing.Size(360, 15);
            this.lblStatusEx.TabIndex = 1;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new System.Drawing.Size(384, 68);
            this.Controls.Add(this.lblStatusEx);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "FormLoading";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "InnoLock";
            this.ResumeLayout(false);
        }

        #endregion

        private Label lblStatus;
        private Label lblStatusEx;
    }
}
