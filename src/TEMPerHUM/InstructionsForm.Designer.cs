namespace TEMPerHUM
{
    partial class InstructionsForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstructionsForm));
            this.rtbContent = new System.Windows.Forms.RichTextBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rtbContent
            // 
            resources.ApplyResources(this.rtbContent, Resources.LookupStrings.Get(8944));
            this.rtbContent.Name = Resources.LookupStrings.Get(8972);
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, Resources.LookupStrings.Get(9000));
            this.btnExit.Name = Resources.LookupStrings.Get(9018);
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // InstructionsForm
            // 
            resources.ApplyResources(this, Resources.LookupStrings.Get(9036));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.rtbContent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Resources.LookupStrings.Get(9050);
            this.Load += new System.EventHandler(this.InstructionsForm_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RichTextBox rtbContent;
        private System.Windows.Forms.Button btnExit;
    }
}
