namespace Autodesk.Civil.Custom.Utilities
{
    partial class SelectSectionViewStyles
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
            this.ComboSectionViewStyle = new System.Windows.Forms.ComboBox();
            this.LabelSectionViewStyle = new System.Windows.Forms.Label();
            this.ComboBandStyleSet = new System.Windows.Forms.ComboBox();
            this.LabelBandStyleSet = new System.Windows.Forms.Label();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.LabelSectionStyle = new System.Windows.Forms.Label();
            this.ComboSectionStyle = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // ComboSectionViewStyle
            // 
            this.ComboSectionViewStyle.FormattingEnabled = true;
            this.ComboSectionViewStyle.Location = new System.Drawing.Point(116, 53);
            this.ComboSectionViewStyle.Name = "ComboSectionViewStyle";
            this.ComboSectionViewStyle.Size = new System.Drawing.Size(214, 21);
            this.ComboSectionViewStyle.TabIndex = 0;
            // 
            // LabelSectionViewStyle
            // 
            this.LabelSectionViewStyle.AutoSize = true;
            this.LabelSectionViewStyle.Location = new System.Drawing.Point(15, 56);
            this.LabelSectionViewStyle.Name = "LabelSectionViewStyle";
            this.LabelSectionViewStyle.Size = new System.Drawing.Size(95, 13);
            this.LabelSectionViewStyle.TabIndex = 1;
            this.LabelSectionViewStyle.Text = "Section View Style";
            // 
            // ComboBandStyleSet
            // 
            this.ComboBandStyleSet.FormattingEnabled = true;
            this.ComboBandStyleSet.Location = new System.Drawing.Point(116, 92);
            this.ComboBandStyleSet.Name = "ComboBandStyleSet";
            this.ComboBandStyleSet.Size = new System.Drawing.Size(213, 21);
            this.ComboBandStyleSet.TabIndex = 1;
            // 
            // LabelBandStyleSet
            // 
            this.LabelBandStyleSet.AutoSize = true;
            this.LabelBandStyleSet.Location = new System.Drawing.Point(15, 95);
            this.LabelBandStyleSet.Name = "LabelBandStyleSet";
            this.LabelBandStyleSet.Size = new System.Drawing.Size(77, 13);
            this.LabelBandStyleSet.TabIndex = 3;
            this.LabelBandStyleSet.Text = "Band Style Set";
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(260, 121);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(67, 25);
            this.ButtonCancel.TabIndex = 3;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new System.Drawing.Point(180, 121);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(74, 25);
            this.ButtonOK.TabIndex = 2;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // LabelSectionStyle
            // 
            this.LabelSectionStyle.AutoSize = true;
            this.LabelSectionStyle.Location = new System.Drawing.Point(15, 20);
            this.LabelSectionStyle.Name = "LabelSectionStyle";
            this.LabelSectionStyle.Size = new System.Drawing.Size(69, 13);
            this.LabelSectionStyle.TabIndex = 4;
            this.LabelSectionStyle.Text = "Section Style";
            // 
            // ComboSectionStyle
            // 
            this.ComboSectionStyle.FormattingEnabled = true;
            this.ComboSectionStyle.Location = new System.Drawing.Point(116, 17);
            this.ComboSectionStyle.Name = "ComboSectionStyle";
            this.ComboSectionStyle.Size = new System.Drawing.Size(214, 21);
            this.ComboSectionStyle.TabIndex = 5;
            // 
            // SelectSectionViewStyles
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(341, 154);
            this.Controls.Add(this.ComboSectionStyle);
            this.Controls.Add(this.LabelSectionStyle);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.LabelBandStyleSet);
            this.Controls.Add(this.ComboBandStyleSet);
            this.Controls.Add(this.LabelSectionViewStyle);
            this.Controls.Add(this.ComboSectionViewStyle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectSectionViewStyles";
            this.ShowIcon = false;
            this.Text = "Section View Styles";
            this.Load += new System.EventHandler(this.SelectSectionViewStyles_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox ComboSectionViewStyle;
        private System.Windows.Forms.Label LabelSectionViewStyle;
        private System.Windows.Forms.ComboBox ComboBandStyleSet;
        private System.Windows.Forms.Label LabelBandStyleSet;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Label LabelSectionStyle;
        private System.Windows.Forms.ComboBox ComboSectionStyle;
    }
}
