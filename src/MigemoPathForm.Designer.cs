namespace MigemizeWindows
{
    partial class MigemoPathForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigemoPathForm));
            this.MigemoPathTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.NGButton = new System.Windows.Forms.Button();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.MigemoPathLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // MigemoPathTextBox
            // 
            resources.ApplyResources(this.MigemoPathTextBox, "MigemoPathTextBox");
            this.MigemoPathTextBox.Name = "MigemoPathTextBox";
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelButton
            // 
            resources.ApplyResources(this.NGButton, "CancelButton");
            this.NGButton.Name = "CancelButton";
            this.NGButton.UseVisualStyleBackColor = true;
            this.NGButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // BrowseButton
            // 
            resources.ApplyResources(this.BrowseButton, "BrowseButton");
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // MigemoPathLabel
            // 
            resources.ApplyResources(this.MigemoPathLabel, "MigemoPathLabel");
            this.MigemoPathLabel.Name = "MigemoPathLabel";
            // 
            // MigemoPathForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.MigemoPathLabel);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.NGButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.MigemoPathTextBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MigemoPathForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox MigemoPathTextBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button NGButton;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.Label MigemoPathLabel;
    }
}
