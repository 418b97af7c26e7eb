using System.Windows.Forms;
using SyroDor.LineSpeedMeter.Properties;

namespace SyroDor.LineSpeedMeter.Controls
{
    partial class Messages
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.hyperlink = new LinkLabel();
            this.txtMessage = new TextBox();
            this.cmdAcknowledge = new Button();
            this.lblMessages = new Label();
            this.SuspendLayout();
            // 
            // hyperlink
            // 
            this.hyperlink.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.hyperlink.AutoSize = true;
            this.hyperlink.BackColor = System.Drawing.Color.Transparent;
            this.hyperlink.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hyperlink.Location = new System.Drawing.Point(10, 232);
            this.hyperlink.Name = "hyperlink";
            this.hyperlink.Size = new System.Drawing.Size(75, 14);
            this.hyperlink.TabIndex = 2;
            this.hyperlink.TabStop = true;
            this.hyperlink.Text = "[[Click here...]]";
            this.hyperlink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.hyperlink_LinkClicked);
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtMessage.BackColor = System.Drawing.SystemColors.Window;
            this.txtMessage.Location = new System.Drawing.Point(10, 29);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = ScrollBars.Vertical;
            this.txtMessage.Size = new System.Drawing.Size(456, 186);
            this.txtMessage.TabIndex = 1;
            // 
            // cmdAcknowledge
            // 
            this.cmdAcknowledge.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cmdAcknowledge.BackgroundImage = Resources.YellowButton;
            this.cmdAcknowledge.BackgroundImageLayout = ImageLayout.Stretch;
            this.cmdAcknowledge.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdAcknowledge.FlatAppearance.BorderSize = 0;
            this.cmdAcknowledge.FlatStyle = FlatStyle.Popup;
            this.cmdAcknowledge.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.cmdAcknowledge.ForeColor = System.Drawing.Color.Black;
            this.cmdAcknowledge.Location = new System.Drawing.Point(322, 222);
            this.cmdAcknowledge.Name = "cmdAcknowledge";
            this.cmdAcknowledge.Size = new System.Drawing.Size(144, 28);
            this.cmdAcknowledge.TabIndex = 3;
            this.cmdAcknowledge.Text = "[[[Acknowledge]]]";
            this.cmdAcknowledge.UseVisualStyleBackColor = true;
            this.cmdAcknowledge.Click += new System.EventHandler(this.cmdAcknowledge_Click);
            // 
            // lblMessages
            // 
            this.lblMessages.AutoSize = true;
            this.lblMessages.BackColor = System.Drawing.Color.Transparent;
            this.lblMessages.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessages.Location = new System.Drawing.Point(5, 5);
            this.lblMessages.Name = "lblMessages";
            this.lblMessages.Size = new System.Drawing.Size(93, 16);
            this.lblMessages.TabIndex = 0;
            this.lblMessages.Text = "[[[Messages]]]";
            // 
            // Messages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackgroundImage = Resources.YellowFeather;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.lblMessages);
            this.Controls.Add(this.cmdAcknowledge);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.hyperlink);
            this.DoubleBuffered = true;
            this.Name = "Messages";
            this.Size = new System.Drawing.Size(475, 260);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private LinkLabel hyperlink;
        private TextBox txtMessage;
        private Button cmdAcknowledge;
        private Label lblMessages;
    }
}
