namespace Autodesk.Civil.Custom.Source.Utilities
{
    public class SurfaceHighLowPointsStyles : global::System.Windows.Forms.Form
    {
        private global::System.ComponentModel.IContainer components;

        private global::System.Windows.Forms.Label LabelHighPointStyle;

        private global::System.Windows.Forms.ComboBox ComboHighPointStyle;

        private global::System.Windows.Forms.Label LabelHighPointLabelStyle;

        private global::System.Windows.Forms.ComboBox ComboHighPointLabelStyle;

        private global::System.Windows.Forms.Label LabelLowPointStyle;

        private global::System.Windows.Forms.ComboBox ComboLowPointStyle;

        private global::System.Windows.Forms.Label LabelLowPointLabelStyle;

        private global::System.Windows.Forms.ComboBox ComboLowPointLabelStyle;

        private global::System.Windows.Forms.CheckBox CheckBoxMakeDefault;

        private global::System.Windows.Forms.Button ButtonOK;

        private global::System.Windows.Forms.Button ButtonCancel;

        public SurfaceHighLowPointsStyles()
        {
            InitializeComponent();
        }

        private void SurfaceHighLowPointsSettings_Load(object sender, global::System.EventArgs e)
        {
            global::System.Collections.Generic.List<string> pointStyles = GetPointStyles();
            foreach (string item in pointStyles)
            {
                ComboHighPointStyle.Items.Add(item);
                ComboLowPointStyle.Items.Add(item);
            }
            global::System.Collections.Generic.List<string> pointLabelStyles = GetPointLabelStyles();
            foreach (string labelStyleName in pointLabelStyles)
            {
                ComboHighPointLabelStyle.Items.Add(labelStyleName);
                ComboLowPointLabelStyle.Items.Add(labelStyleName);
            }
            global::Autodesk.Civil.Custom.Source.Utilities.HighLowPointSettings defaultSettings = global::Autodesk.Civil.Custom.Source.Utilities.HighLowPointSettings.Default;
            if (pointStyles.Contains(defaultSettings.HighPointStyle))
            {
                ComboHighPointStyle.Text = defaultSettings.HighPointStyle;
            }
            else
            {
                ComboHighPointStyle.SelectedIndex = 0;
            }
            if (pointStyles.Contains(defaultSettings.LowPointStyle))
            {
                ComboLowPointStyle.Text = defaultSettings.LowPointStyle;
            }
            else
            {
                ComboLowPointStyle.SelectedIndex = 0;
            }
            if (pointLabelStyles.Contains(defaultSettings.HighPointLabelStyle))
            {
                ComboHighPointLabelStyle.Text = defaultSettings.HighPointLabelStyle;
            }
            else
            {
                ComboHighPointLabelStyle.SelectedIndex = 0;
            }
            if (pointLabelStyles.Contains(defaultSettings.LowPointLabelStyle))
            {
                ComboLowPointLabelStyle.Text = defaultSettings.LowPointLabelStyle;
            }
            else
            {
                ComboLowPointLabelStyle.SelectedIndex = 0;
            }
        }

