/*
 * Reads a file named Configuracao.xml from the folder of the running assembly and copies its
 * settings into a ConfiguracaoXml object. GetXmlContent loads the document and takes the first
 * "configuracao" element. It reads four required child elements directly. Each optional element is
 * read inside its own try/catch, so a missing or badly formed value falls back to false, 0, null
 * or an empty string. Flag texts go through retornaValorDoTipoBoolean and numbers through
 * Convert.ToInt32, while ConfiguracaoXml only stores the values without checking them.
 */
using System;
using System.Xml;
using System.IO;
using System.Reflection;

namespace EvdaRia
{
    public static class NavegadorConfiguracaoXml
    {
        /// <summary>
        /// Returns null only when the file cannot be loaded. If the file loads but lacks a
        /// "configuracao" element or one of the four required children, a NullReferenceException
        /// leaves this method, because those reads sit outside any try.
        /// </summary>
        public static ConfiguracaoXml GetXmlContent()
        {
            XmlDocument doc = null;
            ConfiguracaoXml c = null;

            // The path comes from the assembly's location rather than the working directory, so
            // the file is looked up next to the binary wherever the process was started from.
            string caminho = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            caminho = Path.Combine(caminho, "Configuracao.xml");

            //tentando carregar o Xml
            try
            {
                doc = new XmlDocument();
                // With no resolver, the document does not fetch external resources it references,
                // such as an external DTD, while loading.
                doc.XmlResolver = null;
                doc.Load(caminho);
            }
            catch
            {
                // Any load failure (missing file, no access, XML that is not well formed) is
                // swallowed, so callers must test the result for null.
                return null;
            }

            // GetElementsByTagName matches at any depth and is case-sensitive. Only nodes[0] is
            // used below, so later "configuracao" elements are ignored.
            XmlNodeList nodes = doc.GetElementsByTagName("configuracao");

            c = new ConfiguracaoXml();

            //levando a CONFIGURAÇÕES obrigatórias para o Navegador
            c.Senha = nodes[0]["senha"].InnerText;
            // The string indexer returns the first child element with that exact name, or null if
            // there is none. Calling InnerText on null throws, which is why these four are
            // effectively mandatory.
            c.UrlWMS = nodes[0]["urlwms"].InnerText;
            c.UrlComercial = nodes[0]["urlcomercial"].InnerText;
            // Upper-cased on read, so "wms" in the file is stored as "WMS".
            c.UrlPadrao = nodes[0]["urlpadrao"].InnerText.ToUpper();

            // In each optional block, a missing element gives a null node, and the
            // NullReferenceException lands in the catch that sets the default.
            try { c.Bateria = retornaValorDoTipoBoolean(nodes[0]["bateria"].InnerText); }
            catch (Exception) { c.Bateria = false; }

            // A present but empty element yields "" here. Null appears only when the element is
            // absent.
            try { c.SoundPath = nodes[0]["soundpath"].InnerText; }
            catch (Exception) { c.SoundPath = null; }

            // Convert.ToInt32 accepts surrounding spaces, so " 3 " gives 3. Empty text, "abc" or a
            // value over int.MaxValue such as "3000000000" throws Format or Overflow exceptions,
            // and the catch turns these into 0.
            try { c.SoundRepeat = Convert.ToInt32(nodes[0]["soundrepeat"].InnerText);  }
            catch (Exception) { c.SoundRepeat = 0; }

            try { c.ScannerPath = nodes[0]["scannerpath"].InnerText; }
            catch (Exception) { c.ScannerPath = null; }

            try { c.Versao = retornaValorDoTipoBoolean(nodes[0]["versao"].InnerText); }
            catch (Exception) { c.Versao = false; }

            try { c.AlwaysUseMyFontSizeRegistry = retornaValorDoTipoBoolean(nodes[0]["alwaysusemyfontsizeregistry"].InnerText); }
            catch (Exception) { c.AlwaysUseMyFontSizeRegistry = false; }

            try { c.HideWindowsTaskBar = retornaValorDoTipoBoolean(nodes[0]["hidewindowstaskbar"].InnerText); }
            catch (Exception) { c.HideWindowsTaskBar = false; }

            try { c.HideWindowsTaskBarCy = Convert.ToInt32(nodes[0]["hidewindowstaskbarcy"].InnerText); }
            catch (Exception) { c.HideWindowsTaskBarCy = 0; }

            try { c.ShowWindowsTaskBarY = Convert.ToInt32(nodes[0]["showwindowstaskbary"].InnerText); }
            catch (Exception) { c.ShowWindowsTaskBarY = 0; }

            try { c.ShowWindowsTaskBarCy = Convert.ToInt32(nodes[0]["showwindowstaskbarcy"].InnerText); }
            catch (Exception) { c.ShowWindowsTaskBarCy = 0; }

            try { c.HideKeyboard = retornaValorDoTipoBoolean(nodes[0]["hidekeyboard"].InnerText); }
            catch (Exception) { c.HideKeyboard = false; }

            try { c.EnableJs = retornaValorDoTipoBoolean(nodes[0]["enablejs"].InnerText); }
            catch (Exception) { c.EnableJs = false; }

            try { c.BateriaMobile = retornaValorDoTipoBoolean(nodes[0]["bateriamobile"].InnerText); }
            catch (Exception) { c.BateriaMobile = false; }

            try { c.ExibeavisoPath = retornaValorDoTipoBoolean(nodes[0]["exibeavisopath"].InnerText); }
            catch (Exception) { c.ExibeavisoPath = false; }

            try { c.DisplayRetina = retornaValorDoTipoBoolean(nodes[0]["displayretina"].InnerText); }
            catch (Exception) { c.DisplayRetina = false; }

            // Sound paths 2 to 5 are read from elements spelled soundpatch2 through soundpatch5,
            // so the file must use that spelling for them to load.
            try { c.SoundPath2 = nodes[0]["soundpatch2"].InnerText; }
            catch (Exception) { c.SoundPath2 = null; }

            try { c.SoundPath3 = nodes[0]["soundpatch3"].InnerText; }
            catch (Exception) { c.SoundPath3 = null; }

            try { c.SoundPath4 = nodes[0]["soundpatch4"].InnerText; }
            catch (Exception) { c.SoundPath4 = null; }

            try { c.SoundPath5 = nodes[0]["soundpatch5"].InnerText; }
            catch (Exception) { c.SoundPath5 = null; }

            try { c.SoundRepeat2 = Convert.ToInt32(nodes[0]["soundrepeat2"].InnerText); }
            catch (Exception) { c.SoundRepeat2 = 0; }

            try { c.SoundRepeat3 = Convert.ToInt32(nodes[0]["soundrepeat3"].InnerText); }
            catch (Exception) { c.SoundRepeat3 = 0; }

            try { c.SoundRepeat4 = Convert.ToInt32(nodes[0]["soundrepeat4"].InnerText); }
            catch (Exception) { c.SoundRepeat4 = 0; }

            try { c.SoundRepeat5 = Convert.ToInt32(nodes[0]["soundrepeat5"].InnerText); }
            catch (Exception) { c.SoundRepeat5 = 0; }

            // A missing IP falls back to an empty string rather than null, unlike the sound and
            // scanner paths.
            try { c.SocketServerIP = nodes[0]["socketserverip"].InnerText; }
            catch (Exception) { c.SocketServerIP = ""; }

            // A missing or non-numeric port becomes 0, so the caller cannot tell "absent" from an
            // explicit 0.
            try { c.SocketServerPort = Convert.ToInt32(nodes[0]["socketserverport"].InnerText); }
            catch (Exception) { c.SocketServerPort = 0; }

            try { c.FontSize = Convert.ToInt32(nodes[0]["fontsize"].InnerText); }
            catch (Exception) { c.FontSize = 0; }

            try { c.MarcaModelo = nodes[0]["marcamodelo"].InnerText; }
            catch (Exception) { c.MarcaModelo = ""; }

            try { c.SistemaOperacional = nodes[0]["sistemaoperacional"].InnerText; }
            catch (Exception) { c.SistemaOperacional = ""; }

            // The returned object has every property assigned, either from the file or from its
            // fallback.
            return c;
        }

