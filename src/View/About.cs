/*
 * A small fixed tool window showing a read-only, borderless text box with a short program
 * description. Dispose frees the designer components only when disposing is true.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OnlineLog.View
{
    public class About : Form
    {
        private RichTextBox richTextBox1;
        private System.ComponentModel.IContainer components = null;

        public About()
        {
            InitializeComponent();
        }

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
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Location = new System.Drawing.Point(12, 12);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(412, 254);
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = "Программа для получения онлайн хитов с сайта\n\nПомощь можно посмотреть на сайте " +
    "программы http://help.weblog.example\n\nВерсия 1.0 beta\n\n2015 г.";
            // 
            // About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 287);
            this.Controls.Add(this.richTextBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "About";
            this.Text = "О программе";
            this.ResumeLayout(false);

        }
    }
}
