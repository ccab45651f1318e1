/*
 * Carries a movement of AccertamentiImpegni that still has leftover amounts into year _esercizio +
 * 1, then adds those amounts to that year's residui totals. CreaAccImp_DaStornoRevMan first has
 * AllinearesiduiCheckCapitoliBilancio confirm that every capitolo referenced by the grid exists in
 * the next year. Unless it is only verifying, it then reads the header and its detail rows and
 * copies them with new-year references. For each copied detail it also writes capitolo links and a
 * link back to the source row, and finally it updates DatiContabiliFin and DatiRiepilogoFin per
 * capitolo. Every write goes through _dataInterface.ModifyTable with an XDocument carrying one SQL
 * statement, and each new key is read back from _dataInterface.DictInt before the next insert uses
 * it. The writes sit between a "LocXBilancio" call and a closing call; any failure after the first
 * of these succeeds triggers an "UnlocX" call.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Collections.Generic;

namespace DataEntityThier
{
    public partial class BilancioConsuntivo
    {
        /// <summary>
        /// Metodo di riallineamento residui per i pagamenti e da disponibilita
        /// </summary>
        /// <param name="idMovEserPrec">Id del movimento da anaolizzare</param>
        /// <param name="gridStrutturaMov">Elemento grid riallineati</param>
        private void CreaAccImp_DaStornoRevMan(int idMovEserPrec, DataGridView gridStrutturaMov, bool seVerifica, string ultimoMeseAperto)
        {
            // Set to 1 only after the "LocXBilancio" call returns true, so the catch issues
            // "UnlocX" only when that first call succeeded.
            int contLock = 0;
            // One variable is reused for every statement; it is still null at the "LocXBilancio"
            // call and holds the last document built when the catch hands it to "UnlocX".
            XDocument strDoc = null;
            DataTable dtMov = null;
            try
            {

                // Runs on both verify and real passes, so a capitolo missing in year _esercizio +
                // 1 fails the call before any movement data is read or written.
                AllinearesiduiCheckCapitoliBilancio(gridStrutturaMov);
                // With seVerifica true, or idMovEserPrec equal to 0, the method ends after the
                // capitolo check and changes nothing.
                if ((!seVerifica) && (idMovEserPrec != 0))
                {
                    // Reads the full source header; its TipoMovimento and IdFornCorrisp feed the
                    // mastro mapping and the header copy below.
                    dtMov = _dataInterface.returnData("AccertamentiImpegni.*", "AccertamentiImpegni", "IdAccimp = " + idMovEserPrec, "");
                    // The inner join keeps only detail rows that have a PianoContiEsercizioAccImp
                    // row, and the left joins add the code of each of the four linked capitoli.
                    // The filter drops rows whose four Rimanenza amounts sum to zero or less: 0 +
                    // 0 + 0 + 0 is skipped, while 100 + 0 + 22 + 0 is kept.
                    DataTable dtDettaglio = _dataInterface.returnData("DettaglioAccertamentiImpegni.*, IdPianoContiFinCompetenzaMov, PcfComp.Codice As CompetenzaCapitoli, IdPianoContiFinPercentualeCassa, PcfCassa.Codice As PercentualeCapitoli, IdPianoContiFinIva, PcfIva.Codice As IvaCapitoli, IdPianoContiFinSpese, PcfSpese.Codice As SpeseCapitoli", "DettaglioAccertamentiImpegni Inner Join PianoContiEsercizioAccImp On DettaglioAccertamentiImpegni.IdDettAccImp = PianoContiEsercizioAccImp.IdDettAccImp Left Join PianoContiFin PcfComp On PcfComp.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov Left Join PianoContiFin PcfCassa On PcfCassa.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinPercentualeCassa Left Join PianoContiFin PcfIva On PcfIva.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinIva Left Join PianoContiFin PcfSpese On PcfSpese.IdPianoContiFin = PianoContiEsercizioAccImp.IdPianoContiFinSpese", "IdAccimp = " + idMovEserPrec + " And (RimanenzaCompetenza + RimanenzaPercentuale + RimanenzaIva + RimanenzaSpese) > 0", "");
                    // A missing header, or a header with no detail that has a positive leftover,
                    // aborts here before the lock call is made.
                    if (dtMov.Rows.Count == 0 || dtDettaglio.Rows.Count == 0) throw new Exception("Dati movimento da riallineare non presenti");
                    // Maps the source type to the Mastro letter used in PianoContiFin lookups: a
                    // trimmed TipoMovimento of "A" gives "E", and any other value, blank included,
                    // gives "U".
                    string TipoMovimento = dtMov.Rows[0]["TipoMovimento"].ToString().Trim() == "A" ? "E" : "U";
                    // Called before the "LocXBilancio" call, so an exception it raises stops the
                    // method before any insert below is attempted.
                    AllinearesiduiCheckDatiAggiunitivi(idMovEserPrec);

                    // Collects one entry per grid row; the per-capitolo amounts for the residui
                    // updates are derived from this list, not from dtDettaglio.
                    List<GridStrucMovimenti> strDettaglio = new List<GridStrucMovimenti>();
                    List<ImportiPerCapitolo> arrAggResMan = new List<ImportiPerCapitolo>();

                    /*START TRANSACTION*/
                    try
                    {
                        // Receives the still-null strDoc and false; only a true result lets the
                        // copy proceed, otherwise the else branch throws while contLock is still
                        // 0, so no UnlocX call is made.
                        if (_dataInterface.ModifyTable(strDoc, _userId, "LocXBilancio", false))
                        {
                            contLock = 1;

                            //INSERT RECORD DI TESTA
                            strDoc = new XDocument
                               (
                                   new XElement("row",
                                       new XElement("table1",
                                           new XAttribute("name", "AccertamentiImpegni"),
                                           new XAttribute("action", "insertSQL"),
                                           new XAttribute("primarykeyname", "IdAccImp"),
                                           new XAttribute("primarykeytype", "int32"),
                                           new XAttribute("auto", "yes"),
                                           new XAttribute("value", "Insert into AccertamentiImpegni Select Esercizio,TipoMovimento,Numero,IdEnte,DataEmissione,DataRiaccReimp," +
                                                                    "(Select IdFornCorrisp from FornitoriCorrispondenti TF where Tf.Esercizio = " + (_esercizio + 1) + " and TF.IdEnte = " + _idEnte +
                                                                    " and CodiceRicerca = (Select CodiceRicerca from FornitoriCorrispondenti where " +
                                                                    " FornitoriCorrispondenti.IdFornCorrisp = " + (dtMov.Rows[0]["IdFornCorrisp"] == DBNull.Value ? "-1" : dtMov.Rows[0]["IdFornCorrisp"].ToString()) + "))," +
                                                                    "SeChiuso,SeAttivoContabIscritti,null," + (_esercizio + 1) + " From AccertamentiImpegni where IdAccImp = " + idMovEserPrec))));
                            // The header insert copies the source row positionally, so its select
                            // list must line up with the column order of AccertamentiImpegni. The
                            // supplier is replaced by the year _esercizio + 1 row of the same ente
                            // with the same CodiceRicerca, and a null source supplier makes the
                            // lookup run with -1 as the id.
                            if (!_dataInterface.ModifyTable(strDoc, UserId, "AccertamentiImpegni", true))
                            {
                                throw new Exception("Errore nella fase di inserimento del corrispondente Accertamento/Impegno (record di testa) per l'esercizio " + (_esercizio + 1));
                            }

                            // The new header key is read from DictInt under the element name
                            // "table1", compared case-insensitively; if that key is absent,
                            // FirstOrDefault yields a default pair and the id is 0, which every
                            // detail insert below would then use.
                            int lastIdInsertedAccImp = _dataInterface.DictInt.FirstOrDefault(x => x.Key.ToLower() == "table1".ToLower()).Value;

                            // Each positive detail row leads to three writes in this order: the
                            // copied detail, its capitolo links, and the link between the two
                            // years; each of the last two needs the key returned by the first.
                            foreach (DataRow rigaDettaglio in dtDettaglio.Rows)
                            {
                                //INSERT RECORD DI DETTAGLIO
                                strDoc = new XDocument
                                   (
                                       new XElement("row",
                                           new XElement("table1",
                                               new XAttribute("name", "DettaglioAccertamentiImpegni"),
                                               new XAttribute("action", "insertSQL"),
                                               new XAttribute("primarykeyname", "IdDettAccImp"),
                                               new XAttribute("primarykeytype", "int32"),
                                               new XAttribute("auto", "yes"),
                                               new XAttribute("value", "Insert into DettaglioAccertamentiImpegni Select " + lastIdInsertedAccImp + ",(Select Id from TabellaCodificaDelibere TF where Tf.Esercizio = " + (_esercizio + 1) + " and TF.IdEnte = " + _idEnte +
                                                                        " and CodiceDelibera = (Select CodiceDelibera from TabellaCodificaDelibere where " +
                                                                        " TabellaCodificaDelibere.Id = " + (rigaDettaglio["IdCodificaDelibera"] == DBNull.Value ? "-1" : rigaDettaglio["IdCodificaDelibera"].ToString()) + "))," +
                                                                        "DataDelibera,NumeroDelibera,Contratto,null,Causale,RimanenzaCompetenza,RimanenzaPercentuale, RimanenzaIva,RimanenzaSpese," +
                                                                        "(RimanenzaCompetenza + RimanenzaPercentuale + RimanenzaIva + RimanenzaSpese) As Totale,AliquotaPercentualeIva,AliquotaPercentualeCassa, " +
                                                                        "AliquotaPercentualeRitenutaFiscale,AliquotaPercentualeRitenutaPrevidenziale,DummyRaiProg,RimanenzaCompetenza,RimanenzaPercentuale,RimanenzaIva,RimanenzaSpese " +
                                                                        "From DettaglioAccertamentiImpegni where IdDettAccImp = " + rigaDettaglio["IdDettAccImp"].ToString()))));
                                // The detail copy points at the new header and maps the delibera
                                // to the next-year row with the same CodiceDelibera, using -1 when
                                // the source has none. It writes the leftovers as the new amounts,
                                // with Totale as their sum (100 + 4 + 22 + 0 = 126), and repeats
                                // the four Rimanenza columns at the end of the positional select
                                // list.
                                if (!_dataInterface.ModifyTable(strDoc, UserId, "DettaglioAccertamentiImpegni", true))
                                {
                                    throw new Exception("Errore nella fase di inserimento del corrispondente Accertamento/Impegno (record di dettaglio) per l'esercizio " + (_esercizio + 1));
                                }

                                // Same DictInt lookup as for the header; this key of the detail
                                // just inserted is needed by both the capitolo links and the year
                                // link.
                                int lastIdDettInsertedAccImp = _dataInterface.DictInt.FirstOrDefault(x => x.Key.ToLower() == "table1".ToLower()).Value;
                                DataTable dtCompetenza = new DataTable();
                                DataTable dtPercentuale = new DataTable();
                                DataTable dtIva = new DataTable();
                                DataTable dtSpese = new DataTable();
                                // Each id stays empty when its condition below is false and is
                                // then passed as an empty string to util.normalize.
                                string idCompetenza = "";
                                string idPercentuale = "";
                                string idIva = "";
                                string idSpese = "";

                                //VERIFICA ESISTENZA CODICE CAPITOLO
                                if (rigaDettaglio["IdpianoContiFinCompetenzaMov"].ToString() != "" &&
                                        (System.Convert.ToDecimal(rigaDettaglio["RimanenzaCompetenza"]) > 0 ||
                                            ((System.Convert.ToDecimal(rigaDettaglio["RimanenzaSpese"]) > 0) &&
                                                (rigaDettaglio["IdPianoContiFinSpese"].ToString() == ""))))
                                {
                                    // Finds the next-year capitolo by Mastro, ente and the same
                                    // code, doubling single quotes in the code so it stays inside
                                    // the SQL literal.
                                    dtCompetenza = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin",
                                                                                "Esercizio = " + (_esercizio + 1) + " And Mastro = '" + TipoMovimento +
                                                                                "' And codice = '" + rigaDettaglio["CompetenzaCapitoli"].ToString().Replace("'", "''") + "' And IdEnte = " + _idEnte, "");

                                    // Rows[0] assumes the code exists in year _esercizio + 1; with
                                    // no match it throws, and the catch below issues UnlocX and
                                    // passes the message on.
                                    idCompetenza = dtCompetenza.Rows[0]["IdPianoContiFin"].ToString().Trim();
                                }
                                // The cassa percentage capitolo is looked up only when linked and
                                // when its own leftover is positive; no other amount triggers it.
                                if (rigaDettaglio["IdPianoContiFinPercentualeCassa"].ToString() != "" &&
                                        System.Convert.ToDecimal(rigaDettaglio["RimanenzaPercentuale"]) > 0)
                                {
                                    dtPercentuale = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin",
                                                                                "Esercizio = " + (_esercizio + 1) + " And Mastro = '" + TipoMovimento +
                                                                                "' And codice = '" + rigaDettaglio["PercentualeCapitoli"].ToString().Replace("'", "''") + "' And IdEnte = " + _idEnte, "");

                                    idPercentuale = dtPercentuale.Rows[0]["IdPianoContiFin"].ToString().Trim();
                                }
                                // IVA follows the same rule: a link must be present and
                                // RimanenzaIva must be above zero.
                                if (rigaDettaglio["IdpianoContiFinIva"].ToString() != "" &&
                                        System.Convert.ToDecimal(rigaDettaglio["RimanenzaIva"]) > 0)
                                {
                                    dtIva = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin",
                                                                                "Esercizio = " + (_esercizio + 1) + " And Mastro = '" + TipoMovimento +
                                                                                "' And codice = '" + rigaDettaglio["IvaCapitoli"].ToString().Replace("'", "''") + "' And IdEnte = " + _idEnte, "");

                                    idIva = dtIva.Rows[0]["IdPianoContiFin"].ToString().Trim();
                                }
                                // Spese gets its own capitolo only when linked and positive; an
                                // unlinked Spese amount was already routed to the competenza
                                // lookup above.
                                if (rigaDettaglio["IdPianoContiFinSpese"].ToString() != "" &&
                                        System.Convert.ToDecimal(rigaDettaglio["RimanenzaSpese"]) > 0)
                                {
                                    dtSpese = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin",
                                                                                "Esercizio = " + (_esercizio + 1) + " And Mastro = '" + TipoMovimento +
                                                                                "' And codice = '" + rigaDettaglio["SpeseCapitoli"].ToString().Replace("'", "''") + "' And IdEnte = " + _idEnte, "");

                                    idSpese = dtSpese.Rows[0]["IdPianoContiFin"].ToString().Trim();
                                }

                                //INSERT RIFERIMENTI CAPITOLI
                                strDoc = new XDocument
                                   (
                                      new XElement("row",
                                         new XElement("table1",
                                            new XAttribute("name", "PianoContiEsercizioAccImp"),
                                            new XAttribute("action", ""),
                                            new XAttribute("primarykeyname", "Id"),
                                            new XAttribute("primarykeytype", "int32"),
                                            new XAttribute("auto", "yes"),
                                            new XAttribute("value", "Insert into PianoContiEsercizioAccImp VALUES (" + lastIdDettInsertedAccImp + ", "
                                                                + (_esercizio + 1) + ", " + util.normalize(idCompetenza, "int32ID").ToString() + ", "
                                                                + util.normalize(idPercentuale, "int32ID").ToString() + ", "
                                                                + util.normalize(idIva, "int32ID").ToString() + ", "
                                                                + util.normalize(idSpese, "int32ID").ToString() + ", "
                                                                + _idEnte + ")")
                                         )
                                      )
                                   );
                                // Values are positional: new detail id, new year, the four
                                // capitolo ids in the order competenza, cassa percentage, IVA and
                                // spese, then the ente.
                                if (!_dataInterface.ModifyTable(strDoc, UserId, "PianoContiEsercizioAccImp", true))
                                {
                                    throw new Exception("Errore nella fase di inserimento nella tabella rif. capitoli (record di dettaglio) per l'esercizio " + (_esercizio + 1));
                                }
                                //INSERT LEGAME TRA ESERCIZI
                                strDoc = new XDocument
                                   (
                                       new XElement("row",
                                           new XElement("table1",
                                               new XAttribute("name", "LinkEserciziAccimp"),
                                               new XAttribute("action", ""),
                                               new XAttribute("primarykeyname", "IdLinkEserciziAccImp"),
                                               new XAttribute("primarykeytype", "int32"),
                                               new XAttribute("auto", "yes"),
                                               new XAttribute("value", "Insert into LinkEserciziAccimp VALUES (" + _esercizio + ", "
                                                                                                                    + (_esercizio + 1) + ", "
                                                                                                                    + idMovEserPrec + ", "
                                                                                                                    + lastIdInsertedAccImp + ", "
                                                                                                                    + rigaDettaglio["IdDettAccImp"].ToString() + ", "
                                                                                                                    + lastIdDettInsertedAccImp + ")"))));
                                // The link row stores old year, new year, old header, new header,
                                // old detail and new detail, so each copied detail can be traced
                                // back to its source.
                                if (!_dataInterface.ModifyTable(strDoc, UserId, "LinkEserciziAccimp", true))
                                {
                                    throw new Exception("Errore nella fase di inserimento nella tabella di raccordo (LinkEserciziAccimp) tra i due esercizi");
                                }
                            }

                            //STRUTTURA GRID PER CALCOLO PER CAPITOLO DEL RIAPPOSTAMENTO DA INSERIRE SU RESIDUI MANUALI
                            foreach (DataGridViewRow rigaGrid in gridStrutturaMov.Rows)
                            {
                                // Cell values are read with ToString and Convert.ToDecimal, so a
                                // null code cell or a non-convertible amount cell throws and
                                // aborts the copy after the inserts above were already sent.
                                GridStrucMovimenti dettaglioGrid = new GridStrucMovimenti();
                                dettaglioGrid.CompetenzaCapitolo = rigaGrid.Cells["CompetenzaCapitoli"].Value.ToString().Trim();
                                dettaglioGrid.Competenza = System.Convert.ToDecimal(rigaGrid.Cells["Competenza"].Value);
                                dettaglioGrid.IvaCapitolo = rigaGrid.Cells["IvaCapitoli"].Value.ToString().Trim();
                                dettaglioGrid.Iva = System.Convert.ToDecimal(rigaGrid.Cells["Iva"].Value);
                                dettaglioGrid.PercentualeCapitolo = rigaGrid.Cells["PercentualeCapitoli"].Value.ToString().Trim();
                                // The percentage amount comes from the column PercentualeCassa,
                                // while its capitolo code comes from PercentualeCapitoli.
                                dettaglioGrid.Percentuale = System.Convert.ToDecimal(rigaGrid.Cells["PercentualeCassa"].Value);
                                dettaglioGrid.SpeseCapitolo = rigaGrid.Cells["SpeseCapitoli"].Value.ToString().Trim();
                                dettaglioGrid.Spese = System.Convert.ToDecimal(rigaGrid.Cells["Spese"].Value);

                                strDettaglio.Add(dettaglioGrid);
                            }
                            // GroupingCapitoliGridMovimenti turns the grid entries into
                            // ImportiPerCapitolo items, and each item drives exactly one
                            // DatiContabiliFin update and one DatiRiepilogoFin update.
                            arrAggResMan = GroupingCapitoliGridMovimenti(strDettaglio);
                            //AGGIORNAMENTO DEI CAPITOLI SU RESIDUI MANUALI
                            foreach (ImportiPerCapitolo capitolo in arrAggResMan)
                            {
                                // Adds Importo to both InizialeResidui and StanziatoResiduiDef of
                                // the capitolo whose trimmed mastro plus code equals TipoMovimento
                                // plus CodCapitolo. For example, "U" and "1010" match mastro "U"
                                // with codice "1010". The match is limited to the next year, this
                                // ente and the month parsed from ultimoMeseAperto ("03" gives 3).
                                // A null CodCapitolo concatenates as empty, so only TipoMovimento
                                // is compared.
                                strDoc = new XDocument(
                                            new XElement("row",
                                                new XElement("table1",
                                                        new XAttribute("name", "DatiContabiliFin"),
                                                        new XAttribute("action", ""),
                                                        new XAttribute("value", "Update DatiContabiliFin set InizialeResidui = InizialeResidui + " + util.normalize(capitolo.Importo.ToString(), "float") + 
                                                                                                        ",StanziatoResiduiDef = StanziatoResiduiDef + " + util.normalize(capitolo.Importo.ToString(), "float") +
                                                                                                        " from DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin " +
                                                                                                        " where rtrim(PianoContiFin.mastro) + PianoContiFin.codice = '" + TipoMovimento + (capitolo.CodCapitolo == null ? null : capitolo.CodCapitolo.Replace("'", "''")) + "'" +
                                                                                                        " and PianoContiFin.Esercizio = " + (_esercizio + 1).ToString() + " and PianoContiFin.IdEnte = " + _idEnte +
                                                                                                        " and DatiContabiliFin.Esercizio = " + (_esercizio + 1).ToString() + " and DatiContabiliFin.Mese = " + int.Parse(ultimoMeseAperto).ToString()
                                                        )
                                                    )
                                                )
                                            );
                                // int.Parse runs while the statement is built, so a non-numeric
                                // ultimoMeseAperto throws here, after all the inserts were sent,
                                // and ends in the catch with UnlocX.
                                if (!_dataInterface.ModifyTable(strDoc, UserId, "DatiContabiliFin", true))
                                {
                                    throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiContabiliFin)");
                                }
                                // The summary row of the whole mastro receives every capitolo
                                // amount in turn; with two capitoli of 100 and 50 it grows by 150
                                // across two updates.
                                strDoc = new XDocument(
                                            new XElement("row",
                                                new XElement("table1",
                                                        new XAttribute("name", "DatiRiepilogoFin"),
                                                        new XAttribute("action", ""),
                                                        new XAttribute("value", "Update DatiRiepilogoFin set InizialeResidui = InizialeResidui + " + util.normalize(capitolo.Importo.ToString(), "float") +
                                                                                                        ",StanziatoResiduiDef = StanziatoResiduiDef + " + util.normalize(capitolo.Importo.ToString(), "float") +
                                                                                                        " from DatiRiepilogoFin " +
                                                                                                        " where DatiRiepilogoFin.Esercizio = " + (_esercizio + 1).ToString() + " and DatiRiepilogoFin.IdEnte = " + _idEnte +
                                                                                                        " and DatiRiepilogoFin.Mese = " + int.Parse(ultimoMeseAperto).ToString() + " and DatiRiepilogoFin.Mastro = '" + TipoMovimento + "'"
                                                        )
                                                    )
                                                )
                                            );
                                if (!_dataInterface.ModifyTable(strDoc, UserId, "DatiRiepilogoFin ", true))
                                {
                                    throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiRiepilogoFin)");
                                }
                            }

                            //FINITO FINITO FINITO, COMMIT DELLA TRANSAZIONE!!!!
                            strDoc = new XDocument(
                                new XElement("row",
                                  new XElement("table1",
                                           new XAttribute("name", "PianoContiFin"),
                                           new XAttribute("action", ""),
                                           new XAttribute("value", "Select * From PianoContiFin Where IdPianoContiFin = 0")
                                    )
                                  )
                                );
                            // Reached only after every insert and update above returned true; a
                            // false result here still throws into the catch, which issues UnlocX.
                            if (!_dataInterface.ModifyTable(strDoc, UserId, "PianoContiFin", false))
                            {
                                throw new Exception("Errore nell'aggiornamento finale del movimento");
                            }
                        }
                        else
                            throw new Exception("Impossibile riservare l'ambiente per l'elaborazione");
                    }
                    catch (Exception exp)
                    {
                        // UnlocX receives whatever strDoc last held, and its result is not
                        // checked, so the exception raised on the next line carries the earlier
                        // error's message.
                        if (contLock == 1)
                            _dataInterface.ModifyTable(strDoc, _userId, "UnlocX", false);

                        // Only the message is carried forward, so the outer catch and the caller
                        // see a plain Exception without the inner type or stack.
                        throw new Exception(exp.Message);
                    }
                }
            }
            catch (Exception e)
            {
                // The same rewrapping applies to errors from the capitolo check, the initial reads
                // and the block above.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Validates every grid row before anything is written. For each of the four capitolo id
        /// cells that is neither "0" nor blank, the referenced PianoContiFin row must have a
        /// counterpart in year _esercizio + 1, for the same ente, with an equal trimmed mastro plus
        /// code.
        /// </summary>
        private void AllinearesiduiCheckCapitoliBilancio(DataGridView gridStrutturaMov)
        {
            try
            {
                // An empty grid passes without running any query.
                foreach (DataGridViewRow riga in gridStrutturaMov.Rows)
                {
                    //CASO CAPITOLI DISCORDI ESERCIZIO-ESERCIZIO
                    if (riga.Cells["IdPianoContiFinCompetenzaMov"].Value.ToString() != "0" &&
                            riga.Cells["IdPianoContiFinCompetenzaMov"].Value.ToString().Trim() != "")
                    {
                        // Returns the source row only if the Exists subquery finds a next-year
                        // match; for example, id 57 with mastro "U" and codice "1010" passes only
                        // when a year _esercizio + 1 row of this ente also gives "U1010".
                        DataTable dtCapitoliCheck = _dataInterface.returnData("PianoContiFin.IdPianoContiFin", "PianoContiFin",
                                                                                " PianoContiFin.IdPianoContiFin = " + int.Parse(riga.Cells["IdPianoContiFinCompetenzaMov"].Value.ToString()).ToString() +
                                                                                " and Exists (select Tb.IdPianoContiFin from PianoContiFin Tb " +
                                                                                " where " +
                                                                                "  Tb.Esercizio = " + (_esercizio + 1) +
                                                                                " and Tb.IdEnte = " + _idEnte +
                                                                                " and (rtrim(Tb.mastro) + Tb.codice) = (rtrim(PianoContiFin.mastro) + PianoContiFin.codice))", "");

                        // No row means no counterpart; the message names the capitolo by the code
                        // in the matching code column of the grid row.
                        if (dtCapitoliCheck.Rows.Count == 0)
                            throw new Exception("Capitolo " + riga.Cells["CompetenzaCapitoli"].Value.ToString().Trim() + " non trovato nell'esercizio " + (_esercizio + 1));
                    }

                    // The same check for the cassa percentage capitolo, reported through
                    // PercentualeCapitoli.
                    if (riga.Cells["IdPianoContiFinPercentualeCassa"].Value.ToString() != "0" &&
                            riga.Cells["IdPianoContiFinPercentualeCassa"].Value.ToString().Trim() != "")
                    {
                        DataTable dtCapitoliCheck = _dataInterface.returnData("PianoContiFin.IdPianoContiFin", "PianoContiFin",
                                                                                " PianoContiFin.IdPianoContiFin = " + int.Parse(riga.Cells["IdPianoContiFinPercentualeCassa"].Value.ToString()).ToString() +
                                                                                " and Exists (select Tb.IdPianoContiFin from PianoContiFin Tb " +
                                                                                " where " +
                                                                                "  Tb.Esercizio = " + (_esercizio + 1) +
                                                                                " and Tb.IdEnte = " + _idEnte +
                                                                                " and (rtrim(Tb.mastro) + Tb.codice) = (rtrim(PianoContiFin.mastro) + PianoContiFin.codice))", "");

                        if (dtCapitoliCheck.Rows.Count == 0)
                            throw new Exception("Capitolo " + riga.Cells["PercentualeCapitoli"].Value.ToString().Trim() + " non trovato nell'esercizio " + (_esercizio + 1));
                    }

                    // The same check for the IVA capitolo, reported through IvaCapitoli.
                    if (riga.Cells["IdPianoContiFinIva"].Value.ToString() != "0" &&
                            riga.Cells["IdPianoContiFinIva"].Value.ToString().Trim() != "")
                    {
                        DataTable dtCapitoliCheck = _dataInterface.returnData("PianoContiFin.IdPianoContiFin", "PianoContiFin",
                                                                                " PianoContiFin.IdPianoContiFin = " + int.Parse(riga.Cells["IdPianoContiFinIva"].Value.ToString()).ToString() +
                                                                                " and Exists (select Tb.IdPianoContiFin from PianoContiFin Tb " +
                                                                                " where " +
                                                                                "  Tb.Esercizio = " + (_esercizio + 1) +
                                                                                " and Tb.IdEnte = " + _idEnte +
                                                                                " and (rtrim(Tb.mastro) + Tb.codice) = (rtrim(PianoContiFin.mastro) + PianoContiFin.codice))", "");

                        if (dtCapitoliCheck.Rows.Count == 0)
                            throw new Exception("Capitolo " + riga.Cells["IvaCapitoli"].Value.ToString().Trim() + " non trovato nell'esercizio " + (_esercizio + 1));
                    }

                    // The same check for the spese capitolo, reported through SpeseCapitoli.
                    if (riga.Cells["IdPianoContiFinSpese"].Value.ToString() != "0" &&
                            riga.Cells["IdPianoContiFinSpese"].Value.ToString().Trim() != "")
                    {
                        DataTable dtCapitoliCheck = _dataInterface.returnData("PianoContiFin.IdPianoContiFin", "PianoContiFin",
                                                                                " PianoContiFin.IdPianoContiFin = " + int.Parse(riga.Cells["IdPianoContiFinSpese"].Value.ToString()).ToString() +
                                                                                " and Exists (select Tb.IdPianoContiFin from PianoContiFin Tb " +
                                                                                " where " +
                                                                                "  Tb.Esercizio = " + (_esercizio + 1) +
                                                                                " and Tb.IdEnte = " + _idEnte +
                                                                                " and (rtrim(Tb.mastro) + Tb.codice) = (rtrim(PianoContiFin.mastro) + PianoContiFin.codice))", "");

                        if (dtCapitoliCheck.Rows.Count == 0)
                            throw new Exception("Capitolo " + riga.Cells["SpeseCapitoli"].Value.ToString().Trim() + " non trovato nell'esercizio " + (_esercizio + 1));
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure from this check, including parse errors, gets this prefix;
                // CreaAccImp_DaStornoRevMan's outer catch then wraps it once more, keeping the
                // same message.
                throw new Exception("Verifica esistenza dati movimento da allinerare, impossibile aggiornare le informazioni, errore:" + e.Message);
            }
        }
    }
}
