using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BotBinaryCopier
{
    partial class Form1
    {
        private IContainer components = null;

        private System.Windows.Forms.Label labelTelegram;
        private System.Windows.Forms.Label labelWhatsApp;
        private System.Windows.Forms.LinkLabel linkLabelTelegram;
        private System.Windows.Forms.LinkLabel linkLabelWhatsApp;
        private Label label2;
        private Label label3;
        private Panel panel1;
        private TextBox textBox1;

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
            this.labelTelegram = new Label();
            this.labelWhatsApp = new Label();
            this.linkLabelTelegram = new LinkLabel();
            this.linkLabelWhatsApp = new LinkLabel();
            this.label2 = new Label();
            this.label3 = new Label();
            this.panel1 = new Panel();
            this.textBox1 = new TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTelegram
            // 
            this.labelTelegram.AutoSize = true;
            this.labelTelegram.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
            this.labelTelegram.Location = new Point(25, 71);
            this.labelTelegram.Name = "labelTelegram";
            this.labelTelegram.Size = new Size(62, 15);
            this.labelTelegram.TabIndex = 2;
            this.labelTelegram.Text = "Telegram:";
            // 
            // labelWhatsApp
            // 
            this.labelWhatsApp.AutoSize = true;
            this.labelWhatsApp.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
            this.labelWhatsApp.Location = new Point(375, 71);
            this.labelWhatsApp.Name = "labelWhatsApp";
            this.labelWhatsApp.Size = new Size(67, 15);
            this.labelWhatsApp.TabIndex = 3;
            this.labelWhatsApp.Text = "WhatsApp:";
            // 
            // linkLabelTelegram
            // 
            this.linkLabelTelegram.AutoSize = true;
            this.linkLabelTelegram.Location = new Point(93, 71);
            this.linkLabelTelegram.Name = "linkLabelTelegram";
            this.linkLabelTelegram.Size = new Size(84, 15);
            this.linkLabelTelegram.TabIndex = 4;
            this.linkLabelTelegram.TabStop = true;
            this.linkLabelTelegram.Text = "@example_broker";
            this.linkLabelTelegram.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel_LinkClicked);
            // 
            // linkLabelWhatsApp
            // 
            this.linkLabelWhatsApp.AutoSize = true;
            this.linkLabelWhatsApp.Location = new Point(448, 71);
            this.linkLabelWhatsApp.Name = "linkLabelWhatsApp";
            this.linkLabelWhatsApp.Size = new Size(81, 15);
            this.linkLabelWhatsApp.TabIndex = 4;
            this.linkLabelWhatsApp.TabStop = true;
            this.linkLabelWhatsApp.Text = "+70000000000";
            this.linkLabelWhatsApp.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(203, 71);
            this.label2.Name = "label2";
            this.label2.Size = new Size(148, 15);
            this.label2.TabIndex = 5;
            this.label2.Text = "круглосуточно / 365 дней";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
            this.label3.Location = new Point(169, 9);
            this.label3.Name = "label3";
            this.label3.Size = new Size(226, 15);
            this.label3.TabIndex = 6;
            this.label3.Text = "Страхование КАСКО, ОСАГО, Ипотека.";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.labelTelegram);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.linkLabelTelegram);
            this.panel1.Controls.Add(this.linkLabelWhatsApp);
            this.panel1.Controls.Add(this.labelWhatsApp);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new Point(1, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(557, 95);
            this.panel1.TabIndex = 7;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = SystemColors.Control;
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Location = new Point(11, 33);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(534, 32);
            this.textBox1.TabIndex = 7;
            this.textBox1.Text = "Расчёт в 20 страховых компаниях. Работаем по всей России. Экономьте на страховке до 100000 рублей. Для оптовиков, таксопарков, транспортных компаний есть кэшбек.";
            this.textBox1.TextAlign = HorizontalAlignment.Center;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(558, 94);
            this.Controls.Add(this.panel1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
