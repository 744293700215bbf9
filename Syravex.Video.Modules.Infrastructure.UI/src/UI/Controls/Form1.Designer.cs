using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    public class Form1 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button2;
        private ExtendedListView customPropertyGrid1;
        // The list sits in a view inside a pane of the window, as the control expects (it checks
        // its window as its parent's parent's parent).
        private System.Windows.Forms.Panel listPane;
        private System.Windows.Forms.UserControl listView;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button3;

        public Form1()
        {
            InitializeComponent();
        }

        private void splitter1_SplitterMoving(object sender, System.Windows.Forms.SplitterEventArgs e)
        {

        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            customPropertyGrid1.AddHeaderItem("Header 1", "la la la","Header1Clicked");
            customPropertyGrid1.AddItem("Header 1", "item 6", null, "None", "lalalal alal alal","item6Clicked");
            customPropertyGrid1.AddItem("Header 1", "item 5",new System.Collections.Generic.List<string>(new string[] {"None","true","false"}),"None", "lalalal alal alal","item5Clicked");
            customPropertyGrid1.AddItem("Header 1", "item 4", null, "None", "lalalal alal alal","item4Clicked");
            customPropertyGrid1.AddHeaderItem("Header 2", "la la la","Header2Clicked");
            customPropertyGrid1.AddItem("Header 2", "item 3", null, "None", "lalalal alal alal","item3Clicked");
            customPropertyGrid1.AddItem("Header 2", "item 2",new System.Collections.Generic.List<string>(new string[] {"None","true","false"}),"None", "lalalal alal alal","item2Clicked");
            customPropertyGrid1.AddItem("Header 2", "item 1", null, "None", "lalalal alal alal","item1Clicked");

            customPropertyGrid1.ValueChanged += new System.EventHandler(customPropertyGrid1_ValueChanged);
        }

        private void customPropertyGrid1_ValueChanged(object sender, System.EventArgs e)
        {

        }

        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void button1_Click(object sender, System.EventArgs e)
        {
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
        }

        private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        private void toolStrip1_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {

        }

        private void propertyGrid1_Click(object sender, System.EventArgs e)
        {

        }

        private void button1_Click_1(object sender, System.EventArgs e)
        {
            this.customPropertyGrid1.CollapseHeader("Header 1");
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            this.customPropertyGrid1.ChangeItemState("item 1", false);
            this.customPropertyGrid1.ChangeItemState("item 2", false);
        }

        #region Windows Form Designer generated code

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.customPropertyGrid1 = new Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedListView();
            this.listPane = new System.Windows.Forms.Panel();
            this.listView = new System.Windows.Forms.UserControl();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Location = new System.Drawing.Point(343, 22);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.SelectedObject = this.customPropertyGrid1;
            this.propertyGrid1.Size = new System.Drawing.Size(362, 471);
            this.propertyGrid1.TabIndex = 5;
            this.propertyGrid1.Click += new System.EventHandler(this.propertyGrid1_Click);
            // 
            // customPropertyGrid1
            // 
            this.customPropertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.customPropertyGrid1.Name = "customPropertyGrid1";
            this.customPropertyGrid1.Size = new System.Drawing.Size(289, 404);
            this.customPropertyGrid1.SortedMode = false;
            this.customPropertyGrid1.TabIndex = 13;
            // 
            // listView, listPane
            // 
            this.listView.Controls.Add(this.customPropertyGrid1);
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listPane.Controls.Add(this.listView);
            this.listPane.Location = new System.Drawing.Point(12, 22);
            this.listPane.Size = new System.Drawing.Size(289, 404);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(184, 539);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 11;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(322, 539);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 12;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(424, 539);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 14;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(526, 539);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 15;
            this.button3.Text = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(795, 571);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listPane);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.propertyGrid1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
