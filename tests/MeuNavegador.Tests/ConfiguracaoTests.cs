/*
 * Checks how NavegadorConfiguracaoXml reads Configuracao.xml beside the executable, plus its
 * boolean parser. Each fact rewrites the file through Apoio and reads it back with GetXmlContent,
 * so these facts depend on tests not running in parallel.
 */
using System.IO;
using EvdaRia;
using Xunit;
using static MeuNavegador.Tests.Apoio;

namespace MeuNavegador.Tests
{
    public class ConfiguracaoTests
    {
        [Fact]
        public void A_configuracao_entregue_aponta_para_esta_maquina()
        {
            // Puts back the file exactly as it was when Apoio first loaded it, because other tests
            // overwrite it.
            File.WriteAllText(ArquivoConfiguracao, ConfiguracaoEntregue);

            ConfiguracaoXml c = NavegadorConfiguracaoXml.GetXmlContent();

            Assert.Equal(new object[] { "WMS", "http://localhost/wms", "http://localhost/comercial", "localhost", 9000 },
                new object[] { c.UrlPadrao, c.UrlWMS, c.UrlComercial, c.SocketServerIP, c.SocketServerPort });
            Assert.NotEqual("", c.Senha);
        }

        [Fact]
        public void Opcionais_ausentes_ou_invalidos_ficam_no_padrao()
        {
            // Adds a lowercase default, a non-numeric repeat count and a port too large for an
            // int. The asserts expect these to fall back to zero or empty, and SoundPath to stay
            // null because only soundpatch2 is given.
            Configurar(Basica.Replace("WMS</urlpadrao>", "comercial</urlpadrao>") +
                "<bateria>s</bateria><soundrepeat>abc</soundrepeat><soundpatch2>bip.wav</soundpatch2><socketserverport>99999999999</socketserverport>");

            ConfiguracaoXml c = NavegadorConfiguracaoXml.GetXmlContent();

            Assert.Equal("COMERCIAL", c.UrlPadrao);
            Assert.True(c.Bateria);
            Assert.Equal(0, c.SoundRepeat);
            Assert.Equal("bip.wav", c.SoundPath2);
            Assert.Null(c.SoundPath);
            Assert.Equal("", c.SocketServerIP);
            Assert.Equal(0, c.SocketServerPort);
        }

        [Theory]
        [InlineData("s", true)]
        [InlineData("True", true)]
        [InlineData("N", false)]
        [InlineData("1", false)]
        public void So_S_e_TRUE_valem_verdadeiro(string valor, bool esperado)
        {
            // Lowercase "s" and mixed-case "True" count as true, while "N" and "1" do not, so no
            // numeric form is accepted.
            Assert.Equal(esperado, NavegadorConfiguracaoXml.retornaValorDoTipoBoolean(valor));
        }
    }
}
