using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using MeuNavegador.Properties;

namespace EvdaRia
{
    public partial class frmNavegador
    {
        private IContainer components;

        private Panel panelBarra;

        private PictureBox imgLogo;

        private Button btnAtualizar;

        private Button btnFechar;

        private WebBrowser webBrowser;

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
            this.panelBarra = new Panel();
            this.imgLogo = new PictureBox();
            this.btnAtualizar = new Button();
            this.btnFechar = new Button();
            this.webBrowser = new WebBrowser();
            this.panelBarra.SuspendLayout();
            base.SuspendLayout();
            this.panelBarra.BackColor = Color.White;
            this.panelBarra.Controls.Add(this.imgLogo);
            this.panelBarra.Controls.Add(this.btnAtualizar);
            this.panelBarra.Controls.Add(this.btnFechar);
            this.panelBarra.Dock = DockStyle.Top;
            this.panelBarra.Name = "panelBarra";
            this.panelBarra.Size = new Size(640, 30);
            this.imgLogo.Dock = DockStyle.Left;
            this.imgLogo.Image = Resources.IconRenlatiaColor;
            this.imgLogo.Name = "imgLogo";
            this.imgLogo.Size = new Size(30, 30);
            this.imgLogo.SizeMode = PictureBoxSizeMode.CenterImage;
            this.btnAtualizar.Dock = DockStyle.Right;
            this.btnAtualizar.Image = Resources.Refresh_icon;
            this.btnAtualizar.Name = "btnAtualizar";
            this.btnAtualizar.Size = new Size(30, 30);
            this.btnAtualizar.Click += new System.EventHandler(this.btnAtualizar_Click);
            this.btnFechar.Dock = DockStyle.Right;
            this.btnFechar.Image = Resources.Close_icon;
            this.btnFechar.Name = "btnFechar";
            this.btnFechar.Size = new Size(30, 30);
            this.btnFechar.Click += new System.EventHandler(this.btnFechar_Click);
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.Name = "webBrowser";
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.ClientSize = new Size(640, 480);
            base.ControlBox = false;
            base.Controls.Add(this.webBrowser);
            base.Controls.Add(this.panelBarra);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = Resources.renlatia;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmNavegador";
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "Navegador";
            base.WindowState = FormWindowState.Maximized;
            base.Load += new System.EventHandler(this.frmNavegador_Load);
            this.panelBarra.ResumeLayout(false);
            base.ResumeLayout(false);
        }

    }
}
