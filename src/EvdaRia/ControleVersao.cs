/*
 * Yields the single version record for this module, and frmAutorizacao reads that record's Versao
 * for its version label.
 */
using System.Collections.Generic;

namespace EvdaRia
{
    public class ControleVersao
    {
        public static IEnumerable<ControleVersaoItem> RetornaLista()
        {
            yield return new ControleVersaoItem
            {
                Sistema = "NAVIGANTI",
                Modulo = "BROWSER",
                Versao = "24.07.018",
                Descricao = "Browser para coletores",
                SiglaModulo = "NAVB"
            };
        }
    }
}
