/*
 * Drives MessageSocketClient against the loopback Servidor and parses Message directly. On the
 * wire a message is an id, a sender and a body separated by newlines and ended by <EOF>. The
 * client answers with confirmMessageRead or notInterpretedMessage in the same framing. Events fire
 * on the client's own thread, so the handlers put what arrives into a BlockingCollection, and the
 * test takes it with a ten-second timeout.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using Form = System.Windows.Forms.Form;
using MethodInvoker = System.Windows.Forms.MethodInvoker;
using EvdaRia;
using Xunit;
using static MeuNavegador.Tests.Apoio;

namespace MeuNavegador.Tests
{
    public class MensagensTests
    {
        [Fact]
        public void Duas_mensagens_numa_escrita_chegam_como_duas_e_a_leitura_se_confirma()
        {
            using (Servidor servidor = new Servidor())
            {
                BlockingCollection<Message> recebidas = new BlockingCollection<Message>();
                MessageSocketClient cliente = new MessageSocketClient(servidor.Porta, "localhost");
                cliente.NotificationMessage += (s, e) => recebidas.Add(e.Message);
                cliente.Start();

                // Both frames go out in one Send, so the client has to split on <EOF> rather than
                // per read. The second body keeps its inner newline.
                servidor.Enviar("1\nC5NAV\nUm<EOF>2\nSUPORTE\nLinha 1\nLinha 2<EOF>");

                Assert.True(recebidas.TryTake(out Message primeira, 10000));
                Assert.True(recebidas.TryTake(out Message segunda, 10000));
                Assert.Equal(new object[] { 1L, "C5NAV", "Um" }, new object[] { primeira.Id, primeira.Sender, primeira.Body });
                Assert.Equal(new object[] { 2L, "SUPORTE", "Linha 1\nLinha 2" }, new object[] { segunda.Id, segunda.Sender, segunda.Body });

                cliente.SendReadConfirmation(segunda);
                // The confirmation repeats the message's id and sender but not its body.
                Assert.Equal("confirmMessageRead\n2\nSUPORTE<EOF>", servidor.Receber());

                // Uma mensagem partida em duas leituras chega inteira.
                servidor.Enviar("3\nC5NAV\nMei");
                // The pause makes it likely that the two halves arrive in separate reads, so the
                // client has to hold the partial frame until <EOF> comes.
                System.Threading.Thread.Sleep(500);
                servidor.Enviar("o<EOF>");
                Assert.True(recebidas.TryTake(out Message terceira, 10000));
                Assert.Equal("Meio", terceira.Body);

                // Stop fecha a conexão: o servidor lê o fim dela.
                cliente.Stop();
                // Receber stops when Receive returns zero bytes, so an empty string shows the
                // client closed the socket.
                Assert.Equal("", servidor.Receber());
            }
        }

        [Fact]
        public void Servidor_que_fecha_a_conexao_avisa_que_nao_escuta()
        {
            BlockingCollection<NotListengingMessageEventArgs> avisos = new BlockingCollection<NotListengingMessageEventArgs>();
            MessageSocketClient cliente;
            using (Servidor servidor = new Servidor())
            {
                cliente = new MessageSocketClient(servidor.Porta, "localhost");
                cliente.NotificationNotListening += (s, e) => avisos.Add(e);
                cliente.Start();
                // The empty Send only forces the accept. Leaving the using block then closes the
                // connection and the listener, which should raise NotificationNotListening.
                servidor.Enviar("");
            }

            Assert.True(avisos.TryTake(out NotListengingMessageEventArgs aviso, 10000));
            cliente.Stop();
        }

        [Fact]
        public void Mensagem_mal_formada_avisa_o_servidor_e_mostra_o_erro()
        {
            using (Servidor servidor = new Servidor())
            {
                MessageSocketClient cliente = new MessageSocketClient(servidor.Porta, "localhost");
                cliente.NotificationMessage += delegate { };
                cliente.Start();

                // An id that is not a number cannot be parsed, which should produce the
                // notInterpretedMessage reply.
                servidor.Enviar("x\nC5NAV\nTexto<EOF>");

                Assert.Equal("notInterpretedMessage<EOF>", servidor.Receber());
                DateTime prazo = DateTime.Now.AddSeconds(10);
                // The error box opens on another thread at its own time. Aviso finds it as the
                // open form that is not from the program's assembly, so this polls for up to ten
                // seconds.
                while (Aviso() == null && DateTime.Now < prazo)
                {
                    System.Threading.Thread.Sleep(50);
                }
                Form aviso = Aviso();
                Assert.NotNull(aviso);
                // The box belongs to another thread, so it is closed through Invoke.
                aviso.Invoke(new MethodInvoker(aviso.Close));
                cliente.Stop();
            }
        }

        [Fact]
        public void Porta_sem_servidor_avisa_que_nao_escuta()
        {
            // Binding port 0 and stopping at once gives a port that is very likely free, so the
            // connection should be refused.
            TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            int porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            BlockingCollection<NotListengingMessageEventArgs> avisos = new BlockingCollection<NotListengingMessageEventArgs>();
            MessageSocketClient cliente = new MessageSocketClient(porta, "localhost");
            cliente.NotificationNotListening += (s, e) => avisos.Add(e);

            cliente.Start();

            Assert.True(avisos.TryTake(out NotListengingMessageEventArgs aviso, 10000));
            // A refused connection sets Stop, which frmNavegador answers by stopping the client.
            Assert.True(aviso.Stop);
            cliente.Stop();
        }

        [Theory]
        [InlineData("1\nC5NAV")]
        [InlineData("x\nC5NAV\nTexto")]
        [InlineData("0\nC5NAV\nTexto")]
        [InlineData("1\n\nTexto")]
        [InlineData("1\nC5NAV\n")]
        public void Mensagem_sem_id_positivo_remetente_ou_corpo_e_recusada(string texto)
        {
            // Each case either lacks a part or has an id that is zero or not a number, and the
            // constructor is expected to throw.
            Assert.ThrowsAny<Exception>(() => new Message(texto));
        }
    }
}
