/*
 * Plain holder for one version record: system, module, version, description and module short code.
 * Each is a string property over its own field, with no checks. ControleVersao fills one through
 * an object initializer, and frmAutorizacao reads its Versao.
 */
namespace EvdaRia
{
    public class ControleVersaoItem
    {

        /// <summary>
        /// The fields start null, so any property the initializer leaves unset returns null.
        /// </summary>
        private string sistemaField;

        private string moduloField;

        private string versaoField;

        private string descricaoField;

        private string siglaModuloField;

        public string Sistema
        {
            get
            {
                return this.sistemaField;
            }
            set
            {
                this.sistemaField = value;
            }
        }

        public string Modulo
        {
            get
            {
                return this.moduloField;
            }
            set
            {
                this.moduloField = value;
            }
        }

        public string Versao
        {
            get
            {
                return this.versaoField;
            }
            set
            {
                this.versaoField = value;
            }
        }

        public string Descricao
        {
            get
            {
                return this.descricaoField;
            }
            set
            {
                this.descricaoField = value;
            }
        }

        public string SiglaModulo
        {
            get
            {
                return this.siglaModuloField;
            }
            set
            {
                this.siglaModuloField = value;
            }
        }
    }
}
