using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace EvdaRia
{
    public partial class frmMensagem
    {
        private IContainer components;

        private System.Windows.Forms.MainMenu mainMenu1;

        private PictureBox imgAlerta;

        private Label lblMensagem;

        private Label lblBkgTitle;

        private Label lblTitle;

        private PictureBox pictureOk;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMensagem));
            this.lblBkgTitle = new Label();
            this.mainMenu1 = new MainMenu();
            this.imgAlerta = new PictureBox();
            this.lblMensagem = new Label();
            this.lblTitle = new Label();
            this.pictureOk = new PictureBox();
            base.SuspendLayout();
            this.lblBkgTitle.BackColor = Color.Red;
            this.lblBkgTitle.Font = new Font("Arial", 13f, FontStyle.Bold);
            this.lblBkgTitle.ForeColor = Color.White;
            this.lblBkgTitle.Location = new Point(0, 0);
            this.lblBkgTitle.Name = "lblBkgTitle";
            this.lblBkgTitle.Size = new Size(640, 19);
            this.lblBkgTitle.TextAlign = ContentAlignment.TopCenter;
            this.imgAlerta.BackColor = Color.White;
            this.imgAlerta.Image = (Image)resources.GetObject("imgAlerta.Image");
            this.imgAlerta.Location = new Point(0, 47);
            this.imgAlerta.Name = "imgAlerta";
            this.imgAlerta.Size = new Size(640, 50);
            this.imgAlerta.SizeMode = PictureBoxSizeMode.CenterImage;
            this.lblMensagem.BackColor = Color.White;
            this.lblMensagem.Font = new Font("Tahoma", 12f, FontStyle.Regular);
            this.lblMensagem.Location = new Point(0, 98);
            this.lblMensagem.Name = "lblMensagem";
            this.lblMensagem.Size = new Size(640, 39);
            this.lblMensagem.Text = "label1";
            this.lblMensagem.TextAlign = ContentAlignment.TopCenter;
            this.lblTitle.BackColor = Color.Red;
            this.lblTitle.Font = new Font("Arial", 13f, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new Point(0, -1);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(640, 19);
            this.lblTitle.Text = "Mensagem";
            this.lblTitle.TextAlign = ContentAlignment.TopCenter;
            this.pictureOk.Image = (Image)resources.GetObject("pictureOk.Image");
            this.pictureOk.Location = new Point(279, 151);
            this.pictureOk.Name = "pictureOk";
            this.pictureOk.Size = new Size(66, 31);
            this.pictureOk.Click += new System.EventHandler(this.pictureOk_Click);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.AutoScroll = true;
            this.BackColor = Color.White;
            base.ClientSize = new Size(640, 480);
            base.ControlBox = false;
            base.Controls.Add(this.pictureOk);
            base.Controls.Add(this.lblTitle);
            base.Controls.Add(this.lblMensagem);
            base.Controls.Add(this.imgAlerta);
            base.Controls.Add(this.lblBkgTitle);
            this.Font = new Font("Arial", 16f, FontStyle.Regular);
            base.FormBorderStyle = FormBorderStyle.None;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmMensagem";
            this.Text = "Mensagem";
            base.TopMost = true;
            base.WindowState = FormWindowState.Maximized;
            base.ResumeLayout(false);
        }

    }
}
