/*
 * Runs frmNavegador through Apoio.Rodar, which feeds steps from a timer while the real message
 * loop and modal dialogs run. Results are checked through the log file, the open forms and the
 * test socket server. Each test writes its own Configuracao.xml first and must finish with the
 * program closed, either by FecharNavegador or by the password, or Rodar returns false.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using EvdaRia;
using Xunit;
using static MeuNavegador.Tests.Apoio;

namespace MeuNavegador.Tests
{
    /// <summary>
    /// As tarefas do navegador, com o frmNavegador rodando como em Program.Main. O WebBrowser do
    /// Mono não carrega páginas: o endereço aberto se vê no log.
    /// </summary>
    public class NavegadorTests
    {
        [Fact]
        public void Abre_na_pagina_padrao_da_configuracao()
        {
            // A lowercase default still has to open the commercial URL, since the configuration
            // reads it back as COMERCIAL.
            Configurar(Basica.Replace("WMS</urlpadrao>", "comercial</urlpadrao>"));

            Assert.True(Rodar(FecharNavegador));

            // Rodar deletes today's log before starting, so the only line must be the first
            // navigation.
            Assert.Equal("Abrindo http://localhost/comercial", Log().Trim());
        }

        [Fact]
        public void Sem_configuracao_avisa_e_termina()
        {
            System.IO.File.Delete(ArquivoConfiguracao);

            // The first step waits for the missing-file box. Closing it lets the Close queued in
            // Load end the program.
            Assert.True(Rodar(() => Aviso() != null, () => { Aviso().Close(); return true; }));
        }

        [Fact]
        public void Atualiza_e_so_sai_com_a_senha()
        {
            Configurar(Basica);
            frmAutorizacao autorizacao = null;

            // The steps refresh, open the exit dialog, try a wrong password, dismiss the error,
            // cancel, then reopen and exit with the right password. Rodar returns true only if the
            // program ended after the last step.
            Assert.True(Rodar(
                () => Clicar(Controle(Navegador, "btnAtualizar")),
                () => Clicar(Controle(Navegador, "btnFechar")),
                () =>
                {
                    Assert.EndsWith("Atualizando a página", Log().Trim());
                    autorizacao = Janela<frmAutorizacao>();
                    Assert.Equal("Meu Navegador v: 24.07.018", Controle(autorizacao, "version").Text);
                    // The dialog shows the MAC from MachineInfoHelper, the first interface whose
                    // address is not all zeros. The next assert requires this machine to have one.
                    Assert.Equal("MAC: " + C5Token.MachineInfoHelper.MacAddress, Controle(autorizacao, "lblMac").Text);
                    Assert.NotEqual("", C5Token.MachineInfoHelper.MacAddress);
                    autorizacao.txtSenha.Text = "errada";
                    // Return in the password box is expected to raise Confirma. A wrong password
                    // shows a box and leaves the dialog open.
                    Disparar(autorizacao.txtSenha, "OnKeyDown", new KeyEventArgs(Keys.Return));
                    return true;
                },
                () => Aviso() != null,
                () => { Aviso().Close(); return true; },
                () => { Assert.True(autorizacao.Visible); autorizacao.btnCancelar.PerformClick(); return true; },
                () => Janela<frmAutorizacao>() == null,
                () => Clicar(Controle(Navegador, "btnFechar")),
                () => { Janela<frmAutorizacao>().txtSenha.Text = "1234"; Janela<frmAutorizacao>().btnConfirmar.PerformClick(); return true; }));
        }

        [Fact]
        public void Troca_para_o_sistema_que_tem_endereco()
        {
            // With an empty WMS URL, btnFechar passes false for WMS, and its button should be
            // disabled.
            Configurar(Basica.Replace("http://localhost/wms", ""));

            Assert.True(Rodar(
                () => Clicar(Controle(Navegador, "btnFechar")),
                () =>
                {
                    Assert.False(Janela<frmAutorizacao>().btnWMS.Enabled);
                    Janela<frmAutorizacao>().btnComercial.PerformClick();
                    return true;
                },
                () => Janela<frmAutorizacao>() == null,
                FecharNavegador));

            // EndsWith is used because the log also holds the first navigation to the default
            // page.
            Assert.EndsWith("Abrindo http://localhost/comercial", Log().Trim());
        }

        [Fact]
        public void Mostra_a_mensagem_do_servidor_e_confirma_a_leitura()
        {
            using (Servidor servidor = new Servidor())
            {
                Configurar(Basica + "<socketserverip>localhost</socketserverip><socketserverport>" + servidor.Porta + "</socketserverport>");
                // Enviar blocks on accept until the form's client connects, so it runs on another
                // task.
                Task.Run(() => servidor.Enviar("7\nC5NAV\nConferir a doca 3<EOF>"));

                Assert.True(Rodar(
                    () => Janela<frmMensagem>() != null,
                    () =>
                    {
                        Assert.Equal("Conferir a doca 3", Controle(Janela<frmMensagem>(), "lblMensagem").Text);
                        // Clicking pictureOk gives an OK result and id 7 is positive, so the form
                        // sends the read confirmation.
                        return Clicar(Controle(Janela<frmMensagem>(), "pictureOk"));
                    },
                    () => Janela<frmMensagem>() == null,
                    () => Clicar(Controle(Navegador, "btnFechar")),
                    () => { Janela<frmAutorizacao>().txtSenha.Text = "1234"; Janela<frmAutorizacao>().btnConfirmar.PerformClick(); return true; }));

                // Receber runs after Rodar returns, and the confirmation sent during the run is
                // still waiting in the socket buffer.
                Assert.Equal("confirmMessageRead\n7\nC5NAV<EOF>", servidor.Receber());
                Assert.Contains("Mensagem 7 de C5NAV: Conferir a doca 3", Log());
                Assert.Contains("Leitura confirmada: mensagem 7", Log());
            }
        }
    }
}
