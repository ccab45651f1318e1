/*
 * Opens the albo fornitori generation form from the main window's function tree, with printing off
 * and site update on, and presses its process button. It then checks that the PDF written to the
 * PathModelli folder is byte-for-byte the file that reaches the folder named by
 * SERVIZIOWEB_CARTELLA. Two suppliers, one in the goods category and one in the consultants
 * category, are inserted through DataInterface.ModifyTable first. They are deleted by id in
 * finally, so they are removed even when an assertion fails.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;
using Xunit;

namespace GarviZo.Tests
{
    // "Aggiornamento sito" di FrmGenerazioneAlboFornitori esporta l'albo in PDF e lo carica
    // col proxy ServizioWeb sul servizio (lo stand-in avviato da scripts/test.sh)
    public class ServizioWebTests
    {
        [Fact]
        public void AggiornamentoSito_IlServizioRiceveIlPdfEsportato()
        {
            string cartella = Environment.GetEnvironmentVariable("SERVIZIOWEB_CARTELLA");
            // Stops early with a readable message; without the variable, Path.Combine below would
            // throw on null instead.
            Assert.False(string.IsNullOrEmpty(cartella), "SERVIZIOWEB_CARTELLA non impostata: avviare i test con scripts/test.sh");
            string caricato = Path.Combine(cartella, "AlboFornitori.pdf");
            // Removing any earlier upload means the final comparison can pass only on a file
            // written by this run; File.Delete does nothing when the file is absent.
            File.Delete(caricato);

            FrmPrincipale principale = Sessione.Apri();
            int beni = InserisciFornitore("FORNITURE D'UFFICIO SRL", true, false);
            int consulenti = InserisciFornitore("STUDIO BIANCHI", false, true);
            try
            {
                using (Messaggi messaggi = new Messaggi())
                {
                    TreeView albero = (TreeView)principale.Controls.Find("treeFunzioni", true)[0];
                    // Function nodes sit one level under group nodes, and only that second level
                    // is searched; First throws if no node has this text.
                    principale.ApriNodo(albero.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).First(n => n.Text == "Generazione albo fornitori"));
                    // Single fails if opening the node produced no window of this type, or more
                    // than one.
                    FrmGenerazioneAlboFornitori f = principale.MdiChildren.OfType<FrmGenerazioneAlboFornitori>().Single();
                    ((CheckBox)f.Controls.Find("ckStampa", true)[0]).Checked = false;
                    ((CheckBox)f.Controls.Find("ckAggiornamSito", true)[0]).Checked = true;
                    ((Button)f.Controls.Find("btnElaborazione", true)[0]).PerformClick();

                    // The joined message texts become the failure message, so whatever error box
                    // appeared instead is shown.
                    Assert.True(messaggi.Testi.Contains("Elaborazione effettuata con successo."), string.Join(" | ", messaggi.Testi));
                }
                byte[] esportato = File.ReadAllBytes(Path.Combine(ConfigurationManager.AppSettings["PathModelli"], "AlboFornitori.pdf"));
                Assert.Equal(esportato, File.ReadAllBytes(caricato));
            }
            finally
            {
                Cancella(beni);
                Cancella(consulenti);
                principale.Dispose();
            }
        }

        /// <summary>
        /// Inserts with auto="yes" and an int32 key; once ModifyTable succeeds, the new identity is
        /// read from DictInt under the element name "table1".
        /// </summary>
        private static int InserisciFornitore(string ragioneSociale, bool seFornitori, bool seConsulenti)
        {
            UtilitiesSupport util = new UtilitiesSupport();
            DataInterface dati = new DataInterface();
            XElement tabella = new XElement("table1", new XAttribute("name", "AlboFornitori"), new XAttribute("action", "insert"),
                new XAttribute("values", "([RagioneSociale],[SeCategoriaFornitori],[SeCategoriaConsulenti],[CategorieMerceologiche])"),
                new XAttribute("auto", "yes"), new XAttribute("primarykeytype", "int32"),
                util.Colonna("RagioneSociale", ragioneSociale), util.Colonna("SeCategoriaFornitori", seFornitori),
                util.Colonna("SeCategoriaConsulenti", seConsulenti), util.Colonna("CategorieMerceologiche", "CANCELLERIA"));
            Assert.True(dati.ModifyTable(new XDocument(new XElement("row", tabella)), Guid.Empty, "AlboFornitori"));
            return dati.DictInt["table1"];
        }

        private static void Cancella(int id)
        {
            new DataInterface().ModifyTable(new XDocument(new XElement("row", new XElement("table1",
                new XAttribute("name", "AlboFornitori"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"),
                new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "param"), new XAttribute("primarykeyvalue", "@Chiave"),
                new UtilitiesSupport().Parametro("@Chiave", id)))), Guid.Empty, "AlboFornitori");
        }
    }
}
