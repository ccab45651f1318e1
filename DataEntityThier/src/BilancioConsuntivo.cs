/*
 * Reconciles residual movement rows extracted by AllineaMovResiduiVbCoge with matching detail rows
 * in DettaglioAccertamentiImpegni, and rewrites opening cash balances in MovimentiFormePagamento.
 * It also sums ledger data into an administrative-situation entity and aligns a single movement
 * with the following exercise, reporting to the user through message boxes. All three methods read
 * the shared fields _dataInterface, _esercizio, _idEnte and UserId. The reconciliation must call
 * EstraiResiduiFpag before reading its DsDati tables. In a real run with data to process, it
 * reserves the environment before any write and releases it on success or failure.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml.Linq;
using DataAccessTier;
using System.Linq;
using System.Globalization;

namespace DataEntityThier
{
    public partial class BilancioConsuntivo
    {
        /// <summary>
        /// For each dtAccimp row, compares its four amounts with the single matching detail row and
        /// creates, deletes or updates that movement through the AllineaRes* helpers. In simulation
        /// nothing is locked or written, so only error states get recorded. Returns a copy of the
        /// rows whose stato is non-empty, or null when there are none.
        /// </summary>
        public DataTable AllineamentoMovimentiResiduiOLDCOGE(bool seSimulazione, string connectionString)
        {
            // Holds the helper's message for the current row; it is reset for each row so an
            // earlier row's message is never reused.
            string stato = "";
            // Stays null until the opening-balance batch is built, and the catch block also passes
            // it to the unlock call.
            XDocument docXml = null;
            // Set only when the reservation succeeds, so the final release and the catch block act
            // only on a lock that was actually taken.
            bool seLock = false;

            try
            {
                AllineaMovResiduiVbCoge oggAllRes = new AllineaMovResiduiVbCoge(connectionString);
                // Fills DsDati with the dtAccimp and dtRfpagt tables that every later step reads.
                oggAllRes.EstraiResiduiFpag();
                // The environment is reserved only for a real run that has something to process,
                // so a simulation never takes the lock.
                if (!seSimulazione && (oggAllRes.DsDati.Tables["dtAccimp"].Rows.Count > 0 || oggAllRes.DsDati.Tables["dtRfpagt"].Rows.Count > 0))
                {
                    if (_dataInterface.ModifyTable(docXml, UserId, "LocXBilancio", false))
                    {
                        seLock = true;
                    }
                    else
                    {
                        // Thrown while seLock is still false, so the catch block below rethrows
                        // without trying to unlock.
                        throw new Exception("Impossibile riservare l'ambiente per l'elaborazione");
                    }
                }
                // Counter that gives the XML batch elements the names table0, table1 and so on. It
                // is set to zero before its first use.
                int K;
                for (int i = 0; i < oggAllRes.DsDati.Tables["dtAccimp"].Rows.Count; i++)
                {
                    stato = "";
                    DataRow driga;
                    driga = oggAllRes.DsDati.Tables["dtAccimp"].Rows[i];
                    // The total is the sum of the four components, e.g. competenza 100, iva 22,
                    // percentuale 0, spese 5 gives 127.
                    decimal competenzaOLDCOGE = AllineaMovResiduiVbCoge.ImportoONullZero(driga["Rai_comp"]);
                    decimal ivaOLDCOGE = AllineaMovResiduiVbCoge.ImportoONullZero(driga["Rai_iva"]);
                    decimal percentualeCassaOLDCOGE = AllineaMovResiduiVbCoge.ImportoONullZero(driga["Rai_perc"]);
                    decimal spesaOLDCOGE = AllineaMovResiduiVbCoge.ImportoONullZero(driga["Rai_spese"]);
                    decimal importoOLDCOGE = competenzaOLDCOGE + ivaOLDCOGE + percentualeCassaOLDCOGE + spesaOLDCOGE;
                    // Any single negative component flags the row and skips the lookup, even when
                    // the total is positive.
                    if (competenzaOLDCOGE < 0 || ivaOLDCOGE < 0 || percentualeCassaOLDCOGE < 0 || spesaOLDCOGE < 0)
                        driga["stato"] = "Errore: rimanenza negativa";
                    else
                    {
                        // Finds detail rows with the same year, type, number and DummyRaiProg,
                        // joined to the plan rows of the current ente and exercise. Row values are
                        // embedded in the SQL through NumeroSqlOldCoge and TestoSqlOldCoge.
                        DataTable tabImpAccLocK05Up = _dataInterface.returnData("DettaglioAccertamentiImpegni.*, TipoMovimento", "DettaglioAccertamentiImpegni " +
                            "inner join AccertamentiImpegni on DettaglioAccertamentiImpegni.IdAccimp = AccertamentiImpegni.IdAccimp " +
                            "Inner join PianoContiEsercizioAccImp on PianoContiEsercizioAccImp.idDettAccimp = DettaglioAccertamentiImpegni.IdDettAccimp",
                            "AccertamentiImpegni.Esercizio = " + NumeroSqlOldCoge(driga["rai_anno"]) + " and AccertamentiImpegni.TipoMovimento = '" + TestoSqlOldCoge(driga["rai_tipo"]) + "'" +
                            " and AccertamentiImpegni.Numero = " + NumeroSqlOldCoge(driga["rai_num"]) + " and DettaglioAccertamentiImpegni.DummyRaiProg = " + NumeroSqlOldCoge(driga["rai_prog"]) +
                            " and PianoContiEsercizioAccImp.IdEnte = " + _idEnte + " and PianoContiEsercizioAccImp.Esercizio = " + _esercizio, "");

                        // With no match, a zero total needs nothing. A non-zero total creates the
                        // movement, but only in a real run.
                        if (tabImpAccLocK05Up.Rows.Count == 0)
                        {
                            if (importoOLDCOGE == 0)
                                continue;
                            if (!seSimulazione)
                            {
                                // A non-empty result from the helper is kept as the row's status
                                // and ends up in the returned table.
                                stato = AllineaResNewMov(driga, connectionString);
                                if (stato != "")
                                    driga["stato"] = stato;
                            }
                        }
                        else if (tabImpAccLocK05Up.Rows.Count != 1)
                            driga["stato"] = "Errore: rilevati più movimenti in TICOGE";
                        else
                        {
                            // Exactly one joined row matched; its components and remainders decide
                            // between delete, no change and update.
                            DataRow dr = tabImpAccLocK05Up.Rows[0];

                            // These columns are parsed from their text, so each must hold a
                            // numeric value. A null would throw and abort the whole run through
                            // the catch block.
                            decimal competenzaCOGE = Convert.ToDecimal(dr["Competenza"].ToString());
                            decimal ivaCOGE = Convert.ToDecimal(dr["Iva"].ToString());
                            decimal percentualeCassaCOGE = Convert.ToDecimal(dr["PercentualeCassa"].ToString());
                            decimal SpesaCOGE = Convert.ToDecimal(dr["Spese"].ToString());
                            decimal importoCOGE = competenzaCOGE + ivaCOGE + percentualeCassaCOGE + SpesaCOGE;

                            // Each amount minus its remainder is treated as the part already used,
                            // which the test below compares with the new value.
                            decimal rimanenzaCompetenzaCOGE = Convert.ToDecimal(dr["RimanenzaCompetenza"].ToString());
                            decimal rimanenzaIvaCOGE = Convert.ToDecimal(dr["RimanenzaIva"].ToString());
                            decimal rimanenzaPercentualeCOGE = Convert.ToDecimal(dr["RimanenzaPercentuale"].ToString());
                            decimal rimanenzaSpesaCOGE = Convert.ToDecimal(dr["RimanenzaSpese"].ToString());

                            // A zero total means the movement should go. It is deleted only when
                            // every remainder still equals its amount, meaning nothing has been
                            // used. Either way the row is finished.
                            if (importoOLDCOGE == 0)
                            {
                                if (rimanenzaCompetenzaCOGE == competenzaCOGE && rimanenzaIvaCOGE == ivaCOGE && rimanenzaPercentualeCOGE == percentualeCassaCOGE && rimanenzaSpesaCOGE == SpesaCOGE)
                                {
                                    if (!seSimulazione)
                                    {
                                        stato = AllineaResDeleteMov(dr);
                                        if (stato != "")
                                            driga["stato"] = stato;
                                    }
                                }
                                else
                                    driga["stato"] = "Errore: il movimento in TICOGE è stato movimentato e non può essere eliminato";
                                continue;
                            }

                            // All four components already match, so there is nothing to align.
                            if (competenzaCOGE == competenzaOLDCOGE && ivaCOGE == ivaOLDCOGE && percentualeCassaCOGE == percentualeCassaOLDCOGE && SpesaCOGE == spesaOLDCOGE)
                                continue;

                            // The update is allowed only if no component drops below what was
                            // already used. Example: competenza 100 with remainder 40 has 60 used;
                            // a new value of 70 passes, 50 fails.
                            if (competenzaCOGE - rimanenzaCompetenzaCOGE <= competenzaOLDCOGE &&
                                ivaCOGE - rimanenzaIvaCOGE <= ivaOLDCOGE &&
                                percentualeCassaCOGE - rimanenzaPercentualeCOGE <= percentualeCassaOLDCOGE &&
                                SpesaCOGE - rimanenzaSpesaCOGE <= spesaOLDCOGE)
                            {
                                if (!seSimulazione)
                                {
                                    // The helper receives both the source row and the matched
                                    // detail row.
                                    stato = AllineaResUpdateMov(driga, dr);
                                    if (stato != "")
                                        driga["stato"] = stato;
                                }
                            }
                            else
                                driga["stato"] = "Errore: il movimento in TICOGE non ha disponibilità sufficiente per essere allineato";
                        }
                    }
                }
                // Restarts element numbering so the first batch element is table0.
                K = 0;

                // Only the first dtRfpagt row is read; its balance columns feed the six inserts
                // below.
                if (!seSimulazione && oggAllRes.DsDati.Tables["dtRfpagt"].Rows.Count > 0)
                {
                DataTable dtRfpagt = _dataInterface.returnData("*", "MovimentiFormePagamento",
                    "Esercizio = " + _esercizio + " and IdEnte = " + _idEnte + " and TipoMovimento = 'I' and IdFormePagamento in ('C','1','2','3','E','P')", "");
                if (dtRfpagt.Rows.Count > 0)
                {
                    // The delete becomes table0 and K moves to 1, so the inserts follow it in the
                    // same batch.
                    docXml = new XDocument(new XElement("row", new XElement("table" + K++, new XAttribute("name", "MovimentiFormePagamento"),
                        new XAttribute("action", ""), new XAttribute("value", "delete from MovimentiFormePagamento where Esercizio = " + _esercizio +
                        " and IdEnte = " + _idEnte + " and TipoMovimento = 'I' and IdFormePagamento in ('C','1','2','3','E','P')"))));
                }
                // Without existing balances, an empty root is created so the inserts still have a
                // parent.
                if (docXml == null)
                    docXml = new XDocument(new XElement("row"));
                // Adds one insert per payment code, each taking its amount from the matching
                // RFT_S_* column, dated _dataSistema, and normalized by util.normalize. With a
                // delete the elements are table0 to table6; without one they are table0 to table5.
                XElement root = docXml.Element("row");
                // Opening balances are rewritten only in a real run with a balance row in the older
                // ledger, which is also when the lock is held.
                root.Add(new XElement("table" + K++, new XAttribute("name", "MovimentiFormePagamento"),
                    new XAttribute("action", ""), new XAttribute("value", "Insert into MovimentiFormePagamento values  ('C'," + _esercizio + ",'I','" +
                    util.normalize(_dataSistema.ToShortDateString(), "date") + "','SALDO INIZIALE'," + util.normalize(oggAllRes.DsDati.Tables["dtRfpagt"].Rows[0]["RFT_S_C"].ToString(), "float") + "," +
                     _idEnte + ")")),
                    new XElement("table" + K++, new XAttribute("name", "MovimentiFormePagamento"),
                    new XAttribute("action", ""), new XAttribute("value", "Insert into MovimentiFormePagamento values  ('1'," + _esercizio + ",'I','" +
                    util.normalize(_dataSistema.ToShortDateString(), "date") + "','SALDO INIZIALE'," + util.normalize(oggAllRes.DsDati.Tables["dtRfpagt"].Rows[0]["RFT_S_B1"].ToString(), "float") + "," +
                     _idEnte + ")")),
                    new XElement("table" + K++, new XAttribute("name", "MovimentiFormePagamento"),
                    new XAttribute("action", ""), new XAttribute("value", "Insert into MovimentiFormePagamento values  ('2'," + _esercizio + ",'I','" +
                    util.normalize(_dataSistema.ToShortDateString(), "date") + "','SALDO INIZIALE'," + util.normalize(oggAllRes.DsDati.Tables["dtRfpagt"].Rows[0]["RFT_S_B2"].ToString(), "float") + "," +
                     _idEnte + ")")),
                    new XElement("table" + K++, new XAttribute("name", "MovimentiFormePagamento"),
                    new XAttribute("action", ""), new XAttribute("value", "Insert into MovimentiFormePagamento values  ('3'," + _esercizio + ",'I','" +
                    util.normalize(_dataSistema.ToShortDateString(), "date") + "','SALDO INIZIALE'," + util.normalize(oggAllRes.DsDati.Tables["dtRfpagt"].Rows[0]["RFT_S_B3"].ToString(), "float") + "," +
                     _idEnte + ")")),
                    new XElement("table" + K++, new XAttribute("name", "MovimentiFormePagamento"),
                    new XAttribute("action", ""), new XAttribute("value", "Insert into MovimentiFormePagamento values  ('E'," + _esercizio + ",'I','" +
                    util.normalize(_dataSistema.ToShortDateString(), "date") + "','SALDO INIZIALE'," + util.normalize(oggAllRes.DsDati.Tables["dtRfpagt"].Rows[0]["RFT_S_E"].ToString(), "float") + "," +
                     _idEnte + ")")),
                    new XElement("table" + K++, new XAttribute("name", "MovimentiFormePagamento"),
                    new XAttribute("action", ""), new XAttribute("value", "Insert into MovimentiFormePagamento values  ('P'," + _esercizio + ",'I','" +
                    util.normalize(_dataSistema.ToShortDateString(), "date") + "','SALDO INIZIALE'," + util.normalize(oggAllRes.DsDati.Tables["dtRfpagt"].Rows[0]["RFT_S_P"].ToString(), "float") + "," +
                     _idEnte + ")"))
                   );

                // The delete and all inserts go in one ModifyTable call. A failure throws, which
                // reaches the catch block that releases the lock.
                if (!_dataInterface.ModifyTable(docXml, UserId, "MovimentiFormePagamento", true))
                    throw new Exception("Allineamento interrotto per errato aggiornamento della base dati");
                }

                // Releases the reservation through an update of LockEnvironment. The outcome of
                // this call is not checked.
                if (seLock)    
                {
                    docXml = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "LockEnvironment"),
                        new XAttribute("action", ""), new XAttribute("value", "Update LockEnvironment set Item ='l'"))));
                    _dataInterface.ModifyTable(docXml, UserId, "LockEnvironment", false);
                }
                // CopyToDataTable throws on an empty sequence, so the count is checked first and
                // null is returned instead.
                if(oggAllRes.DsDati.Tables["dtAccimp"].Select("[stato] <> ''").Count() > 0)
                    return oggAllRes.DsDati.Tables["dtAccimp"].Select("[stato] <> ''").CopyToDataTable();
                else
                    return null;
            }
            catch (Exception err)
            {
                // On any failure the reservation is released only if it was taken. Callers then
                // get a plain Exception carrying only the original message.
                if (seLock)
                    _dataInterface.ModifyTable(docXml, UserId, "UnlocXBilancio", false);
                throw new Exception(err.Message);
            }
        }
        /// <summary>
        /// Formats with the invariant culture so the decimal separator is always a dot, e.g. 2023
        /// gives "2023" and 1.5 gives "1.5". A non-numeric value throws.
        /// </summary>
        private static string NumeroSqlOldCoge(object valore)
        {
            return Convert.ToDecimal(valore).ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Doubles each single quote so the value stays inside its SQL literal, e.g. O'B becomes
        /// O''B.
        /// </summary>
        private static string TestoSqlOldCoge(object valore)
        {
            return valore.ToString().Replace("'", "''");
        }
        public EntitySituazioneAmministrativa GetSituazioneAmministrativa(bool SePresunta = false)
        {
            EntitySituazioneAmministrativa EntityObject = new EntitySituazioneAmministrativa();
            DataTable dtObject = new DataTable();
            try
            {
                EntityObject.Esercizio = (short)_esercizio;
                EntityObject.Mese = (short)_mese;
                // SALDO INIZIALE DI CASSA
                dtObject = _dataInterface.returnData("sum(ImportoMovimento) as Totale", "MovimentiFormePagamento",
                    "Esercizio = " + _esercizio + " and TipoMovimento = 'I' and IdEnte = " + _idEnte, "");
                // Stays zero when the query returns no rows or a null sum.
                EntityObject.SaldoCassaIniziale = 0;
                if (dtObject != null && dtObject.Rows.Count > 0)
                    EntityObject.SaldoCassaIniziale = util.RoundEuro(dtObject.Rows[0]["Totale"] == DBNull.Value ? "0" : dtObject.Rows[0]["Totale"].ToString());
                EntityObject.RiscossioniCompetenza = 0;
                // The two queries differ only in the titolo filter that SePresunta adds.
                if (!SePresunta)
                {
                    dtObject = _dataInterface.returnData(" DatiContabiliFin.Mastro," +
                                                        "sum(Ordinativi) as TotaleOrdComp, sum(OrdinatoResidui) as TotaleordRes, " +
                                                        "sum([MovimentiStanziatiDef]) as TotaleresiduiComp, sum([StanziatoResiduiDef]) as TotaleresiduiRes ",
                                                        "DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin",
                                                        " DatiContabiliFin.Esercizio = " + _esercizio + " and DatiContabiliFin.Mese = " + _mese + " and " +
                                                        " PianoContiFin.IdEnte = " + _idEnte + " and PianoContiFin.Partitaria is null group By DatiContabiliFin.Mastro", "");
                }
                else
                {
                    dtObject = _dataInterface.returnData(" DatiContabiliFin.Mastro," +
                                                        "sum(Ordinativi) as TotaleOrdComp, sum(OrdinatoResidui) as TotaleordRes," +
                                                        " sum([MovimentiStanziatiDef]) as TotaleresiduiComp, sum([StanziatoResiduiDef]) as TotaleresiduiRes ",
                                                        "DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin",
                                                        " DatiContabiliFin.Esercizio = " + _esercizio + " and DatiContabiliFin.Mese = " + _mese + " and " +
                                                        " PianoContiFin.IdEnte = " + _idEnte + " and PianoContiFin.titolo in (1,2) and PianoContiFin.Partitaria is null group By DatiContabiliFin.Mastro", "");
                }
                // Every total is reset so a missing Mastro group leaves zeros. The four
                // fine-esercizio forecasts are only zeroed here, never computed.
                EntityObject.RiscossioniCompetenza = 0;
                EntityObject.RiscossioniResidui = 0;
                EntityObject.ResiduiAttiviEserCorr = 0;
                EntityObject.ResiduiAttiviEserPrec = 0;
                EntityObject.PagamentiCompetenza = 0;
                EntityObject.PagamentiResidui = 0;
                EntityObject.ResiduiPassiviEserCorr = 0;
                EntityObject.ResiduiPassiviEserPrec = 0;
                EntityObject.PagamentiCompetenzaPrevistifineEsercizio = 0;
                EntityObject.PagamentiResiduiPrevistifineEsercizio = 0;
                EntityObject.RiscossioniCompetenzaPrevisteFineEsercizio = 0;
                EntityObject.RiscossioniResiduiPrevisteFineEsercizio = 0;
                // Mastro E, compared trimmed and upper-cased, fills the receipt fields. Any other
                // Mastro fills the payment fields, so each later non-E group overwrites the
                // earlier one.
                foreach (DataRow riga in dtObject.Rows)
                {
                    if (riga["mastro"].ToString().Trim().ToUpper() == "E")
                    {
                        EntityObject.RiscossioniCompetenza = util.RoundEuro(riga["TotaleOrdComp"] == DBNull.Value ? "0" : riga["TotaleOrdComp"].ToString());
                        EntityObject.RiscossioniResidui = util.RoundEuro(riga["TotaleordRes"] == DBNull.Value ? "0" : riga["TotaleordRes"].ToString());
                        EntityObject.ResiduiAttiviEserCorr = util.RoundEuro(riga["TotaleresiduiComp"] == DBNull.Value ? "0" : riga["TotaleresiduiComp"].ToString());
                        EntityObject.ResiduiAttiviEserPrec = util.RoundEuro(riga["TotaleresiduiRes"] == DBNull.Value ? "0" : riga["TotaleresiduiRes"].ToString());
                    }
                    else
                    {
                        EntityObject.PagamentiCompetenza = util.RoundEuro(riga["TotaleOrdComp"] == DBNull.Value ? "0" : riga["TotaleOrdComp"].ToString());
                        EntityObject.PagamentiResidui = util.RoundEuro(riga["TotaleordRes"] == DBNull.Value ? "0" : riga["TotaleordRes"].ToString());
                        EntityObject.ResiduiPassiviEserCorr = util.RoundEuro(riga["TotaleresiduiComp"] == DBNull.Value ? "0" : riga["TotaleresiduiComp"].ToString());
                        EntityObject.ResiduiPassiviEserPrec = util.RoundEuro(riga["TotaleresiduiRes"] == DBNull.Value ? "0" : riga["TotaleresiduiRes"].ToString());
                    }
                }
                return EntityObject;
            }
            catch (Exception err)
            {
                // Callers receive a plain Exception carrying only the original message.
                throw new Exception(err.Message);
            }
        }
        /// <summary>
        /// Aligns a movement with exercise _esercizio + 1 when that exercise is open and not yet
        /// closed. seNewAccImp runs the new-movement path, seStornoManRev the increment path, and
        /// neither flag runs the decrement path. With both flags set, both the new-movement and
        /// increment paths run.
        /// </summary>
        public bool CheckAllineamentoResiduoMovimento(int idMovEserPrec, DataGridView gridStrutturaMov, bool seVerifica, bool seStornoManRev = false, bool seNewAccImp = false)
        {
            try   
            {
                // Without an exercise or ente the next exercise cannot be looked up, so the user
                // is told and false is returned.
                if (_esercizio == 0 || string.IsNullOrEmpty(_idEnte))
                {
                    MessageBox.Show("Allineamento residui non possibile: valorizzare l'esercizio di riferimento e l'identificativo dell'Ente", "Verifica allineamento esercizi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                DataTable dtEserCor = _dataInterface.returnData("*", "EsercizioContabile", "Esercizio = " + (_esercizio + 1) + " And IdEnte = " + _idEnte +
                    " And Not DataApertura Is Null And DataChiusura Is Null", "");
                // With no open, unclosed next exercise there is nothing to align, and the
                // operation goes ahead.
                if (dtEserCor.Rows.Count == 0)
                    return true;
                // The target month is the one after the last closed month, capped at 12, e.g. 5
                // gives 6 and 12 gives 13, which becomes 12.
                Int32 dMeseFin = Convert.ToInt32(dtEserCor.Rows[0]["UltimoMeseChiuso"].ToString()) + 1;
                dMeseFin = dMeseFin == 13 ? 12 : dMeseFin;

                // Errors from this path are not caught here; they reach the outer catch block and
                // the method returns false.
                if (seNewAccImp) CheckAllineamentoResiduoMovimentoNewMov(idMovEserPrec, gridStrutturaMov, seVerifica, dMeseFin.ToString());
                if (!seStornoManRev && !seNewAccImp)
                {
                    try
                    {
                        // A failure here only warns the user and returns true, so the caller still
                        // applies the reversal in the current exercise.
                        CheckAllineamentoResiduoMovimentoDecrementMov(idMovEserPrec, gridStrutturaMov, seVerifica, dMeseFin.ToString());
                    }
                    catch (Exception err) 
                    {
                        MessageBox.Show("Attenzione, non è stato possibile allineare il movimento nell'esercizio " + (_esercizio + 1).ToString() +
                            " per il seguente errore: " + err.Message + 
                            "\nLo storno sarà comunque effettuato nell'esercizio corrente, ma si consiglia di verificare la situazione dei residui " +
                            "nell'esercizio " + (_esercizio + 1).ToString() + " per i capitoli interessati utilizzando la funzione di stampa partitario (opzione Evidenzia squadrature)",
                            "Verifica allineamento esercizi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return true;
                    }
                }
                // Errors from the increment path reach the outer catch block and return false.
                if (seStornoManRev)
                    CheckAllineamentoResiduoMovimentoIncrementMov(idMovEserPrec, gridStrutturaMov, seVerifica, dMeseFin.ToString());
                return true;
            }
            catch (Exception err)
            {
                // Any other error is shown and blocks the caller by returning false.
                MessageBox.Show("Allineamento residui non possibile per il seguente errore: " + err.Message,
                    "Verifica allineamento esercizi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
