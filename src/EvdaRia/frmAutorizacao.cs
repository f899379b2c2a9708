/*
 * Small borderless topmost form that shows the module version, the MAC text from
 * C5Token.MachineInfoHelper, a masked password box and buttons. The WMS and Comercial buttons are
 * disabled by the constructor flags. The form compares nothing itself: subscribers get an empty
 * EventArgs and can read the public txtSenha and buttons.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Collections.Generic;


namespace EvdaRia
{
    public class frmAutorizacao : Form
    {
        private IContainer components;

        private MainMenu mainMenu1;
        private Label label1;
        private Label version;
        private Label lblMac;

        public event EventHandler<EventArgs> Confirma;

        public Button btnConfirmar;
        public TextBox txtSenha;
        public Button btnCancelar;
        public Button btnWMS;
        public Button btnComercial;
        private Label label2;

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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnConfirmar = new System.Windows.Forms.Button();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSenha = new System.Windows.Forms.TextBox();
            this.version = new System.Windows.Forms.Label();
            this.lblMac = new System.Windows.Forms.Label();
            this.btnWMS = new System.Windows.Forms.Button();
            this.btnComercial = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnConfirmar.Location = new System.Drawing.Point(8, 146);
            this.btnConfirmar.Name = "btnConfirmar";
            this.btnConfirmar.Size = new System.Drawing.Size(90, 20);
            this.btnConfirmar.TabIndex = 0;
            this.btnConfirmar.Text = "Sair";
            // 
            // btnCancelar
            // 
            this.btnCancelar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancelar.Location = new System.Drawing.Point(98, 146);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(90, 20);
            this.btnCancelar.TabIndex = 1;
            this.btnCancelar.Text = "Cancelar";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(8, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(184, 20);
            this.label1.Text = "Senha para fechar";
            // 
            // txtSenha
            // 
            this.txtSenha.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtSenha.Location = new System.Drawing.Point(8, 117);
            this.txtSenha.Name = "txtSenha";
            this.txtSenha.PasswordChar = '*';
            this.txtSenha.Size = new System.Drawing.Size(180, 23);
            this.txtSenha.TabIndex = 3;
            this.txtSenha.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSenha_KeyDown);
            // 
            // version
            // 
            this.version.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.version.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.version.Location = new System.Drawing.Point(8, 4);
            this.version.Name = "version";
            this.version.Size = new System.Drawing.Size(183, 14);
            this.version.Text = "Meu Navegador v: ";
            // 
            // lblMac
            // 
            this.lblMac.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMac.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblMac.Location = new System.Drawing.Point(9, 25);
            this.lblMac.Name = "lblMac";
            this.lblMac.Size = new System.Drawing.Size(183, 14);
            this.lblMac.Text = "MAC: ";
            // 
            // btnWMS
            // 
            this.btnWMS.Location = new System.Drawing.Point(8, 71);
            this.btnWMS.Name = "btnWMS";
            this.btnWMS.Size = new System.Drawing.Size(90, 20);
            this.btnWMS.TabIndex = 5;
            this.btnWMS.Text = "WMS";
            // 
            // btnComercial
            // 
            this.btnComercial.Location = new System.Drawing.Point(98, 71);
            this.btnComercial.Name = "btnComercial";
            this.btnComercial.Size = new System.Drawing.Size(90, 20);
            this.btnComercial.TabIndex = 6;
            this.btnComercial.Text = "Comercial";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(9, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Trocar Sistema";
            // 
            // frmAutorizacao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(196, 170);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnComercial);
            this.Controls.Add(this.btnWMS);
            this.Controls.Add(this.lblMac);
            this.Controls.Add(this.version);
            this.Controls.Add(this.txtSenha);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancelar);
            this.Controls.Add(this.btnConfirmar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAutorizacao";
            this.Text = "Autorização";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmAutorizacao_Load);
            this.ResumeLayout(false);

        }

        public frmAutorizacao(bool habilitaWMS, bool habilitaComercial)
        {
            InitializeComponent();

            var versao = "";

            // RetornaLista yields one record, so the first MoveNext lands on it.
            using (IEnumerator<ControleVersaoItem> listaVersoes = ControleVersao.RetornaLista().GetEnumerator())
            {
                listaVersoes.MoveNext();

                versao = listaVersoes.Current.Versao;
            }


            if (!habilitaWMS)
            {
                this.btnWMS.Enabled = false;
            }

            if (!habilitaComercial)
            {
                this.btnComercial.Enabled = false;
            }

            
            this.version.Text = this.version.Text + versao;
            this.lblMac.Text = "MAC: " + C5Token.MachineInfoHelper.MacAddress;
        }

        private void frmAutorizacao_Load(object sender, EventArgs e)
        {
            this.txtSenha.Focus();

        }

        private void txtSenha_KeyDown(object sender, KeyEventArgs e)
        {
            if ( e.KeyCode == Keys.Return )
            {
                // Fires only on Return, with a new object as sender. InitializeComponent wires no
                // button clicks.
                this.Confirma(new object(), EventArgs.Empty);
            }
        }


        }
}
