using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using EvdaRia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MeuNavegador.Tests
{
    /// <summary>
    /// Configuração e log ficam ao lado do executável do navegador, como no programa.
    /// </summary>
    internal static class Apoio
    {
        public static readonly string Pasta = Path.GetDirectoryName(typeof(frmNavegador).Assembly.Location);
        public static readonly string ArquivoConfiguracao = Path.Combine(Pasta, "Configuracao.xml");
        public static readonly string ConfiguracaoEntregue = File.ReadAllText(ArquivoConfiguracao);

        public const string Basica = "<senha>1234</senha><urlwms>http://localhost/wms</urlwms>" +
            "<urlcomercial>http://localhost/comercial</urlcomercial><urlpadrao>WMS</urlpadrao>";

        public static string ArquivoLog(DateTime dia)
        {
            return Path.Combine(Pasta, "logs", dia.ToString("yyyy-MM-dd") + ".log");
        }

        public static string Log()
        {
            return File.ReadAllText(ArquivoLog(DateTime.Now));
        }

        public static void Configurar(string elementos)
        {
            File.WriteAllText(ArquivoConfiguracao, "<configuracao>" + elementos + "</configuracao>");
        }

        public static T Janela<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault();
        }

        /// <summary>A caixa de MessageBox: a janela aberta que não é do programa.</summary>
        public static Form Aviso()
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Assembly != typeof(frmNavegador).Assembly);
        }

        public static Control Controle(Form janela, string nome)
        {
            return janela.Controls.Find(nome, true)[0];
        }

        /// <summary>Levanta o evento do controle pelo método protegido que o dispara (OnClick, OnKeyDown...).</summary>
        public static void Disparar(Control controle, string metodo, EventArgs e)
        {
            typeof(Control).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controle, new object[] { e });
        }

        public static bool Clicar(Control controle)
        {
            Disparar(controle, "OnClick", EventArgs.Empty);
            return true;
        }

        public static frmNavegador Navegador;

        /// <summary>
        /// Roda o navegador como Program.Main e cumpre os passos um a um num Timer, que bate também
        /// dentro das janelas modais; um passo que devolve false é tentado de novo. Devolve true
        /// quando o programa terminou depois do último passo; passado o prazo, ou numa falha, fecha as janelas.
        /// </summary>
        public static bool Rodar(params Func<bool>[] passos)
        {
            if (File.Exists(ArquivoLog(DateTime.Now)))
            {
                File.Delete(ArquivoLog(DateTime.Now));
            }
            int i = 0;
            bool pendente = false;
            Exception falha = null;
            DateTime prazo = DateTime.Now.AddSeconds(20);
            using (Timer timer = new Timer { Interval = 50 })
            {
                // O Timer do Mono não bate dentro do próprio Tick: o passo corre fora dele, postado.
                timer.Tick += delegate
                {
                    if (pendente || !Navegador.IsHandleCreated)
                    {
                        return;
                    }
                    pendente = true;
                    Navegador.BeginInvoke(new MethodInvoker(delegate
                    {
                        pendente = false;
                        try
                        {
                            if (falha == null && DateTime.Now > prazo)
                            {
                                throw new TimeoutException("Passo " + i + " não se cumpriu.");
                            }
                            if (falha != null)
                            {
                                // Uma janela por vez, a de cima primeiro, para que cada laço modal termine.
                                Application.OpenForms[Application.OpenForms.Count - 1].Close();
                            }
                            else if (i < passos.Length && !passos[i++]())
                            {
                                i--;
                            }
                        }
                        catch (Exception e)
                        {
                            falha = falha ?? e;
                        }
                    }));
                };
                timer.Start();
                Navegador = new frmNavegador();
                Application.Run(Navegador);
            }
            if (falha != null && !(falha is TimeoutException))
            {
                throw new Exception("Falha num passo", falha);
            }
            return falha == null && i == passos.Length;
        }

        /// <summary>Fecha o navegador quando o teste não sai pela senha.</summary>
        public static bool FecharNavegador()
        {
            Navegador.Close();
            return true;
        }
    }

    /// <summary>O servidor de mensagens do lado do teste, em 127.0.0.1 numa porta livre.</summary>
    internal sealed class Servidor : IDisposable
    {
        private readonly TcpListener escuta = new TcpListener(IPAddress.Loopback, 0);
        private Socket conexao;

        public Servidor()
        {
            escuta.Start();
        }

        public int Porta
        {
            get { return ((IPEndPoint)escuta.LocalEndpoint).Port; }
        }

        /// <summary>Espera o cliente conectar e manda o texto numa só escrita.</summary>
        public void Enviar(string texto)
        {
            if (conexao == null)
            {
                conexao = escuta.AcceptSocket();
                conexao.ReceiveTimeout = 10000;
            }
            conexao.Send(Encoding.UTF8.GetBytes(texto));
        }

        /// <summary>Lê o que o cliente mandou até o &lt;EOF&gt;.</summary>
        public string Receber()
        {
            StringBuilder texto = new StringBuilder();
            byte[] buffer = new byte[256];
            while (!texto.ToString().EndsWith("<EOF>"))
            {
                int lidos = conexao.Receive(buffer);
                if (lidos == 0)
                {
                    break;
                }
                texto.Append(Encoding.UTF8.GetString(buffer, 0, lidos));
            }
            return texto.ToString();
        }

        public void Dispose()
        {
            if (conexao != null)
            {
                conexao.Close();
            }
            escuta.Stop();
        }
    }
}
