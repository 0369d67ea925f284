using System.Windows.Forms;
using System.Resources;
namespace FenraTix
{
    partial class RestartPromptForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestartPromptForm));
            this.FullWindowSplitContainer = new System.Windows.Forms.SplitContainer();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.RestartComputerHeaderLabel = new System.Windows.Forms.Label();
            this.BottomPortionSplitContainer = new System.Windows.Forms.SplitContainer();
            this.RestartExplanationLabel = new System.Windows.Forms.Label();
            this.RemindMeInLabel = new System.Windows.Forms.Label();
            this.RemindMeInComboBox = new System.Windows.Forms.ComboBox();

            this.PostponeButton = new System.Windows.Forms.Button();
            this.RestartNowButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.FullWindowSplitContainer)).BeginInit();
            this.FullWindowSplitContainer.Panel1.SuspendLayout();
            this.FullWindowSplitContainer.Panel2.SuspendLayout();
            this.FullWindowSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomPortionSplitContainer)).BeginInit();
            this.BottomPortionSplitContainer.Panel1.SuspendLayout();
            this.BottomPortionSplitContainer.Panel2.SuspendLayout();
            this.BottomPortionSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // FullWindowSplitContainer
            // 
            this.FullWindowSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FullWindowSplitContainer.IsSplitterFixed = true;
            this.FullWindowSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.FullWindowSplitContainer.Name = "FullWindowSplitContainer";
            this.FullWindowSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // FullWindowSplitContainer.Panel1
            // 
            this.FullWindowSplitContainer.Panel1.BackColor = System.Drawing.Color.FromArgb(21, 101, 112);
            this.FullWindowSplitContainer.Panel1.Controls.Add(this.logoPictureBox);
            this.FullWindowSplitContainer.Panel1.Controls.Add(this.RestartComputerHeaderLabel);
            // 
            // FullWindowSplitContainer.Panel2
            // 
            this.FullWindowSplitContainer.Panel2.BackColor = System.Drawing.Color.White;
            this.FullWindowSplitContainer.Panel2.Controls.Add(this.BottomPortionSplitContainer);
            this.FullWindowSplitContainer.Size = new System.Drawing.Size(431, 183);
            this.FullWindowSplitContainer.SplitterDistance = 57;
            this.FullWindowSplitContainer.SplitterWidth = 1;
            this.FullWindowSplitContainer.TabIndex = 0;
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = FenraTix.Languages.Resources.SOLVOFENIcon;
            this.logoPictureBox.Location = new System.Drawing.Point(12, 10);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(32, 32);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.logoPictureBox.TabIndex = 1;
            this.logoPictureBox.TabStop = false;
            // 
            // RestartComputerHeaderLabel
            // 
            this.RestartComputerHeaderLabel.BackColor = System.Drawing.Color.Transparent;
            this.RestartComputerHeaderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RestartComputerHeaderLabel.Location = new System.Drawing.Point(51, 7);
            this.RestartComputerHeaderLabel.Name = "RestartComputerHeaderLabel";
            this.RestartComputerHeaderLabel.Size = new System.Drawing.Size(346, 36);
            this.RestartComputerHeaderLabel.TabIndex = 0;
            this.RestartComputerHeaderLabel.Text = "Restart your computer to finish installing updates from ObsaDex";
            // 
            // BottomPortionSplitContainer
            // 
            this.BottomPortionSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BottomPortionSplitContainer.IsSplitterFixed = true;
            this.BottomPortionSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.BottomPortionSplitContainer.Name = "BottomPortionSplitContainer";
            this.BottomPortionSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // BottomPortionSplitContainer.Panel1
            // 
            this.BottomPortionSplitContainer.Panel1.BackColor = System.Drawing.Color.White;
            this.BottomPortionSplitContainer.Panel1.Controls.Add(this.RestartExplanationLabel);
            this.BottomPortionSplitContainer.Panel1.Controls.Add(this.RemindMeInLabel);
            this.BottomPortionSplitContainer.Panel1.Controls.Add(this.RemindMeInComboBox);
            // 
            // BottomPortionSplitContainer.Panel2
            // 
            this.BottomPortionSplitContainer.Panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.BottomPortionSplitContainer.Panel2.Controls.Add(this.PostponeButton);
            this.BottomPortionSplitContainer.Panel2.Controls.Add(this.RestartNowButton);
            this.BottomPortionSplitContainer.Size = new System.Drawing.Size(431, 125);
            this.BottomPortionSplitContainer.SplitterDistance = 83;
            this.BottomPortionSplitContainer.SplitterWidth = 1;
            this.BottomPortionSplitContainer.TabIndex = 0;
            // 
            // RestartExplanationLabel
            // 
            this.RestartExplanationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RestartExplanationLabel.Location = new System.Drawing.Point(54, 10);
            this.RestartExplanationLabel.Name = "RestartExplanationLabel";
            this.RestartExplanationLabel.Size = new System.Drawing.Size(365, 36);
            this.RestartExplanationLabel.TabIndex = 2;
            this.RestartExplanationLabel.Text = "Make sure to save your files before restarting.";
            // 
            // RemindMeInLabel
            // 
            this.RemindMeInLabel.Location = new System.Drawing.Point(41, 48);
            this.RemindMeInLabel.Name = "RemindMeInLabel";
            this.RemindMeInLabel.Size = new System.Drawing.Size(223, 23);
            this.RemindMeInLabel.TabIndex = 1;
            this.RemindMeInLabel.Text = "Remind me in:";
            this.RemindMeInLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RemindMeInComboBox
            // 
            this.RemindMeInComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RemindMeInComboBox.FormattingEnabled = true;
            this.RemindMeInComboBox.Location = new System.Drawing.Point(278, 49);
            this.RemindMeInComboBox.Name = "RemindMeInComboBox";
            this.RemindMeInComboBox.Size = new System.Drawing.Size(141, 21);
            this.RemindMeInComboBox.TabIndex = 0;

            // 
            // PostponeButton
            // 
            this.PostponeButton.Location = new System.Drawing.Point(306, 8);
            this.PostponeButton.Name = "PostponeButton";
            this.PostponeButton.Size = new System.Drawing.Size(115, 23);
            this.PostponeButton.TabIndex = 1;
            this.PostponeButton.Text = "Postpone";
            this.PostponeButton.UseVisualStyleBackColor = true;
            this.PostponeButton.Click += new System.EventHandler(this.PostponeButton_Click);
            // 
            // RestartNowButton
            // 
            this.RestartNowButton.Location = new System.Drawing.Point(185, 8);
            this.RestartNowButton.Name = "RestartNowButton";
            this.RestartNowButton.Size = new System.Drawing.Size(115, 23);
            this.RestartNowButton.TabIndex = 0;
            this.RestartNowButton.Text = "Restart now";
            this.RestartNowButton.UseVisualStyleBackColor = true;
            this.RestartNowButton.Click += new System.EventHandler(this.RestartNowButton_Click);
            // 
            // RestartPromptForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 183);
            this.ControlBox = false;
            this.Controls.Add(this.FullWindowSplitContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "RestartPromptForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RestartPromptForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RestartPromptForm_FormClosing);
            this.FullWindowSplitContainer.Panel1.ResumeLayout(false);
            this.FullWindowSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FullWindowSplitContainer)).EndInit();
            this.FullWindowSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.BottomPortionSplitContainer.Panel1.ResumeLayout(false);
            this.BottomPortionSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BottomPortionSplitContainer)).EndInit();
            this.BottomPortionSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        private SplitContainer FullWindowSplitContainer;
        private Label RestartComputerHeaderLabel;
        private SplitContainer BottomPortionSplitContainer;
        private Label RestartExplanationLabel;
        private Label RemindMeInLabel;
        private ComboBox RemindMeInComboBox;
        private Button PostponeButton;
        private Button RestartNowButton;
        private PictureBox logoPictureBox;
    }
}
