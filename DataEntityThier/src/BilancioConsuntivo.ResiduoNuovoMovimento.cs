/*
 * Carries one previous-year revenue or expense movement into the next year, then adds the grid
 * amounts to that year's residual totals. The movement is the next year's header and detail rows,
 * their chart-of-accounts links and a link record between the two years, all stored through
 * `_dataInterface`. Previous-year rows are read first, outside the lock. Every write then runs
 * inside a lock taken on "LocXBilancio", and any failure there sends "UnlocX" before the error is
 * rethrown. Each insert's generated key is read back from `_dataInterface.DictInt`, so an insert
 * must be read back before the next `ModifyTable` call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataAccessTier;
using System.Data;
using System.Xml.Linq;

namespace DataEntityThier
{
    public partial class BilancioConsuntivo
    {
        #region Allineamento Residui
        /// <summary>
        /// `seVerifica` true, or `idMovEserPrec` 0, runs only the chapter check and writes nothing.
        /// Otherwise the movement with that id is carried to `_esercizio + 1`. `gridStrutturaMov`
        /// must have the columns CompetenzaCapitoli, Competenza, IvaCapitoli, Iva,
        /// PercentualeCapitoli, PercentualeCassa, SpeseCapitoli and Spese. `ultimoMeseAperto` must
        /// parse as an integer and selects the month rows that the residual updates change.
        /// </summary>
        private void CheckAllineamentoResiduoMovimentoNewMov(int idMovEserPrec, DataGridView gridStrutturaMov, bool seVerifica, string ultimoMeseAperto)
        {
            // Becomes true only after the lock call succeeds. The inner catch reads it to decide
            // whether "UnlocX" must be sent.
            bool seLock = false;
            // Still null when it is passed to the lock call. It is then rebuilt for each write, so
            // the unlock in the catch receives whichever document was built last.
            XDocument xDoc = null;

            try
            {
                // Runs in both modes and before any lock is taken. An exception here reaches the
                // outer catch with nothing written.
                AllinearesiduiCheckCapitoliBilancio(gridStrutturaMov);

                if (!seVerifica && idMovEserPrec != 0)
                {
                    DataTable dtMovimentoAnnoPrec = _dataInterface.returnData("AccertamentiImpegni.*", "AccertamentiImpegni", "IdAccimp = " + idMovEserPrec, "");
                    // The inner join with PianoContiEsercizioAccImp keeps only detail rows that
                    // have a chart-of-accounts link row. The four left joins add the account
                    // codes, which are null where a link id is null, so the codes can be looked up
                    // again in the next year.
                    DataTable dtDettaglioMovAnnoPrec = _dataInterface.returnData("DettaglioAccertamentiImpegni.*, IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli", "DettaglioAccertamentiImpegni Inner Join PianoContiEsercizioAccImp On DettaglioAccertamentiImpegni.IdDettAccImp = PianoContiEsercizioAccImp.IdDettAccImp Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinSpese", "IdAccimp = " + idMovEserPrec, "");

                    // Both tables must have rows. An empty detail set is refused here, so a header
                    // is never copied without its details.
                    if (dtMovimentoAnnoPrec.Rows.Count == 0 | dtDettaglioMovAnnoPrec.Rows.Count == 0) throw new Exception("Dati movimento da riallineare non presenti");

                    // A trimmed TipoMovimento of "A" gives mastro "E"; any other value, including
                    // empty, gives "U". The mastro narrows every account lookup and residual
                    // update below.
                    string mastro = dtMovimentoAnnoPrec.Rows[0]["TipoMovimento"].ToString().Trim() == "A" ? "E" : "U";

                    // Called before the lock, like the chapter check, so a failure here leaves
                    // nothing to release.
                    AllinearesiduiCheckDatiAggiunitivi(idMovEserPrec);

                    List<GridStrucMovimenti> elencoCapitoli = new List<GridStrucMovimenti>();
                    List<ImportiPerCapitolo> importiPerCodice;

                    try
                    {
                        // Takes the processing lock before any insert. seLock is set only once the
                        // lock is held, so the catch releases it only when this call took it. If
                        // the lock is refused, nothing is written and the "Impossibile riservare"
                        // exception is raised.
                        if (_dataInterface.ModifyTable(xDoc, _userId, "LocXBilancio", false))
                        {
                            seLock = true;
                            // Copies the header row in SQL. The supplier id is replaced by the
                            // next year's supplier of the same entity whose CodiceRicerca matches
                            // the old one. A null supplier is written as -1, which makes the inner
                            // subquery return no row, so the new supplier comes out null. With
                            // `_esercizio` 2023, the new header gets 2024 in its last column.
                            xDoc = new XDocument(new XElement("row",
                            new XElement("table1",
                            new XAttribute("name", "AccertamentiImpegni"), new XAttribute("action", "insertSQL"), new XAttribute("primarykeyname", "IdAccImp"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes")
                            , new XAttribute("value", "Insert into AccertamentiImpegni Select Esercizio,TipoMovimento,Numero,IdEnte,DataEmissione,DataRiaccReimp,(Select IdFornCorrisp from FornitoriCorrispondenti TF where Tf.Esercizio = " + (_esercizio + 1) + " and TF.IdEnte = " + _idEnte +
                                                      " and CodiceRicerca = (Select CodiceRicerca from FornitoriCorrispondenti where  FornitoriCorrispondenti.IdFornCorrisp = " +
                                                      ((dtMovimentoAnnoPrec.Rows[0]["IdFornCorrisp"]) == DBNull.Value ? "-1" : dtMovimentoAnnoPrec.Rows[0]["IdFornCorrisp"].ToString()) +
                                                      ")),SeChiuso,SeAttivoContabIscritti,null," + (_esercizio + 1) + " From AccertamentiImpegni where IdAccImp = " + idMovEserPrec)
                                                      )));

                            if (!_dataInterface.ModifyTable(xDoc, UserId, "AccertamentiImpegni", true))
                            {
                                throw new Exception("Errore nella fase di inserimento del corrispondente Accertamento/Impegno (record di testa) per l'esercizio " + (_esercizio + 1));
                            }

                            // The generated key of the insert is stored under the element name
                            // "table1". If no entry matches, FirstOrDefault gives 0, and the
                            // detail rows would point at header 0.
                            int idMovimentoAnnoSucc = _dataInterface.DictInt.FirstOrDefault(x => x.Key.ToLower() == "table1".ToLower()).Value;

                            // Each previous-year detail becomes one new detail, one
                            // chart-of-accounts link row and one link row between the years, in
                            // that order. The later inserts need the key produced by the one
                            // before.
                            foreach (DataRow anno2006Row in dtDettaglioMovAnnoPrec.Rows)
                            {
                                // Copies the detail under the new header id. The resolution number
                                // is mapped to the next year's entry with the same CodiceDelibera
                                // (-1 when absent, giving null), and one column is written as
                                // null.
                                xDoc = new XDocument(new XElement("row",
                                    new XElement("table1",
                                    new XAttribute("name", "DettaglioAccertamentiImpegni"), new XAttribute("action", "insertSQL"), new XAttribute("primarykeyname", "IdDettAccImp"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes")
                                    , new XAttribute("value", "Insert into DettaglioAccertamentiImpegni Select " + idMovimentoAnnoSucc + ",(Select Id from TabellaCodificaDelibere TF where Tf.Esercizio = " + (_esercizio + 1) + " and TF.IdEnte = " + _idEnte +
                                                              " and CodiceDelibera = (Select CodiceDelibera from TabellaCodificaDelibere where  TabellaCodificaDelibere.Id = " +
                                                              ((anno2006Row["IdCodificaDelibera"] == DBNull.Value) ? "-1" : anno2006Row["IdCodificaDelibera"].ToString()) +
                                                              ")),DataDelibera,NumeroDelibera,Contratto,null,Causale,Competenza,PercentualeCassa,Iva,Spese,Totale,AliquotaPercentualeIva,AliquotaPercentualeCassa, AliquotaPercentualeRitenutaFiscale,AliquotaPercentualeRitenutaPrevidenziale,DummyRaiProg,RimanenzaCompetenza,RimanenzaPercentuale,RimanenzaIva,RimanenzaSpese From DettaglioAccertamentiImpegni where IdDettAccImp = " + anno2006Row["IdDettAccImp"])
                                                      )));

                                if (!_dataInterface.ModifyTable(xDoc, UserId, "DettaglioAccertamentiImpegni", true))
                                {
                                    throw new Exception("Errore nella fase di inserimento del corrispondente Accertamento/Impegno (record di dettaglio) per l'esercizio " + (_esercizio + 1));
                                }

                                // The new detail key is needed by both the link row and the
                                // year-to-year link below, so it must be read before the next
                                // `ModifyTable` call replaces the dictionary content.
                                int idDettAccImpAnno2 = _dataInterface.DictInt.FirstOrDefault(x => x.Key.ToLower() == "table1".ToLower()).Value;

                                DataTable dtFinCompetenzaMov = new DataTable();
                                DataTable dtFinPercentualeCassa = new DataTable();
                                DataTable dtFinIva = new DataTable();
                                DataTable dtFinSpese = new DataTable();


                                // Stays empty when the old detail has no link for that amount
                                // type. An empty string is what `util.normalize` receives for a
                                // missing link.
                                string idPianoContiFinCompetenzaMov = "";
                                string idPianoContiFinPercentualeCassa = "";
                                string idPianoContiFinIva = "";
                                string idPianoContiFinSpese = "";

                                // Looks up the account with the same code in the next year, same
                                // mastro and entity. If the code does not exist there, Rows[0]
                                // throws. The inner catch then releases the lock, and rows already
                                // inserted are not removed by this method.
                                if (anno2006Row["IdpianoContiFinCompetenzaMov"].ToString() != "")
                                {
                                    dtFinCompetenzaMov = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin", "Esercizio = " + (_esercizio + 1) + " And Mastro = " + "'" + mastro + "'" + " And codice = " + "'" + EscapeSqlLiteral(anno2006Row["CompetenzaCapitoli"].ToString()) + "'" + " And IdEnte = " + _idEnte, "");
                                    idPianoContiFinCompetenzaMov = dtFinCompetenzaMov.Rows[0]["IdPianoContiFin"].ToString().Trim();
                                }

                                // Same next-year lookup for the cash-percentage account. A missing
                                // code throws at Rows[0] in the same way.
                                if (anno2006Row["IdPianoContiFinPercentualeCassa"].ToString() != "")
                                {
                                    dtFinPercentualeCassa = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin", "Esercizio = " + (_esercizio + 1) + " And Mastro = " + "'" + mastro + "'" + " And codice = " + "'" + EscapeSqlLiteral(anno2006Row["PercentualeCapitoli"].ToString()) + "'" + " And IdEnte = " + _idEnte, "");
                                    idPianoContiFinPercentualeCassa = dtFinPercentualeCassa.Rows[0]["IdPianoContiFin"].ToString().Trim();
                                }

                                // Same lookup for the VAT account.
                                if (anno2006Row["IdpianoContiFinIva"].ToString() != "")
                                {
                                    dtFinIva = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin", "Esercizio = " + (_esercizio + 1) + " And Mastro = " + "'" + mastro + "'" + " And codice = " + "'" + EscapeSqlLiteral(anno2006Row["IvaCapitoli"].ToString()) + "'" + " And IdEnte = " + _idEnte, "");
                                    idPianoContiFinIva = dtFinIva.Rows[0]["IdPianoContiFin"].ToString().Trim();
                                }

                                // Same lookup for the expenses account.
                                if (anno2006Row["IdPianoContiFinSpese"].ToString() != "")
                                {
                                    dtFinSpese = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin", "Esercizio = " + (_esercizio + 1) + " And Mastro = " + "'" + mastro + "'" + " And codice = " + "'" + EscapeSqlLiteral(anno2006Row["SpeseCapitoli"].ToString()) + "'" + " And IdEnte = " + _idEnte, "");
                                    idPianoContiFinSpese = dtFinSpese.Rows[0]["IdPianoContiFin"].ToString().Trim();
                                }

                                // Column order is new detail id, next year, the four account ids
                                // (competenza, percentuale cassa, iva, spese), then the entity.
                                xDoc = new XDocument(new XElement("row",
                                    new XElement("table1",
                                    new XAttribute("name", "PianoContiEsercizioAccImp"), new XAttribute("action", ""), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes")
                                    , new XAttribute("value", "Insert into PianoContiEsercizioAccImp VALUES (" +
                                                          idDettAccImpAnno2 + ", " + (_esercizio + 1) + ", " +
                                                          util.normalize(idPianoContiFinCompetenzaMov, "int32ID") + ", " +
                                                          util.normalize(idPianoContiFinPercentualeCassa, "int32ID") + ", " +
                                                          util.normalize(idPianoContiFinIva, "int32ID") + ", " +
                                                          util.normalize(idPianoContiFinSpese, "int32ID") + ", " +
                                                          _idEnte + ")")
                                                      )));

                                if (!_dataInterface.ModifyTable(xDoc, UserId, "PianoContiEsercizioAccImp", true))
                                {
                                    throw new Exception("Errore nella fase di inserimento nella tabella rif. capitoli (record di dettaglio) per l'esercizio " + (_esercizio + 1));
                                }

                                // Records the carry-over as old year, new year, old header, new
                                // header, old detail, new detail, so each new detail can be traced
                                // back to its source.
                                xDoc = new XDocument(new XElement("row",
                                    new XElement("table1",
                                    new XAttribute("name", "LinkEserciziAccimp"), new XAttribute("action", ""), new XAttribute("primarykeyname", "IdLinkEserciziAccImp"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes")
                                    , new XAttribute("value", "Insert into LinkEserciziAccimp VALUES (" +
                                                          _esercizio + ", " +
                                                          (_esercizio + 1) + ", " +
                                                          idMovEserPrec + ", " +
                                                          idMovimentoAnnoSucc + ", " +
                                                          anno2006Row["IdDettAccImp"] + ", " +
                                                          idDettAccImpAnno2 + ")")
                                                      )));

                                if (!_dataInterface.ModifyTable(xDoc, UserId, "LinkEserciziAccimp", true))
                                {
                                    throw new Exception("Errore nella fase di inserimento nella tabella di raccordo (LinkEserciziAccimp) tra i due esercizi");
                                }
                            }

                            // The grid is read only after all inserts succeed. A null cell value
                            // makes ToString throw, which also goes through the unlock path.
                            foreach (DataGridViewRow row in gridStrutturaMov.Rows)
                            {
                                GridStrucMovimenti nuovoCapitolo = new GridStrucMovimenti();
                                nuovoCapitolo.CompetenzaCapitolo = row.Cells["CompetenzaCapitoli"].Value.ToString().Trim();
                                nuovoCapitolo.Competenza = Convert.ToDecimal(row.Cells["Competenza"].Value);
                                nuovoCapitolo.IvaCapitolo = row.Cells["IvaCapitoli"].Value.ToString().Trim();
                                nuovoCapitolo.Iva = Convert.ToDecimal(row.Cells["Iva"].Value);
                                nuovoCapitolo.PercentualeCapitolo = row.Cells["PercentualeCapitoli"].Value.ToString().Trim();
                                nuovoCapitolo.Percentuale = Convert.ToDecimal(row.Cells["PercentualeCassa"].Value);
                                nuovoCapitolo.SpeseCapitolo = row.Cells["SpeseCapitoli"].Value.ToString().Trim();
                                nuovoCapitolo.Spese = Convert.ToDecimal(row.Cells["Spese"].Value);

                                elencoCapitoli.Add(nuovoCapitolo);
                            }

                            // The grouping result drives the residual updates: each entry carries
                            // one CodCapitolo and one Importo.
                            importiPerCodice = GroupingCapitoliGridMovimenti(elencoCapitoli);

                            foreach (ImportiPerCapitolo riga in importiPerCodice)
                            {
                                // Adds Importo to both InizialeResidui and StanziatoResiduiDef of
                                // the account whose trimmed mastro joined with its code equals
                                // mastro plus CodCapitolo. Example: mastro "U" and CodCapitolo
                                // "1.01" match only rows with the key 'U1.01' in the next year and
                                // the given month. A non-numeric `ultimoMeseAperto` throws
                                // FormatException here, inside the lock.
                                xDoc = new XDocument(new XElement("row",
                                    new XElement("table1",
                                    new XAttribute("name", "DatiContabiliFin"), new XAttribute("action", "")
                                    , new XAttribute("value", "Update DatiContabiliFin set InizialeResidui = InizialeResidui + " + util.normalize(riga.Importo.ToString(), "float") +
                                                              ",StanziatoResiduiDef = StanziatoResiduiDef + " + util.normalize(riga.Importo.ToString(), "float") +
                                                              " from DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin " +
                                                              " where rtrim(PianoContiFin.mastro) + PianoContiFin.codice = '" + EscapeSqlLiteral(mastro + riga.CodCapitolo) + "'" +
                                                              " and PianoContiFin.Esercizio = " + (_esercizio + 1) +
                                                              " and PianoContiFin.IdEnte = " + _idEnte +
                                                              " and DatiContabiliFin.Esercizio = " + (_esercizio + 1) +
                                                              " and DatiContabiliFin.Mese = " + int.Parse(ultimoMeseAperto))
                                                      )));
                                if (!_dataInterface.ModifyTable(xDoc, UserId, "DatiContabiliFin", true))
                                {
                                    throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiContabiliFin)");
                                }

                                // The summary row for the mastro is updated once per entry, so it
                                // grows by the sum of all amounts. Entries of 100 and 50 raise it
                                // by 150 over two updates.
                                xDoc = new XDocument(new XElement("row",
                                    new XElement("table1",
                                    new XAttribute("name", "DatiRiepilogoFin"), new XAttribute("action", "")
                                    , new XAttribute("value", "Update DatiRiepilogoFin set InizialeResidui = InizialeResidui + " + util.normalize(riga.Importo.ToString(), "float") +
                                                              ",StanziatoResiduiDef = StanziatoResiduiDef + " + util.normalize(riga.Importo.ToString(), "float") +
                                                              " from DatiRiepilogoFin " +
                                                              " where DatiRiepilogoFin.Esercizio = " + (_esercizio + 1) +
                                                              " and DatiRiepilogoFin.IdEnte = " + _idEnte +
                                                              " and DatiRiepilogoFin.Mese = " + int.Parse(ultimoMeseAperto) +
                                                              " and DatiRiepilogoFin.Mastro = '" + mastro + "'")
                                                      )));
                                if (!_dataInterface.ModifyTable(xDoc, UserId, "DatiRiepilogoFin ", true))
                                {
                                    throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiRiepilogoFin)");
                                }
                            }

                            // A false result from this last call raises the final-update error.
                            // Like every throw after the lock, it passes through the catch below.
                            xDoc = new XDocument(new XElement("row",
                                new XElement("table1",
                                new XAttribute("name", "PianoContiFin"), new XAttribute("action", "")
                                , new XAttribute("value", "Select * From PianoContiFin Where IdPianoContiFin = 0")
                                )));
                            if (!_dataInterface.ModifyTable(xDoc, UserId, "PianoContiFin", false))
                            {
                                throw new Exception("Errore nell'aggiornamento finale del movimento");
                            }
                        }
                        else throw new Exception("Impossibile riservare l'ambiente per l'elaborazione");
                    }
                    catch (Exception)
                    {
                        // The unlock is sent only if this call took the lock. Its own result is
                        // ignored, so the original error is the one that propagates.
                        if (seLock) _dataInterface.ModifyTable(xDoc, _userId, "UnlocX", false);
                        // The bare rethrow keeps the original exception for the outer handler.
                        throw;
                    }

                }
            }
            catch (Exception exc)
            {
                // Rewraps every failure as a plain Exception with the same message. Callers
                // therefore lose the original type and stack trace and can only inspect the text.
                throw new Exception(exc.Message);
            }
        }

        /// <summary>
        /// Doubles each single quote so a code can sit inside a quoted SQL literal. For example,
        /// "a'b" becomes "a''b", and null becomes an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #endregion



    }
}