        private global::System.Collections.Generic.List<string> GetPointStyles()
        {
            global::System.Collections.Generic.List<string> list = new global::System.Collections.Generic.List<string>();
            global::Autodesk.Civil.DatabaseServices.Styles.PointStyleCollection pointStyles = global::Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument.Styles.PointStyles;
            using (Autodesk.AutoCAD.ApplicationServices.DocumentLock documentLock = global::Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = global::Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
                {
                    foreach (global::Autodesk.AutoCAD.DatabaseServices.ObjectId item in pointStyles)
                    {
                        global::Autodesk.Civil.DatabaseServices.Styles.PointStyle pointStyle = tr.GetObject(item, global::Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as global::Autodesk.Civil.DatabaseServices.Styles.PointStyle;
                        list.Add(pointStyle.Name);
                    }
                }
            }
            return list;
        }

        private global::System.Collections.Generic.List<string> GetPointLabelStyles()
        {
            global::System.Collections.Generic.List<string> list = new global::System.Collections.Generic.List<string>();
            global::Autodesk.Civil.DatabaseServices.Styles.LabelStyleCollection labelStyles = global::Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument.Styles.LabelStyles.PointLabelStyles.LabelStyles;
            using (Autodesk.AutoCAD.ApplicationServices.DocumentLock documentLock = global::Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = global::Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
                {
                    foreach (global::Autodesk.AutoCAD.DatabaseServices.ObjectId item in labelStyles)
                    {
                        global::Autodesk.Civil.DatabaseServices.Styles.LabelStyle labelStyle = tr.GetObject(item, global::Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as global::Autodesk.Civil.DatabaseServices.Styles.LabelStyle;
                        list.Add(labelStyle.Name);
                    }
                }
            }
            return list;
        }

        private void ButtonOK_Click(object sender, global::System.EventArgs e)
        {
            if (CheckBoxMakeDefault.Checked)
            {
                global::Autodesk.Civil.Custom.Source.Utilities.HighLowPointSettings defaultSettings = global::Autodesk.Civil.Custom.Source.Utilities.HighLowPointSettings.Default;
                defaultSettings.HighPointStyle = ComboHighPointStyle.Text;
                defaultSettings.HighPointLabelStyle = ComboHighPointLabelStyle.Text;
                defaultSettings.LowPointStyle = ComboLowPointStyle.Text;
                defaultSettings.LowPointLabelStyle = ComboLowPointLabelStyle.Text;
                defaultSettings.Save();
            }
        }

        private void ButtonCancel_Click(object sender, global::System.EventArgs e)
        {
        }

        public string GetHighPointStyle()
        {
            return ComboHighPointStyle.Text;
        }

        public string GetLowPointStyle()
        {
            return ComboLowPointStyle.Text;
        }

        public string GetHighPointLabelStyle()
        {
            return ComboHighPointLabelStyle.Text;
        }

        public string GetLowPointLabelStyle()
        {
            return ComboLowPointLabelStyle.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LabelHighPointStyle = new global::System.Windows.Forms.Label();
            ComboHighPointStyle = new global::System.Windows.Forms.ComboBox();
            LabelHighPointLabelStyle = new global::System.Windows.Forms.Label();
            ComboHighPointLabelStyle = new global::System.Windows.Forms.ComboBox();
            LabelLowPointStyle = new global::System.Windows.Forms.Label();
            ComboLowPointStyle = new global::System.Windows.Forms.ComboBox();
            LabelLowPointLabelStyle = new global::System.Windows.Forms.Label();
            ComboLowPointLabelStyle = new global::System.Windows.Forms.ComboBox();
            CheckBoxMakeDefault = new global::System.Windows.Forms.CheckBox();
            ButtonOK = new global::System.Windows.Forms.Button();
            ButtonCancel = new global::System.Windows.Forms.Button();
            SuspendLayout();
            LabelHighPointStyle.AutoSize = true;
            LabelHighPointStyle.Location = new global::System.Drawing.Point(28, 25);
            LabelHighPointStyle.Name = "LabelHighPointStyle";
            LabelHighPointStyle.Size = new global::System.Drawing.Size(82, 13);
            LabelHighPointStyle.TabIndex = 0;
            LabelHighPointStyle.Text = "High point style:";
            ComboHighPointStyle.FormattingEnabled = true;
            ComboHighPointStyle.Location = new global::System.Drawing.Point(31, 42);
            ComboHighPointStyle.Name = "ComboHighPointStyle";
            ComboHighPointStyle.Size = new global::System.Drawing.Size(228, 21);
            ComboHighPointStyle.TabIndex = 1;
            LabelHighPointLabelStyle.AutoSize = true;
            LabelHighPointLabelStyle.Location = new global::System.Drawing.Point(30, 88);
            LabelHighPointLabelStyle.Name = "LabelHighPointLabelStyle";
            LabelHighPointLabelStyle.Size = new global::System.Drawing.Size(107, 13);
            LabelHighPointLabelStyle.TabIndex = 2;
            LabelHighPointLabelStyle.Text = "High point label style:";
            ComboHighPointLabelStyle.FormattingEnabled = true;
            ComboHighPointLabelStyle.Location = new global::System.Drawing.Point(31, 104);
            ComboHighPointLabelStyle.Name = "ComboHighPointLabelStyle";
            ComboHighPointLabelStyle.Size = new global::System.Drawing.Size(228, 21);
            ComboHighPointLabelStyle.TabIndex = 3;
            LabelLowPointStyle.AutoSize = true;
            LabelLowPointStyle.Location = new global::System.Drawing.Point(30, 149);
            LabelLowPointStyle.Name = "LabelLowPointStyle";
            LabelLowPointStyle.Size = new global::System.Drawing.Size(80, 13);
            LabelLowPointStyle.TabIndex = 4;
            LabelLowPointStyle.Text = "Low point style:";
            ComboLowPointStyle.FormattingEnabled = true;
            ComboLowPointStyle.Location = new global::System.Drawing.Point(31, 165);
            ComboLowPointStyle.Name = "ComboLowPointStyle";
            ComboLowPointStyle.Size = new global::System.Drawing.Size(228, 21);
            ComboLowPointStyle.TabIndex = 5;
            LabelLowPointLabelStyle.AutoSize = true;
            LabelLowPointLabelStyle.Location = new global::System.Drawing.Point(31, 213);
            LabelLowPointLabelStyle.Name = "LabelLowPointLabelStyle";
            LabelLowPointLabelStyle.Size = new global::System.Drawing.Size(105, 13);
            LabelLowPointLabelStyle.TabIndex = 6;
            LabelLowPointLabelStyle.Text = "Low point label style:";
            ComboLowPointLabelStyle.FormattingEnabled = true;
            ComboLowPointLabelStyle.Location = new global::System.Drawing.Point(31, 230);
            ComboLowPointLabelStyle.Name = "ComboLowPointLabelStyle";
            ComboLowPointLabelStyle.Size = new global::System.Drawing.Size(228, 21);
            ComboLowPointLabelStyle.TabIndex = 7;
            CheckBoxMakeDefault.AutoSize = true;
            CheckBoxMakeDefault.Checked = true;
            CheckBoxMakeDefault.CheckState = global::System.Windows.Forms.CheckState.Checked;
            CheckBoxMakeDefault.Location = new global::System.Drawing.Point(31, 268);
            CheckBoxMakeDefault.Name = "CheckBoxMakeDefault";
            CheckBoxMakeDefault.Size = new global::System.Drawing.Size(172, 17);
            CheckBoxMakeDefault.TabIndex = 8;
            CheckBoxMakeDefault.Text = "Make my selections the default";
            CheckBoxMakeDefault.UseVisualStyleBackColor = true;
            ButtonOK.Cursor = global::System.Windows.Forms.Cursors.IBeam;
            ButtonOK.DialogResult = global::System.Windows.Forms.DialogResult.OK;
            ButtonOK.Location = new global::System.Drawing.Point(105, 309);
            ButtonOK.Name = "ButtonOK";
            ButtonOK.Size = new global::System.Drawing.Size(74, 25);
            ButtonOK.TabIndex = 9;
            ButtonOK.Text = "OK";
            ButtonOK.UseVisualStyleBackColor = true;
            ButtonOK.Click += new global::System.EventHandler(ButtonOK_Click);
            ButtonCancel.Cursor = global::System.Windows.Forms.Cursors.IBeam;
            ButtonCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            ButtonCancel.Location = new global::System.Drawing.Point(185, 309);
            ButtonCancel.Name = "ButtonCancel";
            ButtonCancel.Size = new global::System.Drawing.Size(74, 25);
            ButtonCancel.TabIndex = 10;
            ButtonCancel.Text = "Cancel";
            ButtonCancel.UseVisualStyleBackColor = true;
            ButtonCancel.Click += new global::System.EventHandler(ButtonCancel_Click);
            base.AcceptButton = ButtonOK;
            base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            base.CancelButton = ButtonCancel;
            base.ClientSize = new global::System.Drawing.Size(286, 354);
            base.Controls.Add(ButtonCancel);
            base.Controls.Add(ButtonOK);
            base.Controls.Add(CheckBoxMakeDefault);
            base.Controls.Add(ComboLowPointLabelStyle);
            base.Controls.Add(LabelLowPointLabelStyle);
            base.Controls.Add(ComboLowPointStyle);
            base.Controls.Add(LabelLowPointStyle);
            base.Controls.Add(ComboHighPointLabelStyle);
            base.Controls.Add(LabelHighPointLabelStyle);
            base.Controls.Add(ComboHighPointStyle);
            base.Controls.Add(LabelHighPointStyle);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SurfaceHighLowPointsStyles";
            base.ShowIcon = false;
            base.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Surface High/Low Points Settings";
            base.Load += new global::System.EventHandler(SurfaceHighLowPointsSettings_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
