/*
 * Checks that LogObject appends one line per call to the dated file under logs and removes the
 * file from exactly seven days back.
 */
using System;
using System.IO;
using EvdaRia;
using Xunit;
using static MeuNavegador.Tests.Apoio;

namespace MeuNavegador.Tests
{
    public class LogObjectTests
    {
        [Fact]
        public void Grava_no_arquivo_do_dia_e_apaga_o_de_sete_dias_atras()
        {
            string hoje = ArquivoLog(DateTime.Now);
            string seteDias = ArquivoLog(DateTime.Now.AddDays(-7));
            string seisDias = ArquivoLog(DateTime.Now.AddDays(-6));
            Directory.CreateDirectory(Path.GetDirectoryName(hoje));
            // Deleting today's file first leaves only the two lines written below.
            File.Delete(hoje);
            // The files from seven and six days back sit on either side of the cutoff, and only
            // the seven-day one is expected to go.
            File.WriteAllText(seteDias, "antigo");
            File.WriteAllText(seisDias, "recente");

            LogObject log = new LogObject(true);
            log.log("primeira");
            log.log("segunda");

            Assert.Equal(new[] { "primeira", "segunda" }, File.ReadAllLines(hoje));
            Assert.False(File.Exists(seteDias));
            Assert.True(File.Exists(seisDias));
        }
    }
}