        /// <summary>
        /// Upper-cases the text, then accepts only "S" or "TRUE". So "s", "True" and "true" map to
        /// true, while "1", "yes", "N", "" or " true" with a leading space map to false. A null
        /// argument throws, but InnerText from an existing element is never null.
        /// </summary>
        public static bool retornaValorDoTipoBoolean(string configuracao)
        {
            string valor = configuracao.ToUpper();

            if(valor == "S" || valor == "TRUE")
                return true;

            return false;
        }
    }

    /// <summary>
    /// A mutable settings holder with no logic in its accessors. A freshly constructed instance has
    /// null strings, false flags and zero numbers until GetXmlContent fills it.
    /// </summary>
    public class ConfiguracaoXml
    {
        /// <summary>
        /// Holds the text of the "senha" element exactly as read, with no trimming or case change.
        /// </summary>
        private string senha;
        public string Senha
        {
            get { return senha; }
            set { senha = value; }
        }

        private string urlWMS;

        public string UrlWMS
        {
            get { return urlWMS; }
            set { urlWMS = value; }
        }
        private string urlComercial;

        public string UrlComercial
        {
            get { return urlComercial; }
            set { urlComercial = value; }
        }

        /// <summary>
        /// Unlike the other URLs, this value is stored upper-cased by GetXmlContent.
        /// </summary>
        private string urlPadrao;

        public string UrlPadrao
        {
            get { return urlPadrao; }
            set { urlPadrao = value; }
        }

        private bool bateria;

        public bool Bateria
        {
            get { return bateria; }
            set { bateria = value; }
        }

        private string soundPath;

        public string SoundPath
        {
            get { return soundPath; }
            set { soundPath = value; }
        }

