/*
 * Carries the remaining residue of a movement from the current year (_esercizio) into its linked
 * movement in the next year, adding the grid's per-detail amounts there and raising the residual
 * figures of the chapters involved. The method first looks up the link between the two years. With
 * no link it either hands the work to CreaAccImp_DaStornoRevMan or, in verification mode, stops
 * without writing. Otherwise it takes the environment lock and walks the grid rows with a positive
 * Totale, either increasing the linked next-year detail or inserting a new detail with its chapter
 * row and year link, and collects each row's amounts per chapter. The collected amounts are
 * grouped and added to DatiContabiliFin and DatiRiepilogoFin for the open month, and every write
 * goes through _dataInterface.ModifyTable as an XDocument holding one SQL statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DataEntityThier
{
    /// <summary>
    /// Entità per la gestione dei dati relativi al bilancio consuntivo.
    /// </summary>
    public partial class BilancioConsuntivo
    {
        /// <summary>
        /// Gestione dell'allineamento e dello storno residuo rimanente del movimento (esercizio precedente) incrementato (esercizio corrente).<br />
        /// Se l'esercizio corrente e il precedente procede all'allineamento in caso di differenze.<br />
        /// Ci si potrebbe fermare a prima della creazione del movimento nel secondo esercizio ma si vuole avere la possibilità di modificare
        /// l'incremento dell'attuale esercizio.
        /// </summary>
        private void CheckAllineamentoResiduoMovimentoIncrementMov(int idMovEserPrec, DataGridView gridStrutturaMov, bool seVerifica, string ultimoMeseAperto)
        {
            // These keep their empty value only on paths that return before they are used: with no
            // link the method either delegates or stops at the seVerifica check.
            string IdMovNew = "";
            string TipoMov = "";

            try
            {
                // Reads the link from this movement in _esercizio to its counterpart in _esercizio
                // + 1, joined to the previous-year AccertamentiImpegni row so its TipoMovimento is
                // available. Only the first returned row is used.
                DataTable dt = _dataInterface.returnData("*, AccertamentiImpegni.TipoMovimento", "LinkEserciziAccimp " +
                                                                                                 "Inner Join AccertamentiImpegni On LinkEserciziAccImp.IdAccimpPrec = AccertamentiImpegni.IdAccImp",
                                                                                                 "IdAccimpPrec = " + idMovEserPrec + " and EsercizioPrec = " + _esercizio +
                                                                                                 " and EsercizioNew = " + (_esercizio + 1));

                // No link means the next-year movement does not exist yet. Outside verification,
                // creation is delegated to CreaAccImp_DaStornoRevMan with false as its third
                // argument. In verification mode, execution falls through to the seVerifica return
                // with nothing written.
                if (dt.Rows.Count == 0)
                {
                    if (seVerifica == false)
                    {
                        //CreaAccImpNew su esercizio (per verificare saltiamo)
                        CreaAccImp_DaStornoRevMan(idMovEserPrec, gridStrutturaMov, false, ultimoMeseAperto);
                        // Returning here skips the lock and every later step, all of which assume
                        // an existing next-year movement in IdMovNew.
                        return;
                    }
                }
                else
                {
                    // IdMovNew is later placed unquoted into the SQL that inserts new details and
                    // year links, so it has to be the numeric id of the next-year movement.
                    IdMovNew = dt.Rows[0]["IdAccimpNew"].ToString();
                    // Maps the movement type to the ledger (Mastro) used in PianoContiFin and in
                    // the summary tables. "A", after trimming, gives "E"; any other value,
                    // including an empty one, gives "U".
                    TipoMov = dt.Rows[0]["TipoMovimento"].ToString().Trim() == "A" ? "E" : "U";
                }

                // ho già tutti gli elementi per fare le verifiche, fatti e uscire (il tutto è in transazione, in sede di commit il controllo diventa inutile)
                if (seVerifica) return;

                // lock ambiente
                bool envLocked = false;

                // Starts null and is passed as null to the lock call. Afterwards it holds the last
                // document built, which is also what the release call in the catch receives.
                XDocument myDoc = null;
                // Gets one entry per processed grid row, carrying the four chapter codes with
                // their amounts, for the grouping step after the loop.
                List<GridStrucMovimenti> totaliPerCapitolo = new List<GridStrucMovimenti>();
                List<ImportiPerCapitolo> listImpPerCap = new List<ImportiPerCapitolo>();

                // This inner try exists so that, once the lock below has been taken, any later
                // failure releases it through UnlocX before the error moves on.
                try
                {
                    // Reserves the environment under the name "LocXBilancio" for this user. If the
                    // reservation fails, the else branch throws before any data is touched and
                    // envLocked stays false, so no release is attempted.
                    if (_dataInterface.ModifyTable(myDoc, _userId, "LocXBilancio", false))
                    {
                        // Set only after a successful lock, so the catch block knows whether a
                        // release is owed.
                        envLocked = true;

                        foreach (DataGridViewRow dr in gridStrutturaMov.Rows)
                        {
                            // Only rows with a positive Totale move money into the next year. Rows
                            // at zero or below are skipped entirely, so they also add nothing to
                            // the chapter totals collected after this test.
                            if (Convert.ToDecimal(dr.Cells["Totale"].Value) > 0)
                            {
                                // Looks for the next-year detail already linked to this grid row's
                                // detail, together with its four chapter references from
                                // PianoContiEsercizioAccImp. A match means the increment is added
                                // to an existing detail; no match means a new detail is created.
                                dt = _dataInterface.returnData("DettaglioAccertamentiImpegni.*, IdPianoContiFinCompetenzaMov, IdPianoContiFinPercentualeCassa, " +
                                                               "IdPianoContiFinIva, IdPianoContiFinSpese", "DettaglioAccertamentiImpegni " +
                                                               "Inner Join LinkEserciziAccimp On LinkEserciziAccimp.IdDettAccimpNew = DettaglioAccertamentiImpegni.IdDettAccImp " +
                                                               "Inner Join PianoContiEsercizioAccImp On DettaglioAccertamentiImpegni.IdDettAccImp = PianoContiEsercizioAccImp.IdDettAccImp",
                                                               "IdDettAccimpPrec = " + Convert.ToInt32(dr.Cells["IdDettAccImp"].Value) + " and EsercizioPrec = " + _esercizio + " And EsercizioNew = " + (_esercizio + 1));

                                if (dt.Rows.Count != 0)
                                {
                                    // Only the first matching detail is updated, even if the link
                                    // table returns more than one.
                                    DataRow rw = dt.Rows[0];

                                    decimal CompetenzaAgg = 0;
                                    decimal PercentualeAgg = 0;
                                    decimal IvaAgg = 0;
                                    decimal SpeseAgg = 0;
                                    decimal TotaleAgg = 0;

                                    // Each amount is the stored next-year amount plus the grid
                                    // amount: a stored Competenza of 100 and 40 in the grid gives
                                    // 140. The total is recomputed as the sum of the four parts,
                                    // so with PercentualeCassa 10, Iva 22 and Spese 5 it becomes
                                    // 140 + 10 + 22 + 5 = 177.
                                    CompetenzaAgg = Convert.ToDecimal(rw["Competenza"]) + Convert.ToDecimal(dr.Cells["Competenza"].Value);
                                    PercentualeAgg = Convert.ToDecimal(rw["PercentualeCassa"]) + Convert.ToDecimal(dr.Cells["PercentualeCassa"].Value);
                                    IvaAgg = Convert.ToDecimal(rw["Iva"]) + Convert.ToDecimal(dr.Cells["Iva"].Value);
                                    SpeseAgg = Convert.ToDecimal(rw["Spese"]) + Convert.ToDecimal(dr.Cells["Spese"].Value);
                                    TotaleAgg = CompetenzaAgg + PercentualeAgg + IvaAgg + SpeseAgg;

                                    decimal CompetenzaAggRim = 0;
                                    decimal PercentualeAggRim = 0;
                                    decimal IvaAggRim = 0;
                                    decimal SpeseAggRim = 0;

                                    // The remainders grow by the same grid amounts as the totals,
                                    // so the whole increment stays open in the next year. For
                                    // example, a stored RimanenzaCompetenza of 30 plus 40 from the
                                    // grid gives 70.
                                    CompetenzaAggRim = Convert.ToDecimal(rw["RimanenzaCompetenza"]) + Convert.ToDecimal(dr.Cells["Competenza"].Value);
                                    PercentualeAggRim = Convert.ToDecimal(rw["RimanenzaPercentuale"]) + Convert.ToDecimal(dr.Cells["PercentualeCassa"].Value);
                                    IvaAggRim = Convert.ToDecimal(rw["RimanenzaIva"]) + Convert.ToDecimal(dr.Cells["Iva"].Value);
                                    SpeseAggRim = Convert.ToDecimal(rw["RimanenzaSpese"]) + Convert.ToDecimal(dr.Cells["Spese"].Value);

                                    // Rewrites all nine amount and remainder columns of the linked
                                    // detail in one UPDATE keyed on its IdDettAccImp. The
                                    // statement is wrapped in the row/table1 document shape that
                                    // every ModifyTable call here uses.
                                    myDoc = new XDocument(
                                        new XElement("row",
                                            new XElement("table1",
                                                new XAttribute("name", "DettaglioAccertamentiImpegni"),
                                                new XAttribute("action", ""),
                                                new XAttribute("value", "Update DettaglioAccertamentiImpegni Set Competenza = " + util.normalize(CompetenzaAgg.ToString(), "float") +
                                                                                                                ", PercentualeCassa = " + util.normalize(PercentualeAgg.ToString(), "float") +
                                                                                                                ", Iva = " + util.normalize(IvaAgg.ToString(), "float") +
                                                                                                                ", Spese = " + util.normalize(SpeseAgg.ToString(), "float") +
                                                                                                                ", Totale = " + util.normalize(TotaleAgg.ToString(), "float") +
                                                                                                                ", RimanenzaCompetenza = " + util.normalize(CompetenzaAggRim.ToString(), "float") +
                                                                                                                ", RimanenzaPercentuale = " + util.normalize(PercentualeAggRim.ToString(), "float") +
                                                                                                                ", RimanenzaIva = " + util.normalize(IvaAggRim.ToString(), "float") +
                                                                                                                ", RimanenzaSpese = " + util.normalize(SpeseAggRim.ToString(), "float") +
                                                                                                                " Where IdDettAccImp = " + rw["IdDettAccImp"])
                                            )
                                        )
                                    );

                                    // A false result becomes an exception, so the catch releases
                                    // the lock and the caller receives the message text.
                                    if (!_dataInterface.ModifyTable(myDoc, _userId, "DettaglioAccertamentiImpegni", true))
                                    {
                                        //rollback
                                        throw new Exception("Errore nella fase di aggiornamento del dettaglio accertamenti/impegni (nuovo esercizio)");
                                    }

                                    //update cap link..
                                    string IdPCFinComp = "";
                                    string IdPCFinPerc = "";
                                    string IdPCFinIva = "";
                                    string IdPCFinSpese = "";

                                    // && binds tighter than ||, so the competence chapter is kept
                                    // when its own remainder is positive, or when spese has a
                                    // positive remainder but no spese chapter. Example: a
                                    // competence remainder of 0 and a spese remainder of 15 with
                                    // an empty IdPianoContiFinSpese keeps the competence chapter.
                                    // The same amounts with a spese chapter present leave
                                    // IdPCFinComp empty.
                                    if (CompetenzaAggRim > 0 || SpeseAggRim > 0 && string.IsNullOrEmpty(rw["IdPianoContiFinSpese"].ToString()))
                                        IdPCFinComp = rw["IdPianoContiFinCompetenzaMov"].ToString();
                                    // Each of the other chapter references is kept only while its
                                    // own remainder is above zero; otherwise an empty string goes
                                    // to util.normalize for that column.
                                    if (PercentualeAggRim > 0)
                                        IdPCFinPerc = rw["IdPianoContiFinPercentualeCassa"].ToString();
                                    if (IvaAggRim > 0)
                                        IdPCFinIva = rw["IdPianoContiFinIva"].ToString();
                                    if (SpeseAggRim > 0)
                                        IdPCFinSpese = rw["IdPianoContiFinSpese"].ToString();

                                    // Writes all four chapter references back to the detail's
                                    // PianoContiEsercizioAccImp row. Every column is overwritten,
                                    // including those left empty by the tests above.
                                    myDoc = new XDocument(
                                        new XElement("row",
                                            new XElement("table1",
                                                new XAttribute("name", "PianoContiEsercizioAccImp"),
                                                new XAttribute("action", ""),
                                                new XAttribute("value", "Update PianoContiEsercizioAccImp Set IdPianoContiFinCompetenzaMov = " + util.normalize(IdPCFinComp, "int32ID") +
                                                                        ", IdPianoContiFinPercentualeCassa = " + util.normalize(IdPCFinPerc, "int32ID") +
                                                                        ", IdPianoContiFinIva = " + util.normalize(IdPCFinIva, "int32ID") +
                                                                        ", IdPianoContiFinSpese = " + util.normalize(IdPCFinSpese, "int32ID") +
                                                                        " Where IdDettAccImp = " + rw["IdDettAccImp"])
                                            )
                                        )
                                    );

                                    if (!_dataInterface.ModifyTable(myDoc, _userId, "PianoContiEsercizioAccImp", true))
                                    {
                                        //rollback
                                        throw new Exception("Errore nella fase di aggiornamento della tabella rif. capitoli (record di dettaglio)");
                                    }
                                }
                                else
                                {
                                    // Reached when no linked next-year detail exists for this grid
                                    // row, so its amounts start from the grid values alone.
                                    decimal Competenza = 0;
                                    decimal Percentuale = 0;
                                    decimal Iva = 0;
                                    decimal Spese = 0;
                                    decimal Totale = 0;

                                    // creazione nuovo record di dettaglio
                                    Competenza = Convert.ToDecimal(dr.Cells["Competenza"].Value);
                                    Percentuale = Convert.ToDecimal(dr.Cells["PercentualeCassa"].Value);
                                    Iva = Convert.ToDecimal(dr.Cells["Iva"].Value);
                                    Spese = Convert.ToDecimal(dr.Cells["Spese"].Value);
                                    // The total is again the sum of the four parts, e.g. 40 + 0 +
                                    // 8.8 + 0 = 48.8.
                                    Totale = Competenza + Percentuale + Iva + Spese;

                                    decimal CompetenzaRim = 0;
                                    decimal PercentualeRim = 0;
                                    decimal IvaRim = 0;
                                    decimal SpeseRim = 0;

                                    // A new detail starts with remainders equal to its amounts,
                                    // since none of it has been used in the next year yet.
                                    CompetenzaRim = Convert.ToDecimal(dr.Cells["Competenza"].Value);
                                    PercentualeRim = Convert.ToDecimal(dr.Cells["PercentualeCassa"].Value);
                                    IvaRim = Convert.ToDecimal(dr.Cells["Iva"].Value);
                                    SpeseRim = Convert.ToDecimal(dr.Cells["Spese"].Value);

                                    // INSERT ... SELECT copies the descriptive columns
                                    // (deliberation, contract, cause, rates) from the
                                    // previous-year detail named by the grid's IdDettAccImp. The
                                    // movement id becomes IdMovNew, and the amounts and remainders
                                    // come from the grid. The select list is positional, so it
                                    // must follow the column order of
                                    // DettaglioAccertamentiImpegni.
                                    myDoc = new XDocument(
                                        new XElement("row",
                                            new XElement("table1",
                                                new XAttribute("name", "DettaglioAccertamentiImpegni"),
                                                new XAttribute("action", "insertSQL"),
                                                new XAttribute("primarykeyname", "IdDettAccImp"),
                                                new XAttribute("primarykeytype", "int32"),
                                                new XAttribute("auto", "yes"),
                                                new XAttribute("value", "Insert into DettaglioAccertamentiImpegni " +
                                                                        "Select " + IdMovNew + ",IdCodificaDelibera,DataDelibera,NumeroDelibera,Contratto,IdDettAccImpProvvisorio,Causale," + util.normalize(Competenza.ToString(), "float") + "," + util.normalize(Percentuale.ToString(), "float") + "," + util.normalize(Iva.ToString(), "float") + "," + util.normalize(Spese.ToString(), "float") + "," + util.normalize(Totale.ToString(), "float") + ",AliquotaPercentualeIva,AliquotaPercentualeCassa, AliquotaPercentualeRitenutaFiscale,AliquotaPercentualeRitenutaPrevidenziale,DummyRaiProg," + util.normalize(CompetenzaRim.ToString(), "float") + "," + util.normalize(PercentualeRim.ToString(), "float") + "," + util.normalize(IvaRim.ToString(), "float") + "," + util.normalize(SpeseRim.ToString(), "float") + " " +
                                                                        "From DettaglioAccertamentiImpegni where IdDettAccImp = " + Convert.ToInt32(dr.Cells["IdDettAccImp"].Value))
                                            )
                                        )
                                    );

                                    // esecuzione transazionalmodifica su nuovo esercizio
                                    // se va tutto male, esce comunque un com 'e impossibile' (messaggio di errore non visualizzato)
                                    if (!_dataInterface.ModifyTable(myDoc, UserId, "DettaglioAccertamentiImpegni", true))
                                    {
                                        throw new Exception("Errore nella fase di inserimento del nuovo record di dettaglio per l'esercizio " + (_esercizio + 1));
                                    }

                                    // Reads the key produced by the insert from DictInt under the
                                    // element name "table1", comparing names regardless of case.
                                    // If no such key is present, FirstOrDefault yields a default
                                    // pair and the id is 0.
                                    int idDettResultNew = _dataInterface.DictInt.FirstOrDefault(x => x.Key.ToLower() == "table1".ToLower()).Value;

                                    // Each of these tables is filled only if the matching chapter
                                    // lookup below runs.
                                    DataTable dtMovGriglia = new DataTable();
                                    DataTable dtMovGrigliaPercCassa = new DataTable();
                                    DataTable dtMovGrigliaIva = new DataTable();
                                    DataTable dtMovGrigliaSpese = new DataTable();

                                    // These hold the next-year chapter ids and stay empty for any
                                    // amount column that has no chapter on the grid row.
                                    string IdPFCompCartInNew = "";
                                    string IdPFPercCartInNew = "";
                                    string IdPFIvaCartInNew = "";
                                    string IdPFSpeseCartInNew = "";

                                    // An empty chapter id is treated like "0", and either one
                                    // means there is no competence chapter, so no lookup is made.
                                    // For example, "" and "0" skip the lookup, while "57" triggers
                                    // it.
                                    if ((dr.Cells["IdPianoContiFinCompetenzaMov"].Value.ToString() == "" ? "0" : dr.Cells["IdPianoContiFinCompetenzaMov"].Value.ToString()) != "0")
                                    {
                                        // Finds the next-year chapter with the same code, ledger
                                        // (TipoMov) and entity, doubling single quotes in the code
                                        // for the SQL literal. Rows[0] throws when no such chapter
                                        // exists in _esercizio + 1, which aborts the run through
                                        // the catch.
                                        dtMovGriglia = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin", "Esercizio = " + (_esercizio + 1) + " And Mastro = '" + TipoMov +
                                                                                                                     "' And codice = '" + Convert.ToString(dr.Cells["CompetenzaCapitoli"].Value).Replace("'", "''") + "'"
                                                                                                                     + " And IdEnte = " + _idEnte);

                                        // capitolo in competenza
                                        IdPFCompCartInNew = dtMovGriglia.Rows[0]["IdPianoContiFin"].ToString().Trim();
                                    }
                                    // The same next-year lookup, done for the percentage column
                                    // using the PercentualeCapitoli code.
                                    if ((dr.Cells["IdPianoContiFinPercentualeCassa"].Value.ToString() == "" ? "0" : dr.Cells["IdPianoContiFinPercentualeCassa"].Value.ToString()) != "0")
                                    {
                                        // capitolo in percentuale
                                        dtMovGrigliaPercCassa = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin", "Esercizio = " + (_esercizio + 1) + " And Mastro = '" + TipoMov +
                                                                                                                               "' And codice = '" + Convert.ToString(dr.Cells["PercentualeCapitoli"].Value).Replace("'", "''") + "'"
                                                                                                                               + " And IdEnte = " + _idEnte);

                                        IdPFPercCartInNew = dtMovGrigliaPercCassa.Rows[0]["IdPianoContiFin"].ToString().Trim();
                                    }
                                    // The same next-year lookup, done for the VAT column using the
                                    // IvaCapitoli code.
                                    if ((dr.Cells["IdPianoContiFinIva"].Value.ToString() == "" ? "0" : dr.Cells["IdPianoContiFinIva"].Value.ToString()) != "0")
                                    {
                                        // capitolo in iva
                                        dtMovGrigliaIva = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin", "Esercizio = " + (_esercizio + 1) + " And Mastro = '" + TipoMov +
                                                                                                                         "' And codice = '" + Convert.ToString(dr.Cells["IvaCapitoli"].Value).Replace("'", "''") + "'"
                                                                                                                         + " And IdEnte = " + _idEnte);

                                        IdPFIvaCartInNew = dtMovGrigliaIva.Rows[0]["IdPianoContiFin"].ToString().Trim();
                                    }

                                    // The same next-year lookup, done for the expenses column
                                    // using the SpeseCapitoli code.
                                    if ((dr.Cells["IdPianoContiFinSpese"].Value.ToString() == "" ? "0" : dr.Cells["IdPianoContiFinSpese"].Value.ToString()) != "0")
                                    {
                                        // capitolo in spese
                                        dtMovGrigliaSpese = _dataInterface.returnData("IdPianoContiFin", "PianoContiFin", "Esercizio = " + (_esercizio + 1) + " And Mastro = '" + TipoMov +
                                                                                                                          "' And codice = '" + Convert.ToString(dr.Cells["SpeseCapitoli"].Value).Replace("'", "''") + "'"
                                                                                                                          + " And IdEnte = " + _idEnte);

                                        IdPFSpeseCartInNew = dtMovGrigliaSpese.Rows[0]["IdPianoContiFin"].ToString().Trim();
                                    }

                                    /*
                                         Se il piano dei conti è ancora quello ereditato dall'esercizio precedente
                                         allora devo creare il link dal momento che c'è una ristrutturazione
                                         dei capitoli e devo agganciare tutti i movimenti su esercizi successivi
                                         a quello di destinazione dei piani del nuovo esercizio
                                    */

                                    //creazione capitoli link
                                    myDoc = new XDocument(
                                        new XElement("row",
                                            new XElement("table1",
                                                new XAttribute("name", "PianoContiEsercizioAccImp"),
                                                new XAttribute("action", ""),
                                                new XAttribute("primarykeyname", "Id"),
                                                new XAttribute("primarykeytype", "int32"),
                                                new XAttribute("auto", "yes"),
                                                new XAttribute("value", "Insert into PianoContiEsercizioAccImp VALUES (" + idDettResultNew + ", "
                                                              + (_esercizio + 1) + ", "
                                                              + util.normalize(IdPFCompCartInNew, "int32ID") + ", "
                                                              + util.normalize(IdPFPercCartInNew, "int32ID") + ", "
                                                              + util.normalize(IdPFIvaCartInNew, "int32ID") + ", "
                                                              + util.normalize(IdPFSpeseCartInNew, "int32ID") + ", "
                                                              + _idEnte + ")")
                                            )
                                        )
                                    );

                                    // esecuzione transazionalmodifica su nuovo esercizio
                                    // se va tutto male, esce comunque un com 'e impossibile'
                                    if (!_dataInterface.ModifyTable(myDoc, UserId, "PianoContiEsercizioAccImp", true))
                                    {
                                        // Reached when the chapter row for the new detail is
                                        // refused. Its positional VALUES are the new detail id,
                                        // the next year, the four chapter ids and the entity.
                                        throw new Exception("Errore nella fase di inserimento nella tabella rif. capitoli (record di dettaglio) per l'esercizio " + (_esercizio + 1));
                                    }

                                    // Collegamento tra esercizi
                                    myDoc = new XDocument(
                                        new XElement("row",
                                            new XElement("table1",
                                                new XAttribute("name", "LinkEserciziAccimp"),
                                                new XAttribute("action", ""),
                                                new XAttribute("primarykeyname", "IdLinkEserciziAccImp"),
                                                new XAttribute("primarykeytype", "int32"),
                                                new XAttribute("auto", "yes"),
                                                new XAttribute("value", "Insert into LinkEserciziAccimp VALUES (" + _esercizio + ", " + (_esercizio + 1) + ", " + idMovEserPrec + ", " + IdMovNew + ", " + Convert.ToInt32(dr.Cells["IdDettAccImp"].Value) + ", " + idDettResultNew + ")")
                                            )
                                        )
                                    );

                                    // esecuzione transazionalmodifica su nuovo esercizio
                                    // se va tutto male, esce comunque un com 'e impossibile'
                                    if (!_dataInterface.ModifyTable(myDoc, UserId, "LinkEserciziAccimp", true))
                                    {
                                        // Reached when the year link cannot be written. That row
                                        // records both years, both movement ids and both detail
                                        // ids, and it is what the detail query at the top of the
                                        // loop finds on a later run, turning that run into an
                                        // update instead of a new insert.
                                        throw new Exception("Errore nella fase di inserimento nella tabella di raccordo (LinkEserciziAccimp) tra i due esercizi");
                                    }
                                }

                                // Both branches record the grid row's amounts rather than the
                                // updated totals, because only the increment is added to the
                                // residual tables after the loop.
                                GridStrucMovimenti importiRiga = new GridStrucMovimenti();

                                // Chapter codes are trimmed before grouping and before being
                                // matched against mastro plus codice in the residual update.
                                importiRiga.CompetenzaCapitolo = dr.Cells["CompetenzaCapitoli"].Value.ToString().Trim();
                                importiRiga.Competenza = Convert.ToDecimal(dr.Cells["Competenza"].Value);

                                importiRiga.IvaCapitolo = dr.Cells["IvaCapitoli"].Value.ToString().Trim();
                                importiRiga.Iva = Convert.ToDecimal(dr.Cells["Iva"].Value);

                                importiRiga.PercentualeCapitolo = dr.Cells["PercentualeCapitoli"].Value.ToString().Trim();
                                importiRiga.Percentuale = Convert.ToDecimal(dr.Cells["PercentualeCassa"].Value);

                                importiRiga.SpeseCapitolo = dr.Cells["SpeseCapitoli"].Value.ToString().Trim();
                                importiRiga.Spese = Convert.ToDecimal(dr.Cells["Spese"].Value);

                                totaliPerCapitolo.Add(importiRiga);
                            }
                            else
                            {
                                // impegni (E) o accertamenti (U) con tutto a zero sul precedente esercizio
                                // possono essere presenti e vanno gestiti
                            }
                        }

                        // GroupingCapitoliGridMovimenti turns the per-row list into
                        // ImportiPerCapitolo entries. Each entry's CodCapitolo and Importo drive
                        // one pair of updates below.
                        List<ImportiPerCapitolo> listImpTemp = GroupingCapitoliGridMovimenti(totaliPerCapitolo);

                        // The open month arrives as a string. Convert.ToInt32 throws on
                        // non-numeric text, and that failure still goes through the catch that
                        // releases the lock.
                        int meseAperto = Convert.ToInt32(ultimoMeseAperto);

                        foreach (ImportiPerCapitolo e in listImpTemp)
                        {
                            // Raises both the initial and the final residual allowance of the
                            // chapter by the same Importo, only in the row for the next year and
                            // the open month. The chapter is matched by joining the trimmed ledger
                            // with the code: TipoMov "E" and code "1010" match mastro "E " with
                            // codice "1010".
                            myDoc = new XDocument(
                                new XElement("row",
                                    new XElement("table1",
                                        new XAttribute("name", "DatiContabiliFin"),
                                        new XAttribute("action", ""),
                                        new XAttribute("value", "Update DatiContabiliFin set InizialeResidui = InizialeResidui + " + util.normalize(e.Importo.ToString(), "float") + "," +
                                                                "StanziatoResiduiDef = StanziatoResiduiDef + " + util.normalize(e.Importo.ToString(), "float") + " " +
                                                                "from DatiContabiliFin " +
                                                                "inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin  " +
                                                                "where rtrim(PianoContiFin.mastro) + PianoContiFin.codice = '" + TipoMov + Convert.ToString(e.CodCapitolo).Replace("'", "''") + "'" +
                                                                " and PianoContiFin.Esercizio = " + (_esercizio + 1) + " and PianoContiFin.IdEnte = " + _idEnte +
                                                                " and DatiContabiliFin.Esercizio = " + (_esercizio + 1) + " and DatiContabiliFin.Mese = " + meseAperto)
                                    )
                                )
                            );

                            // A refused update of the chapter figures stops the loop, and the
                            // summary rows for the remaining chapters are not touched.
                            if (!_dataInterface.ModifyTable(myDoc, UserId, "DatiContabiliFin", true))
                            {
                                throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiContabiliFin)");
                            }

                            // The ledger-wide summary row (Mastro = TipoMov) for the same year and
                            // month receives the same Importo. Over the loop, the summary
                            // therefore grows by the sum of all chapter amounts, and an Importo of
                            // 0 leaves both tables unchanged.
                            myDoc = new XDocument(
                                new XElement("row",
                                    new XElement("table1",
                                        new XAttribute("name", "DatiRiepilogoFin"),
                                        new XAttribute("action", ""),
                                        new XAttribute("value", "Update DatiRiepilogoFin set InizialeResidui = InizialeResidui + " + util.normalize(e.Importo.ToString(), "float") + "," +
                                                                "StanziatoResiduiDef = StanziatoResiduiDef + " + util.normalize(e.Importo.ToString(), "float") + " " +
                                                                "from DatiRiepilogoFin  " +
                                                                "where DatiRiepilogoFin.Esercizio = " + (_esercizio + 1) + " and DatiRiepilogoFin.IdEnte = " + _idEnte +
                                                                " and DatiRiepilogoFin.Mese = " + meseAperto + " and DatiRiepilogoFin.Mastro = '" + TipoMov + "'")
                                    )
                                )
                            );

                            if (!_dataInterface.ModifyTable(myDoc, UserId, "DatiRiepilogoFin ", true))
                            {
                                throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiRiepilogoFin)");
                            }
                        }

                        // unlock session
                        myDoc = new XDocument(
                            new XElement("row",
                                new XElement("table1",
                                    new XAttribute("name", "PianoContiFin"),
                                    new XAttribute("action", ""),
                                    new XAttribute("value", "Select * From PianoContiFin Where IdPianoContiFin = 0")
                                )
                            )
                        );

                        // This closing step is the one the code marks as the session unlock. It
                        // runs a select on PianoContiFin with false as the last argument, like the
                        // lock call. A false result throws, so the catch still issues UnlocX; on
                        // success no UnlocX call is made here.
                        if (!_dataInterface.ModifyTable(myDoc, UserId, "PianoContiFin", false))
                        {
                            throw new Exception("Errore nell'aggiornamento finale del movimento");
                        }
                    }
                    else
                        throw new Exception("Impossibile riservare l'ambiente per l'elaborazione");
                }
                catch (Exception ex)
                {
                    // release env
                    if (envLocked) _dataInterface.ModifyTable(myDoc, _userId, "UnlocX", false);

                    // The lock is released first, without checking the result of the release. Only
                    // the message is then rethrown, so the original exception type and stack trace
                    // are not carried on.
                    throw new Exception(ex.Message);
                }
            }
            catch (Exception exx)
            {
                // Every failure, including those already wrapped by the inner catch, reaches the
                // caller as a plain Exception carrying only the message text.
                throw new Exception(exx.Message);
            }
        }
    }
}
