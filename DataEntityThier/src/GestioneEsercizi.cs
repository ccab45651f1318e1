/*
 * Validates the values of a fiscal-year form held in a Hashtable and turns them into XML command
 * documents that describe an insert, update or delete on the EsercizioContabile table, plus a
 * column list and sort order for its grid. The validation method goes to the database only to
 * refuse a duplicate year, while the three XML builders only normalize values and never validate,
 * so a caller gets the checks only by calling controlloDati first. The selected body id in
 * GlobalEnvironment.IdEnteSelezionato is the state shared by every command: it is parsed for the
 * duplicate check, normalized into the inserted row, passed raw as the update's second key and
 * bound as a parameter for the delete. Every public method except the grid query reports failure
 * through a false return and a message rather than by throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace DataEntityThier
{
    /// <summary>
    /// Fiscal-year (EsercizioContabile) table logic: validates form values and builds the XML
    /// commands and grid query for the selected body.
    /// </summary>
    public class GestioneEsercizi
    {
        /// <summary>
        /// Read only by controlloDati, for the duplicate-year lookup; each instance of this class
        /// creates its own.
        /// </summary>
        private DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Shared helper for date checks, value normalization and parameter building across all the
        /// methods below.
        /// </summary>
        private UtilitiesSupport util = new UtilitiesSupport();

        /// <summary>
        /// Each item key read here must be present; a missing key throws NullReferenceException,
        /// which the catch turns into a false return with that exception's message. warning is
        /// always false.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            // Any exception inside this block ends in the catch below, so the method never throws
            // to its caller.
            try
            {
                // Out parameters must all be assigned before any return, so warning is set first
                // and each early return only has to set message and focusname.
                warning = false;
                // The empty table is only replaced and read inside the new-record branch; for
                // edits it stays unused.
                DataTable dt = new DataTable();
                // "0" in mEsercizio marks a new record, and it is refused when the selected body
                // already has a row for the same fiscal year.
                if (item["mEsercizio"].ToString() == "0")
                {
                    // TryParse assigns this through its out argument, so no initial value is
                    // needed.
                    int idEnte;
                    // A non-numeric body id parses as 0, so the check then looks at rows with
                    // IdEnte = 0.
                    int.TryParse(GlobalEnvironment.IdEnteSelezionato, out idEnte);
                    // The body id goes into the condition as the parsed integer, so body "12"
                    // gives "IdEnte = 12 and Esercizio = @Esercizio", while the year is supplied
                    // as a named parameter converted as int32.
                    dt = _dataInterface.returnData("*", "EsercizioContabile", "IdEnte = " + idEnte + " and Esercizio = @Esercizio", "",
                        new Dictionary<string, object> { { "@Esercizio", util.valoreParametro(item["esercizio"].ToString(), "int32") } });
                    // Any matching row, not just one, means the year already exists for this body.
                    if (dt.Rows.Count != 0)
                    {
                        // The text is split over two lines for display; no field receives focus
                        // for this refusal.
                        message = "Salvataggio non abilitato"+Environment.NewLine+"(esercizio già disponibile)";
                        focusname = "";
                        return false;
                    }
                }

                // The opening date is tested unconditionally, unlike the closing and consolidation
                // dates, which are only tested once they are non-blank.
                if (util.IsDate(item["dataapertura"].ToString(), true) == false)
                {
                    message = "Data mancante o errata";
                    focusname = "dataapertura";
                    return false;
                }

                // Only the opening year is limited: it may be earlier than the fiscal year but not
                // later.
                if (Convert.ToDateTime(item["dataapertura"].ToString()).Year > Convert.ToInt32(item["esercizio"]))
                {
                    // Convert.ToInt32 on a non-numeric year throws here, and the catch then
                    // returns its message instead of this one.
                    message = "Attenzione! L'anno della data apertura non può" + Environment.NewLine + "essere maggiore dell'anno esercizio";
                    focusname = "dataapertura";
                    return false;
                }

                // An empty date can come through as just separators, so the slashes are stripped
                // before testing for a blank value.
                if (item["datachiusura"].ToString().Replace("/", "").Trim() != "")
                {
                    // Reached only for a non-blank closing date, so an absent closing date is
                    // accepted for an open fiscal year.
                    if (util.IsDate(item["datachiusura"].ToString(), true) == false)
                    {
                        message = "Data errata";
                        focusname = "datachiusura";
                        return false;
                    }
                    else
                    {
                        // Only a strictly earlier closing date is refused; a closing date equal to
                        // the opening date passes.
                        if (Convert.ToDateTime(item["datachiusura"].ToString()) < Convert.ToDateTime(item["dataapertura"].ToString()))
                        {
                            message = "La data chiusura non può essere antecedente alla data apertura";
                            focusname = "datachiusura";
                            return false;
                        }
                    }
                }

                // Any value other than "0" counts as consolidated and needs both a closing date
                // and a consolidation date no earlier than closing.
                if (item["seconsolidato"].ToString() != "0")
                {
                    // The consolidation date being present is checked before the closing date and
                    // before its own format, so the user's focus goes to the first missing field.
                    if (item["dataconsolidamento"].ToString().Replace("/", "").Trim() == "")
                    {
                        // Focus goes to the consolidation date field, the first of the three
                        // consolidation checks to fail.
                        message = "Attenzione! Se l'opzione Consolidato è attiva,"+ Environment.NewLine+"la data consolidamento è obbligatoria";
                        focusname = "dataconsolidamento";
                        return false;
                    }
                    // A closing date is required here even though it is optional when the year is
                    // not consolidated.
                    if (item["datachiusura"].ToString().Replace("/", "").Trim() == "")
                    {
                        // Focus moves to the closing date, because that field has to be filled
                        // before the consolidation date can stand.
                        message = "Attenzione! Data consolidamento non valorizzabile" + Environment.NewLine + "se manca la data chiusura";
                        focusname = "datachiusura";
                        return false;
                    }
                    // The format test comes only after both presence checks, so a blank value gets
                    // the more specific message above.
                    if (util.IsDate(item["dataconsolidamento"].ToString(), true) == false)
                    {
                        message = "Data errata";
                        focusname = "dataconsolidamento";
                        return false;
                    }
                    else
                    {
                        // As with opening and closing, equal dates pass and only an earlier
                        // consolidation date is refused.
                        if (Convert.ToDateTime(item["dataconsolidamento"].ToString()) < Convert.ToDateTime(item["datachiusura"].ToString()))
                        {
                            message = "La data consolidamento non può essere antecedente alla data chiusura";
                            focusname = "dataconsolidamento";
                            return false;
                        }
                    }
                }

                // Every check passed; the outputs are cleared so the caller sees no stale message
                // or focus target.
                message = "";
                focusname = "";
                warning = false;
                return true;
            }
            catch (Exception er)
            {
                // Covers missing Hashtable keys, unparsable numbers or dates, and failures from
                // the duplicate lookup, all reported as an ordinary validation failure.
                message = er.Message;
                // No field can be singled out for an unexpected error, so focus is left empty.
                focusname = "";
                warning = false;
                return false;
            }
        }

        /// <summary>
        /// Builds one insert command keyed on Esercizio plus IdEnte; "auto" set to "no" means both
        /// key values are sent in the row.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            // Any exception while reading or normalizing a value ends in the catch, which nulls
            // the document.
            try
            {
                // The document has a single row element holding one table1 command, with one
                // itemvalue child per column; the insert carries both key columns among its
                // values.
                xsql = new XDocument(
                new XElement("row",
                    new XElement("table1",
                        new XAttribute("name", "EsercizioContabile"),
                        new XAttribute("action", "insert"),
                        new XAttribute("primarykeyname", "Esercizio"),
                        new XAttribute("primarykeytype", "int32"),
                        new XAttribute("primarykeyname1", "IdEnte"),
                        new XAttribute("primarykeytype1", "int32"),
                        new XAttribute("auto", "no"),
                        new XAttribute("values", ""),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "Esercizio"),
                            new XAttribute("value", util.normalize(item["esercizio"].ToString(), "int32")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "IdEnte"),
                            new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "DataApertura"),
                            new XAttribute("value", util.normalize(item["dataapertura"].ToString(), "datenull")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "DataChiusura"),
                            new XAttribute("value", util.normalize(item["datachiusura"].ToString(), "datenull")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "SeConsolidato"),
                            new XAttribute("value", item["seconsolidato"].ToString()),
                            new XAttribute("type", "bit")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "DataConsolidamento"),
                            new XAttribute("value", util.normalize(item["dataconsolidamento"].ToString(), "datetimenull")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoMeseChiuso"),
                            new XAttribute("value", util.normalize(item["ultimomesechiuso"].ToString(), "int32")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoGiornoChiuso"),
                            new XAttribute("value", util.normalize(item["ultimogiornochiuso"].ToString(),"datetimenull")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoAccertamentoProvv"),
                            new XAttribute("value", util.normalize(item["ultimoaccertamentoprovv"].ToString(), "int32")),
                            new XAttribute("type", "int32")),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoAccertamentoDef"),
                            new XAttribute("value", util.normalize(item["ultimoaccertamentodef"].ToString(), "int32")),
                            new XAttribute("type", "int32")),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimaLiquidazioneEntrata"),
                            new XAttribute("value", util.normalize(item["ultimaliquidazioneentrata"].ToString(), "int32")),
                            new XAttribute("type", "int32")),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimaReversale"),
                            new XAttribute("value", util.normalize(item["ultimareversale"].ToString(), "int32")),
                            new XAttribute("type", "int32")),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoImpegnoProvv"),
                            new XAttribute("value", util.normalize(item["ultimoimpegnoprovv"].ToString(), "int32")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoImpegnoDef"),
                            new XAttribute("value", util.normalize(item["ultimoimpegnodef"].ToString(), "int32")),
                            new XAttribute("type", "int32")),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimaLiquidazioneUscita"),
                            new XAttribute("value", util.normalize(item["ultimaliquidazioneuscita"].ToString(), "int32")),
                            new XAttribute("type", "int32")),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoMandato"),
                            new XAttribute("value", util.normalize(item["ultimomandato"].ToString(), "int32")),
                            new XAttribute("type", "int32"))
                    )
                )
                );
                // An empty message together with true tells the caller the document is ready.
                message = "";
                return true;
            }
            catch (Exception er)
            {
                // On failure xsql is null, so callers must check the return value before using the
                // document.
                message = er.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// The update locates the row by the original year in mEsercizio and the session's body;
        /// Esercizio itself is not among the updated values, so the year cannot change here. dr is
        /// not read.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow dr, out XDocument xsql, out string message)
        {
            // Same error handling as the insert: any failure returns false with a null document.
            try
            {
                // nkeyaggiuntive "1" matches the single extra key pair (IdEnte) after the main
                // Esercizio key; the body id is passed as the raw session string, not normalized
                // as in the insert.
                xsql = new XDocument(
                new XElement("row",
                    new XElement("table1",
                        new XAttribute("name", "EsercizioContabile"),
                        new XAttribute("action", "update"),
                        new XAttribute("nkeyaggiuntive", "1"),
                        new XAttribute("primarykeyname", "Esercizio"),
                        new XAttribute("primarykeyvalue", item["mEsercizio"].ToString()),
                        new XAttribute("primarykeytype", "int32"),
                        new XAttribute("primarykeyname1", "IdEnte"),
                        new XAttribute("primarykeyvalue1", GlobalEnvironment.IdEnteSelezionato),
                        new XAttribute("primarykeytype1", "int32"),
                        new XAttribute("values", ""),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "DataApertura"),
                            new XAttribute("value", util.normalize(item["dataapertura"].ToString(), "datenull")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "DataChiusura"),
                            new XAttribute("value", util.normalize(item["datachiusura"].ToString(), "datenull")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "SeConsolidato"),
                            new XAttribute("value", item["seconsolidato"].ToString()),
                            new XAttribute("type", "bit")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "DataConsolidamento"),
                            new XAttribute("value", util.normalize(item["dataconsolidamento"].ToString(), "datetimenull")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoMeseChiuso"),
                            new XAttribute("value", util.normalize(item["ultimomesechiuso"].ToString(), "int32")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoGiornoChiuso"),
                            new XAttribute("value", util.normalize(item["ultimogiornochiuso"].ToString(),"datetimenull")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoAccertamentoProvv"),
                            new XAttribute("value", util.normalize(item["ultimoaccertamentoprovv"].ToString(), "int32")),
                            new XAttribute("type", "int32")),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoAccertamentoDef"),
                            new XAttribute("value", util.normalize(item["ultimoaccertamentodef"].ToString(), "int32")),
                            new XAttribute("type", "int32")),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimaLiquidazioneEntrata"),
                            new XAttribute("value", util.normalize(item["ultimaliquidazioneentrata"].ToString(), "int32")),
                            new XAttribute("type", "int32")),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimaReversale"),
                            new XAttribute("value", util.normalize(item["ultimareversale"].ToString(), "int32")),
                            new XAttribute("type", "int32")),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoImpegnoProvv"),
                            new XAttribute("value", util.normalize(item["ultimoimpegnoprovv"].ToString(), "int32")),
                            new XAttribute("type", "int32")),
                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoImpegnoDef"),
                            new XAttribute("value", util.normalize(item["ultimoimpegnodef"].ToString(), "int32")),
                            new XAttribute("type", "int32")),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimaLiquidazioneUscita"),
                            new XAttribute("value", util.normalize(item["ultimaliquidazioneuscita"].ToString(), "int32")),
                            new XAttribute("type", "int32")),

                        new XElement("itemvalue",
                            new XAttribute("itemname", "UltimoMandato"),
                            new XAttribute("value", util.normalize(item["ultimomandato"].ToString(), "int32")),
                            new XAttribute("type", "int32"))
                    )
                )
                );
                // Success leaves message empty and the document filled.
                message = "";
                return true;
            }
            catch (Exception er)
            {
                // A missing key such as mEsercizio lands here, and the caller gets false with the
                // exception text.
                message = er.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// The delete is keyed on Esercizio and the session's body, like the update.
        /// </summary>
        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            // The delete reads only mEsercizio from the form; every other key in item is ignored.
            try
            {
                // Unlike the update, the body key is given as the placeholder "@IdEnte" with type
                // "param", and its value travels in a separate parameter element built by
                // util.Parametro with the "int32ID" conversion.
                xsql = new XDocument(
                new XElement("row",
                    new XElement("table1",
                        new XAttribute("name", "EsercizioContabile"),
                        new XAttribute("action", "delete"),
                        new XAttribute("nkeyaggiuntive", "1"),
                        new XAttribute("primarykeyname", "Esercizio"),
                        new XAttribute("primarykeyvalue", item["mEsercizio"].ToString()),
                        new XAttribute("primarykeytype", "int32"),
                        new XAttribute("primarykeyname1", "IdEnte"),
                        new XAttribute("primarykeyvalue1", "@IdEnte"),
                        new XAttribute("primarykeytype1", "param"),
                        util.Parametro("@IdEnte", util.valoreParametro(GlobalEnvironment.IdEnteSelezionato, "int32ID"))
                    )
                )
                );
                // No values are sent for a delete, only the two keys.
                message = "";
                return true;
            }
            catch (Exception er)
            {
                // Failure here usually means mEsercizio is absent or the parameter could not be
                // built; xsql is nulled as in the other builders.
                message = er.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// tabella is ignored; the query always targets EsercizioContabile.
        /// </summary>
        public generaQuery generaQueryGrid(string tabella)
        {
            // Only describes the query; nothing is run against the database in this method.
            generaQuery xsql =  new generaQuery();
            // The grid columns are the insert's columns with Esercizio first and IdEnte last.
            xsql.itemName = "Esercizio, DataApertura, DataChiusura, SeConsolidato, DataConsolidamento, UltimoMeseChiuso, UltimoGiornoChiuso, UltimoAccertamentoProvv, UltimoAccertamentoDef, UltimaLiquidazioneEntrata, UltimaReversale, UltimoImpegnoProvv, UltimoImpegnoDef, UltimaLiquidazioneUscita, UltimoMandato, IdEnte";
            xsql.tableName = "EsercizioContabile";
            // An empty condition makes generaQuery fall back to the selected year and body.
            xsql.whereCond = "";
            // Rows are listed by fiscal year.
            xsql.orderBy = "Esercizio";
            return xsql;
        }
    }
}
