namespace eLeReSConfigurator
{
    partial class Form2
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Revision = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.URL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Checksum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.customRoundButton1 = new CustomRoundButton.CustomRoundButton();
            this.customRoundButton2 = new CustomRoundButton.CustomRoundButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.Gray;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Revision,
            this.col2,
            this.Description,
            this.URL,
            this.Checksum});
            this.dataGridView1.Location = new System.Drawing.Point(12, 12);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.Size = new System.Drawing.Size(732, 423);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1CellClick);
            // 
            // Revision
            // 
            this.Revision.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Revision.HeaderText = "Revision";
            this.Revision.Name = "Revision";
            this.Revision.ReadOnly = true;
            this.Revision.Width = 73;
            // 
            // col2
            // 
            this.col2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.col2.HeaderText = "Release date";
            this.col2.Name = "col2";
            this.col2.ReadOnly = true;
            this.col2.Width = 95;
            // 
            // Description
            // 
            this.Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Description.DefaultCellStyle = dataGridViewCellStyle1;
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.Width = 500;
            // 
            // URL
            // 
            this.URL.HeaderText = "URL";
            this.URL.Name = "URL";
            this.URL.ReadOnly = true;
            this.URL.Visible = false;
            // 
            // Checksum
            // 
            this.Checksum.HeaderText = "Checksum";
            this.Checksum.Name = "Checksum";
            this.Checksum.ReadOnly = true;
            this.Checksum.Visible = false;
            // 
            // customRoundButton1
            // 
            this.customRoundButton1.aa = false;
            this.customRoundButton1.BackColor = System.Drawing.Color.RoyalBlue;
            this.customRoundButton1.ForeColor = System.Drawing.Color.Yellow;
            this.customRoundButton1.Location = new System.Drawing.Point(748, 43);
            this.customRoundButton1.Name = "customRoundButton1";
            this.customRoundButton1.RoundCorners = CustomRoundButton.Corners.All;
            this.customRoundButton1.Size = new System.Drawing.Size(105, 25);
            this.customRoundButton1.TabIndex = 4;
            this.customRoundButton1.Text = "Cancel";
            this.customRoundButton1.Click += new System.EventHandler(this.customRoundButton1_Click);
            // 
            // customRoundButton2
            // 
            this.customRoundButton2.aa = false;
            this.customRoundButton2.BackColor = System.Drawing.Color.RoyalBlue;
            this.customRoundButton2.ForeColor = System.Drawing.Color.Yellow;
            this.customRoundButton2.Location = new System.Drawing.Point(748, 12);
            this.customRoundButton2.Name = "customRoundButton2";
            this.customRoundButton2.RoundCorners = CustomRoundButton.Corners.All;
            this.customRoundButton2.Size = new System.Drawing.Size(105, 25);
            this.customRoundButton2.TabIndex = 3;
            this.customRoundButton2.Text = "OK";
            this.customRoundButton2.Click += new System.EventHandler(this.customRoundButton2_Click);
            // 
            // Form2
            // 
            this.AcceptButton = this.customRoundButton2;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gray;
            this.CancelButton = this.customRoundButton1;
            this.ClientSize = new System.Drawing.Size(867, 435);
            this.ControlBox = false;
            this.Controls.Add(this.customRoundButton1);
            this.Controls.Add(this.customRoundButton2);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose firmware";
            this.Load += new System.EventHandler(this.Form2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridView1;
        private CustomRoundButton.CustomRoundButton customRoundButton2;
        private CustomRoundButton.CustomRoundButton customRoundButton1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Revision;
        private System.Windows.Forms.DataGridViewTextBoxColumn col2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewTextBoxColumn URL;
        private System.Windows.Forms.DataGridViewTextBoxColumn Checksum;
    }
}
