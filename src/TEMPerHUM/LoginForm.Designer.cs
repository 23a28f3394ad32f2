namespace TEMPerHUM
{
    partial class LoginForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.UserIDTB = new System.Windows.Forms.TextBox();
            this.PwdTB = new System.Windows.Forms.TextBox();
            this.LoginPanel = new System.Windows.Forms.Panel();
            this.lblInstructions = new System.Windows.Forms.LinkLabel();
            this.autoLoginChkB = new System.Windows.Forms.CheckBox();
            this.savePwdChkB = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.forgotPwdLinkLB = new System.Windows.Forms.LinkLabel();
            this.PwdLB = new System.Windows.Forms.Label();
            this.UserInfoLB = new System.Windows.Forms.Label();
            this.registerBtn = new System.Windows.Forms.Button();
            this.LoginBtn = new System.Windows.Forms.Button();
            this.LoginWaitPanel = new System.Windows.Forms.Panel();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.progress1 = new System.Windows.Forms.ProgressBar();
            this.label4 = new System.Windows.Forms.Label();
            this.LoginPanel.SuspendLayout();
            this.LoginWaitPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, Resources.LookupStrings.Get(8018));
            this.label1.Name = Resources.LookupStrings.Get(8034);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, Resources.LookupStrings.Get(8050));
            this.label2.Name = Resources.LookupStrings.Get(8066);
            // 
            // UserIDTB
            // 
            resources.ApplyResources(this.UserIDTB, Resources.LookupStrings.Get(8082));
            this.UserIDTB.Name = Resources.LookupStrings.Get(8106);
            this.UserIDTB.Leave += new System.EventHandler(this.UserIDTB_Leave);
            // 
            // PwdTB
            // 
            resources.ApplyResources(this.PwdTB, Resources.LookupStrings.Get(8130));
            this.PwdTB.Name = Resources.LookupStrings.Get(8156);
            this.PwdTB.Leave += new System.EventHandler(this.PwdTB_Leave);
            // 
            // LoginPanel
            // 
            resources.ApplyResources(this.LoginPanel, Resources.LookupStrings.Get(8182));
            this.LoginPanel.Controls.Add(this.lblInstructions);
            this.LoginPanel.Controls.Add(this.autoLoginChkB);
            this.LoginPanel.Controls.Add(this.savePwdChkB);
            this.LoginPanel.Controls.Add(this.label3);
            this.LoginPanel.Controls.Add(this.forgotPwdLinkLB);
            this.LoginPanel.Controls.Add(this.PwdLB);
            this.LoginPanel.Controls.Add(this.UserInfoLB);
            this.LoginPanel.Controls.Add(this.registerBtn);
            this.LoginPanel.Controls.Add(this.LoginBtn);
            this.LoginPanel.Controls.Add(this.label1);
            this.LoginPanel.Controls.Add(this.PwdTB);
            this.LoginPanel.Controls.Add(this.UserIDTB);
            this.LoginPanel.Controls.Add(this.label2);
            this.LoginPanel.Name = Resources.LookupStrings.Get(8198);
            // 
            // lblInstructions
            // 
            resources.ApplyResources(this.lblInstructions, Resources.LookupStrings.Get(8214));
            this.lblInstructions.Name = Resources.LookupStrings.Get(8238);
            this.lblInstructions.TabStop = true;
            this.lblInstructions.Click += new System.EventHandler(this.lblInstructions_Click);
            // 
            // autoLoginChkB
            // 
            resources.ApplyResources(this.autoLoginChkB, Resources.LookupStrings.Get(8262));
            this.autoLoginChkB.Name = Resources.LookupStrings.Get(8290);
            this.autoLoginChkB.UseVisualStyleBackColor = true;
            this.autoLoginChkB.CheckedChanged += new System.EventHandler(this.autoLoginChkB_CheckedChanged);
            // 
            // savePwdChkB
            // 
            resources.ApplyResources(this.savePwdChkB, Resources.LookupStrings.Get(8318));
            this.savePwdChkB.Name = Resources.LookupStrings.Get(8342);
            this.savePwdChkB.UseVisualStyleBackColor = true;
            this.savePwdChkB.CheckedChanged += new System.EventHandler(this.savePwdChkB_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, Resources.LookupStrings.Get(8366));
            this.label3.Name = Resources.LookupStrings.Get(8382);
            // 
            // forgotPwdLinkLB
            // 
            resources.ApplyResources(this.forgotPwdLinkLB, Resources.LookupStrings.Get(8398));
            this.forgotPwdLinkLB.Name = Resources.LookupStrings.Get(8422);
            this.forgotPwdLinkLB.TabStop = true;
            this.forgotPwdLinkLB.Click += new System.EventHandler(this.forgotPwdLinkLB_Click);
            // 
            // PwdLB
            // 
            resources.ApplyResources(this.PwdLB, Resources.LookupStrings.Get(8446));
            this.PwdLB.Name = Resources.LookupStrings.Get(8478);
            // 
            // UserInfoLB
            // 
            resources.ApplyResources(this.UserInfoLB, Resources.LookupStrings.Get(8510));
            this.UserInfoLB.Name = Resources.LookupStrings.Get(8540);
            // 
            // registerBtn
            // 
            resources.ApplyResources(this.registerBtn, Resources.LookupStrings.Get(8570));
            this.registerBtn.Name = Resources.LookupStrings.Get(8588);
            this.registerBtn.UseVisualStyleBackColor = true;
            this.registerBtn.Click += new System.EventHandler(this.registerLinkLB_Click);
            // 
            // LoginBtn
            // 
            resources.ApplyResources(this.LoginBtn, Resources.LookupStrings.Get(8606));
            this.LoginBtn.Name = Resources.LookupStrings.Get(8624);
            this.LoginBtn.UseVisualStyleBackColor = true;
            this.LoginBtn.Click += new System.EventHandler(this.LoginBtn_Click);
            // 
            // LoginWaitPanel
            // 
            resources.ApplyResources(this.LoginWaitPanel, Resources.LookupStrings.Get(8642));
            this.LoginWaitPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LoginWaitPanel.Controls.Add(this.cancelBtn);
            this.LoginWaitPanel.Controls.Add(this.progress1);
            this.LoginWaitPanel.Controls.Add(this.label4);
            this.LoginWaitPanel.Name = Resources.LookupStrings.Get(8658);
            // 
            // cancelBtn
            // 
            resources.ApplyResources(this.cancelBtn, Resources.LookupStrings.Get(8674));
            this.cancelBtn.Name = Resources.LookupStrings.Get(8692);
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // progress1
            // 
            resources.ApplyResources(this.progress1, Resources.LookupStrings.Get(8710));
            this.progress1.MarqueeAnimationSpeed = 50;
            this.progress1.Name = Resources.LookupStrings.Get(8738);
            this.progress1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, Resources.LookupStrings.Get(8766));
            this.label4.Name = Resources.LookupStrings.Get(8782);
            // 
            // LoginForm
            // 
            resources.ApplyResources(this, Resources.LookupStrings.Get(8798));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LoginWaitPanel);
            this.Controls.Add(this.LoginPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = Resources.LookupStrings.Get(8812);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LoginForm_FormClosing);
            this.Load += new System.EventHandler(this.LoginForm_Load);
            this.LoginPanel.ResumeLayout(false);
            this.LoginPanel.PerformLayout();
            this.LoginWaitPanel.ResumeLayout(false);
            this.LoginWaitPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox UserIDTB;
        private System.Windows.Forms.TextBox PwdTB;
        private System.Windows.Forms.Panel LoginPanel;
        private System.Windows.Forms.Label PwdLB;
        private System.Windows.Forms.Label UserInfoLB;
        private System.Windows.Forms.Button registerBtn;
        private System.Windows.Forms.Button LoginBtn;
        private System.Windows.Forms.LinkLabel forgotPwdLinkLB;
        private System.Windows.Forms.Panel LoginWaitPanel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ProgressBar progress1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox autoLoginChkB;
        private System.Windows.Forms.CheckBox savePwdChkB;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.LinkLabel lblInstructions;
    }
}
