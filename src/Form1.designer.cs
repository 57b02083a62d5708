namespace Frm_ParamEdit
{
    partial class Form1
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器來修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.functionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchPNoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dumpFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlDiffBar = new System.Windows.Forms.Panel();
            this.ParamNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParamName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParamValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParamValue2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.copySelectedDataToRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copySelectedDataToLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jumpToNextDifferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jumpToPreviousDefferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ParamNo,
            this.ParamName,
            this.ParamValue,
            this.ParamValue2});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Location = new System.Drawing.Point(0, 24);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.Size = new System.Drawing.Size(772, 549);
            this.dataGridView1.TabIndex = 4;
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.DoubleClick += new System.EventHandler(this.dataGridView1_DoubleClick);
            this.dataGridView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragEnter);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter);
            this.dataGridView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridView1_KeyPress);
            this.dataGridView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragDrop);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.functionsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(792, 24);
            this.menuStrip1.TabIndex = 5;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFileToolStripMenuItem,
            this.closeFileToolStripMenuItem,
            this.saveFileToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openFileToolStripMenuItem
            // 
            this.openFileToolStripMenuItem.Name = "openFileToolStripMenuItem";
            this.openFileToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.openFileToolStripMenuItem.Text = "Open File";
            this.openFileToolStripMenuItem.Click += new System.EventHandler(this.openFileToolStripMenuItem_Click_1);
            // 
            // closeFileToolStripMenuItem
            // 
            this.closeFileToolStripMenuItem.Enabled = false;
            this.closeFileToolStripMenuItem.Name = "closeFileToolStripMenuItem";
            this.closeFileToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.closeFileToolStripMenuItem.Text = "Close File";
            this.closeFileToolStripMenuItem.Click += new System.EventHandler(this.closeFileToolStripMenuItem_Click_1);
            // 
            // saveFileToolStripMenuItem
            // 
            this.saveFileToolStripMenuItem.Enabled = false;
            this.saveFileToolStripMenuItem.Name = "saveFileToolStripMenuItem";
            this.saveFileToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.saveFileToolStripMenuItem.Text = "Save File";
            this.saveFileToolStripMenuItem.Click += new System.EventHandler(this.saveFileToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Enabled = false;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.saveAsToolStripMenuItem.Text = "Save As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click_1);
            // 
            // functionsToolStripMenuItem
            // 
            this.functionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.searchPNoToolStripMenuItem,
            this.dumpFileToolStripMenuItem,
            this.copySelectedDataToRightToolStripMenuItem,
            this.copySelectedDataToLeftToolStripMenuItem,
            this.jumpToNextDifferenceToolStripMenuItem,
            this.jumpToPreviousDefferenceToolStripMenuItem});
            this.functionsToolStripMenuItem.Name = "functionsToolStripMenuItem";
            this.functionsToolStripMenuItem.Size = new System.Drawing.Size(74, 20);
            this.functionsToolStripMenuItem.Text = "Functions";
            // 
            // searchPNoToolStripMenuItem
            // 
            this.searchPNoToolStripMenuItem.Enabled = false;
            this.searchPNoToolStripMenuItem.Name = "searchPNoToolStripMenuItem";
            this.searchPNoToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.searchPNoToolStripMenuItem.Text = "Search PNo.";
            this.searchPNoToolStripMenuItem.Click += new System.EventHandler(this.searchPNoToolStripMenuItem_Click);
            // 
            // dumpFileToolStripMenuItem
            // 
            this.dumpFileToolStripMenuItem.Enabled = false;
            this.dumpFileToolStripMenuItem.Name = "dumpFileToolStripMenuItem";
            this.dumpFileToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.dumpFileToolStripMenuItem.Text = "Dump File";
            this.dumpFileToolStripMenuItem.Click += new System.EventHandler(this.dumpFileToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.Location = new System.Drawing.Point(641, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 24);
            this.label1.TabIndex = 6;
            // 
            // pnlDiffBar
            // 
            this.pnlDiffBar.BackColor = System.Drawing.Color.White;
            this.pnlDiffBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlDiffBar.Location = new System.Drawing.Point(772, 39);
            this.pnlDiffBar.Name = "pnlDiffBar";
            this.pnlDiffBar.Size = new System.Drawing.Size(20, 522);
            this.pnlDiffBar.TabIndex = 7;
            this.pnlDiffBar.MouseLeave += new System.EventHandler(this.pnlDiffBar_MouseLeave);
            this.pnlDiffBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlDiffBar_MouseMove);
            this.pnlDiffBar.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlDiffBar_MouseClick);
            // 
            // ParamNo
            // 
            this.ParamNo.Frozen = true;
            this.ParamNo.HeaderText = "號碼";
            this.ParamNo.Name = "ParamNo";
            this.ParamNo.ReadOnly = true;
            this.ParamNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ParamNo.Width = 80;
            // 
            // ParamName
            // 
            this.ParamName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ParamName.HeaderText = "名稱";
            this.ParamName.Name = "ParamName";
            this.ParamName.ReadOnly = true;
            this.ParamName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ParamValue
            // 
            this.ParamValue.HeaderText = "數值";
            this.ParamValue.Name = "ParamValue";
            this.ParamValue.ReadOnly = true;
            this.ParamValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ParamValue.Width = 150;
            // 
            // ParamValue2
            // 
            this.ParamValue2.HeaderText = "數值";
            this.ParamValue2.Name = "ParamValue2";
            this.ParamValue2.ReadOnly = true;
            this.ParamValue2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ParamValue2.Visible = false;
            // 
            // copySelectedDataToRightToolStripMenuItem
            // 
            this.copySelectedDataToRightToolStripMenuItem.Enabled = false;
            this.copySelectedDataToRightToolStripMenuItem.Name = "copySelectedDataToRightToolStripMenuItem";
            this.copySelectedDataToRightToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.copySelectedDataToRightToolStripMenuItem.Text = "Copy selected data to right";
            this.copySelectedDataToRightToolStripMenuItem.Click += new System.EventHandler(this.copySelectedDataToRightToolStripMenuItem_Click);
            // 
            // copySelectedDataToLeftToolStripMenuItem
            // 
            this.copySelectedDataToLeftToolStripMenuItem.Enabled = false;
            this.copySelectedDataToLeftToolStripMenuItem.Name = "copySelectedDataToLeftToolStripMenuItem";
            this.copySelectedDataToLeftToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.copySelectedDataToLeftToolStripMenuItem.Text = "Copy selected data to left";
            this.copySelectedDataToLeftToolStripMenuItem.Click += new System.EventHandler(this.copySelectedDataToLeftToolStripMenuItem_Click);
            // 
            // jumpToNextDifferenceToolStripMenuItem
            // 
            this.jumpToNextDifferenceToolStripMenuItem.Enabled = false;
            this.jumpToNextDifferenceToolStripMenuItem.Name = "jumpToNextDifferenceToolStripMenuItem";
            this.jumpToNextDifferenceToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.jumpToNextDifferenceToolStripMenuItem.Text = "Jump to next difference";
            this.jumpToNextDifferenceToolStripMenuItem.Click += new System.EventHandler(this.jumpToNextDifferenceToolStripMenuItem_Click);
            // 
            // jumpToPreviousDefferenceToolStripMenuItem
            // 
            this.jumpToPreviousDefferenceToolStripMenuItem.Enabled = false;
            this.jumpToPreviousDefferenceToolStripMenuItem.Name = "jumpToPreviousDefferenceToolStripMenuItem";
            this.jumpToPreviousDefferenceToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.jumpToPreviousDefferenceToolStripMenuItem.Text = "Jump to previous defference";
            this.jumpToPreviousDefferenceToolStripMenuItem.Click += new System.EventHandler(this.jumpToPreviousDefferenceToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.pnlDiffBar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "Syntec Parameter Edit Tool";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem functionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchPNoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dumpFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlDiffBar;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParamNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParamName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParamValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParamValue2;
        private System.Windows.Forms.ToolStripMenuItem copySelectedDataToRightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copySelectedDataToLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jumpToNextDifferenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem jumpToPreviousDefferenceToolStripMenuItem;
    }
}
