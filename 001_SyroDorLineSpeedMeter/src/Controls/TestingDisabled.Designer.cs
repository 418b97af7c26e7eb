using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyroDor.LineSpeedMeter.Controls
{
    partial class TestingDisabled
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Label lblMessage;
        private Label lblTestingDisabled;
        private Button cmdProfile;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The engine outlives this control.
                TestingEngine.Instance.TestDisabledStatus -= TestDisabledStatus;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblTestingDisabled = new System.Windows.Forms.Label();
            this.cmdProfile = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Location = new System.Drawing.Point(9, 26);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(426, 47);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "[[[You have disabled testing against this particular internet connection.  To re-" +
    "enable testing go to your profile page.]]]";
            // 
            // lblTestingDisabled
            // 
            this.lblTestingDisabled.AutoSize = true;
            this.lblTestingDisabled.BackColor = System.Drawing.Color.Transparent;
            this.lblTestingDisabled.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTestingDisabled.Location = new System.Drawing.Point(5, 5);
            this.lblTestingDisabled.Name = "lblTestingDisabled";
            this.lblTestingDisabled.Size = new System.Drawing.Size(136, 16);
            this.lblTestingDisabled.TabIndex = 0;
            this.lblTestingDisabled.Text = "[[[Testing disabled]]]";
            // 
            // cmdProfile
            // 
            this.cmdProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdProfile.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.YellowButton;
            this.cmdProfile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdProfile.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdProfile.FlatAppearance.BorderSize = 0;
            this.cmdProfile.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdProfile.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdProfile.ForeColor = System.Drawing.Color.Black;
            this.cmdProfile.Location = new System.Drawing.Point(285, 63);
            this.cmdProfile.Name = "cmdProfile";
            this.cmdProfile.Size = new System.Drawing.Size(144, 28);
            this.cmdProfile.TabIndex = 2;
            this.cmdProfile.Text = "[[[Profile page...]]]";
            this.cmdProfile.UseVisualStyleBackColor = true;
            this.cmdProfile.Click += new System.EventHandler(this.cmdProfile_Click);
            // 
            // TestingDisabled
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::SyroDor.LineSpeedMeter.Properties.Resources.YellowFeather;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.cmdProfile);
            this.Controls.Add(this.lblTestingDisabled);
            this.Controls.Add(this.lblMessage);
            this.Name = "TestingDisabled";
            this.Size = new System.Drawing.Size(438, 101);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
