using System;
using System.Windows.Forms;

namespace EvdaRia
{
    /// <summary>
    /// Janela principal: mostra os sistemas WMS e Comercial da configuração e só deixa sair com a
    /// senha de Configuracao.xml. As mensagens do servidor aparecem em frmMensagem.
    /// </summary>
    public partial class frmNavegador : Form
    {
        private ConfiguracaoXml configuracao;
        private LogObject log = new LogObject(true);
        private MessageSocketClient cliente;
        private frmAutorizacao autorizacao;

        public frmNavegador()
        {
            InitializeComponent();
        }

        private void frmNavegador_Load(object sender, EventArgs e)
        {
            configuracao = NavegadorConfiguracaoXml.GetXmlContent();
            if (configuracao == null)
            {
                MessageBox.Show("O arquivo Configuracao.xml não foi encontrado ou está incorreto.");
                // Fechada já no Load, a janela ainda seria mostrada; fecha quando o laço de mensagens começa.
                base.BeginInvoke(new MethodInvoker(base.Close));
                return;
            }

            Navegar(configuracao.UrlPadrao == "COMERCIAL" ? configuracao.UrlComercial : configuracao.UrlWMS);

            if (configuracao.SocketServerIP.Length > 0 && configuracao.SocketServerPort > 0)
            {
                cliente = new MessageSocketClient(configuracao.SocketServerPort, configuracao.SocketServerIP);
                cliente.NotificationMessage += cliente_NotificationMessage;
                cliente.NotificationNotListening += cliente_NotificationNotListening;
                cliente.Start();
            }
        }

        private void Navegar(string url)
        {
            log.log("Abrindo " + url);
            webBrowser.Navigate(url);
        }

        private void btnAtualizar_Click(object sender, EventArgs e)
        {
            log.log("Atualizando a página");
            webBrowser.Refresh();
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            autorizacao = new frmAutorizacao(configuracao.UrlWMS.Length > 0, configuracao.UrlComercial.Length > 0);
            autorizacao.Confirma += autorizacao_Confirma;
            autorizacao.btnConfirmar.Click += autorizacao_Confirma;
            autorizacao.btnCancelar.Click += delegate { autorizacao.Close(); };
            autorizacao.btnWMS.Click += delegate { Navegar(configuracao.UrlWMS); autorizacao.Close(); };
            autorizacao.btnComercial.Click += delegate { Navegar(configuracao.UrlComercial); autorizacao.Close(); };
            if (autorizacao.ShowDialog() == DialogResult.OK)
            {
                // A thread do cliente não é de fundo: sem parar o cliente o processo não termina.
                if (cliente != null)
                {
                    cliente.Stop();
                }
                Application.Exit();
            }
            autorizacao.Dispose();
        }

        private void autorizacao_Confirma(object sender, EventArgs e)
        {
            if (autorizacao.txtSenha.Text == configuracao.Senha)
            {
                autorizacao.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("Senha incorreta.");
            }
        }

        /// <summary>
        /// Chega numa thread do socket: a mensagem é mostrada na thread da janela.
        /// </summary>
        private void cliente_NotificationMessage(object sender, NotificationMessageEventArgs e)
        {
            base.Invoke(new Action<Message>(MostrarMensagem), e.Message);
        }

        private void MostrarMensagem(Message mensagem)
        {
            log.log(string.Format("Mensagem {0} de {1}: {2}", mensagem.Id, mensagem.Sender, mensagem.Body));
            using (frmMensagem frm = new frmMensagem(mensagem))
            {
                // A mensagem de erro em branco (Id -1) não se confirma ao servidor.
                if (frm.ShowDialog() == DialogResult.OK && mensagem.Id > 0)
                {
                    cliente.SendReadConfirmation(mensagem);
                    log.log("Leitura confirmada: mensagem " + mensagem.Id);
                }
            }
        }

        private void cliente_NotificationNotListening(object sender, NotListengingMessageEventArgs e)
        {
            log.log("O servidor de mensagens não está escutando.");
            if (e.Stop)
            {
                cliente.Stop();
            }
        }
    }
}
