/*
 * Reduces, in the following fiscal year (_esercizio + 1), the residual movement linked to a
 * current-year movement, using the per-detail amounts shown in a grid. It runs in one of two modes
 * chosen by seVerifica. In verification mode it only checks that each linked next-year detail has
 * enough remaining Competenza, PercentualeCassa, Iva and Spese. In apply mode it repeats those
 * checks, then updates or deletes the next-year detail rows with their chapter and link rows,
 * deletes the parent movement once no detail is left, and subtracts the grouped chapter amounts
 * from the residual totals in DatiContabiliFin and DatiRiepilogoFin for the open month. Every
 * write goes through _dataInterface.ModifyTable after a "LocXBilancio" call, and failures are
 * rethrown as a plain Exception carrying only the message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DataEntityThier
{
    public partial class BilancioConsuntivo
    {
        #region Metodi

        /// <summary>
        /// Aligns the next-year residual for movement idMovEserPrec. Each grid row carries a
        /// current-year detail id, the amounts to remove (Competenza, PercentualeCassa, Iva, Spese,
        /// Totale) and the chapter codes. Call it with seVerifica true to check availability
        /// without writing, and with false to apply. ultimoMeseAperto must hold an integer, because
        /// it becomes the Mese filter of the ledger updates.
        /// </summary>
        void CheckAllineamentoResiduoMovimentoDecrementMov(int idMovEserPrec, DataGridView gridStrutturaMov, bool seVerifica, string ultimoMeseAperto)
        {
            // Any exception thrown inside, including the capacity messages, is caught at the
            // bottom and rethrown as a new Exception with the same message, so callers get only
            // the text and lose the original exception type.
            try
            {
                // Looks up the link between the current-year movement and its next-year copy for
                // the pair (_esercizio, _esercizio + 1). Only the row count is used here; dtDati
                // is reused for later queries.
                DataTable dtDati = _dataInterface.returnData("*", "LinkEserciziAccimp", "IdAccimpPrec = " + idMovEserPrec + " and EsercizioPrec = " + _esercizio + " and EsercizioNew = " + (_esercizio + 1), "");

                // With no link there is nothing to align, so the method stops before any check or
                // write.
                if (dtDati.Rows.Count == 0)
                    throw new Exception("Impossibile identificare il movimento da allineare nell'esercizio " + (_esercizio + 1));


                // Grid rows identify details through IdDettAccImp by default, but grids that have
                // an IdDettRevMand column are read through that column instead. The chosen name is
                // used for every row lookup below.
                string CampoWhere = "IdDettAccImp";
                if (gridStrutturaMov.Columns.Contains("IdDettRevMand"))
                {
                    CampoWhere = "IdDettRevMand";
                }

                // Verification mode reads only. It examines every grid row, including rows whose
                // Totale is zero, while apply mode below skips those rows.
                if (seVerifica)
                {
                    foreach (DataGridViewRow r in gridStrutturaMov.Rows)
                    {
                        // Finds the next-year detail whose link points back to this row's
                        // current-year detail id. The cell value is converted to Int64 before it
                        // is placed in the filter.
                        dtDati = _dataInterface.returnData("DettaglioAccertamentiImpegni.*", "DettaglioAccertamentiImpegni inner join LinkEserciziAccimp on  LinkEserciziAccimp.IdDettAccimpNew = DettaglioAccertamentiImpegni.IdDettAccImp ", "IdDettAccimpPrec = " + Convert.ToInt64(r.Cells[CampoWhere].Value).ToString() + " and EsercizioPrec = " + _esercizio + " and EsercizioNew = " + (_esercizio + 1), "");
                        if (dtDati.Rows.Count == 0)
                            throw new Exception("Impossibile identificare il dettaglio del movimento da allineare nell'esercizio " + _esercizio);

                        // Only the first matching next-year detail is compared.
                        DataRow rowAccimp = dtDati.Rows[0];

                        // The same message is used for each of the four shortfalls, so the caller
                        // cannot tell which component is short.
                        string messaggio = "l'Accertamento/Impegno nell'esercizio " + (_esercizio + 1) + " non ha sufficiente disponibilità per eseguire l'operazione.";

                        // Verifico se il dettaglio dell'accertamento_impegno nel nuovo esercizio ha 
                        // capienza sufficiente
                        if (Convert.ToDecimal(rowAccimp["RimanenzaCompetenza"]) < Convert.ToDecimal(r.Cells["Competenza"].Value))
                            throw new Exception(messaggio);

                        // Each component is compared on its own; there is no compensation between
                        // them. For example, RimanenzaIva 10 against a grid Iva of 12 throws even
                        // if Competenza has spare room.
                        if (Convert.ToDecimal(rowAccimp["RimanenzaPercentuale"]) < Convert.ToDecimal(r.Cells["PercentualeCassa"].Value))
                            throw new Exception(messaggio);

                        if (Convert.ToDecimal(rowAccimp["RimanenzaIva"]) < Convert.ToDecimal(r.Cells["Iva"].Value))
                            throw new Exception(messaggio);

                        if (Convert.ToDecimal(rowAccimp["RimanenzaSpese"]) < Convert.ToDecimal(r.Cells["Spese"].Value))
                            throw new Exception(messaggio);
                    }
                }
                
                // ********************************************************************
                // Se il dettaglio nel nuovo esercizio ha capienza sufficiente allora 
                // si procede con la fase di modifica
                // ********************************************************************
                if (seVerifica == false)
                {
                    // Variabili di controllo
                    bool reservedForUpdate = false;
                    // Variabili usate per la trancaction
                    XDocument xml = null;

                    // Allineamento capitoli esercizio successivo 
                    List<GridStrucMovimenti> listStrucMovimenti = new List<GridStrucMovimenti>();
                    // Allineamanto pianificazione  
                    List<ImportiPerCapitolo> listCapitoli = new List<ImportiPerCapitolo>();

                    // Inner try around the write phase. Its catch calls UnlocX only after the
                    // "LocXBilancio" reservation has succeeded.
                    try
                    {

                        // *********************************************************
                        // Adesso viene fatto lock pessimistico su più tabelle            
                        // alla volta (dichiarata in launching la transazione)          
                        // *********************************************************
                        if (_dataInterface.ModifyTable(xml, _userId, "LocXBilancio", false))
                        {
                            // Overwritten for every processed row. After the loop they hold the
                            // values of the last row with Totale greater than zero, and they are
                            // used for the parent-movement cleanup and the ledger updates.
                            String IdAccImp = "";
                            String TipoMovimento = "";
                            // Set as soon as the reservation call succeeds, so any later failure
                            // makes the catch call UnlocX.
                            reservedForUpdate = true;

                            // Each row is fully checked and written before the next row is read,
                            // so a failure on a later row comes after earlier rows have already
                            // been sent to ModifyTable.
                            foreach (DataGridViewRow r in gridStrutturaMov.Rows)
                            {
                                // Rows with Totale zero or negative are skipped entirely. They
                                // change no detail and are not added to listStrucMovimenti, so
                                // they do not affect the ledger.
                                if (Convert.ToDecimal(r.Cells["Totale"].Value) > 0)
                                {
                                    // Verifico se il dettaglio dell'accertamento_impegno nel nuovo esercizio ha 
                                    // capienza sufficiente
                                    dtDati = _dataInterface.returnData("DettaglioAccertamentiImpegni.*, AccertamentiImpegni.TipoMovimento, IdPianoContiFinCompetenzaMov, IdPianoContiFinPercentualeCassa, IdPianoContiFinIva, IdPianoContiFinSpese", "DettaglioAccertamentiImpegni Inner Join LinkEserciziAccimp On LinkEserciziAccimp.IdDettAccimpNew = DettaglioAccertamentiImpegni.IdDettAccImp Inner Join AccertamentiImpegni On DettaglioAccertamentiImpegni.IdAccImp = AccertamentiImpegni.IdAccImp Inner Join PianoContiEsercizioAccImp On DettaglioAccertamentiImpegni.IdDettAccImp = PianoContiEsercizioAccImp.IdDettAccImp", "IdDettAccimpPrec = " + Convert.ToInt64(r.Cells[CampoWhere].Value).ToString() + " and EsercizioPrec = " + _esercizio + " And EsercizioNew = " + (_esercizio + 1), "");

                                    // The query also joins AccertamentiImpegni for TipoMovimento
                                    // and PianoContiEsercizioAccImp for the four chapter ids used
                                    // below. The first row is taken without a count check.
                                    DataRow rowAccimp = dtDati.Rows[0];

                                    IdAccImp = rowAccimp["IdAccImp"].ToString();
                                    // Maps "A" to "E" and any other value to "U". The letter
                                    // becomes the mastro prefix matched against PianoContiFin, the
                                    // Mastro filter in DatiRiepilogoFin and the wording of the
                                    // reversal/mandate error.
                                    TipoMovimento = (rowAccimp["TipoMovimento"].ToString().Trim() == "A" ? "E" : "U");

                                    // The capacity checks are repeated here, so the apply path
                                    // does not depend on an earlier verification call and reads
                                    // the amounts as they are at write time.
                                    String messaggio = "l'Accertamento/Impegno nell'esercizio " + (_esercizio + 1) + " non ha sufficiente disponibilità per eseguire l'operazione.";

                                    // Verifico se il dettaglio dell'accertamento_impegno nell'esercizio successivo ha capienza sufficiente
                                    if (Convert.ToDecimal(rowAccimp["RimanenzaCompetenza"]) < Convert.ToDecimal(r.Cells["Competenza"].Value))
                                        throw new Exception(messaggio);

                                    if (Convert.ToDecimal(rowAccimp["RimanenzaPercentuale"]) < Convert.ToDecimal(r.Cells["PercentualeCassa"].Value))
                                        throw new Exception(messaggio);

                                    if (Convert.ToDecimal(rowAccimp["RimanenzaIva"]) < Convert.ToDecimal(r.Cells["Iva"].Value))
                                        throw new Exception(messaggio);

                                    if (Convert.ToDecimal(rowAccimp["RimanenzaSpese"]) < Convert.ToDecimal(r.Cells["Spese"].Value))
                                        throw new Exception(messaggio);

                                    // ********************************************************************
                                    // Se il dettaglio nell'esercizio successivo ha capienza sufficiente 
                                    // allora si procede con la fase di modifica
                                    // ********************************************************************
                                    decimal Competenza = 0;
                                    decimal PercentualeCassa = 0;
                                    decimal Iva = 0;
                                    decimal Spese = 0;
                                    decimal TotaleRimasto = 0;

                                    // Decremento per il dettaglio dell'esercizio successivo
                                    Competenza = Convert.ToDecimal(rowAccimp["Competenza"]) - Convert.ToDecimal(r.Cells["Competenza"].Value);
                                    PercentualeCassa = Convert.ToDecimal(rowAccimp["PercentualeCassa"]) - Convert.ToDecimal(r.Cells["PercentualeCassa"].Value);
                                    Iva = Convert.ToDecimal(rowAccimp["Iva"]) - Convert.ToDecimal(r.Cells["Iva"].Value);
                                    Spese = Convert.ToDecimal(rowAccimp["Spese"]) - Convert.ToDecimal(r.Cells["Spese"].Value);
                                    // The new amounts are the detail's stored base amounts minus
                                    // the grid amounts, and TotaleRimasto is their sum. Example:
                                    // Competenza 100-40=60, PercentualeCassa 0-0=0, Iva 22-10=12,
                                    // Spese 5-5=0 gives TotaleRimasto 72, which takes the update
                                    // branch.
                                    TotaleRimasto = Competenza + PercentualeCassa + Iva + Spese;

                                    // The checks above compare against the Rimanenza columns,
                                    // while these subtractions use the base columns, so a negative
                                    // sum is caught separately here.
                                    if (TotaleRimasto < 0)
                                        throw new Exception("l'Accertamento/Impegno nell'esercizio " + (_esercizio + 1) + " non ha sufficiente disponibilità per eseguire l'operazione.");


                                    // A zero total means the next-year detail is fully consumed
                                    // and is deleted. Before the delete, any storno or
                                    // reversal/mandate row that references the detail aborts the
                                    // whole operation.
                                    if (TotaleRimasto == 0)
                                    {
                                        // ***********************************************
                                        // Verifico se la quota di movimento da eliminare
                                        // presenta uno storno, se si la blocco.
                                        // ***********************************************
                                        DataTable transactionStorno =
                                            _dataInterface.returnData("*", "DettaglioAccertamentiImpegniStorno",
                                            "IdDettAccImp = " + rowAccimp["IdDettAccImp"], "");

                                        // Any storno row blocks the deletion. The exception
                                        // reaches the catch, which calls UnlocX.
                                        if (transactionStorno.Rows.Count != 0)
                                        {
                                            throw new Exception("Errore nella fase di aggiornamento del dettaglio accertamenti/impegni (nuovo esercizio): riscontrata la presenza di uno storno");
                                        }

                                        // Verifico se la quota di movimento da eliminare
                                        // presenta associata una reversale/mandato, se si la blocco.
                                        DataTable transactionRM =
                                            _dataInterface.returnData("*", "DettaglioReversaliMandati",
                                            "IdDettAccImp = " + rowAccimp["IdDettAccImp"], "");

                                        if (transactionRM.Rows.Count != 0)
                                        {
                                            // The wording of the message follows TipoMovimento:
                                            // "E" gives the reversal text and "U" the mandate
                                            // text.
                                            throw new Exception("Errore nella fase di aggiornamento del dettaglio accertamenti/impegni (nuovo esercizio): riscontrata la presenza di " + (TipoMovimento == "E" ? "una reversale" : "un mandato"));
                                        }

                                        // ***********************************************
                                        // Se l'eventuale decremento è nullo elimino il 
                                        // record dalla tabella PianoContiEsercizioAccImp
                                        // ***********************************************
                                        xml = new XDocument(
                                            new XElement("row",
                                            new XElement("table1",
                                            new XAttribute("name", "PianoContiEsercizioAccImp"),
                                            new XAttribute("action", ""),
                                            new XAttribute("value",
                                            "Delete From PianoContiEsercizioAccImp Where IdDettAccImp = " + rowAccimp["IdDettAccImp"] + " And Esercizio = " + (_esercizio + 1) + " And IdEnte = " + _idEnte))));

                                        // The chapter-reference row is deleted first, limited to
                                        // the next fiscal year and to _idEnte.
                                        if (!_dataInterface.ModifyTable(xml, UserId, "PianoContiEsercizioAccImp", true))
                                        {
                                            throw new Exception("Errore nella fase di aggiornamento della tabella PianoContiEsercizioAccImp (nuovo esercizio)");
                                        }

                                        // ***********************************************
                                        // Se l'eventuale decremento è nullo elimino il 
                                        // record dalla tabella LinkEserciziAccimp
                                        // ***********************************************
                                        xml = new XDocument(
                                            new XElement("row",
                                            new XElement("table1",
                                            new XAttribute("name", "LinkEserciziAccimp"),
                                            new XAttribute("action", ""),
                                            new XAttribute("value",
                                            "Delete From LinkEserciziAccimp Where IdDettAccImpNew = " + rowAccimp["IdDettAccImp"] + " And EsercizioNew = " + (_esercizio + 1)))));

                                        // Removes the link through IdDettAccImpNew, so the
                                        // current-year detail no longer points to the next-year
                                        // detail that is being deleted.
                                        if (!_dataInterface.ModifyTable(xml, UserId, "LinkEserciziAccimp", true))
                                        {
                                            throw new Exception("Errore nella fase di aggiornamento della tabella LinkEserciziAccimp");
                                        }


                                        // ***********************************************
                                        // Se l'eventuale decremento è nullo elimino il 
                                        // record dal dettaglio dell'accertamento/impegno
                                        // ***********************************************
                                        xml = new XDocument(
                                            new XElement("row",
                                            new XElement("table1",
                                            new XAttribute("name", "DettaglioAccertamentiImpegni"),
                                            new XAttribute("action", ""),
                                            new XAttribute("value",
                                            "Delete From DettaglioAccertamentiImpegni Where IdDettAccImp = " + rowAccimp["IdDettAccImp"]))));

                                        // The detail row itself is deleted last, after the rows
                                        // above that reference it by IdDettAccImp have been
                                        // removed.
                                        if (!_dataInterface.ModifyTable(xml, UserId, "DettaglioAccertamentiImpegni", true))
                                        {
                                            throw new Exception("Errore nella fase di eliminazione record sul dettaglio accertamenti/impegni (nuovo esercizio)");
                                        }

                                    }
                                    else
                                    {
                                        // Partial reduction. The remaining amounts are the
                                        // Rimanenza columns minus the grid amounts, and the checks
                                        // at the top of the row keep them non-negative. Example:
                                        // RimanenzaCompetenza 30 with a grid Competenza of 20
                                        // leaves 10.
                                        decimal RimasteCompetenza = 0;
                                        decimal RimastePercentuale = 0;
                                        decimal RimasteIva = 0;
                                        decimal RimasteSpese = 0;

                                        RimasteCompetenza = Convert.ToDecimal(rowAccimp["RimanenzaCompetenza"]) - Convert.ToDecimal(r.Cells["Competenza"].Value);
                                        RimastePercentuale = Convert.ToDecimal(rowAccimp["RimanenzaPercentuale"]) - Convert.ToDecimal(r.Cells["PercentualeCassa"].Value);
                                        RimasteIva = Convert.ToDecimal(rowAccimp["RimanenzaIva"]) - Convert.ToDecimal(r.Cells["Iva"].Value);
                                        RimasteSpese = Convert.ToDecimal(rowAccimp["RimanenzaSpese"]) - Convert.ToDecimal(r.Cells["Spese"].Value);


                                        // **************************************************
                                        // Se il decremento è maggiore di 0 modifico il record
                                        // della tabella DettaglioAccertamentiImpegni
                                        // **************************************************
                                        xml = new XDocument(
                                            new XElement("row",
                                            new XElement("table1",
                                            new XAttribute("name", "DettaglioAccertamentiImpegni"),
                                            new XAttribute("action", ""),
                                            new XAttribute("value",
                                            "Update DettaglioAccertamentiImpegni " +
                                            "Set Competenza = " + util.normalize(Competenza.ToString(), "float") +
                                            ", PercentualeCassa = " + util.normalize(PercentualeCassa.ToString(), "float") +
                                            ", Iva = " + util.normalize(Iva.ToString(), "float") +
                                            ", Spese = " + util.normalize(Spese.ToString(), "float") +
                                            ", Totale = " + util.normalize(TotaleRimasto.ToString(), "float") +
                                            ", RimanenzaCompetenza = " + util.normalize(RimasteCompetenza.ToString(), "float") +
                                            ", RimanenzaPercentuale = " + util.normalize(RimastePercentuale.ToString(), "float") +
                                            ", RimanenzaIva = " + util.normalize(RimasteIva.ToString(), "float") +
                                            ", RimanenzaSpese = " + util.normalize(RimasteSpese.ToString(), "float") +
                                            " Where IdDettAccImp = " + rowAccimp["IdDettAccImp"]))));

                                        // One UPDATE writes the new base amounts, the Totale and
                                        // the four remaining amounts. Each decimal is passed
                                        // through util.normalize with "float" before it is
                                        // concatenated into the statement.
                                        if (!_dataInterface.ModifyTable(xml, _userId, "DettaglioAccertamentiImpegni", true))
                                        {
                                            throw new Exception("Errore nella fase di aggiornamento del dettaglio accertamenti/impegni (nuovo esercizio)");
                                        }

                                        // Each chapter id is kept only if its new component is
                                        // still positive. Otherwise an empty string is passed
                                        // through util.normalize with "int32ID" in its place.
                                        string capitoloEntrataSpesa = "";
                                        string capitoloEntrataIva = "";
                                        string capitoloEntrataCassa = "";
                                        string capitoloEntrataNonDefinito = "";

                                        // The competence chapter is also kept when Spese is still
                                        // positive but the row has no separate spese chapter.
                                        // Example: Competenza 0, Spese 8 and an empty
                                        // IdPianoContiFinSpese keep IdPianoContiFinCompetenzaMov.
                                        if (Competenza > 0 || (Spese > 0 && String.IsNullOrEmpty(rowAccimp["IdPianoContiFinSpese"].ToString())))
                                            capitoloEntrataSpesa = rowAccimp["IdPianoContiFinCompetenzaMov"].ToString();

                                        if (PercentualeCassa > 0)
                                            capitoloEntrataCassa = rowAccimp["IdPianoContiFinPercentualeCassa"].ToString();

                                        if (Iva > 0)
                                            capitoloEntrataIva = rowAccimp["IdPianoContiFinIva"].ToString();

                                        // When Spese is positive the spese chapter id is copied
                                        // even if it is empty, in which case the empty value goes
                                        // through util.normalize like the others.
                                        if (Spese > 0)
                                            capitoloEntrataNonDefinito = rowAccimp["IdPianoContiFinSpese"].ToString();

                                        // **************************************************
                                        // effettuo l'allineamento dei capitoli
                                        // **************************************************
                                        xml = new XDocument(
                                            new XElement("row",
                                            new XElement("table1",
                                            new XAttribute("name", "PianoContiEsercizioAccImp"),
                                            new XAttribute("action", ""),
                                            new XAttribute("value",
                                            "Update PianoContiEsercizioAccImp " +
                                            "Set IdPianoContiFinCompetenzaMov = " + util.normalize(capitoloEntrataSpesa, "int32ID").ToString() +
                                            ", IdPianoContiFinPercentualeCassa = " + util.normalize(capitoloEntrataCassa, "int32ID").ToString() +
                                            ", IdPianoContiFinIva = " + util.normalize(capitoloEntrataIva, "int32ID").ToString() +
                                            ", IdPianoContiFinSpese = " + util.normalize(capitoloEntrataNonDefinito, "int32ID").ToString() +
                                            " Where IdDettAccImp = " + rowAccimp["IdDettAccImp"]))));

                                        // The chapter row is matched only by IdDettAccImp, without
                                        // the year and ente filters used in the delete branch.
                                        if (!_dataInterface.ModifyTable(xml, _userId, "PianoContiEsercizioAccImp", true))
                                        {
                                            throw new Exception("Errore nella fase di aggiornamento della tabella rif. capitoli (record di dettaglio)");
                                        }
                                    }


                                    //***********************************************************
                                    // Aggiorno la lista degli importi per capitolo.
                                    // Anche se il Totale è uguale a 0 allineo i capitoli.
                                    // **********************************************************

                                    GridStrucMovimenti structMov = new GridStrucMovimenti();
                                    // Reached for every processed row in both branches. It records
                                    // the grid's chapter codes and the grid amounts, that is the
                                    // amounts removed and not what remains, for the ledger step
                                    // after the loop.
                                    structMov.CompetenzaCapitolo = r.Cells["CompetenzaCapitoli"].Value.ToString().Trim();
                                    structMov.Competenza = Convert.ToDecimal(r.Cells["Competenza"].Value);
                                    structMov.IvaCapitolo = r.Cells["IvaCapitoli"].Value.ToString().Trim();
                                    structMov.Iva = Convert.ToDecimal(r.Cells["Iva"].Value);
                                    structMov.PercentualeCapitolo = r.Cells["PercentualeCapitoli"].Value.ToString().Trim();
                                    structMov.Percentuale = Convert.ToDecimal(r.Cells["PercentualeCassa"].Value);
                                    structMov.SpeseCapitolo = r.Cells["SpeseCapitoli"].Value.ToString().Trim();
                                    structMov.Spese = Convert.ToDecimal(r.Cells["Spese"].Value);
                                    // The collected rows are grouped by
                                    // GroupingCapitoliGridMovimenti once the loop ends.
                                    listStrucMovimenti.Add(structMov);
                                }

                            }

                            // Checks whether the parent movement (the IdAccImp of the last
                            // processed row) still has any detail. If none is left, its print data
                            // and then the parent row itself are deleted.
                            DataTable dataTable = _dataInterface.returnData("*", "DettaglioAccertamentiImpegni", "IdAccImp = " + IdAccImp, "");
                            if (dataTable.Rows.Count == 0)
                            {
                                // ***********************************************
                                // Se non restano dettagli elimino il 
                                // record dalla tabella DatiStampaMovimenti 
                                // ***********************************************
                                xml = new XDocument(
                                    new XElement("row",
                                    new XElement("table1",
                                    new XAttribute("name", "DatiStampaMovimenti"),
                                    new XAttribute("action", ""),
                                    new XAttribute("value",
                                    "Delete From DatiStampaMovimenti Where IdAccImp = " + IdAccImp))));

                                // DatiStampaMovimenti is deleted before AccertamentiImpegni.
                                if (!_dataInterface.ModifyTable(xml, UserId, "DatiStampaMovimenti", true))
                                {
                                    throw new Exception("Errore nella fase di eliminazione record sulla tabella DatiStampaMovimenti (nuovo esercizio)");
                                }


                                // ***********************************************
                                // Se non restano dettagli elimino il 
                                // record dalla tabella AccertamentiImpegni 
                                // ***********************************************
                                xml = new XDocument(
                                    new XElement("row",
                                    new XElement("table1",
                                    new XAttribute("name", "AccertamentiImpegni"),
                                    new XAttribute("action", ""),
                                    new XAttribute("value",
                                    "Delete From AccertamentiImpegni Where IdAccImp = " + IdAccImp))));

                                if (!_dataInterface.ModifyTable(xml, UserId, "AccertamentiImpegni", true))
                                {
                                    throw new Exception("Errore nella fase di eliminazione record sulla tabella AccertamentiImpegni (nuovo esercizio)");
                                }


                            }

                            // ********************************************************
                            // Fase di aggiornamento del contabile 
                            // ********************************************************
                            listCapitoli = GroupingCapitoliGridMovimenti(listStrucMovimenti);
                            // The open month is parsed as an integer and turned back into a
                            // string, so "03" becomes "3". A non-numeric value throws here and is
                            // rethrown with its message.
                            string meseAperto = Convert.ToInt32(ultimoMeseAperto).ToString();
                            // For each entry returned by the grouping, its Importo is subtracted
                            // from InizialeResidui and StanziatoResiduiDef in the next year's open
                            // month, first in the detailed table and then in the summary table.
                            foreach (ImportiPerCapitolo impCapitoli in listCapitoli)
                            {
                                // Concatenating with "" turns a null CodCapitolo into an empty
                                // string, and each single quote is doubled so the code can sit
                                // inside the SQL string literal.
                                string codCapitolo = ("" + impCapitoli.CodCapitolo).Replace("'", "''");
                                // Modifico la tabella DatiContabiliFin delle scritture costituenti il Mastro   
                                xml = new XDocument(
                                    new XElement("row",
                                    new XElement("table1",
                                    new XAttribute("name", "DatiContabiliFin"),
                                    new XAttribute("action", ""),
                                    new XAttribute("value",
                                    "Update DatiContabiliFin set " +
                                    "InizialeResidui = InizialeResidui - " + util.normalize(impCapitoli.Importo.ToString(), "float") +
                                    ",StanziatoResiduiDef = StanziatoResiduiDef - " + util.normalize(impCapitoli.Importo.ToString(), "float") +
                                    " from DatiContabiliFin " +
                                    "inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin  " +
                                    "where rtrim(PianoContiFin.mastro) + PianoContiFin.codice = '" + TipoMovimento + codCapitolo + "' and PianoContiFin.Esercizio = " + (_esercizio + 1) +
                                    " and PianoContiFin.IdEnte = " + _idEnte +
                                    " and DatiContabiliFin.Esercizio = " + (_esercizio + 1) +
                                    " and DatiContabiliFin.Mese = " + meseAperto))));

                                // DatiContabiliFin rows are matched by the right-trimmed mastro
                                // plus the code equalling TipoMovimento plus the chapter code, for
                                // example "U" + "1010" = "U1010", limited to the next year,
                                // _idEnte and the open month.
                                if (!_dataInterface.ModifyTable(xml, UserId, "DatiContabiliFin", true))
                                {
                                    throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiContabiliFin)");
                                }


                                // DatiRiepilogoFin is matched only by Mastro, year, ente and
                                // month, not by chapter, so every chapter entry lowers the same
                                // summary row. Two chapters of 100 and 50 lower it by 150 in
                                // total.
                                xml = new XDocument(
                                    new XElement("row",
                                    new XElement("table1",
                                    new XAttribute("name", "DatiRiepilogoFin"),
                                    new XAttribute("action", ""),
                                    new XAttribute("value",
                                    "Update DatiRiepilogoFin set " +
                                    "InizialeResidui = InizialeResidui - " + util.normalize(impCapitoli.Importo.ToString(), "float") +
                                    ",StanziatoResiduiDef = StanziatoResiduiDef - " + util.normalize(impCapitoli.Importo.ToString(), "float") +
                                    " from DatiRiepilogoFin " +
                                    " where DatiRiepilogoFin.Esercizio = " + (_esercizio + 1) +
                                    " and DatiRiepilogoFin.IdEnte = " + _idEnte +
                                    " and DatiRiepilogoFin.Mese = " + meseAperto +
                                    " and DatiRiepilogoFin.Mastro = '" + TipoMovimento + "'"))));

                                // A failure here aborts after the matching DatiContabiliFin update
                                // for the same chapter has already been sent.
                                if (!_dataInterface.ModifyTable(xml, UserId, "DatiRiepilogoFin ", true))
                                {
                                    throw new Exception("Errore nella fase di aggiornamento delle tabelle residui (DatiRiepilogoFin)");
                                }

                            }

                            // *********************************************************
                            // Adesso viene lanciato il ModifyTable con un'aggiornamento 
                            // fittizio per il deleteCascade della tabella Pianoconti 
                            // In questo modo lo User_Id della tabella inf_update viene 
                            // mantenuto. L'operazione viene fatta in launching e serve  
                            // anche nel caso in cui non ci siano scatti su triggers  
                            // *********************************************************
                            xml = new XDocument(
                                    new XElement("row",
                                    new XElement("table1",
                                    new XAttribute("name", "PianoContiFin"),
                                    new XAttribute("action", ""),
                                    new XAttribute("value", "Select * From PianoContiFin Where IdPianoContiFin = 0"))))
                                    ;
                            // The last call of the success path. If it fails, the error is
                            // reported as a failure of the final movement update and the catch
                            // below calls UnlocX.
                            if (!_dataInterface.ModifyTable(xml, UserId, "PianoContiFin", false))
                            {
                                throw new Exception("Errore nell'aggiornamento finale del movimento");
                            }
                        }
                        else throw new Exception("Impossibile riservare l'ambiente per l'elaborazione");

                    }
                    catch (Exception ex)
                    {
                        // In caso di errore viene rilasciato il lock
                        if (reservedForUpdate)
                            _dataInterface.ModifyTable(xml, _userId, "UnlocX", false);

                        // UnlocX is called with whatever xml was built last, which is null if the
                        // failure happened before any document was created. The error is then
                        // rethrown with only its message.
                        throw new Exception(ex.Message);
                    }
                }

            }
            catch (Exception ex)
            {
                // Also wraps the errors from the initial link lookup and from verification mode;
                // no unlock happens on this path.
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}
