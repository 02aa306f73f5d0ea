namespace Renvozo.Turin.Agent
{
    partial class ProgressBarForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ProgressBar progressBarControl1;
        private System.Windows.Forms.Label progressMsg;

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
            progressBarControl1 = new System.Windows.Forms.ProgressBar();
            progressMsg = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // progressBarControl1
            // 
            progressBarControl1.Location = new System.Drawing.Point(32, 134);
            progressBarControl1.Margin = new System.Windows.Forms.Padding(4);
            progressBarControl1.Name = "progressBarControl1";
            progressBarControl1.Size = new System.Drawing.Size(521, 28);
            progressBarControl1.TabIndex = 0;
            progressBarControl1.Visible = false;
            // 
            // progressMsg
            // 
            progressMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            progressMsg.Location = new System.Drawing.Point(28, 25);
            progressMsg.Name = "progressMsg";
            progressMsg.Size = new System.Drawing.Size(525, 96);
            progressMsg.TabIndex = 1;
            progressMsg.Text = "Progress Msg";
            // 
            // ProgressBarForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            BackColor = System.Drawing.Color.White;
            Controls.Add(progressMsg);
            Controls.Add(progressBarControl1);
            Margin = new System.Windows.Forms.Padding(4);
            Name = "ProgressBarForm";
            Size = new System.Drawing.Size(575, 176);
            Load += new System.EventHandler(ProgressBarForm_Load);
            ResumeLayout(false);
        }

        #endregion
    }
}