        private int soundRepeat;

        public int SoundRepeat
        {
            get { return soundRepeat; }
            set { soundRepeat = value; }
        }

        private string scannerPath;

        public string ScannerPath
        {
            get { return scannerPath; }
            set { scannerPath = value; }
        }

        /// <summary>
        /// A flag parsed from the "versao" element, true only for "S" or "TRUE" in any case.
        /// </summary>
        private bool versao;

        public bool Versao
        {
            get { return versao; }
            set { versao = value; }
        }

        private bool alwaysUseMyFontSizeRegistry;

        public bool AlwaysUseMyFontSizeRegistry
        {
            get { return alwaysUseMyFontSizeRegistry; }
            set { alwaysUseMyFontSizeRegistry = value; }
        }
        private bool hideWindowsTaskBar;

        public bool HideWindowsTaskBar
        {
            get { return hideWindowsTaskBar; }
            set { hideWindowsTaskBar = value; }
        }

        /// <summary>
        /// Integer parsed from "hidewindowstaskbarcy", 0 when absent or not numeric. The same
        /// fallback applies to the two ShowWindowsTaskBar values below.
        /// </summary>
        private int hideWindowsTaskBarCy;

        public int HideWindowsTaskBarCy
        {
            get { return hideWindowsTaskBarCy; }
            set { hideWindowsTaskBarCy = value; }
        }

        private int showWindowsTaskBarY;

        public int ShowWindowsTaskBarY
        {
            get { return showWindowsTaskBarY; }
            set { showWindowsTaskBarY = value; }
        }

        private int showWindowsTaskBarCy;

        public int ShowWindowsTaskBarCy
        {
            get { return showWindowsTaskBarCy; }
            set { showWindowsTaskBarCy = value; }
        }

        private bool hideKeyboard;

        public bool HideKeyboard
        {
            get { return hideKeyboard; }
            set { hideKeyboard = value; }
        }

        private bool enableJs;

        public bool EnableJs
        {
            get { return enableJs; }
            set { enableJs = value; }
        }
        private bool bateriaMobile;

        public bool BateriaMobile
        {
            get { return bateriaMobile; }
            set { bateriaMobile = value; }
        }

        private bool exibeavisoPath;

        public bool ExibeavisoPath
        {
            get { return exibeavisoPath; }
            set { exibeavisoPath = value; }
        }

        private bool displayRetina;

        public bool DisplayRetina
        {
            get { return displayRetina; }
            set { displayRetina = value; }
        }

        /// <summary>
        /// Filled from the "soundpatch2" element, and null when that element is absent.
        /// </summary>
        private string soundPath2;

        public string SoundPath2
        {
            get { return soundPath2; }
            set { soundPath2 = value; }
        }

        private string soundPath3;

        public string SoundPath3
        {
            get { return soundPath3; }
            set { soundPath3 = value; }
        }

        private string soundPath4;

        public string SoundPath4
        {
            get { return soundPath4; }
            set { soundPath4 = value; }
        }

        private string soundPath5;

        public string SoundPath5
        {
            get { return soundPath5; }
            set { soundPath5 = value; }
        }

        /// <summary>
        /// The SoundRepeat2 to SoundRepeat5 values are parsed independently of their sound paths,
        /// so a count can be set while its path is null.
        /// </summary>
        private int soundRepeat2;

        public int SoundRepeat2
        {
            get { return soundRepeat2; }
            set { soundRepeat2 = value; }
        }

        private int soundRepeat3;

        public int SoundRepeat3
        {
            get { return soundRepeat3; }
            set { soundRepeat3 = value; }
        }

        private int soundRepeat4;

        public int SoundRepeat4
        {
            get { return soundRepeat4; }
            set { soundRepeat4 = value; }
        }

        private int soundRepeat5;

        public int SoundRepeat5
        {
            get { return soundRepeat5; }
            set { soundRepeat5 = value; }
        }

        /// <summary>
        /// Empty string when the "socketserverip" element is absent. An element that is present is
        /// kept verbatim, including any spaces.
        /// </summary>
        private string socketServerIP;

        public string SocketServerIP
        {
            get { return socketServerIP; }
            set { socketServerIP = value; }
        }

        private int socketServerPort;

        public int SocketServerPort
        {
            get { return socketServerPort; }
            set { socketServerPort = value; }
        }

        /// <summary>
        /// Font size parsed from "fontsize". The flag AlwaysUseMyFontSizeRegistry is read
        /// separately, and nothing here links the two values.
        /// </summary>
        private int fontSize;

        public int FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        private string marcaModelo;

        public string MarcaModelo
        {
            get { return marcaModelo; }
            set { marcaModelo = value; }
        }

        /// <summary>
        /// Text of the "sistemaoperacional" element, or an empty string when it is absent.
        /// </summary>
        private string sistemaOperacional;

        public string SistemaOperacional
        {
            get { return sistemaOperacional; }
            set { sistemaOperacional = value; }
        }
    }
}
