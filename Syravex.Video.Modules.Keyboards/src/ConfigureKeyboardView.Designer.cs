namespace Syravex.Video.Modules.Keyboards
{
    partial class ConfigureKeyboardView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureKeyboardView));
            this.lblKeyboardActive = new System.Windows.Forms.Label();
            this.lblSerialPort = new System.Windows.Forms.Label();
            this.cmbPort = new System.Windows.Forms.ComboBox();
            this.lblActive = new System.Windows.Forms.Label();
            this.picKeyboard = new System.Windows.Forms.PictureBox();
            this.dataGridBasicSettings = new System.Windows.Forms.DataGridView();
            this.colAxis = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCommand = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInvert = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.dataGridAdvancedSettings = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dsAdvancedSettings = new System.Data.DataSet();
            this.dataSet1 = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.column1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.column2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.column3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.picKeyboard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBasicSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridAdvancedSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsAdvancedSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblKeyboardActive
            // 
            this.lblKeyboardActive.AutoSize = true;
            this.lblKeyboardActive.Location = new System.Drawing.Point(36, 39);
            this.lblKeyboardActive.Name = "lblKeyboardActive";
            this.lblKeyboardActive.Size = new System.Drawing.Size(84, 13);
            this.lblKeyboardActive.TabIndex = 0;
            this.lblKeyboardActive.Text = "Active keyboard";
            // 
            // lblSerialPort
            // 
            this.lblSerialPort.AutoSize = true;
            this.lblSerialPort.Location = new System.Drawing.Point(36, 66);
            this.lblSerialPort.Name = "lblSerialPort";
            this.lblSerialPort.Size = new System.Drawing.Size(55, 13);
            this.lblSerialPort.TabIndex = 1;
            this.lblSerialPort.Text = "Serial Port";
            // 
            // cmbPort
            // 
            this.cmbPort.FormattingEnabled = true;
            this.cmbPort.Location = new System.Drawing.Point(144, 66);
            this.cmbPort.Name = "cmbPort";
            this.cmbPort.Size = new System.Drawing.Size(121, 21);
            this.cmbPort.TabIndex = 2;
            // 
            // lblActive
            // 
            this.lblActive.Location = new System.Drawing.Point(141, 39);
            this.lblActive.Name = "lblActive";
            this.lblActive.Size = new System.Drawing.Size(121, 13);
            this.lblActive.TabIndex = 3;
            this.lblActive.Text = "label1";
            // 
            // picKeyboard
            // 
            this.picKeyboard.Location = new System.Drawing.Point(282, 39);
            this.picKeyboard.Name = "picKeyboard";
            this.picKeyboard.Size = new System.Drawing.Size(100, 50);
            this.picKeyboard.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picKeyboard.TabIndex = 4;
            this.picKeyboard.TabStop = false;
            // 
            // dataGridBasicSettings
            // 
            this.dataGridBasicSettings.AllowUserToAddRows = false;
            this.dataGridBasicSettings.AllowUserToDeleteRows = false;
            this.dataGridBasicSettings.AutoGenerateColumns = false;
            this.dataGridBasicSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridBasicSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAxis,
            this.colCommand,
            this.colInvert,
            this.column1DataGridViewTextBoxColumn,
            this.column2DataGridViewTextBoxColumn,
            this.column3DataGridViewTextBoxColumn});
            this.dataGridBasicSettings.DataMember = "Table1";
            this.dataGridBasicSettings.DataSource = this.dataSet1;
            this.dataGridBasicSettings.Location = new System.Drawing.Point(39, 105);
            this.dataGridBasicSettings.Name = "dataGridBasicSettings";
            this.dataGridBasicSettings.Size = new System.Drawing.Size(343, 129);
            this.dataGridBasicSettings.TabIndex = 5;
            // 
            // colAxis
            // 
            this.colAxis.DataPropertyName = "Column1";
            this.colAxis.HeaderText = "Axis";
            this.colAxis.Name = "colAxis";
            // 
            // colCommand
            // 
            this.colCommand.DataPropertyName = "Column2";
            this.colCommand.HeaderText = "Command";
            this.colCommand.Name = "colCommand";
            // 
            // colInvert
            // 
            this.colInvert.DataPropertyName = "Column3";
            this.colInvert.HeaderText = "Invert";
            this.colInvert.Name = "colInvert";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Axis295.JPG");
            this.imageList.Images.SetKeyName(1, "dranetia300.JPG");
            // 
            // dataGridAdvancedSettings
            // 
            this.dataGridAdvancedSettings.AllowUserToAddRows = false;
            this.dataGridAdvancedSettings.AllowUserToDeleteRows = false;
            this.dataGridAdvancedSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridAdvancedSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.dataGridAdvancedSettings.Location = new System.Drawing.Point(39, 260);
            this.dataGridAdvancedSettings.Name = "dataGridAdvancedSettings";
            this.dataGridAdvancedSettings.Size = new System.Drawing.Size(343, 166);
            this.dataGridAdvancedSettings.TabIndex = 6;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Button";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Command";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dsAdvancedSettings
            // 
            this.dsAdvancedSettings.DataSetName = "NewDataSet";
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3});
            this.dataTable1.TableName = "Table1";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Column1";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Column2";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "Column3";
            // 
            // column1DataGridViewTextBoxColumn
            // 
            this.column1DataGridViewTextBoxColumn.DataPropertyName = "Column1";
            this.column1DataGridViewTextBoxColumn.HeaderText = "Column1";
            this.column1DataGridViewTextBoxColumn.Name = "column1DataGridViewTextBoxColumn";
            // 
            // column2DataGridViewTextBoxColumn
            // 
            this.column2DataGridViewTextBoxColumn.DataPropertyName = "Column2";
            this.column2DataGridViewTextBoxColumn.HeaderText = "Column2";
            this.column2DataGridViewTextBoxColumn.Name = "column2DataGridViewTextBoxColumn";
            // 
            // column3DataGridViewTextBoxColumn
            // 
            this.column3DataGridViewTextBoxColumn.DataPropertyName = "Column3";
            this.column3DataGridViewTextBoxColumn.HeaderText = "Column3";
            this.column3DataGridViewTextBoxColumn.Name = "column3DataGridViewTextBoxColumn";
            // 
            // ConfigureKeyboardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridAdvancedSettings);
            this.Controls.Add(this.dataGridBasicSettings);
            this.Controls.Add(this.picKeyboard);
            this.Controls.Add(this.lblActive);
            this.Controls.Add(this.cmbPort);
            this.Controls.Add(this.lblSerialPort);
            this.Controls.Add(this.lblKeyboardActive);
            this.Name = "ConfigureKeyboardView";
            this.Size = new System.Drawing.Size(431, 444);
            ((System.ComponentModel.ISupportInitialize)(this.picKeyboard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBasicSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridAdvancedSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsAdvancedSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblKeyboardActive;
        private System.Windows.Forms.Label lblSerialPort;
        private System.Windows.Forms.ComboBox cmbPort;
        private System.Windows.Forms.Label lblActive;
        private System.Windows.Forms.PictureBox picKeyboard;
        private System.Windows.Forms.DataGridView dataGridBasicSettings;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.DataGridView dataGridAdvancedSettings;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Data.DataSet dsAdvancedSettings;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAxis;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCommand;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInvert;
        private System.Data.DataSet dataSet1;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn column1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn column2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn column3DataGridViewTextBoxColumn;


    }
}
