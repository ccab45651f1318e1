/*
 * Realigns the residual commitments and assessments (accertamenti/impegni) carried into the open
 * fiscal year from earlier years, for one entity and one open month.
 * RiallineamentoGlobaleResiduiEsistenti first takes the budget lock. It then reads earlier-year
 * headers whose details are mapped into the current year and flags those whose amounts differ from
 * the remainders recorded in the prior-year mapping. For each flagged header it rewrites the
 * current-year details from the prior-year remainders, deletes details that drop to zero and
 * headers left without details, and subtracts the per-chapter differences from the residui columns
 * of DatiContabiliFin and DatiRiepilogoFin. GroupingCapitoliGridMovimenti turns each detail into
 * per-chapter amounts for that last step, and LetteraleSql escapes text placed inside quoted SQL
 * literals. Every statement is built as SQL text and sent through _dataInterface; on any failure
 * the lock is released if held and the error is rethrown with a fixed prefix.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System;

namespace DataEntityThier
{
    public partial class BilancioConsuntivo
    {
        /// <summary>
        /// Prepares text for use inside a single-quoted SQL literal by doubling each apostrophe, so
        /// a value such as O'Neil becomes O''Neil; null yields an empty string instead of throwing.
        /// </summary>
        private static string LetteraleSql(string valore)
        {
            return valore == null ? "" : valore.Replace("'", "''");
        }

        /// <summary>
        /// Splits each grid row into one entry per chapter code, then sums the entries by chapter.
        /// For example, a row with CompetenzaCapitolo "101" and Competenza 100, a blank
        /// PercentualeCapitolo with Percentuale 10, IvaCapitolo "202" with Iva 22, and a blank
        /// SpeseCapitolo with Spese 5 yields ("101", 115) and ("202", 22). The amounts that have no
        /// chapter of their own are folded into the competenza chapter.
        /// </summary>
        public List<ImportiPerCapitolo> GroupingCapitoliGridMovimenti(List<GridStrucMovimenti> listGrid)
        {
            ImportiPerCapitolo importiCap;
            List<ImportiPerCapitolo> listDati = new List<ImportiPerCapitolo>();
            IEnumerable<ImportiPerCapitolo> groupQuery;
            
            foreach (GridStrucMovimenti rigaGrid in listGrid)
            {
                // The competenza entry is created only when the row has a competenza chapter. If
                // it has none, any amount whose own chapter is also blank is not counted anywhere.
                if (!string.IsNullOrEmpty(rigaGrid.CompetenzaCapitolo.ToString().Trim()))
                {
                    decimal saldoCap = 0;
                    saldoCap = rigaGrid.Competenza;
                    // Percentuale, Iva and Spese are added to the competenza balance only when
                    // their own chapter code is blank. When that code is present, the amount goes
                    // into a separate entry below instead and is never counted twice.
                    if (string.IsNullOrEmpty(rigaGrid.PercentualeCapitolo.ToString().Trim()))
                        saldoCap += rigaGrid.Percentuale;
                    if (string.IsNullOrEmpty(rigaGrid.IvaCapitolo.ToString().Trim()))
                        saldoCap += rigaGrid.Iva;
                    if (string.IsNullOrEmpty(rigaGrid.SpeseCapitolo.ToString().Trim()))
                        saldoCap += rigaGrid.Spese;

                    importiCap = new ImportiPerCapitolo();
                    // The code is trimmed so that padded and unpadded codes fall into the same
                    // group below.
                    importiCap.CodCapitolo = rigaGrid.CompetenzaCapitolo.ToString().Trim();
                    importiCap.Importo = saldoCap;
                    listDati.Add(importiCap);
                }

                // Each amount that has its own chapter gets its own entry, even when the amount is
                // zero, so that chapter still appears in the grouped result.
                if (!string.IsNullOrEmpty(rigaGrid.PercentualeCapitolo.ToString().Trim()))
                {
                    importiCap = new ImportiPerCapitolo();
                    importiCap.CodCapitolo = rigaGrid.PercentualeCapitolo.ToString().Trim();
                    importiCap.Importo = rigaGrid.Percentuale;
                    listDati.Add(importiCap);
                }

                if (!string.IsNullOrEmpty(rigaGrid.IvaCapitolo.ToString().Trim()))
                {
                    importiCap = new ImportiPerCapitolo();
                    importiCap.CodCapitolo = rigaGrid.IvaCapitolo.ToString().Trim();
                    importiCap.Importo = rigaGrid.Iva;
                    listDati.Add(importiCap);
                }

                if (!string.IsNullOrEmpty(rigaGrid.SpeseCapitolo.ToString().Trim()))
                {
                    importiCap = new ImportiPerCapitolo();
                    importiCap.CodCapitolo = rigaGrid.SpeseCapitolo.ToString().Trim();
                    importiCap.Importo = rigaGrid.Spese;
                    listDati.Add(importiCap);
                }
            }

            // Entries are grouped on IdCapitolo plus CodCapitolo. IdCapitolo is never assigned in
            // this method, so it keeps whatever value a new ImportiPerCapitolo starts with.
            // Importo sums the group, and Occorrenze counts how many entries were merged; two
            // entries for "101" give Occorrenze 2.
            groupQuery = from line in listDati
                         group line by new { line.IdCapitolo, line.CodCapitolo } into gcs
                         select new ImportiPerCapitolo
                         {
                             IdCapitolo = gcs.Key.IdCapitolo,
                             CodCapitolo = gcs.Key.CodCapitolo,
                             Importo = gcs.Sum(b => b.Importo),
                             Occorrenze = gcs.Count()
                         };
            // The query is materialised here, so an empty input list returns an empty list.
            List<ImportiPerCapitolo> listDatiCap = groupQuery.ToList();

            return listDatiCap;
        }

        /// <summary>
        /// Runs the whole realignment in one pass under the budget lock. Each header and detail is
        /// handled in sequence. Every write goes out as a separate ModifyTable call, and the first
        /// write that fails stops the run through the catch block.
        /// </summary>
        public void RiallineamentoGlobaleResiduiEsistenti()
        {
            bool lockSet = false;
            XDocument xmlDoc = null;

            try
            {
                long idEnteNumerico;
                // The year and month must be non-zero, and the entity id must parse as a long.
                // These values are concatenated unquoted into every WHERE clause below.
                if (_esercizio == 0 || _mese == 0 || string.IsNullOrEmpty(_idEnte) || !long.TryParse(_idEnte, out idEnteNumerico))
                {
                    throw new Exception("Valorizzare l'esercizio, il mese corrente aperto e l'identificativo dell'Ente");
                }
                // Requests the budget lock while xmlDoc is still null. lockSet records that the
                // lock was granted, so that the catch block releases it only when it is actually
                // held.
                if (_dataInterface.ModifyTable(xmlDoc, _userId, "LocXBilancio", false))
                {
                    lockSet = true;
                }
                else
                {
                    throw new Exception("Impossibile ottenere il blocco del bilancio");
                }

                #region inizio aggiCaricamento

                // Reads per-header totals summed over all details of the header. The column "0 As
                // Flag" is a working column that the loop below sets to 1 for headers that need
                // realignment.
                string sstrCampi = "IdAccImp, Esercizio, TipoMovimento, Numero, 0 As Flag, (Select Sum(D1.Competenza) From " +
                                  "DettaglioAccertamentiImpegni D1 Where D1.IdAccImp = AccertamentiImpegni.IdAccImp) As Competenza, " +
                                  "(Select Sum(D2.PercentualeCassa) From DettaglioAccertamentiImpegni D2 Where D2.IdAccImp = AccertamentiImpegni.IdAccImp) As PercentualeCassa, " +
                                  "(Select Sum(D3.Iva) From DettaglioAccertamentiImpegni D3 Where D3.IdAccImp = AccertamentiImpegni.IdAccImp) As Iva, " +
                                  "(Select Sum(D4.Spese) From DettaglioAccertamentiImpegni D4 Where D4.IdAccImp = AccertamentiImpegni.IdAccImp) As Spese, " +
                                  "(Select Sum(D5.Totale) From DettaglioAccertamentiImpegni D5 Where D5.IdAccImp = AccertamentiImpegni.IdAccImp) As Totale";

                // Selects headers from years before the open one that have at least one detail
                // mapped in PianoContiEsercizioAccImp for the open year, restricted to this
                // entity.
                string sstrWhere = "IdAccImp In (Select IdAccImp From DettaglioAccertamentiImpegni Where IdDettAccImp " +
                                   "In (Select IdDettAccImp From PianoContiEsercizioAccImp Where Esercizio = " + _esercizio + ")) " +
                                   "And Esercizio < " + _esercizio + " And IdEnte = " + _idEnte;

                DataTable dtElencoImpegniAccertamenti = new DataTable();
                // The result is ordered by Esercizio, so older headers are examined first.
                dtElencoImpegniAccertamenti = _dataInterface.returnData(sstrCampi, "AccertamentiImpegni", sstrWhere, "Esercizio");

                // This field list is built once and reused for every header in the loop. It sums
                // each remainder column over the header's details, and TotaleRimanenza adds the
                // four remainder sums together.
                sstrCampi = "AccertamentiImpegni.*, (Select Sum(D1.RimanenzaCompetenza) From DettaglioAccertamentiImpegni D1 Where " +
                                  "D1.IdAccImp = AccertamentiImpegni.IdAccImp) As RimanenzaCompetenza, (Select Sum(D2.RimanenzaPercentuale) From DettaglioAccertamentiImpegni D2 Where " +
                                  "D2.IdAccImp = AccertamentiImpegni.IdAccImp) As RimanenzaPercentuale, " +
                                  "(Select Sum(D3.RimanenzaIva) From DettaglioAccertamentiImpegni D3 Where D3.IdAccImp = AccertamentiImpegni.IdAccImp) As RimanenzaIva, " +
                                  "(Select Sum(D4.RimanenzaSpese) From DettaglioAccertamentiImpegni D4 Where D4.IdAccImp = AccertamentiImpegni.IdAccImp) As RimanenzaSpese, " +
                                  "(Select Sum(D5.RimanenzaCompetenza) + Sum(D5.RimanenzaPercentuale) + Sum(D5.RimanenzaIva) + Sum(D5.RimanenzaSpese) From " +
                                  "DettaglioAccertamentiImpegni D5 Where D5.IdAccImp = AccertamentiImpegni.IdAccImp) As TotaleRimanenza";

                //si cicla sulla serie di accertamenti/impegni ancora esistenti nei precedenti esercizi
                foreach (DataRow rigaAcc in dtElencoImpegniAccertamenti.Rows)
                {
                    // Finds the same header by year, movement type and number, restricted to those
                    // with details mapped in the previous year. This yields the remainders that
                    // the previous year handed over.
                    sstrWhere = "IdAccImp In (Select IdAccImp From DettaglioAccertamentiImpegni Where IdDettAccImp " +
                                "In (Select IdDettAccImp From PianoContiEsercizioAccImp Where Esercizio = " + (_esercizio - 1) + ")) " +
                                "And Esercizio = " + rigaAcc["Esercizio"] + " And TipoMovimento = '" + LetteraleSql(rigaAcc["TipoMovimento"].ToString()) + "' " +
                                "And Numero = " + rigaAcc["Numero"] + " And IdEnte = " + _idEnte;

                    DataTable dtRimanenzaAccImp = new DataTable();
                    dtRimanenzaAccImp = _dataInterface.returnData(sstrCampi, "AccertamentiImpegni", sstrWhere , "");
                    // Takes the first matching row without checking the count. No match raises an
                    // exception, which the catch block wraps. A null sum, such as a header with no
                    // details, fails the decimal conversion below in the same way.
                    DataRow rigaRim = dtRimanenzaAccImp.Rows[0];

                    //si calcolano le diffrenze sulle varie quote di accertato/impegnato per ottenere i veri dati nel caso siano stati effettuati
                    //degli storni supplementari nel nuovo esercizio (ad esempio per riduzioni dopo l'approvazione delle verifiche)
                    rigaAcc["Competenza"] = Convert.ToDecimal(rigaAcc["Competenza"]) - Convert.ToDecimal(rigaRim["RimanenzaCompetenza"]);
                    rigaAcc["PercentualeCassa"] = Convert.ToDecimal(rigaAcc["PercentualeCassa"]) - Convert.ToDecimal(rigaRim["RimanenzaPercentuale"]);
                    rigaAcc["Iva"] = Convert.ToDecimal(rigaAcc["Iva"]) - Convert.ToDecimal(rigaRim["RimanenzaIva"]);
                    rigaAcc["Spese"] = Convert.ToDecimal(rigaAcc["Spese"]) - Convert.ToDecimal(rigaRim["RimanenzaSpese"]);
                    rigaAcc["Totale"] = Convert.ToDecimal(rigaAcc["Totale"]) - Convert.ToDecimal(rigaRim["TotaleRimanenza"]);

                    // A header is flagged when any part of the current amounts exceeds what the
                    // previous year left. For example, Competenza 500 against RimanenzaCompetenza
                    // 400 leaves 100 and sets Flag. Differences that are all zero or negative
                    // leave the header untouched.
                    if((Convert.ToDecimal(rigaAcc["Competenza"]) > 0) || (Convert.ToDecimal(rigaAcc["PercentualeCassa"]) > 0) || 
                        (Convert.ToDecimal(rigaAcc["Iva"]) > 0) || (Convert.ToDecimal(rigaAcc["Spese"]) > 0) || 
                        (Convert.ToDecimal(rigaAcc["Totale"]) > 0))
                    {
                        // The flag is written into the in-memory table only. It serves to filter
                        // the query below and is never saved.
                        rigaAcc["Flag"] = 1;
                    }
                }

                #endregion

                // si lavora sulla serie di accertamenti/impegni mappati di residui
                var query = from importo in dtElencoImpegniAccertamenti.AsEnumerable()
                            where importo.Field<int>("Flag") == 1
                            select importo;

                // If no header is flagged, the else branch releases the lock at once and no
                // realignment is written.
                if (query.Any())
                {
                    // CopyToDataTable copies only the flagged rows into a new table, which the
                    // loop then iterates.
                    DataTable dtMovimentiDaVerificareCap = query.CopyToDataTable();

                    //si cicla sulla serie di accertamenti/impegni
                    foreach (DataRow rigaAccImp in dtMovimentiDaVerificareCap.Rows)
                    {
                        // These accumulators are declared per header, but each new detail
                        // overwrites them in full before they are used.
                        decimal competenza = 0;
                        decimal percentualeCassa = 0;
                        decimal iva = 0;
                        decimal spese = 0;
                        decimal totale = 0;
                        decimal rimCompetenza = 0;
                        decimal rimPercentualeCassa = 0;
                        decimal rimIva = 0;
                        decimal rimSpese = 0;
                        // Built anew for each header and emptied after each grouping. Each call to
                        // GroupingCapitoliGridMovimenti below receives only the detail added just
                        // before it.
                        List<GridStrucMovimenti> listImportiMovimenti = new List<GridStrucMovimenti>();
                        // Receives the grouped chapter amounts for one detail at a time and is
                        // replaced on each grouping call.
                        List<ImportiPerCapitolo> listCapitoli = new List<ImportiPerCapitolo>();

                        #region inizio aggiCaricamento
                        //si leggono i suoi dettagli nuovi
                        sstrCampi = "DettaglioAccertamentiImpegni.*, LinkEserciziAccimp.IdDettAccimpPrec, AccertamentiImpegni.TipoMovimento, " +
                                    "IdPianoContiFinCompetenzaMov, IdPianoContiFinPercentualeCassa, IdPianoContiFinIva, IdPianoContiFinSpese";
                        // Selects the current-year details linked through LinkEserciziAccimp to
                        // this header id for the open year.
                        sstrWhere = "IdAccimpNew = " + rigaAccImp["IdAccimp"] + " And EsercizioNew = " + _esercizio;
                        // The inner joins keep only details that have a link row, a header row and
                        // a PianoContiEsercizioAccImp row. They add the link's previous-detail id,
                        // the header's TipoMovimento and the four chapter ids to each detail.
                        DataTable dtImportiPrecDettagliNuovi = _dataInterface.returnData(sstrCampi, "DettaglioAccertamentiImpegni " +
                                                          "Inner Join LinkEserciziAccimp On LinkEserciziAccimp.IdDettAccimpNew = DettaglioAccertamentiImpegni.IdDettAccImp " +
                                                          "Inner Join AccertamentiImpegni On DettaglioAccertamentiImpegni.IdAccImp = AccertamentiImpegni.IdAccImp " +
                                                          "Inner Join PianoContiEsercizioAccImp On DettaglioAccertamentiImpegni.IdDettAccImp = PianoContiEsercizioAccImp.IdDettAccImp",
                                                          sstrWhere, "");

                        // Each linked detail is realigned on its own. The continue statement
                        // further down moves straight to the next detail in this loop.
                        foreach (DataRow rigaDNew in dtImportiPrecDettagliNuovi.Rows)
                        {
                            //leggo il precedente esercizio
                            DataTable dtImportiPrecDettaglioPrec = _dataInterface.returnData("DettaglioAccertamentiImpegni.*", "DettaglioAccertamentiImpegni",
                                                    "DettaglioAccertamentiImpegni.IdDettAccimp = " + rigaDNew["IdDettAccimpPrec"], "");
                            // The previous-year detail is read by the linked id, and a missing row
                            // throws. Just below, TipoMovimento "A" maps to "E" and anything else
                            // maps to "U". This letter is the mastro prefix used to find residui
                            // chapters and summary rows.
                            DataRow rigaImpPDPrec = dtImportiPrecDettaglioPrec.Rows[0];


                            //setto i valori di rimanenza dell'esercizio precedente con quelli dbl' precedente
                            //Se i valori del precedente già si riferiscono a uno storno supplementare gli eventuali residui
                            //storni supplementari sul nuovo esercizio andranno riportati al valore e non aggiunti, in quanto il
                            //calcolo della lettura degli importi non ha al sottrazione con i residui del precedente esercizio
                            string tipoMovimento = rigaDNew["TipoMovimento"].ToString().Trim() == "A" ? "E" : "U";
                            // The new amounts are the previous year's remainders, so each detail
                            // is reset to exactly what was carried over rather than increased.
                            competenza = Convert.ToDecimal(rigaImpPDPrec["RimanenzaCompetenza"]);
                            percentualeCassa = Convert.ToDecimal(rigaImpPDPrec["RimanenzaPercentuale"]);
                            iva = Convert.ToDecimal(rigaImpPDPrec["RimanenzaIva"]);
                            spese = Convert.ToDecimal(rigaImpPDPrec["RimanenzaSpese"]);
                            // Each new remainder is the previous remainder minus what has already
                            // been consumed in the new year, that is, the amount minus its
                            // remainder. For example, a previous RimanenzaCompetenza of 400, a new
                            // Competenza of 500 and a new RimanenzaCompetenza of 300 give 400 -
                            // (500 - 300) = 200.
                            rimCompetenza = Convert.ToDecimal(rigaImpPDPrec["RimanenzaCompetenza"]) - 
                                         (Convert.ToDecimal(rigaDNew["Competenza"]) - 
                                         Convert.ToDecimal(rigaDNew["RimanenzaCompetenza"]));
                            rimPercentualeCassa = Convert.ToDecimal(rigaImpPDPrec["RimanenzaPercentuale"]) -
                                         (Convert.ToDecimal(rigaDNew["PercentualeCassa"]) - 
                                         Convert.ToDecimal(rigaDNew["RimanenzaPercentuale"]));
                            rimIva = Convert.ToDecimal(rigaImpPDPrec["RimanenzaIva"]) -
                                         (Convert.ToDecimal(rigaDNew["Iva"]) - Convert.ToDecimal(rigaDNew["RimanenzaIva"]));
                            rimSpese = Convert.ToDecimal(rigaImpPDPrec["RimanenzaSpese"]) -
                                         (Convert.ToDecimal(rigaDNew["Spese"]) - 
                                         Convert.ToDecimal(rigaDNew["RimanenzaSpese"]));

                            // The detail is realigned only if none of the new remainders would be
                            // negative and at least one carried amount is non-negative. Otherwise
                            // it is skipped entirely, with no update, no chapter adjustment and no
                            // header check.
                            if((competenza >= 0 || percentualeCassa >= 0 || iva >= 0 || spese >= 0) && 
                               (rimCompetenza >=0 && rimPercentualeCassa >=0 && rimIva >=0 && rimSpese >=0))
                            { 
                                //si eliminano i residui non più corretti
                                totale = competenza + percentualeCassa + iva + spese;

                                // Filled below in both branches, after the zero-total deletions or
                                // after the updates, and then used for the residui adjustment.
                                GridStrucMovimenti dettGrid;

                                //si controlla se il dettaglio nuovo è divenuto zero mentre al precedente esercizio vi erano importi
                                if (totale == 0)
                                {
                                    //se così si elimina il dettaglio dal nuovo esercizio e si eliminano anche altri records creati all'inizio
                                    //nel nuovo esercizio, legati alla riconciliazione del Pcc e alla compilazione della tabella DatiStampaMovimenti
                                    DataTable dtMovStorno = _dataInterface.returnData("*", "DettaglioAccertamentiImpegniStorno",
                                    "IdDettAccImp = " + rigaDNew["IdDettAccImp"], "");

                                    // Together with the storno lookup above, this tells whether
                                    // the new-year detail is already referenced by a reversal or
                                    // payment record.
                                    DataTable dtMovReversale = _dataInterface.returnData("*", "DettaglioReversaliMandati",
                                    "IdDettAccImp = " + rigaDNew["IdDettAccImp"], "");

                                    // The detail is deleted only when nothing references it. The
                                    // chapter mapping for this year and entity goes first, then
                                    // the link row, then the detail itself; each failed step
                                    // throws before the next one runs.
                                    if (dtMovStorno.Rows.Count == 0 && dtMovReversale.Rows.Count == 0)
                                    {
                                        xmlDoc = new XDocument(new XElement("row", new XElement("table1",
                                                                  new XAttribute("name", "PianoContiEsercizioAccImp"),
                                                                  new XAttribute("action", ""),
                                                                  new XAttribute("value", "Delete From PianoContiEsercizioAccImp Where IdDettAccImp = " +
                                                                  rigaDNew["IdDettAccImp"] + " And Esercizio = " + _esercizio + " And IdEnte = " + _idEnte))));
                                        // ModifyTable reports failure by returning false, and this
                                        // turns that into an exception so the remaining deletions
                                        // are not attempted.
                                        if (!_dataInterface.ModifyTable(xmlDoc, UserId, "PianoContiEsercizioAccImp", true))
                                        {
                                            throw new Exception("Errore nella fase di aggiornamento della tabella PianoContiEsercizioAccImp (nuovo esercizio)");
                                        }

                                        // The link row is removed by its new-side detail id and
                                        // year, so the previous-year detail row itself is kept.
                                        xmlDoc = new XDocument(new XElement("row", new XElement("table1",
                                                                  new XAttribute("name", "LinkEserciziAccimp"),
                                                                  new XAttribute("action", ""),
                                                                  new XAttribute("value", "Delete From LinkEserciziAccimp Where IdDettAccImpNew = " +
                                                                  rigaDNew["IdDettAccImp"] + " And EsercizioNew = " + _esercizio))));
                                        if (!_dataInterface.ModifyTable(xmlDoc, UserId, "LinkEserciziAccimp", true))
                                        {
                                            throw new Exception("Errore nella fase di aggiornamento della tabella LinkEserciziAccimp");
                                        }

                                        // The detail row is deleted last, after the rows that
                                        // point to it.
                                        xmlDoc = new XDocument(new XElement("row", new XElement("table1",
                                                                  new XAttribute("name", "DettaglioAccertamentiImpegni"),
                                                                  new XAttribute("action", ""),
                                                                  new XAttribute("value", "Delete From DettaglioAccertamentiImpegni Where IdDettAccImp = " +
                                                                  rigaDNew["IdDettAccImp"]))));
                                        if (!_dataInterface.ModifyTable(xmlDoc, UserId, "DettaglioAccertamentiImpegni", true))
                                        {
                                            throw new Exception("Errore nella fase di eliminazione record sul dettaglio accertamenti/impegni (nuovo esercizio)");
                                        }
                                    }
                                    else
                                    {
                                        // se per l'elemento nuovo esistono storni o reversali nuovi significa che l'elemento
                                        // esiste nell'entità economica e non va toccato.
                                        continue;
                                    }
                                }
                                else
                                {
                                    //se il totale non è zero si aggiornano i valori
                                    xmlDoc = new XDocument(new XElement("row", new XElement("table1",
                                                              new XAttribute("name", "DettaglioAccertamentiImpegni"),
                                                              new XAttribute("action", ""),
                                                              new XAttribute("value", "Update DettaglioAccertamentiImpegni Set Competenza = " +
                                                              util.normalize(competenza.ToString(), "float") + ", PercentualeCassa = " +
                                                              util.normalize(percentualeCassa.ToString(), "float") + ", Iva = " +
                                                              util.normalize(iva.ToString(), "float") + ", Spese = " +
                                                              util.normalize(spese.ToString(), "float") + ", Totale = " +
                                                              util.normalize(totale.ToString(), "float") + ", RimanenzaCompetenza = " +
                                                              util.normalize(rimCompetenza.ToString(), "float") + ", RimanenzaPercentuale = " +
                                                              util.normalize(rimPercentualeCassa.ToString(), "float") + ", RimanenzaIva = " +
                                                              util.normalize(rimIva.ToString(), "float") + ", RimanenzaSpese = " +
                                                              util.normalize(rimSpese.ToString(), "float") + " Where IdDettAccImp = " +
                                                              rigaDNew["IdDettAccImp"]))));
                                    // All nine amount and remainder columns are written in one
                                    // statement, keyed only by the detail id.
                                    if (!_dataInterface.ModifyTable(xmlDoc, _userId, "DettaglioAccertamentiImpegni", true))
                                    {
                                        throw new Exception("Errore nella fase di aggiornamento del dettaglio accertamenti/impegni (nuovo esercizio)");
                                    }

                                    //e i riferimenti ai capitoli finanziari
                                    //traduco i cod.id dei capitoli sui dettagli nella struttura griglia movimenti  
                                    string idPCCFinCompetenzaMov = "";
                                    string idPCCFinPercentualeCassa = "";
                                    string idPCCFinIva = "";
                                    string idPCCFinSpese = "";

                                    // The competenza chapter id is always kept at first. The other
                                    // three ids are kept only when their amount is positive;
                                    // otherwise they are sent as empty text.
                                    idPCCFinCompetenzaMov = rigaDNew["IdPianoContiFinCompetenzaMov"].ToString();
                                    if (percentualeCassa > 0)
                                        idPCCFinPercentualeCassa = rigaDNew["IdPianoContiFinPercentualeCassa"].ToString();
                                    if (iva > 0)
                                        idPCCFinIva = rigaDNew["IdPianoContiFinIva"].ToString();
                                    if (spese > 0)
                                        idPCCFinSpese = rigaDNew["IdPianoContiFinSpese"].ToString();

                                    // Because idPCCFinSpese is filled only when spese > 0, this
                                    // condition is met when competenza and spese are both zero and
                                    // percentuale cassa or IVA is positive. In that case the
                                    // competenza chapter id is cleared. For example, competenza 0,
                                    // iva 22 and spese 0 leave only the IVA chapter.
                                    if (competenza == 0 && spese == 0 &&
                                      (!(string.IsNullOrEmpty(idPCCFinPercentualeCassa) && string.IsNullOrEmpty(idPCCFinIva)) ||
                                         !string.IsNullOrEmpty(idPCCFinSpese)))
                                        idPCCFinCompetenzaMov = "";

                                    // Rewrites all four chapter references of the mapping row,
                                    // keyed only by the detail id with no year filter.
                                    xmlDoc = new XDocument(new XElement("row", new XElement("table1",
                                              new XAttribute("name", "PianoContiEsercizioAccImp"),
                                              new XAttribute("action", ""),
                                              new XAttribute("value", "Update PianoContiEsercizioAccImp Set IdPianoContiFinCompetenzaMov = " +
                                              util.normalize(idPCCFinCompetenzaMov, "int32ID") +
                                              ", IdPianoContiFinPercentualeCassa = " + util.normalize(idPCCFinPercentualeCassa, "int32ID") +
                                              ", IdPianoContiFinIva = " + util.normalize(idPCCFinIva, "int32ID") +
                                              ", IdPianoContiFinSpese = " + util.normalize(idPCCFinSpese, "int32ID") +
                                              " Where IdDettAccImp = " + rigaDNew["IdDettAccImp"]))));

                                    if (!_dataInterface.ModifyTable(xmlDoc, _userId, "PianoContiEsercizioAccImp", true))
                                    {
                                        throw new Exception("Errore nella fase di aggiornamento della tabella rif. capitoli (record di dettaglio)");
                                    }
                                }

                                //Successivamente si verifica se la voce di bilancio a cui si associa il dettaglio
                                // aveva in precedenza residui, in caso negativo si rimuove il record creato ad inizio esercizio
                                dettGrid = new GridStrucMovimenti();
                                // Chapter codes come from the ids in rigaDNew, which was read
                                // before the updates above, so an id cleared there is still used
                                // here. A null id gives an empty code, and an id with no
                                // PianoContiFin row throws.
                                dettGrid.CompetenzaCapitolo = rigaDNew["IdPianoContiFinCompetenzaMov"] == DBNull.Value ? "" : _dataInterface.returnData("Codice", "PianoContiFin",
                                                            "IdPianoContiFin = " + rigaDNew["IdPianoContiFinCompetenzaMov"], "").Rows[0]["Codice"].ToString();
                                // Each grid amount is what the new year loaded minus what the
                                // previous year left. For example, 500 - 400 = 100 is later taken
                                // off the residui of that chapter; a negative difference adds back
                                // instead.
                                dettGrid.Competenza = Convert.ToDecimal(rigaDNew["Competenza"]) - Convert.ToDecimal(rigaImpPDPrec["RimanenzaCompetenza"]);
                                dettGrid.IvaCapitolo = rigaDNew["IdPianoContiFinIva"] == DBNull.Value ? "" : _dataInterface.returnData("Codice", "PianoContiFin",
                                                            "IdPianoContiFin = " + rigaDNew["IdPianoContiFinIva"], "").Rows[0]["Codice"].ToString();
                                dettGrid.Iva = Convert.ToDecimal(rigaDNew["Iva"]) - Convert.ToDecimal(rigaImpPDPrec["RimanenzaIva"]);
                                dettGrid.PercentualeCapitolo = rigaDNew["IdPianoContiFinPercentualeCassa"] == DBNull.Value ? "" : _dataInterface.returnData("Codice", "PianoContiFin",
                                                            "IdPianoContiFin = " + rigaDNew["IdPianoContiFinPercentualeCassa"], "").Rows[0]["Codice"].ToString();
                                dettGrid.Percentuale = Convert.ToDecimal(rigaDNew["PercentualeCassa"]) - Convert.ToDecimal(rigaImpPDPrec["RimanenzaPercentuale"]);
                                dettGrid.SpeseCapitolo = rigaDNew["IdPianoContiFinSpese"] == DBNull.Value ? "" : _dataInterface.returnData("Codice", "PianoContiFin",
                                                            "IdPianoContiFin = " + rigaDNew["IdPianoContiFinSpese"], "").Rows[0]["Codice"].ToString();
                                dettGrid.Spese = Convert.ToDecimal(rigaDNew["Spese"]) - Convert.ToDecimal(rigaImpPDPrec["RimanenzaSpese"]);

                                // The list holds only this detail's amounts when it is grouped,
                                // because it is cleared right after each grouping.
                                listImportiMovimenti.Add(dettGrid);

                                //si controllano se i dettagli dei movimenti apparteneva ad un unico movimento sull'entità precedente
                                //(caso di impegni scaglionati) e dopo l'allineamento tale movimento è rimasto senza dettagli (i dettagli
                                //che sono rimasti sono stati effettuati su un esercizio successivo) allora si provvede a eliminare il record
                                //di testata sulla tabella AccertamentiImpegni e il dettaglio creato su DatiStampaMovimenti. In questo caso
                                //infatti non sarà necessario aggiornare le tabelle dei patrimoni (stato patrimonio e conto economico) perchè si
                                //tratta di un movimento di competenza esterna
                                DataTable dtElencoDettAlCaricamento = _dataInterface.returnData("*", "DettaglioAccertamentiImpegni", "IdAccImp = " + rigaDNew["IdAccimp"], "");
                                // An empty result means the header no longer has any details,
                                // usually because the zero-total branch has just deleted the last
                                // one. Its print-data rows are removed before the header itself.
                                if (dtElencoDettAlCaricamento.Rows.Count == 0)
                                {                
                                    //se il caso, si elimina la testata di accertamenti/impegni
                                    xmlDoc = new XDocument(new XElement("row", new XElement("table1",
                                                                new XAttribute("name", "DatiStampaMovimenti"),
                                                                new XAttribute("action", ""),
                                                                new XAttribute("value", "Delete From DatiStampaMovimenti Where IdAccImp = " + rigaDNew["IdAccimp"]))));
                                    // Any failure here throws before the header deletion, so the
                                    // header is never removed while its print rows remain.
                                    if(!_dataInterface.ModifyTable(xmlDoc, UserId, "DatiStampaMovimenti", true))
                                    {
                                        throw new Exception("Errore nella fase di eliminazione record sulla tabella DatiStampaMovimenti (nuovo esercizio)");
                                    }

                                    // Removes the header by the detail's own IdAccimp, which can
                                    // differ from the earlier-year header id in the outer loop.
                                    xmlDoc = new XDocument(new XElement("row", new XElement("table1",
                                                                new XAttribute("name", "AccertamentiImpegni"),
                                                                new XAttribute("action", ""),
                                                                new XAttribute("value", "Delete From AccertamentiImpegni Where IdAccImp = " + rigaDNew["IdAccimp"]))));
                                    if (!_dataInterface.ModifyTable(xmlDoc, UserId, "AccertamentiImpegni", true))
                                    {
                                        throw new Exception("Errore nella fase di eliminazione record sulla tabella AccertamentiImpegni (nuovo esercizio)");
                                    }
                                }

                                //si passa alla restrizione degli importi per poterli caricare singolarmente sui capitoli dei residui
                                listCapitoli = GroupingCapitoliGridMovimenti(listImportiMovimenti);
                                // Clearing keeps the next detail's grouping from including these
                                // amounts again.
                                listImportiMovimenti.Clear();
                                // Each chapter amount lowers both InizialeResidui and
                                // StanziatoResiduiDef by the same value, so the two columns stay
                                // in step.
                                foreach(ImportiPerCapitolo importo in listCapitoli)
                                { 
                                    //s écosì si scarica il vecchio e si aggiorna il nuovo caricamento
                                    xmlDoc = new XDocument(new XElement("row", new XElement("table1",
                                                new XAttribute("name", "DatiContabiliFin"),
                                                new XAttribute("action", ""),
                                                new XAttribute("value", "Update DatiContabiliFin set InizialeResidui = InizialeResidui - " +
                                                    util.normalize(importo.Importo.ToString(), "float") + ",StanziatoResiduiDef = StanziatoResiduiDef - " +
                                                    util.normalize(importo.Importo.ToString(), "float") + " from DatiContabiliFin inner join PianoContiFin " +
                                                    "on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin  where rtrim(PianoContiFin.mastro) + " +
                                                    "PianoContiFin.codice = '" + tipoMovimento + LetteraleSql(importo.CodCapitolo) + "' and PianoContiFin.Esercizio = " +
                                                    _esercizio + " and PianoContiFin.IdEnte = " + _idEnte + " and DatiContabiliFin.Esercizio = " +
                                                    _esercizio + " and DatiContabiliFin.Mese = " + _mese))));
                                    // The chapter is matched by its trimmed mastro followed by its
                                    // code, for example "E" plus "101" gives "E101". The match is
                                    // limited to the open year, this entity and the open month
                                    // only.
                                    if (!_dataInterface.ModifyTable(xmlDoc, UserId, "DatiContabiliFin", true))
                                    {
                                        throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiContabiliFin)");
                                    }

                                    // The summary row for the same mastro and month drops by each
                                    // chapter amount in turn. Its total change therefore equals
                                    // the sum over all chapters of this detail.
                                    xmlDoc = new XDocument(new XElement("row", new XElement("table1",
                                                new XAttribute("name", "DatiRiepilogoFin"),
                                                new XAttribute("action", ""),
                                                new XAttribute("value", "Update DatiRiepilogoFin set InizialeResidui = InizialeResidui - " +
                                                    util.normalize(importo.Importo.ToString(), "float") + ",StanziatoResiduiDef = StanziatoResiduiDef - " +
                                                    util.normalize(importo.Importo.ToString(), "float") + " from DatiRiepilogoFin " +
                                                    "where DatiRiepilogoFin.Esercizio = " + _esercizio + " and DatiRiepilogoFin.IdEnte = " + _idEnte + 
                                                    " and DatiRiepilogoFin.Mese = " + _mese + " and DatiRiepilogoFin.Mastro = '" + tipoMovimento + "'"))));
                                    if (!_dataInterface.ModifyTable(xmlDoc, UserId, "DatiRiepilogoFin ", true))
                                    {
                                        throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiRiepilogoFin)");
                                    }
                                }
                            }
                        }

                        #endregion
                    }

                    //se arrivo qui sono a fine elaborazione
                    xmlDoc = new XDocument(new XElement("row", new XElement("table1",
                                             new XAttribute("name", "PianoContiFin"),
                                             new XAttribute("action", ""),
                                             new XAttribute("value", "Select * From PianoContiFin Where IdPianoContiFin = 0"))));
                    // Runs after every flagged header has been processed, and its result is
                    // checked like the writes above. A false result is reported as a final update
                    // error.
                    if (!_dataInterface.ModifyTable(xmlDoc, UserId, "PianoContiFin", false))
                    {
                        throw new Exception("Errore nell'aggiornamento finale del movimento");
                    }
                }
                else
                {
                    // With nothing to realign, the only remaining action is to release the lock
                    // taken at the start.
                    _dataInterface.ModifyTable(xmlDoc, _userId, "UnlocX", false);
                }

            }
            catch (Exception e)
            {
                // The lock is released only if it was acquired, so a failed lock request or a
                // failed validation does not trigger a release.
                if (lockSet)
                    _dataInterface.ModifyTable(xmlDoc, _userId, "UnlocX", false);

                // Only the message of the original error is kept, inside the fixed prefix. The
                // original exception is not attached, so its type and stack trace are lost to
                // callers.
                throw new Exception("Errore nella fase di allineamento esercizi, dettaglio dell'errore: " + e.Message);
            }
        }
    }
}
