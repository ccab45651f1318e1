/*
 * Validates and persists budget variants: a header with entrate and uscite totals plus a detail
 * grid of chapter amounts. Form values arrive in a Hashtable that also carries the detail
 * DataGridView. Two validators return a message, a field name to focus and a warning flag. Three
 * generators build XML documents of numbered table actions for insert, update and consolidation,
 * and one builds a delete. The grid query, the generated rows and the chapter lookups all take the
 * exercise and entity from GlobalEnvironment, so they act on whichever exercise and entity are
 * selected at call time.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DataEntityThier
{
    /// <summary>
    /// Every method receives its input as arguments and keeps nothing between calls, so one
    /// instance can serve any number of variants.
    /// </summary>
    public class VariantialBilancio : ITable
    {
        #region "Fields..."
        /// <summary>
        /// Shared helper for date checks, euro rounding and normalizing values into the strings
        /// written into the XML.
        /// </summary>
        private UtilitiesSupport util = new UtilitiesSupport();
        /// <summary>
        /// Used only by query to read a header row.
        /// </summary>
        private DataInterface _dataInterface = new DataInterface();
        #endregion
        #region "Methods..."
        /// <summary>
        /// Checks the whole variant before saving. It returns false on the first blocking error,
        /// with focusname naming the field to select. It returns true either with an empty message
        /// or with accumulated chapter messages the caller can still show. Any exception becomes a
        /// false result carrying the exception text.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            try
            {
                // Outputs are set first so that every return path below has them assigned.
                warning = false;
                message = "";
                focusname = "";

                #region "Controlli di presenza"

                //Controllo presenza data variante
                if (item["datavariante"].ToString().Replace("/", "").Trim() == "")
                {
                    // This branch is reached only when the field is blank once slashes and spaces
                    // are removed, so a blank mask such as "  /  /    " gets the "missing"
                    // message. The non-blank case below calls the same IsDate check but gets the
                    // "future" message, so only blankness decides which text appears.
                    if (!util.IsDate(item["datavariante"].ToString(), true))
                    {
                        message = "Valorizzare la data della variante";
                        focusname = "datavariante";
                        return false;
                    }
                }

                //Controllo data variante non futura
                if (item["datavariante"].ToString().Replace("/", "").Trim() != "")
                {
                    // Any non-blank value that IsDate rejects lands here, whatever the cause of
                    // the rejection.
                    if (!util.IsDate(item["datavariante"].ToString(), true))
                    {
                        message = "La data della variante non può essere futura";
                        focusname = "datavariante";
                        return false;
                    }
                }

                //Controllo presenza delle note
                if (item["note"].ToString().Trim() == "")
                {
                    // Notes are mandatory. A value of only spaces counts as empty.
                    message = "Valorizzare il campo note";
                    focusname = "note";
                    return false;
                }

                //Controllo presenza data consolidamento se spuntato il consolidamento automatico
                if (item["SeConsolido"].ToString().Trim() == "1")
                {
                    //Controllo presenza data consolidamento
                    if (item["dataconsolidamento"].ToString().Replace("/", "").Trim() == "")
                    {
                        // The consolidation date is checked only when SeConsolido is "1". Its
                        // blank and non-blank cases follow the same pattern as the variant date
                        // above.
                        if (!util.IsDate(item["dataconsolidamento"].ToString(), true))
                        {
                            message = "Valorizzare la data del consolidamento";
                            focusname = "dataconsolidamento";
                            return false;
                        }
                    }

                    //Controllo data consolidamento non futura
                    if (item["dataconsolidamento"].ToString().Replace("/", "").Trim() != "")
                    {
                        if (!util.IsDate(item["dataconsolidamento"].ToString(), true))
                        {
                            message = "La data del consolidamento non può essere futura";
                            focusname = "dataconsolidamento";
                            return false;
                        }
                    }

                    //Controllo se è stata selezionata o meno la delibera
                    if (item["datadelibera"].ToString().Replace("/", "").Trim() != "")
                    {
                        // A delibera date and a delibera type must be given together. A valid date
                        // still needs cboTipoDelibera other than "0". The else branch rejects a
                        // type chosen with a blank date.
                        if (!util.IsDate(item["datadelibera"].ToString(), true))
                        {
                            message = "Data delibera mancante o non corretta" + Environment.NewLine + "(obbligatoria se si è selezionato un tipo delibera)";
                            focusname = "datadelibera";
                            warning = false;
                            return false;
                        }
                        else if (item["cboTipoDelibera"].ToString() == "0")
                        {
                            // The combo value "0" stands for no selection in both branches of this
                            // pair check.
                            message = "Selezionare un tipo delibera";
                            focusname = "cboTipoDelibera";
                            warning = false;
                            return false;
                        }
                    }
                    else
                    {
                        // Reached when the delibera date is blank, so a selected type alone is an
                        // error.
                        if (item["cboTipoDelibera"].ToString() != "0")
                        {
                            message = "Inserire anche la data delibera se il tipo delibera è selezionato";
                            focusname = "cboTipoDelibera";
                            warning = false;
                            return false;
                        }
                    }
                }
                #endregion

                #region "Controlli di quadratura"

                    // Both balancing totals must round to zero. A residual that RoundEuro brings
                    // to 0 passes, while any other nonzero competence or cash residual blocks
                    // saving.
                    if(util.RoundEuro(item["quadraturaCompetenza"].ToString()) != 0 || util.RoundEuro(item["quadraturaCassa"].ToString()) != 0)
                    {
                        message = "Attenzione, variante non quadrata";
                        focusname = "datavariante";
                        return false;
                    }
                #endregion

                #region "Controlli su importi Dettaglio"
                // The grid's DataSource is cast to a DataTable. A variant with no detail rows is
                // refused before any chapter lookup runs.
                if (((DataTable)((DataGridView)(item["DGVDettaglio"])).DataSource).Rows.Count == 0)
                {
                    message = "Inserire i capitoli nel dettaglio";
                    focusname = "datavariante";
                    return false;
                }
                #endregion
                //Controlli sui capitoli
                BilancioConsuntivo objBilCons = new BilancioConsuntivo();
                // One BilancioConsuntivo is reused for every row. Only Mastro and Codice change
                // per row, so the exercise, month and entity set here apply to all lookups.
                objBilCons.Esercizio = GlobalEnvironment.EsercizioSelezionato;
                objBilCons.Mese = Convert.ToInt32(item["Mese"]);
                objBilCons.IdEnte = GlobalEnvironment.IdEnteSelezionato;
                // Turns true when a row's check fails without a warning and SeForzaReg is "0",
                // meaning the user has not chosen to force the registration.
                bool forza = false;
                foreach (DataGridViewRow row in ((DataGridView)(item["DGVDettaglio"])).Rows)
                {
                    // The first character of the chapter code is the mastro and the rest is the
                    // code. For example, "123456" gives Mastro "1" and Codice "23456".
                    objBilCons.Mastro = row.Cells["capitolo"].Value.ToString().Substring(0, 1);
                    objBilCons.Codice = row.Cells["capitolo"].Value.ToString().Substring(1);
                    // Fills ListCapitoli for the current Mastro and Codice. The next line accepts
                    // exactly one match and treats zero or several as not found.
                    objBilCons.GetVoceBilancioByPianoConti();
                    if (objBilCons.ListCapitoli == null ||(objBilCons.ListCapitoli.Count != 1))
                    {
                        message = "Capitolo non trovato";
                        focusname = "capitolo";
                        return false;
                    }

                    // The chapter check receives net amounts, plus minus meno. For example,
                    // competenzapiù 100 and competenzameno 30 send 70 as competence. The same is
                    // done for cash. warning is passed straight through as an out argument, so
                    // each row overwrites it.
                    string rowMessage = objBilCons.ControlloVarianteBilancioByPianoConti(util.RoundEuro(row.Cells["competenzapiù"].Value.ToString()) - util.RoundEuro(row.Cells["competenzameno"].Value.ToString()), util.RoundEuro(row.Cells["cassapiù"].Value.ToString()) - util.RoundEuro(row.Cells["cassameno"].Value.ToString()), objBilCons.ListCapitoli[0],out warning);
                    // Messages from all rows are concatenated, so the caller sees every chapter
                    // problem at once rather than only the first.
                    message += rowMessage;
                    if (rowMessage != "")
                    {
                        // A non-warning message with forcing off makes the whole result blocking.
                        // Otherwise, whether the row's message was a warning or forcing is on, the
                        // flag is set to true so the caller treats it as a warning.
                        if(!warning && item["SeForzaReg"].ToString()=="0")
                            forza = true;
                        else
                            warning = true;

                        // Points the focus at the chapter field whenever at least one row produced
                        // a message.
                        focusname = "capitolo";
                    }
                }
                // After the loop, non-empty text means some row complained. forza decides whether
                // that is a failure (false) or a pass the caller must show as a warning (true).
                if (message != "")
                {
                    if (forza)
                        return false;
                    else
                        return true;
                }
                // Reached only when no row produced a message, so warning is cleared in case the
                // last chapter call left it set.
                warning = false;
                return true;


            }
            catch (Exception ex)
            {
                // Any failure, such as a missing Hashtable key, a null cell value or a chapter
                // code shorter than one character, ends here with the exception text as the
                // message.
                message = ex.Message;
                focusname = "";
                warning = false;
                return false;
            }
        }

        /// <summary>
        /// controllo dati prima di aggiungere la riga alla tabella
        /// </summary>
        public bool controlloDatiTab(Hashtable item, out string message, out string focusname, out bool warning)
        {
            try
            {
                // Validates one detail row before it enters the grid. Failures return false with
                // focus on the chapter. The competence and cash mismatch returns true with warning
                // set. A clean row returns true with all outputs cleared.
                warning = false;
                message = "";
                focusname = "";

                // The chapter code must be exactly six characters. This guarantees the Substring
                // calls below find a mastro digit and a five-character code.
                if (item["capitolo"].ToString().Length != 6)
                {
                    message = "Capitolo non valorizzato correttamente";
                    focusname = "capitolo";
                    return false;
                }

                //Controlli sui capitoli
                BilancioConsuntivo objBilCons = new BilancioConsuntivo();
                objBilCons.Esercizio = GlobalEnvironment.EsercizioSelezionato;
                objBilCons.Mese = Convert.ToInt32(item["Mese"]);
                objBilCons.IdEnte = GlobalEnvironment.IdEnteSelezionato;

                // Splits the code the same way as the whole-form check, so a row accepted here is
                // looked up identically when saved.
                objBilCons.Mastro = item["capitolo"].ToString().Substring(0, 1);
                objBilCons.Codice = item["capitolo"].ToString().Substring(1);
                objBilCons.GetVoceBilancioByPianoConti();
                if (objBilCons.ListCapitoli == null || (objBilCons.ListCapitoli.Count != 1))
                {
                    message = "Capitolo non trovato";
                    focusname = "capitolo";
                    return false;
                }

                // Each of the four amounts must be zero or positive after rounding. Decreases are
                // entered in the meno columns, not as negative più values.
                if (util.RoundEuro(item["competenzapiù"].ToString()) < 0 || util.RoundEuro(item["competenzameno"].ToString()) < 0 || util.RoundEuro(item["cassapiù"].ToString()) < 0 || util.RoundEuro(item["cassameno"].ToString()) < 0)
                {
                    message = "Attenzione, non è possible inserire importi negativi";
                    focusname = "capitolo";
                    return false;
                }

                // Because the previous check rules out negatives, this sum is zero only when all
                // four amounts are zero. A row that changes nothing is refused.
                if (util.RoundEuro(item["competenzapiù"].ToString()) + util.RoundEuro(item["competenzameno"].ToString()) + util.RoundEuro(item["cassapiù"].ToString()) + util.RoundEuro(item["cassameno"].ToString()) == 0)
                {
                    message = "Attenzione, la variante deve avere almeno un importo";
                    focusname = "capitolo";
                    return false;
                }

                // A chapter may appear only once per variant. Grid rows are matched on a
                // case-insensitive chapter code and skipped if their IdDettVarianteBil equals the
                // edited row's id. A new row has id 0, which is compared with -2, so every
                // existing row with the same chapter counts. When editing row 57, row 57 itself is
                // skipped and only other rows with that chapter block the edit.
                if (((DataGridView)(item["DGVDettaglio"])).Rows.Cast<DataGridViewRow>().Where(x => x.Cells["Capitolo"].Value.ToString().ToLower() == item["capitolo"].ToString().ToLower() && System.Convert.ToInt32(x.Cells["IdDettVarianteBil"].Value.ToString()) != (Convert.ToInt32(item["IdDettVarianteBil"]) == 0 ? -2 : Convert.ToInt32(item["IdDettVarianteBil"]))).ToList().Count > 0)
                {
                    message = "Attenzione, il capitolo è già stato inserito";
                    focusname = "capitolo";
                    return false;
                }



                // Net competence and net cash are checked against the single chapter found above.
                // The returned text and warning replace the cleared outputs.
                message = objBilCons.ControlloVarianteBilancioByPianoConti(util.RoundEuro(item["competenzapiù"].ToString()) - util.RoundEuro(item["competenzameno"].ToString()), util.RoundEuro(item["cassapiù"].ToString()) - util.RoundEuro(item["cassameno"].ToString()), objBilCons.ListCapitoli[0], out warning);
                if (message != "")
                {
                    // A non-warning message stops here. A warning falls through to the balance
                    // comparison below.
                    if (!warning)
                    {
                        focusname = "capitolo";
                        return false;
                    }
                }

                // Compares più with più and meno with meno between competence and cash. For
                // example, competenza 100/0 with cassa 80/0 differs, so the row is accepted as a
                // warning and the text is appended to any chapter warning.
                if (util.RoundEuro(item["competenzapiù"].ToString()) != util.RoundEuro(item["cassapiù"].ToString()) || util.RoundEuro(item["competenzameno"].ToString()) != util.RoundEuro(item["cassameno"].ToString()))
                {
                    message += "\n\nAttenzione, la variante alla competenza è diversa dalla variante alla cassa";
                    focusname = "capitolo";
                    warning = true;
                    // warning is true here, so the method returns true and the row can still be
                    // added once the caller has shown the message.
                    return warning;
                }

                // Reaching this point discards any warning text the chapter check returned,
                // because competence and cash match.
                warning = false;
                message = "";
                focusname = "";
                return true;
            }
            catch (Exception ex)
            {
                // Conversion errors, such as a non-numeric Mese or IdDettVarianteBil, or a missing
                // key, end here as a plain failure with the exception text.
                message = ex.Message;
                focusname = "";
                warning = false;
                return false;
            }
        }

        /// <summary>
        /// Describes the grid query for the variant list through a generaQuery object. The tabella
        /// argument does not affect the result.
        /// </summary>
        public generaQuery generaQueryGrid(string tabella)
        {
            generaQuery objSql = new generaQuery();

            // The column list keeps the Delibera description from the joined table, while query
            // reads the raw IdCodificaDelibera instead.
            objSql.itemName = "[IdVarianteBil], TestaVariantiBilancio.[Esercizio], [DataVariante],[DataConsolidamento],[MeseConsolidamento],EntrateCompVarPiù,EntrateCompVarMeno,EntrateCassaVarPiù,EntrateCassaVarMeno,UsciteCompVarPiù,UsciteCompVarMeno,UsciteCassaVarPiù,UsciteCassaVarMeno,TabellaCodificaDelibere.Descrizione as Delibera, DataDelibera, NumeroDelibera ,[Note]";
            // A left join keeps variants with no delibera in the list, with a null Delibera
            // column.
            objSql.tableName = "TestaVariantiBilancio left Join TabellaCodificaDelibere on TestaVariantiBilancio.IdCodificaDelibera = TabellaCodificaDelibere.Id";
            // The list is limited to the exercise and entity selected in GlobalEnvironment, whose
            // values are inserted into the condition text.
            objSql.whereCond = "TestaVariantiBilancio.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And TestaVariantiBilancio.IdEnte = " + GlobalEnvironment.IdEnteSelezionato;
            // Variants are listed per exercise in variant date order.
            objSql.orderBy = "Esercizio, DataVariante";
            return objSql;
        }

        /// <summary>
        /// Builds a two-step delete keyed on the header id taken from mIdTestaVariante. It returns
        /// false with the exception text if that key is missing.
        /// </summary>
        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                // The detail table comes first, as table1, with the same IdVarianteBil key as the
                // header. Detail rows linked to the header are listed before the header's own
                // delete in table2.
                xsql = new XDocument(
                       new XElement("row",
                             new XElement("table1",
                                   new XAttribute("name", "DettaglioVariantiBilancio"),
                                   new XAttribute("action", "delete"),
                                   new XAttribute("nkeyaggiuntive", "0"),
                                   new XAttribute("primarykeyname", "IdVarianteBil"),
                                   new XAttribute("primarykeyvalue", item["mIdTestaVariante"].ToString()),
                                   new XAttribute("primarykeytype", "int32"))
                                   ,
                             new XElement("table2",
                                   new XAttribute("name", "TestaVariantiBilancio"),
                                   new XAttribute("action", "delete"),
                                   new XAttribute("nkeyaggiuntive", "0"),
                                   new XAttribute("primarykeyname", "IdVarianteBil"),
                                   new XAttribute("primarykeyvalue", item["mIdTestaVariante"].ToString()),
                                   new XAttribute("primarykeytype", "int32"))
                                   ));

                // Success is signalled with an empty message.
                message = "";
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Builds an insert of a new header followed by one insert per detail row. Each detail row
        /// is linked to the header's generated key. A chapter that cannot be resolved aborts the
        /// whole document, returning false and a null xsql.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                int progr = 2;
                // The header is table1 with auto="yes" for a generated key. MeseConsolidamento is
                // written as 0, because the month is set only by the consolidation update. The
                // totals are read from lowercase Hashtable keys, since
                // "EntrateCompVarPiù".ToLower() gives "entratecompvarpiù", then rounded with
                // RoundEuro.
                xsql = new XDocument(
                       new XElement("row",
                             new XElement("table1",
                                   new XAttribute("name", "TestaVariantiBilancio"),
                                   new XAttribute("action", "insert"),
                                   new XAttribute("primarykeyname", "IdVarianteBil"),
                                   new XAttribute("primarykeytype", "int32"),
                                   new XAttribute("auto"  , "yes"),
                                   new XAttribute("values", "([Esercizio],[DataVariante],[MeseConsolidamento],[Note],[EntrateCompVarPiù],[EntrateCompVarMeno],[EntrateCassaVarPiù],[EntrateCassaVarMeno],[UsciteCompVarPiù],[UsciteCompVarMeno],[UsciteCassaVarPiù],[UsciteCassaVarMeno],[IdEnte])"),
                                   new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", GlobalEnvironment.EsercizioSelezionato.ToString()), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "DataVariante"), new XAttribute("value", util.normalize(item["datavariante"].ToString().Trim(), "datetime")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "MeseConsolidamento"), new XAttribute("value", util.normalize("0", "int32")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Note"), new XAttribute("value", util.normalize(item["note"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "EntrateCompVarPiù"), new XAttribute("value", util.normalize(util.RoundEuro(item["EntrateCompVarPiù".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "EntrateCompVarMeno"), new XAttribute("value", util.normalize(util.RoundEuro(item["EntrateCompVarMeno".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "EntrateCassaVarPiù"), new XAttribute("value", util.normalize(util.RoundEuro(item["EntrateCassaVarPiù".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "EntrateCassaVarMeno"), new XAttribute("value", util.normalize(util.RoundEuro(item["EntrateCassaVarMeno".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "UsciteCompVarPiù"), new XAttribute("value", util.normalize(util.RoundEuro(item["UsciteCompVarPiù".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "UsciteCompVarMeno"), new XAttribute("value", util.normalize(util.RoundEuro(item["UsciteCompVarMeno".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "UsciteCassaVarPiù"), new XAttribute("value", util.normalize(util.RoundEuro(item["UsciteCassaVarPiù".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "UsciteCassaVarMeno"), new XAttribute("value", util.normalize(util.RoundEuro(item["UsciteCassaVarMeno".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato.Trim(), "int32")), new XAttribute("type", "int32"))
                                   )
                            ));

                // Detail elements are added under the root row element, as siblings of table1.
                XElement table = xsql.Element("row");
                DataGridView dgrdAcc = (DataGridView)item["DGVDettaglio"];

                // Lookups use the same exercise, month and entity as the validators, so a chapter
                // accepted there resolves to the same IdPianoContiFin here.
                BilancioConsuntivo objBilCons = new BilancioConsuntivo();
                objBilCons.Esercizio = GlobalEnvironment.EsercizioSelezionato;
                objBilCons.Mese = Convert.ToInt32(item["Mese"]);
                objBilCons.IdEnte = GlobalEnvironment.IdEnteSelezionato;

                // Rows are handled in grid order. The grid index sets each element's name.
                foreach (DataGridViewRow rowDettaglio in dgrdAcc.Rows)
                {
                    objBilCons.Mastro = rowDettaglio.Cells["capitolo"].Value.ToString().Substring(0, 1);
                    objBilCons.Codice = rowDettaglio.Cells["capitolo"].Value.ToString().Substring(1);
                    objBilCons.GetVoceBilancioByPianoConti();
                    // Unlike the validators, a missing chapter throws. The catch below then turns
                    // the exception into the return message.
                    if (objBilCons.ListCapitoli == null || (objBilCons.ListCapitoli.Count != 1))
                    {
                        throw new Exception("Capitolo " + rowDettaglio.Cells["capitolo"].Value.ToString().Trim() + " non trovato");
                    }

                    // Element names follow the grid index: row 0 becomes table2, row 1 becomes
                    // table3, and so on. table1 stays reserved for the header.
                    table.Add(new XElement("table" + (2 + rowDettaglio.Index).ToString(),
                                new XAttribute("name", "DettaglioVariantiBilancio"),
                                new XAttribute("action", "insert"),
                                new XAttribute("primarykeyname", "IdDettVarianteBil"),
                                new XAttribute("primarykeytype", "int32"),
                                new XAttribute("auto", "yes"),
                                new XAttribute("values", "")));

                    // The element just added is found again by its name. This depends on each
                    // index giving a distinct name.
                    XElement tableDettaglio = xsql.Element("row").Element("table" + (2 + rowDettaglio.Index).ToString());
                    // IdVarianteBil carries value "autogenerate" and table="table1", which points
                    // it at the key generated for the header. The chapter id comes from the
                    // lookup, and the amounts come from lowercase grid column names. The two
                    // forecast fields start at 0.
                    tableDettaglio.Add(new XElement("itemvalue", new XAttribute("itemname", "IdVarianteBil"), new XAttribute("value", "autogenerate"), new XAttribute("type", "int32"), new XAttribute("table", "table1"),
                        new XElement("itemvalue", new XAttribute("itemname", "IdPianoContiFin"), new XAttribute("value", util.normalize(objBilCons.ListCapitoli[0].IdPianoContiFin.ToString(), "int32")), new XAttribute("type", "int32ID")),
                        new XElement("itemvalue", new XAttribute("itemname", "CompetenzaPiù"), new XAttribute("value", util.normalize(rowDettaglio.Cells["CompetenzaPiù".ToLower()].Value.ToString(), "float")), new XAttribute("type", "float")),
                        new XElement("itemvalue", new XAttribute("itemname", "CompetenzaMeno"), new XAttribute("value", util.normalize(rowDettaglio.Cells["CompetenzaMeno".ToLower()].Value.ToString(), "float")), new XAttribute("type", "float")),
                        new XElement("itemvalue", new XAttribute("itemname", "CassaPiù"), new XAttribute("value", util.normalize(rowDettaglio.Cells["CassaPiù".ToLower()].Value.ToString(), "float")), new XAttribute("type", "float")),
                        new XElement("itemvalue", new XAttribute("itemname", "CassaMeno"), new XAttribute("value", util.normalize(rowDettaglio.Cells["CassaMeno".ToLower()].Value.ToString(), "float")), new XAttribute("type", "float")),
                        new XElement("itemvalue", new XAttribute("itemname", "PrevisioniCompetenza"), new XAttribute("value", "0"), new XAttribute("type", "float")),
                        new XElement("itemvalue", new XAttribute("itemname", "PrevisioniCassa"), new XAttribute("value", "0"), new XAttribute("type", "float"))
                            ));

                    progr += rowDettaglio.Index;
                }

                message = "";
                return true;
            }
            catch (Exception ex)
            {
                // On any exception xsql is set to null, so a partly built document is never
                // returned.
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Rewrites an existing variant. The header fields are updated, every detail row of the
        /// header is deleted, and the current grid rows are inserted again. The saved detail
        /// therefore always mirrors the grid.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow dr, out XDocument xsql, out string message)
        {
            try
            {
                int progr = 3;
                // table1 updates the header's date, notes and totals by mIdTestaVariante. Exercise
                // and entity are not rewritten. table2 deletes all DettaglioVariantiBilancio rows
                // for that header before the re-inserts below.
                xsql = new XDocument(
                       new XElement("row",
                             new XElement("table1",
                                   new XAttribute("name", "TestaVariantiBilancio"),
                                   new XAttribute("action", "update"),
                                   new XAttribute("nkeyaggiuntive", "0"),
                                   new XAttribute("primarykeyname", "IdVarianteBil"),
                                   new XAttribute("primarykeyvalue", item["mIdTestaVariante"].ToString()),
                                   new XAttribute("primarykeytype", "int32"),

                                   new XElement("itemvalue", new XAttribute("itemname", "DataVariante"), new XAttribute("value", util.normalize(item["datavariante"].ToString().Trim(), "datetime")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Note"), new XAttribute("value", util.normalize(item["note"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "EntrateCompVarPiù"), new XAttribute("value", util.normalize(util.RoundEuro(item["EntrateCompVarPiù".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "EntrateCompVarMeno"), new XAttribute("value", util.normalize(util.RoundEuro(item["EntrateCompVarMeno".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "EntrateCassaVarPiù"), new XAttribute("value", util.normalize(util.RoundEuro(item["EntrateCassaVarPiù".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "EntrateCassaVarMeno"), new XAttribute("value", util.normalize(util.RoundEuro(item["EntrateCassaVarMeno".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "UsciteCompVarPiù"), new XAttribute("value", util.normalize(util.RoundEuro(item["UsciteCompVarPiù".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "UsciteCompVarMeno"), new XAttribute("value", util.normalize(util.RoundEuro(item["UsciteCompVarMeno".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "UsciteCassaVarPiù"), new XAttribute("value", util.normalize(util.RoundEuro(item["UsciteCassaVarPiù".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float")),
                                   new XElement("itemvalue", new XAttribute("itemname", "UsciteCassaVarMeno"), new XAttribute("value", util.normalize(util.RoundEuro(item["UsciteCassaVarMeno".ToLower()].ToString()).ToString(), "float")), new XAttribute("type", "float"))
                                   )
                                   ,
                                   new XElement("table2",
                                   new XAttribute("name", "DettaglioVariantiBilancio"),
                                   new XAttribute("action", "delete"),
                                   new XAttribute("nkeyaggiuntive", "0"),
                                   new XAttribute("primarykeyname", "IdVarianteBil"),
                                   new XAttribute("primarykeyvalue", item["mIdTestaVariante"].ToString()),
                                   new XAttribute("primarykeytype", "int32"))
                                   )
                            );

                // Re-inserted rows are appended under the same root, after the delete element.
                XElement table = xsql.Element("row");
                DataGridView dgrdAcc = (DataGridView)item["DGVDettaglio"];

                BilancioConsuntivo objBilCons = new BilancioConsuntivo();
                objBilCons.Esercizio = GlobalEnvironment.EsercizioSelezionato;
                objBilCons.Mese = Convert.ToInt32(item["Mese"]);
                objBilCons.IdEnte = GlobalEnvironment.IdEnteSelezionato;

                // Chapter lookup and failure handling match generaXmlInsert. One unresolved
                // chapter discards the whole document.
                foreach (DataGridViewRow rowDettaglio in dgrdAcc.Rows)
                {
                    objBilCons.Mastro = rowDettaglio.Cells["capitolo"].Value.ToString().Substring(0, 1);
                    objBilCons.Codice = rowDettaglio.Cells["capitolo"].Value.ToString().Substring(1);
                    objBilCons.GetVoceBilancioByPianoConti();
                    if (objBilCons.ListCapitoli == null || (objBilCons.ListCapitoli.Count != 1))
                    {
                        throw new Exception("Capitolo " + rowDettaglio.Cells["capitolo"].Value.ToString().Trim() + " non trovato");
                    }

                    // Numbering starts at 3 because table1 and table2 are taken. Row 0 becomes
                    // table3, row 1 becomes table4.
                    table.Add(new XElement("table" + (3 + rowDettaglio.Index).ToString(),
                                new XAttribute("name", "DettaglioVariantiBilancio"),
                                new XAttribute("action", "insert"),
                                new XAttribute("primarykeyname", "IdDettVarianteBil"),
                                new XAttribute("primarykeytype", "int32"),
                                new XAttribute("auto", "yes"),
                                new XAttribute("values", "")));

                    // Fetched by name to add the values. Each grid index gives a distinct name.
                    XElement tableDettaglio = xsql.Element("row").Element("table" + (3 + rowDettaglio.Index).ToString());
                    // The header already exists, so IdVarianteBil is the known mIdTestaVariante
                    // rather than a generated key. The forecasts are reset to 0 for each
                    // re-inserted row.
                    tableDettaglio.Add(new XElement("itemvalue", new XAttribute("itemname", "IdVarianteBil"), new XAttribute("value", item["mIdTestaVariante"].ToString()), new XAttribute("type", "int32"),
                        new XElement("itemvalue", new XAttribute("itemname", "IdPianoContiFin"), new XAttribute("value", util.normalize(objBilCons.ListCapitoli[0].IdPianoContiFin.ToString(), "int32")), new XAttribute("type", "int32ID")),
                        new XElement("itemvalue", new XAttribute("itemname", "CompetenzaPiù"), new XAttribute("value", util.normalize(rowDettaglio.Cells["CompetenzaPiù".ToLower()].Value.ToString(), "float")), new XAttribute("type", "float")),
                        new XElement("itemvalue", new XAttribute("itemname", "CompetenzaMeno"), new XAttribute("value", util.normalize(rowDettaglio.Cells["CompetenzaMeno".ToLower()].Value.ToString(), "float")), new XAttribute("type", "float")),
                        new XElement("itemvalue", new XAttribute("itemname", "CassaPiù"), new XAttribute("value", util.normalize(rowDettaglio.Cells["CassaPiù".ToLower()].Value.ToString(), "float")), new XAttribute("type", "float")),
                        new XElement("itemvalue", new XAttribute("itemname", "CassaMeno"), new XAttribute("value", util.normalize(rowDettaglio.Cells["CassaMeno".ToLower()].Value.ToString(), "float")), new XAttribute("type", "float")),
                        new XElement("itemvalue", new XAttribute("itemname", "PrevisioniCompetenza"), new XAttribute("value", "0"), new XAttribute("type", "float")),
                        new XElement("itemvalue", new XAttribute("itemname", "PrevisioniCassa"), new XAttribute("value", "0"), new XAttribute("type", "float"))
                            ));

                    progr += rowDettaglio.Index;
                }

                message = "";
                return true;
            }
            catch (Exception ex)
            {
                // The exception text becomes the message, and the caller receives no document.
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Consolidates a variant. The header is updated with consolidation and delibera data, then
        /// three raw SQL statements per detail row apply its amounts to the accounting tables.
        /// </summary>
        public bool generaXmlUpdateConsolidamento(Hashtable item, DataRow dr, out XDocument xsql, out string message)
        {
            try
            {
                // Only table1 is fixed here. Besides the date and notes, it writes the
                // consolidation date, delibera type, number and date, and the consolidation month
                // taken from cboMeseBilancio.
                xsql = new XDocument(
                       new XElement("row",
                             new XElement("table1",
                                   new XAttribute("name", "TestaVariantiBilancio"),
                                   new XAttribute("action", "update"),
                                   new XAttribute("nkeyaggiuntive", "0"),
                                   new XAttribute("primarykeyname", "IdVarianteBil"),
                                   new XAttribute("primarykeyvalue", item["mIdTestaVariante"].ToString()),
                                   new XAttribute("primarykeytype", "int32"),
                                   new XElement("itemvalue", new XAttribute("itemname", "DataVariante"), new XAttribute("value", util.normalize(item["datavariante"].ToString().Trim(), "datetime")), new XAttribute("type", "string")),
                                    new XElement("itemvalue", new XAttribute("itemname", "Note"), new XAttribute("value", util.normalize(item["note"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "dataconsolidamento"), new XAttribute("value", util.normalize(item["dataconsolidamento"].ToString(), "datetime")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "IdCodificaDelibera"), new XAttribute("value", util.normalize(item["cboTipoDelibera"].ToString(), "int32ID")), new XAttribute("type", "int32ID")),
                                   new XElement("itemvalue", new XAttribute("itemname", "numerodelibera"), new XAttribute("value", util.normalize(item["numerodelibera"].ToString(), "int32")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "datadelibera"), new XAttribute("value", util.normalize(item["datadelibera"].ToString().Replace("/", "").Trim(), "datetimenull")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "meseconsolidamento"), new XAttribute("value", util.normalize(item["cboMeseBilancio"].ToString(), "int32")), new XAttribute("type", "int32ID"))
                                )
                              )
                            );

                // Per-row statements are appended under the root after table1.
                XElement table = xsql.Element("row");
                DataGridView dgrdAcc = (DataGridView)item["DGVDettaglio"];

                BilancioConsuntivo objBilCons = new BilancioConsuntivo();
                objBilCons.Esercizio = GlobalEnvironment.EsercizioSelezionato;
                objBilCons.Mese = Convert.ToInt32(item["Mese"]);
                objBilCons.IdEnte = GlobalEnvironment.IdEnteSelezionato;

                // Counts the statement elements added so far. Each row adds three and bumps the
                // counter once after each, so names never repeat. Row 0 gives table2, table3 and
                // table4, and row 1 gives table5, table6 and table7.
                int progr = 0;
                foreach (DataGridViewRow rowDettaglio in dgrdAcc.Rows)
                {
                    objBilCons.Mastro = rowDettaglio.Cells["capitolo"].Value.ToString().Substring(0, 1);
                    objBilCons.Codice = rowDettaglio.Cells["capitolo"].Value.ToString().Substring(1);
                    objBilCons.GetVoceBilancioByPianoConti();
                    if (objBilCons.ListCapitoli == null || (objBilCons.ListCapitoli.Count != 1))
                    {
                        throw new Exception("Capitolo " + rowDettaglio.Cells["capitolo"].Value.ToString().Trim() + " non trovato");
                    }

                    // The statements filter by the month in item["Mese"], which is the same month
                    // used for the chapter lookups.
                    string mese = Convert.ToInt32(item["Mese"]).ToString();
                    // The detail id must already be in the grid as an integer. Rows without one
                    // make Convert.ToInt32 throw, and the exception aborts the document.
                    string idDettVariante = Convert.ToInt32(rowDettaglio.Cells["IdDettVarianteBil"].Value.ToString()).ToString();
                    // The amounts are rounded and normalized once per row, then reused by both the
                    // DatiContabiliFin and DatiRiepilogoFin statements.
                    string competenzaPiu = util.normalize(util.RoundEuro(rowDettaglio.Cells["CompetenzaPiù".ToLower()].Value.ToString()).ToString(), "float");
                    string competenzaMeno = util.normalize(util.RoundEuro(rowDettaglio.Cells["CompetenzaMeno".ToLower()].Value.ToString()).ToString(), "float");
                    string cassaPiu = util.normalize(util.RoundEuro(rowDettaglio.Cells["CassaPiù".ToLower()].Value.ToString()).ToString(), "float");
                    string cassaMeno = util.normalize(util.RoundEuro(rowDettaglio.Cells["CassaMeno".ToLower()].Value.ToString()).ToString(), "float");

                    // An empty action with the SQL in the value attribute carries a ready
                    // statement. It stores in the detail row the forecasts computed from
                    // DatiContabiliFin's current initial values and variations. The statements
                    // adding this row's amounts come after it, so if they run in element order the
                    // detail row keeps the figures from before this variant.
                    table.Add(new XElement("table" + (2 + progr).ToString(),
                                new XAttribute("name", "DettaglioVariantiBilancio"),
                                new XAttribute("action", ""),
                                new XAttribute("value", "Update DettaglioVariantiBilancio " +
                                 " set PrevisioniCompetenza = PrevisioniIniziali + VariazioniPrevisioniPiù - VariazioniPrevisioniMeno, " +
                            " PrevisioniCassa = PrevisioniInizialiCassa + VariazioniPrevisioniCassaPiù - VariazioniPrevisioniCassaMeno " +
                            " From DettaglioVariantiBilancio Inner Join DatiContabiliFin on " +
                            " DettaglioVariantiBilancio.IdPianoContiFin = DatiContabiliFin.IdPianoContiFin " +
                            " where DettaglioVariantiBilancio.IdPianoContiFin = " + objBilCons.ListCapitoli[0].IdPianoContiFin.ToString() + " and DatiContabiliFin.Esercizio = " + GlobalEnvironment.EsercizioSelezionato.ToString() + " and DatiContabiliFin.Mese = " + mese + " and IdDettVarianteBil = " + idDettVariante))
                            );
                    progr++;
                    // Adds the row's four amounts to the chapter's variation columns in
                    // DatiContabiliFin for the selected exercise and month. For example,
                    // competenzaPiu 70 raises VariazioniPrevisioniPiù by 70.
                    table.Add(new XElement("table" + (2 + progr).ToString(),
                                new XAttribute("name", "DatiContabiliFin"),
                                new XAttribute("action", ""),
                                new XAttribute("value", "Update DatiContabiliFin " +
                                " set VariazioniPrevisioniPiù = VariazioniPrevisioniPiù + " + competenzaPiu +
                                ", VariazioniPrevisioniMeno = VariazioniPrevisioniMeno + " + competenzaMeno +
                                ", VariazioniPrevisioniCassaPiù = VariazioniPrevisioniCassaPiù + " + cassaPiu +
                                ", VariazioniPrevisioniCassaMeno = VariazioniPrevisioniCassaMeno + " + cassaMeno +
                            " where IdPianoContiFin = " + objBilCons.ListCapitoli[0].IdPianoContiFin.ToString() + " and Esercizio = " + GlobalEnvironment.EsercizioSelezionato.ToString() + " and Mese = " + mese))
                            );
                    progr++;
                    // Applies the same four increments to the summary row of the chapter's mastro,
                    // which the subquery finds from PianoContiFin, for the selected exercise,
                    // month and entity.
                    table.Add(new XElement("table" + (2 + progr).ToString(),
                                new XAttribute("name", "DatiRiepilogoFin"),
                                new XAttribute("action", ""),
                                new XAttribute("value", "Update DatiRiepilogoFin " +
                                " set DatiRiepilogoFin.VariazioniPrevisioniPiù = DatiRiepilogoFin.VariazioniPrevisioniPiù + " + competenzaPiu +
                                ", DatiRiepilogoFin.VariazioniPrevisioniMeno = DatiRiepilogoFin.VariazioniPrevisioniMeno + " + competenzaMeno +
                                ", DatiRiepilogoFin.VariazioniPrevisioniCassaPiù = DatiRiepilogoFin.VariazioniPrevisioniCassaPiù + " + cassaPiu +
                                ", DatiRiepilogoFin.VariazioniPrevisioniCassaMeno = DatiRiepilogoFin.VariazioniPrevisioniCassaMeno + " + cassaMeno +
                            " where Mastro = (select PianoContifin.Mastro from PianoContiFin where PianoContiFin.IdPianoContiFin = " + objBilCons.ListCapitoli[0].IdPianoContiFin.ToString() + ") and Esercizio = " + GlobalEnvironment.EsercizioSelezionato.ToString() + " and Mese = " + mese + " and IdEnte = " + util.normalize(GlobalEnvironment.IdEnteSelezionato.Trim(), "int32")))
                            );
                    // Moves the counter past this third statement, so the next row starts at a
                    // fresh table number.
                    progr++;
                }
                message = "";
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including an unresolved chapter or an unparsable detail id, yields
                // no document and the exception text.
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Returns the first row of TestaVariantiBilancio that matches the caller's where text,
        /// using a fixed column list.
        /// </summary>
        public DataRow query(string azioni, string where)
        {
            // Rows[0] throws IndexOutOfRangeException when nothing matches, so callers get an
            // exception rather than null.
            return _dataInterface.returnData("[IdVarianteBil], TestaVariantiBilancio.[Esercizio], [DataVariante],[DataConsolidamento],[MeseConsolidamento],EntrateCompVarPiù,EntrateCompVarMeno,EntrateCassaVarPiù,EntrateCassaVarMeno,UsciteCompVarPiù,UsciteCompVarMeno,UsciteCassaVarPiù,UsciteCassaVarMeno,TestaVariantiBilancio.IdCodificaDelibera, DataDelibera, NumeroDelibera ,[Note]", "TestaVariantiBilancio", where, "").Rows[0];
        }
        #endregion
    }

}
