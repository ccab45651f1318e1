/*
 * Builds grid context menus and runs the cadastral code update. menustrip takes a table key and
 * reuses the caller's strip as its output; for each known key it renames and sizes the strip and
 * appends one to four items, whose Name identifies the action and whose Text is the caption.
 * Unknown keys leave the strip as it was. AggiornamentoCodiciCatastali has the user pick two ISTAT
 * files from one folder and confirm, then hands folder, file names and user id to
 * AggiornaCodiciCatastali, reporting success or the exception message in a message box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DataEntityThier;

namespace GarviZo
{
    public class gridMenuStrip
    {


        /// <summary>
        /// tabella must match a case label exactly, in lower case; no click handlers are attached
        /// here, so callers act on an item through its Name.
        /// </summary>
        public void menustrip(string tabella, ContextMenuStrip orgStrip, out ContextMenuStrip gridMenu)
        {
            
            
            // gridMenu is the same object as orgStrip, not a copy, so items added below appear in
            // the caller's strip; calling twice on one strip adds the items twice.
            gridMenu = orgStrip;
                        

            // A key with no matching case leaves the strip unchanged while gridMenu still refers
            // to it.
            switch (tabella)
            {
                
                // A single item for adding a supplier or correspondent from the registry grid.
                case "gestione anagrafica":


                    gridMenu.Name = "contextMenuStripFunzioni";
                    gridMenu.Size = new Size(153, 48);
                    ToolStripMenuItem NuovoFornitoreCorrispondenteToolStripMenuItem;
                    NuovoFornitoreCorrispondenteToolStripMenuItem = new ToolStripMenuItem();
                    gridMenu.Items.Add(NuovoFornitoreCorrispondenteToolStripMenuItem);
                    NuovoFornitoreCorrispondenteToolStripMenuItem.Name = "NuovoFornitoreCorrispondente";
                    NuovoFornitoreCorrispondenteToolStripMenuItem.Text = "Nuovo Fornitore/Corrispondente";
                    


                    break;
               
                // Same caption as the registry case but a different Name, so the chosen item tells
                // which grid it came from.
                case "gestione anagrafica iscritti collegio":


                    gridMenu.Name = "contextMenuStripFunzioni";
                    gridMenu.Size = new Size(153, 48);
                    ToolStripMenuItem NuovoFornitoreCorrispondenteToolStripMenuItemAnge = new ToolStripMenuItem();
                    gridMenu.Items.Add(NuovoFornitoreCorrispondenteToolStripMenuItemAnge);
                    NuovoFornitoreCorrispondenteToolStripMenuItemAnge.Name = "NuovoFornitoreCorrispDaAnagTiIscritti";
                    NuovoFornitoreCorrispondenteToolStripMenuItemAnge.Text = "Nuovo Fornitore/Corrispondente";
                    break;


                // Only a print item for provisional accounts receivable and commitments.
                case "accertamenti/impegni provvisori":


                    gridMenu.Name = "contextMenuStripFunzioni";
                    gridMenu.Size = new Size(153, 48);
                    ToolStripMenuItem StampaAccertamentoImpegnoProvvisorioToolStripMenuItem = new ToolStripMenuItem();
                    gridMenu.Items.Add(StampaAccertamentoImpegnoProvvisorioToolStripMenuItem);
                    StampaAccertamentoImpegnoProvvisorioToolStripMenuItem.Name = "StampaAccertamentoImpegnoProvvisorio";
                    StampaAccertamentoImpegnoProvvisorioToolStripMenuItem.Text = "Stampa Accertamento/Impegno provvisorio";
                    break;




                // The ordinary accounts receivable and commitments grid gets four items: new
                // payment or collection order, print, reversal and cancellation for previous
                // years.
                case "accertamenti/impegni ordinari":


                    gridMenu.Name = "contextMenuStripFunzioni";
                    gridMenu.Size = new Size(153, 48);
                    ToolStripMenuItem NuovoReversaleMandatoOrdinarioDaAccImpOrdinariToolStripMenuItem = new ToolStripMenuItem();
                    gridMenu.Items.Add(NuovoReversaleMandatoOrdinarioDaAccImpOrdinariToolStripMenuItem);
                    NuovoReversaleMandatoOrdinarioDaAccImpOrdinariToolStripMenuItem.Name = "NuovoReversaleMandatoOrdinarioDaAccImpOrdinari";
                    NuovoReversaleMandatoOrdinarioDaAccImpOrdinariToolStripMenuItem.Text = "Nuova Reversale/Mandato ordinario";



                    ToolStripMenuItem StampaAccertamentoImpegnoOrdinarioToolStripMenuItem = new ToolStripMenuItem();
                    gridMenu.Items.Add(StampaAccertamentoImpegnoOrdinarioToolStripMenuItem);
                    StampaAccertamentoImpegnoOrdinarioToolStripMenuItem.Name = "StampaAccertamentoImpegnoOrdinario";
                    StampaAccertamentoImpegnoOrdinarioToolStripMenuItem.Text = "Stampa Accertamento/Impegno ordinario";

                    
                    ToolStripMenuItem StornoAccertamentoImpegnoOrdinarioToolStripMenuItem = new ToolStripMenuItem();
                    gridMenu.Items.Add(StornoAccertamentoImpegnoOrdinarioToolStripMenuItem);
                    StornoAccertamentoImpegnoOrdinarioToolStripMenuItem.Name = "StornoAccertamentoImpegnoOrdinario";
                    StornoAccertamentoImpegnoOrdinarioToolStripMenuItem.Text = "Storno Accertamento/Impegno ordinario";
                    // Red bold 10 pt makes the reversal stand apart from the plain print and new
                    // items.
                    StornoAccertamentoImpegnoOrdinarioToolStripMenuItem.ForeColor = System.Drawing.Color.Red;
                    StornoAccertamentoImpegnoOrdinarioToolStripMenuItem.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                    ToolStripMenuItem AnnullamentoAccImpEserciziPrecToolStripMenuItem = new ToolStripMenuItem();
                    gridMenu.Items.Add(AnnullamentoAccImpEserciziPrecToolStripMenuItem);
                    AnnullamentoAccImpEserciziPrecToolStripMenuItem.Name = "AnnullamentoAccImpEserciziPrec";
                    AnnullamentoAccImpEserciziPrecToolStripMenuItem.Text = "Annullamento Acc/Imp esercizi prec.";
                    // Blue bold marks cancellation of earlier years as separate from the red
                    // reversal.
                    AnnullamentoAccImpEserciziPrecToolStripMenuItem.ForeColor = System.Drawing.Color.Blue;
                    AnnullamentoAccImpEserciziPrecToolStripMenuItem.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);



                    break;



                // Its Name ends in "(quadratura)", so it stays distinct from the ordinary reversal
                // item even with the same colour and font.
                case "quadratura accertamenti/impegni ordinari":
                    gridMenu.Name = "contextMenuStripFunzioni";
                    gridMenu.Size = new Size(153, 48);
                    ToolStripMenuItem StornoAccertamentoImpegnoOrdinarioToolStripMenuItemq = new ToolStripMenuItem();
                    gridMenu.Items.Add(StornoAccertamentoImpegnoOrdinarioToolStripMenuItemq);
                    StornoAccertamentoImpegnoOrdinarioToolStripMenuItemq.Name = "StornoAccertamentoImpegnoOrdinario(quadratura)";
                    StornoAccertamentoImpegnoOrdinarioToolStripMenuItemq.Text = "Storno Accertamento/Impegno ordinario (quadratura)";
                    StornoAccertamentoImpegnoOrdinarioToolStripMenuItemq.ForeColor = System.Drawing.Color.Red;
                    StornoAccertamentoImpegnoOrdinarioToolStripMenuItemq.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
                    break;



                // Reversal grids get only a print item for the reversal.
                case "storno accertamenti/impegni ordinari":

                    gridMenu.Name = "contextMenuStripFunzioni";
                    gridMenu.Size = new Size(153, 48);
                    ToolStripMenuItem StampaStornoAccImpegnoOrdinarioToolStripMenuItemq = new ToolStripMenuItem();
                    gridMenu.Items.Add(StampaStornoAccImpegnoOrdinarioToolStripMenuItemq);
                    StampaStornoAccImpegnoOrdinarioToolStripMenuItemq.Name = "StampaStornoAccertamentoImpegnoOrdinario";
                    StampaStornoAccImpegnoOrdinarioToolStripMenuItemq.Text = "Stampa Storno Accertamento/Impegno ordinario";
                    break;


                // Print plus a red bold reversal item, matching the style used for accounts
                // receivable and commitments.
                case "reversali/mandati ordinari":

                    gridMenu.Name = "contextMenuStripFunzioni";
                    gridMenu.Size = new Size(153, 48);
                    ToolStripMenuItem StampaReversaleMandatoOrdinarioToolStripMenuItem = new ToolStripMenuItem();
                    gridMenu.Items.Add(StampaReversaleMandatoOrdinarioToolStripMenuItem);
                    StampaReversaleMandatoOrdinarioToolStripMenuItem.Name = "StampaReversaleMandatoOrdinario";
                    StampaReversaleMandatoOrdinarioToolStripMenuItem.Text = "Stampa Reversale/Mandato ordinario";


                    ToolStripMenuItem StornoReversaleMandatoOrdinarioToolStripMenuItem = new ToolStripMenuItem();
                    gridMenu.Items.Add(StornoReversaleMandatoOrdinarioToolStripMenuItem);
                    StornoReversaleMandatoOrdinarioToolStripMenuItem.Name = "StornoReversaleMandatoOrdinario";
                    StornoReversaleMandatoOrdinarioToolStripMenuItem.Text = "Storno Reversale/Mandato ordinario";
                    StornoReversaleMandatoOrdinarioToolStripMenuItem.ForeColor = System.Drawing.Color.Red;
                    StornoReversaleMandatoOrdinarioToolStripMenuItem.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                    break;
                // Print only, like the reversal grid for accounts receivable and commitments.
                case "storno reversali/mandati ordinari":
                    gridMenu.Name = "contextMenuStripFunzioni";
                    gridMenu.Size = new Size(153, 48);
                    ToolStripMenuItem StampaStornoReversaleMandatoOrdinarioToolStripMenuItem = new ToolStripMenuItem();
                    gridMenu.Items.Add(StampaStornoReversaleMandatoOrdinarioToolStripMenuItem);
                    StampaStornoReversaleMandatoOrdinarioToolStripMenuItem.Name = "StampaStornoReversaleMandatoOrdinario";
                    StampaStornoReversaleMandatoOrdinarioToolStripMenuItem.Text = "Stampa Storno Reversale/Mandato ordinario";
                    break;

                // One item to consolidate a budget variation.
                case "varianti al bilancio":
                
                    gridMenu.Name = "contextMenuStripFunzioni";
                    gridMenu.Size = new Size(153, 48);
                    ToolStripMenuItem consolidamentoVarianteEsercizioCorrente = new ToolStripMenuItem();
                    gridMenu.Items.Add(consolidamentoVarianteEsercizioCorrente);
                    consolidamentoVarianteEsercizioCorrente.Name = "ConsolidamentoVarianteBilancio";
                    consolidamentoVarianteEsercizioCorrente.Text = "Consolidamento Variante al Bilancio";
                    break;

                // I codici catastali si aggiornano dai file ISTAT dei comuni e degli stati esteri.
                case "codici catastali":
                    gridMenu.Name = "contextMenuStripFunzioni";
                    gridMenu.Size = new Size(153, 48);
                    // Its Name is the key for starting AggiornamentoCodiciCatastali below.
                    ToolStripMenuItem AggiornaCodiciCatastaliToolStripMenuItem = new ToolStripMenuItem();
                    gridMenu.Items.Add(AggiornaCodiciCatastaliToolStripMenuItem);
                    AggiornaCodiciCatastaliToolStripMenuItem.Name = "AggiornaCodiciCatastali";
                    AggiornaCodiciCatastaliToolStripMenuItem.Text = "Aggiorna codici catastali";
                    break;
            
            }
        }

        /// <summary>
        /// Sostituisce BELFIORE con i codici dei file ISTAT scelti dall'utente (.xls o .xlsx, anche
        /// zippati): prima i comuni italiani, poi gli stati esteri, nella stessa cartella. True se
        /// la tabella e' stata aggiornata.
        /// </summary>
        public bool AggiornamentoCodiciCatastali()
        {
            const string titolo = "Aggiorna codici catastali";
            // One dialog serves both choices, so the filter carries over and the second choice
            // starts in the first file's folder.
            OpenFileDialog dialogo = new OpenFileDialog();
            // Each extension is listed in both cases so the filter matches either spelling.
            dialogo.Filter = "File ISTAT (*.xls, *.xlsx, *.zip)|*.xls;*.XLS;*.xlsx;*.XLSX;*.zip;*.ZIP";
            dialogo.Title = "Selezionare il file dei comuni italiani";
            // Cancelling either dialog returns false before anything is changed.
            if (dialogo.ShowDialog() != DialogResult.OK) return false;
            string fileItalia = dialogo.FileName;
            dialogo.Title = "Selezionare il file degli stati esteri";
            dialogo.InitialDirectory = Path.GetDirectoryName(fileItalia);
            if (dialogo.ShowDialog() != DialogResult.OK) return false;
            // La classe apre i due file da una sola cartella
            if (Path.GetDirectoryName(dialogo.FileName) != Path.GetDirectoryName(fileItalia))
            {
                MessageBox.Show("I due file devono essere nella stessa cartella.", titolo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Answering No still returns false without touching the table.
            if (MessageBox.Show("Sostituire i codici catastali con quelli dei file scelti?", "Conferma", MessageBoxButtons.YesNo) != DialogResult.Yes) return false;
            try
            {
                // The updater receives the folder and bare file names separately, plus the
                // logged-in user id from Program.
                AggiornaCodiciCatastali aggiorna = new AggiornaCodiciCatastali();
                aggiorna.Path = Path.GetDirectoryName(fileItalia);
                aggiorna.FileItalia = Path.GetFileName(fileItalia);
                aggiorna.FileEstero = Path.GetFileName(dialogo.FileName);
                aggiorna.Utente = Program.idutente;
                // Returns true only if EseguiAggiornamento completes without throwing.
                aggiorna.EseguiAggiornamento();
                MessageBox.Show("Codici catastali aggiornati.", titolo, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the update is shown as an error and reported to the caller as
                // false.
                MessageBox.Show(ex.Message, titolo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
