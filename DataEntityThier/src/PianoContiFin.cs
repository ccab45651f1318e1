/*
 * Validates and saves the entries of a financial chart of accounts, and draws them as a tree.
 * controlloDati checks a Hashtable of form values: the code levels (titolo, categoria, capitolo,
 * partitaria), whether the parent rows are already stored (through DataInterface), the description
 * and the availability locks. The generaXml methods turn the same Hashtable keys into an XDocument
 * whose root "row" holds numbered table elements. These are row operations on PianoContiFin and
 * DatiContabiliFin, plus SQL text that adjusts the Mese = 0 totals in DatiRiepilogoFin, so insert,
 * update and delete must keep those totals in step. generateTreenode and Searchnode build the
 * account tree, finding each parent node by a ";"-separated key path.
 */
using System.Data;
using System.Xml.Linq;
using System;
using System.Windows.Forms;
using System.Collections;

namespace DataEntityThier
{
    /// <summary>
    /// The only fields are the two helper objects below, and each method reads the record from the
    /// Hashtable it is given. The keys must match the ones read here exactly, including accented
    /// names such as "variazioniprevisionipiù". A missing key yields null, and the ToString call on
    /// it throws.
    /// </summary>
    public class PianoContiFin : ITable
    {
        #region private variables

        private UtilitiesSupport util = new UtilitiesSupport();
        /// <summary>
        /// Used only by controlloDati, to look up whether the parent row of the account being saved
        /// already exists in PianoContiFin.
        /// </summary>
        private DataInterface _dataInterface = new DataInterface();

        #endregion

        #region ITable Members
        /// <summary>
        /// Validates one account before it is saved. A false result blocks the save, and focusname
        /// names the field to select. The only case that returns true together with warning set is
        /// when the two locks differ.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            // The catch turns any exception in the checks into a false result whose message is the
            // exception text. This covers a NullReferenceException from a key missing in item, a
            // FormatException from valoreIntero or Convert.ToDecimal, and a failure of the
            // database query.
            try
            {
                // A detail account (seRiepilogo "0") needs a code that fills each level from
                // titolo down to the lowest level given. A summary account (riepilogo) only needs
                // titolo.
                if (item["seRiepilogo"].ToString().Trim() == "0")
                {
                    // Example: seRiepilogo "0" with titolo, categoria, capitolo and partitaria all
                    // blank fails here. Each rule that follows looks at one filled level and
                    // requires every level above it. So titolo "1", categoria blank and capitolo
                    // "4" is caught by the capitolo rule. A detail account with titolo alone
                    // passes all four rules.
                    if (item["partitaria"].ToString().Trim() == "" && item["capitolo"].ToString().Trim() == "" && item["categoria"].ToString().Trim() == "" && item["titolo"].ToString().Trim() == "")
                    {
                        message = "Valorizzare correttamente il codice: titolo, categoria, capitolo (partitaria)";
                        focusname = "codice";
                        warning = false;
                        return false;
                    }
                    else

                        if (item["partitaria"].ToString().Trim() != "" && (item["capitolo"].ToString().Trim() == "" || item["categoria"].ToString().Trim() == "" || item["titolo"].ToString().Trim() == ""))
                    {
                        // Reached when partitaria is filled and any of capitolo, categoria or
                        // titolo is blank. For example: titolo "2", categoria "1", capitolo blank,
                        // partitaria "7".
                        message = "Valorizzare correttamente il codice: titolo, categoria, capitolo";
                        focusname = "codice";
                        warning = false;
                        return false;
                    }
                    else

                        if (item["capitolo"].ToString().Trim() != "" && (item["categoria"].ToString().Trim() == "" || item["titolo"].ToString().Trim() == ""))
                    {
                        // Reached only with partitaria blank. A filled partitaria that got past
                        // the rule above already has all three levels above it, so this condition
                        // cannot hold for it.
                        message = "Valorizzare correttamente il codice: titolo, categoria";
                        focusname = "codice";
                        warning = false;
                        return false;
                    }
                    else

                            if (item["categoria"].ToString().Trim() != "" && item["titolo"].ToString().Trim() == "")
                    {
                        // Reached only when partitaria and capitolo are blank, categoria is filled
                        // and titolo is blank.
                        message = "Valorizzare correttamente il codice: titolo";
                        focusname = "codice";
                        warning = false;
                        return false;
                    }
                }
                else
                {
                    // For a summary account the lower levels are not required. Both branches here
                    // give the same message, so the account fails exactly when titolo is blank.
                    // Capitolo and partitaria are not checked in this branch, but the parent
                    // lookups below still run for them when they are filled.
                    if (item["categoria"].ToString().Trim() != "" && item["titolo"].ToString().Trim() == "")
                    {
                        message = "Valorizzare correttamente il codice: titolo";
                        focusname = "codice";
                        warning = false;
                        return false;
                    }
                    else

                        if (item["titolo"].ToString().Trim() == "")
                    {
                        message = "Valorizzare correttamente il codice: titolo";
                        focusname = "codice";
                        warning = false;
                        return false;
                    }

                }

                // Each level that is filled must have its parent already stored under the same
                // mastro and esercizio. For example, a partitaria needs its capitolo row to exist.
                // These queries match on prefixes, so the lookup succeeds as soon as any row under
                // that parent exists.
                if (item["partitaria"].ToString().Trim() != "")
                {
                    // The WHERE text is built by concatenation. mastro has its single quotes
                    // doubled so it stays inside the quoted literal, and each numeric level passes
                    // through valoreIntero, which throws on blank or non-integer text. Example:
                    // mastro "E", esercizio 3, titolo 1, categoria 2 and capitolo 5 give: Mastro =
                    // 'E' and Esercizio = 3 and titolo = 1 and categoria = 2 and capitolo = 5.
                    DataTable dt = _dataInterface.returnData("*", "PianoContiFin", "Mastro = '" + item["mastro"].ToString().Trim().Replace("'", "''") + "' and Esercizio = " + valoreIntero(item["esercizio"]) + " and titolo = " + valoreIntero(item["titolo"]) + " and categoria = " + valoreIntero(item["categoria"]) + " and capitolo = " + valoreIntero(item["capitolo"]), "");

                    // The deepest filled level is checked first, so when several ancestors are
                    // missing the message names the nearest one. With partitaria filled and no
                    // stored row for its capitolo, the result is "Capitolo non presente" even if
                    // the titolo row is missing too.
                    if (dt.Rows.Count == 0)
                    {
                        message = "Capitolo non presente";
                        focusname = "codice";
                        warning = false;
                        return false;
                    }
                }

                // This also runs when partitaria is filled and its capitolo row was found. That
                // row already proves a matching categoria exists, so in that case the query just
                // finds it again.
                if (item["capitolo"].ToString().Trim() != "")
                {
                    DataTable dt = _dataInterface.returnData("*", "PianoContiFin", "Mastro = '" + item["mastro"].ToString().Trim().Replace("'", "''") + "' and Esercizio = " + valoreIntero(item["esercizio"]) + " and titolo = " + valoreIntero(item["titolo"]) + " and categoria = " + valoreIntero(item["categoria"]), "");

                    if (dt.Rows.Count == 0)
                    {
                        message = "Categoria non presente";
                        focusname = "codice";
                        warning = false;
                        return false;
                    }
                }

                // Last parent lookup: a filled categoria needs some stored row with the same
                // mastro, esercizio and titolo. A titolo with nothing below it has no parent to
                // look up, so a new titolo passes this stage.
                if (item["categoria"].ToString().Trim() != "")
                {
                    DataTable dt = _dataInterface.returnData("*", "PianoContiFin", "Mastro = '" + item["mastro"].ToString().Trim().Replace("'", "''") + "' and Esercizio = " + valoreIntero(item["esercizio"]) + " and titolo = " + valoreIntero(item["titolo"]), "");

                    if (dt.Rows.Count == 0)
                    {
                        message = "Titolo non presente";
                        focusname = "codice";
                        warning = false;
                        return false;
                    }
                }

                // This check comes after the code and parent rules, so a code error is reported
                // first even when the description is also blank. The focus moves to the
                // description field only when the code is acceptable.
                if (item["descrizionebreve"].ToString().Trim() == "")
                {
                    message = "Valorizzare la descrizione";
                    focusname = "descrizionebreve";
                    warning = false;
                    return false;
                }

                // An availability below zero is rejected only when the matching lock is on ("1").
                // Convert.ToDecimal throws on text that is not a number, and the catch below
                // reports that as a failed check.
                if (item["sebloccatostanziamento"].ToString().Trim() == "1" && Convert.ToDecimal(item["disponibilitàcompetenza"].ToString().Trim()) < 0)
                {
                    message = "Attenzione: disponibilità di competenza inferiore alla previsione";
                    warning = false;
                    focusname = "previsioniiniziali";
                    return false;
                }

                // The cash check runs only after the competence check has passed. With both locks
                // "1" and both availabilities negative, only the competence message is returned.
                // Example: disponibilitàcompetenza "-10" with sebloccatostanziamento "1" fails
                // above. With that lock "0" instead, disponibilitàcassa "-10" fails here when
                // sebloccatostanziamentocassa is "1".
                if (item["sebloccatostanziamentocassa"].ToString().Trim() == "1" && Convert.ToDecimal(item["disponibilitàcassa"].ToString().Trim()) < 0)
                {
                    message = "Attenzione: disponibilità di cassa inferiore alla previsione";
                    focusname = "previsioniinizialicassa";
                    warning = false;
                    return false;
                }

                // A mismatch between the two locks does not block the save. It is reported with
                // warning = true and the method returns true.
                if (item["sebloccatostanziamento"].ToString().Trim() != item["sebloccatostanziamentocassa"].ToString().Trim())
                {
                    message = "Attenzione: non sono stati attivati entrambi i blocchi sulle previsioni";
                    focusname = "previsioniinizialicassa";
                    warning = true;
                    return true;
                }

                // Reached only when every check passed and the two locks hold the same trimmed
                // text, for example both "0" or both "1".
                message = "";
                focusname = "";
                warning = false;
                return true;
            }
            catch (System.Exception err)
            {
                // focusname is blank here, so no field is named for selection. warning is false,
                // so the result blocks the save like any other failed check.
                message = err.Message;
                focusname = "";
                warning = false;
                return false;
            }
        }

        public bool controlloDatiTab(Hashtable item, out string message, out string focusnam, out bool warning)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only an empty table name has a query defined. Any other name returns a generaQuery with
        /// its fields unset. The rows are limited to the selected esercizio and ente.
        /// </summary>
        public generaQuery generaQueryGrid(string tabella)
        {
            // A fresh generaQuery is built on each call, so nothing set for one grid carries over
            // to another call.
            generaQuery gq = new generaQuery();

            switch (tabella)
            {
                // Only the empty table name selects these settings.
                case "":

                    gq.itemName = "dbo.PianoContiFin.IdPianoContiFin, dbo.PianoContiFin.Esercizio, dbo.PianoContiFin.Mastro, dbo.PianoContiFin.Codice, dbo.PianoContiFin.Descrizione, dbo.PianoContiFin.DescrizioneBreve, dbo.PianoContiFin.Titolo, dbo.PianoContiFin.Categoria, dbo.PianoContiFin.Capitolo, dbo.PianoContiFin.Partitaria";
                    gq.tableName = "dbo.PianoContiFin";
                    // The selected esercizio and ente are read from GlobalEnvironment at call time
                    // and concatenated without quotes. A query built before the selection changes
                    // keeps the old values in its text.
                    gq.whereCond = "PianoContiFin.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and PianoContiFin.IdEnte = " + GlobalEnvironment.IdEnteSelezionato;
                    // This order groups the rows of each mastro and sorts them by Codice within
                    // it. It is the ordering that generateTreenode assumes will bring parents
                    // before children.
                    gq.orderBy = "PianoContiFin.Esercizio, PianoContiFin.Mastro, PianoContiFin.Codice";

                    break;
            }

            // For any name other than "" the object comes back with none of its four members
            // assigned here.
            return gq;
        }

        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            // On success xsql holds one "row" root with table1 and table2, plus table3 when the
            // summary must be reduced. Both delete steps take their key from
            // item["mIdPianoConti"], the IdPianoContiFin of the account being removed.
            try
            {
                // table1 removes the DatiContabiliFin rows before table2 removes the PianoContiFin
                // row that they reference.
                xsql = new XDocument(
                         new XElement("row",
                                    new XElement("table1",
                                    new XAttribute("name", "DatiContabiliFin"),
                                    new XAttribute("action", "delete"),
                                    new XAttribute("nkeyaggiuntive", "0"),
                                    new XAttribute("primarykeyname", "IdPianoContiFin"),
                                    new XAttribute("primarykeytype", "int32"),
                                    new XAttribute("primarykeyvalue", item["mIdPianoConti"].ToString())
                                    ),
                                    new XElement("table2",
                                    new XAttribute("name", "PianoContiFin"),
                                    new XAttribute("action", "delete"),
                                    new XAttribute("nkeyaggiuntive", "0"),
                                    new XAttribute("primarykeyname", "IdPianoContiFin"),
                                    new XAttribute("primarykeytype", "int32"),
                                    new XAttribute("primarykeyvalue", item["mIdPianoConti"].ToString())
                                     )
                                     
                                   )
                                   );

                // The figures are subtracted from the summary only when a DatiContabiliFin row
                // exists and the account is a capitolo or partitaria. The amounts subtracted are
                // the ones passed in item, not the values stored in the database.
                if (item["mIdDatiContabili"].ToString() != "0" && item["capitolo"].ToString().Trim() != "")
                {
                    // Element("row") returns the root element of xsql itself, so adding to it
                    // extends the document being returned.
                    XElement xml = xsql.Element("row");

                    // Here action is empty and value holds a complete SQL statement, unlike the
                    // row operations above, which give a table name, a key and an action. Each
                    // amount goes through util.normalize with the "float" tag and is concatenated
                    // after a minus sign. IdEnte is the only value passed as a parameter (@IdEnte,
                    // built by util.Parametro).
                    xml.Add(new XElement("table3", new XAttribute("name", "DatiRiepilogoFin"),
                                            new XAttribute("action", ""),
                                            new XAttribute("value", "Update DatiRiepilogoFin  set PrevisioniIniziali = PrevisioniIniziali - " + util.normalize(item["previsioniiniziali"].ToString(), "float") +
                                            ", VariazioniPrevisioniPiù = VariazioniPrevisioniPiù - " + util.normalize(item["variazioniprevisionipiù"].ToString(), "float") +
                                            ", VariazioniPrevisioniMeno = VariazioniPrevisioniMeno - " + util.normalize(item["variazioniprevisionimeno"].ToString(), "float") +
                                            ", PrevisioniInizialiCassa = PrevisioniInizialiCassa - " + util.normalize(item["previsioniinizialicassa"].ToString(), "float") +
                                            ",  VariazioniPrevisioniCassaPiù = VariazioniPrevisioniCassaPiù - " + util.normalize(item["variazioniprevisionicassapiù"].ToString(), "float") +
                                            ", VariazioniPrevisioniCassaMeno = VariazioniPrevisioniCassaMeno - " + util.normalize(item["variazioniprevisionicassameno"].ToString(), "float") +
                                            " Where Esercizio = " + valoreIntero(item["esercizio"]) + " and mastro = '" + item["mastro"].ToString().Replace("'", "''") + "' and Mese = 0 and IdEnte = @IdEnte"), util.Parametro("@IdEnte", util.valoreParametro(item["IdEnte"].ToString(), "int32ID"))));
                }

                // An empty message marks success, so it can be told apart from the exception text
                // set in the catch.
                message = "";
                return true;
            }
            catch (System.Exception err)
            {
                // xsql is null on failure, so the false result must be checked before the document
                // is used.
                message = err.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Builds the document for a new account, and cboMeseBilancio decides its shape. With "0",
        /// it holds the PianoContiFin insert and, for a capitolo or partitaria, one Mese 0
        /// DatiContabiliFin row with the entered figures plus an addition to the summary. With any
        /// other month, it holds the PianoContiFin insert and, for a capitolo or partitaria, zeroed
        /// DatiContabiliFin rows from that month down to 0.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                // i counts the table elements already in the document, so incrementing it and
                // appending it to "table" names the next one. With month "0" and a capitolo, i
                // ends at 3: table1 is the PianoContiFin insert, table2 the DatiContabiliFin
                // insert and table3 the summary update.
                int i = 1;

                // The comparison is on text, so only exactly "0" takes the other branch. A value
                // such as "00" or " 0" comes here, and Convert.ToInt32 in the loop reads it as 0.
                // That creates a single Mese 0 row with zero figures and no summary update.
                if (item["cboMeseBilancio"].ToString() != "0")
                {
                    // Esercizio, Mastro and IdEnte are written only on insert. Neither update
                    // document includes them, so they stay as created.
                    xsql = new XDocument(
                        new XElement("row",
                                    new XElement("table1",
                                    new XAttribute("name", "PianoContiFin"),
                                    new XAttribute("action", "insert"),
                                    new XAttribute("nkeyaggiuntive", "0"),
                                    new XAttribute("primarykeyname", "IdPianoContiFin"),
                                    new XAttribute("primarykeytype", "int32"),
                                    new XAttribute("auto", "yes"),
                                    new XAttribute("values", ""),
                                    new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", util.normalize(item["esercizio"].ToString(), "int32")), new XAttribute("type", "int32")),
                                    new XElement("itemvalue", new XAttribute("itemname", "Mastro"), new XAttribute("value", util.normalize(item["mastro"].ToString(), "string")), new XAttribute("type", "string")),
                                    new XElement("itemvalue", new XAttribute("itemname", "Codice"), new XAttribute("value", util.normalize(item["codice"].ToString(), "string")), new XAttribute("type", "string")),
                                    new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string")),
                                    new XElement("itemvalue", new XAttribute("itemname", "DescrizioneBreve"), new XAttribute("value", util.normalize(item["descrizionebreve"].ToString(), "string")), new XAttribute("type", "string")),
                                    new XElement("itemvalue", new XAttribute("itemname", "Titolo"), new XAttribute("value", util.normalize(item["titolo"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                    new XElement("itemvalue", new XAttribute("itemname", "Categoria"), new XAttribute("value", util.normalize(item["categoria"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                    new XElement("itemvalue", new XAttribute("itemname", "Capitolo"), new XAttribute("value", util.normalize(item["capitolo"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                    new XElement("itemvalue", new XAttribute("itemname", "Partitaria"), new XAttribute("value", util.normalize(item["partitaria"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                    new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(item["IdEnte"].ToString(), "int32ID")), new XAttribute("type", "int32"))
                                    )
                            ));

                    // As in the month-0 branch, accounts stopping at titolo or categoria get no
                    // DatiContabiliFin rows, only the PianoContiFin row in table1.
                    if (item["capitolo"].ToString().Trim() != "")
                    {
                        XElement xml = xsql.Element("row");

                        // One DatiContabiliFin row is created for each month, counting down from
                        // the selected month to 0, with every amount zeroed. Example:
                        // cboMeseBilancio = 3 gives Mese 3, 2, 1 and 0 as table2 through table5.
                        // No summary update is emitted, so the running totals do not change.
                        for (int mbilancio = Convert.ToInt32(item["cboMeseBilancio"].ToString()); mbilancio >= 0; mbilancio--)
                        {
                            // Table elements are named table1, table2 and so on, in sequence. i
                            // starts at 1 because table1 is the PianoContiFin insert.
                            i = i + 1;

                            // Each month's row takes both lock flags from item, so the chosen
                            // locks are stored on every generated month. A negative
                            // cboMeseBilancio means the loop body never runs and only table1 is
                            // produced. A non-integer value throws, and the catch reports it.
                            xml.Add(new XElement("table" + (i).ToString(), new XAttribute("name", "DatiContabiliFin"),
                                        new XAttribute("action", "insert"),
                                        new XAttribute("primarykeyname", "IdDatiContabiliFin"),
                                        new XAttribute("primarykeytype", "int32"),
                                        new XAttribute("auto", "yes"),
                                        new XAttribute("values", ""),
                                        new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", util.normalize(item["esercizio"].ToString(), "int32")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "Mese"), new XAttribute("value", util.normalize(mbilancio.ToString(), "int32")), new XAttribute("type", "int32")),
                                        new XElement("itemvalue", new XAttribute("itemname", "Mastro"), new XAttribute("value", util.normalize(item["mastro"].ToString(), "string")), new XAttribute("type", "string")),
                                        new XElement("itemvalue", new XAttribute("itemname", "IdPianoContiFin"), new XAttribute("value", "autogenerate"), new XAttribute("type", "int32"), new XAttribute("table", "table1"),
                                        new XElement("itemvalue", new XAttribute("itemname", "SeBloccatoStanziamento"), new XAttribute("value", util.normalize(item["sebloccatostanziamento"].ToString(), "string")), new XAttribute("type", "bit")),
                                        new XElement("itemvalue", new XAttribute("itemname", "previsioniiniziali"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "VariazioniPrevisioniPiù"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "VariazioniPrevisioniMeno"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "MovimentiStanziatiProvv"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "MovimentiStanziatiDef"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "Liquidazioni"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "Ordinativi"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "InizialeResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "StanziatoResiduiDef"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "MaggioriResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "MinoriResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "LiquidatoResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "OrdinatoResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "PrevisioniInizialiCassa"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "VariazioniPrevisioniCassaPiù"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "VariazioniPrevisioniCassaMeno"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "OrdinatoCassa"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                        new XElement("itemvalue", new XAttribute("itemname", "SeBloccatoStanziamentoCassa"), new XAttribute("value", item["sebloccatostanziamentocassa"].ToString()), new XAttribute("type", "bit"))
                                        )));
                        }
                    }
                }
                else
                {
                    // The PianoContiFin insert is the same as in the month branch; only the
                    // elements that follow differ.
                    xsql = new XDocument(
                       new XElement("row",
                                   new XElement("table1",
                                   new XAttribute("name", "PianoContiFin"),
                                   new XAttribute("action", "insert"),
                                   new XAttribute("nkeyaggiuntive", "0"),
                                   new XAttribute("primarykeyname", "IdPianoContiFin"),
                                   new XAttribute("primarykeytype", "int32"),
                                   new XAttribute("auto", "yes"),
                                   new XAttribute("values", ""),
                                   new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", util.normalize(item["esercizio"].ToString(), "int32")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Mastro"), new XAttribute("value", util.normalize(item["mastro"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Codice"), new XAttribute("value", util.normalize(item["codice"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "DescrizioneBreve"), new XAttribute("value", util.normalize(item["descrizionebreve"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Titolo"), new XAttribute("value", util.normalize(item["titolo"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Categoria"), new XAttribute("value", util.normalize(item["categoria"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Capitolo"), new XAttribute("value", util.normalize(item["capitolo"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Partitaria"), new XAttribute("value", util.normalize(item["partitaria"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(item["IdEnte"].ToString(), "int32ID")), new XAttribute("type", "int32"))
                                   )
                           ));

                    // Only a capitolo or a partitaria carries budget figures. Higher levels get
                    // just the PianoContiFin row.
                    if (item["capitolo"].ToString().Trim() != "")
                    {
                        XElement xml = xsql.Element("row");

                        // i becomes 2, so the DatiContabiliFin insert below is named table2.
                        i = i + 1;

                        // Mese is fixed at 0 here. The IdPianoContiFin item has the value
                        // "autogenerate" and the table "table1", which ties the new row to the key
                        // of the PianoContiFin row inserted as table1. The six forecast figures
                        // come from item, and the movement, residui and OrdinatoCassa columns
                        // start at zero.
                        xml.Add(new XElement("table" + (i).ToString(), new XAttribute("name", "DatiContabiliFin"),
                                            new XAttribute("action", "insert"),
                                            new XAttribute("primarykeyname", "IdDatiContabiliFin"),
                                            new XAttribute("primarykeytype", "int32"),
                                            new XAttribute("auto", "yes"),
                                            new XAttribute("values", ""),
                                            new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", util.normalize(item["esercizio"].ToString(), "int32")), new XAttribute("type", "int32")),
                                            new XElement("itemvalue", new XAttribute("itemname", "Mese"), new XAttribute("value", util.normalize("0", "int32")), new XAttribute("type", "int32")),
                                            new XElement("itemvalue", new XAttribute("itemname", "Mastro"), new XAttribute("value", util.normalize(item["mastro"].ToString(), "string")), new XAttribute("type", "string")),
                                            new XElement("itemvalue", new XAttribute("itemname", "IdPianoContiFin"), new XAttribute("value", "autogenerate"), new XAttribute("type", "int32"), new XAttribute("table", "table1"),
                                            new XElement("itemvalue", new XAttribute("itemname", "SeBloccatoStanziamento"), new XAttribute("value", util.normalize(item["sebloccatostanziamento"].ToString(), "string")), new XAttribute("type", "bit")),
                                            new XElement("itemvalue", new XAttribute("itemname", "previsioniiniziali"), new XAttribute("value", util.normalize(item["previsioniiniziali"].ToString(), "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "VariazioniPrevisioniPiù"), new XAttribute("value", util.normalize(item["variazioniprevisionipiù"].ToString(), "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "VariazioniPrevisioniMeno"), new XAttribute("value", util.normalize(item["variazioniprevisionimeno"].ToString(), "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "MovimentiStanziatiProvv"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "MovimentiStanziatiDef"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "Liquidazioni"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "Ordinativi"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "InizialeResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "StanziatoResiduiDef"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "MaggioriResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "MinoriResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "LiquidatoResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "OrdinatoResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "PrevisioniInizialiCassa"), new XAttribute("value", util.normalize(item["previsioniinizialicassa"].ToString(), "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "VariazioniPrevisioniCassaPiù"), new XAttribute("value", util.normalize(item["variazioniprevisionicassapiù"].ToString(), "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "VariazioniPrevisioniCassaMeno"), new XAttribute("value", util.normalize(item["variazioniprevisionicassameno"].ToString(), "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "OrdinatoCassa"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "SeBloccatoStanziamentoCassa"), new XAttribute("value", item["sebloccatostanziamentocassa"].ToString()), new XAttribute("type", "bit"))
                                            )));

                        // i becomes 3, so the summary update is table3 and follows the
                        // DatiContabiliFin insert. Example: previsioniiniziali 100 raises the
                        // summary PrevisioniIniziali by 100. Deleting the account later subtracts
                        // whatever previsioniiniziali is passed to generaXmlDelete.
                        i = i + 1;

                        // The new figures are added to the Mese = 0 summary row of the same
                        // esercizio and mastro. This summary is the counterpart of the subtraction
                        // done on delete.
                        xml.Add(new XElement("table" + (i).ToString(), new XAttribute("name", "DatiRiepilogoFin"),
                                            new XAttribute("action", ""),
                                            new XAttribute("value", "Update DatiRiepilogoFin  set PrevisioniIniziali = PrevisioniIniziali + " + util.normalize(item["previsioniiniziali"].ToString(), "float") +
                                            ", VariazioniPrevisioniPiù = VariazioniPrevisioniPiù + " + util.normalize(item["variazioniprevisionipiù"].ToString(), "float") +
                                            ", VariazioniPrevisioniMeno = VariazioniPrevisioniMeno + " + util.normalize(item["variazioniprevisionimeno"].ToString(), "float") +
                                            ", PrevisioniInizialiCassa = PrevisioniInizialiCassa + " + util.normalize(item["previsioniinizialicassa"].ToString(), "float") +
                                            ",  VariazioniPrevisioniCassaPiù = VariazioniPrevisioniCassaPiù + " + util.normalize(item["variazioniprevisionicassapiù"].ToString(), "float") +
                                            ", VariazioniPrevisioniCassaMeno = VariazioniPrevisioniCassaMeno + " + util.normalize(item["variazioniprevisionicassameno"].ToString(), "float") +
                                            " Where Esercizio = " + valoreIntero(item["esercizio"]) + " and mastro = '" + item["mastro"].ToString().Replace("'", "''") + "' and Mese = 0 and IdEnte = @IdEnte"), util.Parametro("@IdEnte", util.valoreParametro(item["IdEnte"].ToString(), "int32ID"))));
                    }
                }

                // Both branches reach this point, and either one may hold only table1 when
                // capitolo is blank.
                message = "";
                return true;
            }
            catch (System.Exception err)
            {
                message = err.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Builds the document that changes an existing account, keyed by item["mIdPianoConti"]. An
        /// item["mIdDatiContabili"] of "0" means there is no DatiContabiliFin row to touch. Codes
        /// and descriptions on PianoContiFin are rewritten in both branches.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow dr, out XDocument xsql, out string message)
        {
            try
            {

                // When a balance month is selected, only the lock flags on the existing
                // DatiContabiliFin row are updated, and the running totals are left unchanged.
                // With month 0, the budget figures are rewritten as well.
                if (item["cboMeseBilancio"].ToString() != "0")
                {
                    // table1 is identical in both branches. It lists Codice, the two descriptions
                    // and the four code levels, and no other column.
                    xsql = new XDocument(
                       new XElement("row",
                                   new XElement("table1",
                                   new XAttribute("name", "PianoContiFin"),
                                   new XAttribute("action", "update"),
                                   new XAttribute("nkeyaggiuntive", "0"),
                                   new XAttribute("primarykeyname", "IdPianoContiFin"),
                                   new XAttribute("primarykeytype", "int32"),
                                   new XAttribute("primarykeyvalue", item["mIdPianoConti"].ToString()),
                                   new XElement("itemvalue", new XAttribute("itemname", "Codice"), new XAttribute("value", util.normalize(item["codice"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "DescrizioneBreve"), new XAttribute("value", util.normalize(item["descrizionebreve"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Titolo"), new XAttribute("value", util.normalize(item["titolo"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Categoria"), new XAttribute("value", util.normalize(item["categoria"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Capitolo"), new XAttribute("value", util.normalize(item["capitolo"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Partitaria"), new XAttribute("value", util.normalize(item["partitaria"].ToString(), "int32ID")), new XAttribute("type", "int32"))
                                   )
                           ));

                    // Unlike the month-0 branch, this one has no capitolo condition. Any account
                    // that has a DatiContabiliFin row gets its lock flags updated.
                    if (item["mIdDatiContabili"].ToString() != "0")
                    {
                        XElement xml = xsql.Element("row");

                        // Only the two lock columns are listed, so the stored amounts of the
                        // DatiContabiliFin row are left as they were.
                        xml.Add(
                                    new XElement("table2", new XAttribute("name", "DatiContabiliFin"),
                                        new XAttribute("action", "update"),
                                        new XAttribute("nkeyaggiuntive", "0"),
                                        new XAttribute("primarykeyname", "IdDatiContabiliFin"),
                                        new XAttribute("primarykeytype", "int32"),
                                        new XAttribute("primarykeyvalue", item["mIdDatiContabili"].ToString()),
                                        new XElement("itemvalue", new XAttribute("itemname", "SeBloccatoStanziamento"), new XAttribute("value", util.normalize(item["sebloccatostanziamento"].ToString(), "string")), new XAttribute("type", "bit")),
                                        new XElement("itemvalue", new XAttribute("itemname", "SeBloccatoStanziamentoCassa"), new XAttribute("value", item["sebloccatostanziamentocassa"].ToString()), new XAttribute("type", "bit"))
                                        )
                                        );
                    }
                }
                else
                {
                    // Same PianoContiFin update as in the month branch.
                    xsql = new XDocument(
                       new XElement("row",
                                   new XElement("table1",
                                   new XAttribute("name", "PianoContiFin"),
                                   new XAttribute("action", "update"),
                                   new XAttribute("nkeyaggiuntive", "0"),
                                   new XAttribute("primarykeyname", "IdPianoContiFin"),
                                   new XAttribute("primarykeytype", "int32"),
                                   new XAttribute("primarykeyvalue", item["mIdPianoConti"].ToString()),
                                   new XElement("itemvalue", new XAttribute("itemname", "Codice"), new XAttribute("value", util.normalize(item["codice"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "DescrizioneBreve"), new XAttribute("value", util.normalize(item["descrizionebreve"].ToString(), "string")), new XAttribute("type", "string")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Titolo"), new XAttribute("value", util.normalize(item["titolo"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Categoria"), new XAttribute("value", util.normalize(item["categoria"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Capitolo"), new XAttribute("value", util.normalize(item["capitolo"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                   new XElement("itemvalue", new XAttribute("itemname", "Partitaria"), new XAttribute("value", util.normalize(item["partitaria"].ToString(), "int32ID")), new XAttribute("type", "int32"))
                                   )
                           ));

                    // The figures are rewritten only when the account has a DatiContabiliFin row
                    // and is a capitolo or partitaria. Otherwise the document holds table1 alone
                    // and the entered amounts are not written anywhere.
                    if (item["mIdDatiContabili"].ToString() != "0" && item["capitolo"].ToString().Trim() != "")
                    {
                        // table2, table3 and table4 below are added in one call, in that order,
                        // after table1.
                        XElement xml = xsql.Element("row");

                        // The order of these steps is significant: table2 subtracts the stored
                        // figures of the DatiContabiliFin row from the Mese = 0 summary, table3
                        // overwrites that row, and table4 adds the new figures back. If table3 ran
                        // first, the subtraction would read the new values and the totals would
                        // drift. Example: stored 100 and new 150 gives total - 100 + 150, a net
                        // change of +50.
                        xml.Add(new XElement("table2", new XAttribute("name", "DatiRiepilogoFin"),
                                            new XAttribute("action", ""),
                                            new XAttribute("value", "Update DatiRiepilogoFin  set DatiRiepilogoFin.PrevisioniIniziali = DatiRiepilogoFin.PrevisioniIniziali - DatiContabiliFin.PrevisioniIniziali, DatiRiepilogoFin.VariazioniPrevisioniPiù = DatiRiepilogoFin.VariazioniPrevisioniPiù - DatiContabiliFin.VariazioniPrevisioniPiù, DatiRiepilogoFin.VariazioniPrevisioniMeno = DatiRiepilogoFin.VariazioniPrevisioniMeno - DatiContabiliFin.VariazioniPrevisioniMeno, DatiRiepilogoFin.PrevisioniInizialiCassa = DatiRiepilogoFin.PrevisioniInizialiCassa -  DatiContabiliFin.PrevisioniInizialiCassa,  DatiRiepilogoFin.VariazioniPrevisioniCassaPiù = DatiRiepilogoFin.VariazioniPrevisioniCassaPiù - DatiContabiliFin.VariazioniPrevisioniCassaPiù, DatiRiepilogoFin.VariazioniPrevisioniCassaMeno = DatiRiepilogoFin.VariazioniPrevisioniCassaMeno - DatiContabiliFin.VariazioniPrevisioniCassaMeno " +
                                                        " FROM DatiRiepilogoFin Inner join DatiContabiliFin on DatiContabiliFin.IdDatiContabiliFin = " + valoreIntero(item["mIdDatiContabili"]) +
                                                        " Where DatiRiepilogoFin.Esercizio = " + valoreIntero(item["esercizio"]) +
                                                        " and DatiRiepilogoFin.Mastro = '" + item["mastro"].ToString().Replace("'", "''") +
                                                        "' and DatiRiepilogoFin.Mese = 0 and DatiRiepilogoFin.IdEnte = @IdEnte"), util.Parametro("@IdEnte", util.valoreParametro(item["IdEnte"].ToString(), "int32ID"))),
                                     new XElement("table3", new XAttribute("name", "DatiContabiliFin"),
                                            new XAttribute("action", "update"),
                                            new XAttribute("nkeyaggiuntive", "0"),
                                            new XAttribute("primarykeyname", "IdDatiContabiliFin"),
                                            new XAttribute("primarykeytype", "int32"),
                                            new XAttribute("primarykeyvalue", item["mIdDatiContabili"].ToString()),
                                            new XElement("itemvalue", new XAttribute("itemname", "SeBloccatoStanziamento"), new XAttribute("value", util.normalize(item["sebloccatostanziamento"].ToString(), "string")), new XAttribute("type", "bit")),
                                            new XElement("itemvalue", new XAttribute("itemname", "previsioniiniziali"), new XAttribute("value", util.normalize(item["previsioniiniziali"].ToString(), "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "VariazioniPrevisioniPiù"), new XAttribute("value", util.normalize(item["variazioniprevisionipiù"].ToString(), "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "VariazioniPrevisioniMeno"), new XAttribute("value", util.normalize(item["variazioniprevisionimeno"].ToString(), "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "MovimentiStanziatiProvv"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "MovimentiStanziatiDef"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "Liquidazioni"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "Ordinativi"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "InizialeResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "StanziatoResiduiDef"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "MaggioriResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "MinoriResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "LiquidatoResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "OrdinatoResidui"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "PrevisioniInizialiCassa"), new XAttribute("value", util.normalize(item["previsioniinizialicassa"].ToString(), "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "VariazioniPrevisioniCassaPiù"), new XAttribute("value", util.normalize(item["variazioniprevisionicassapiù"].ToString(), "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "VariazioniPrevisioniCassaMeno"), new XAttribute("value", util.normalize(item["variazioniprevisionicassameno"].ToString(), "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "OrdinatoCassa"), new XAttribute("value", util.normalize("0", "float")), new XAttribute("type", "float")),
                                            new XElement("itemvalue", new XAttribute("itemname", "SeBloccatoStanziamentoCassa"), new XAttribute("value", item["sebloccatostanziamentocassa"].ToString()), new XAttribute("type", "bit"))
                                            ),
                                     new XElement("table4", new XAttribute("name", "DatiRiepilogoFin"),
                                            new XAttribute("action", ""),
                                            new XAttribute("value", "Update DatiRiepilogoFin  set PrevisioniIniziali = PrevisioniIniziali + " + util.normalize(item["previsioniiniziali"].ToString(), "float") +
                                            ", VariazioniPrevisioniPiù = VariazioniPrevisioniPiù + " + util.normalize(item["variazioniprevisionipiù"].ToString(), "float") +
                                            ", VariazioniPrevisioniMeno = VariazioniPrevisioniMeno + " + util.normalize(item["variazioniprevisionimeno"].ToString(), "float") +
                                            ", PrevisioniInizialiCassa = PrevisioniInizialiCassa + " + util.normalize(item["previsioniinizialicassa"].ToString(), "float") +
                                            ",  VariazioniPrevisioniCassaPiù = VariazioniPrevisioniCassaPiù + " + util.normalize(item["variazioniprevisionicassapiù"].ToString(), "float") +
                                            ", VariazioniPrevisioniCassaMeno = VariazioniPrevisioniCassaMeno + " + util.normalize(item["variazioniprevisionicassameno"].ToString(), "float") +
                                            " Where Esercizio = " + valoreIntero(item["esercizio"]) + " and mastro = '" + item["mastro"].ToString().Replace("'", "''") + "' and Mese = 0 and IdEnte = @IdEnte"), util.Parametro("@IdEnte", util.valoreParametro(item["IdEnte"].ToString(), "int32ID")))
                                            );
                    }
                }
                // In the month branch the document can also stop at table1, when mIdDatiContabili
                // is "0".
                message = "";
                return true;
            }
            catch (System.Exception err)
            {
                // As in the other generaXml methods, xsql is null whenever the result is false.
                message = err.Message;
                xsql = null;
                return false;
            }
        }
        #endregion

        public DataRow query(string azioni, string where)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds nodes to treeViewPconti; nothing is cleared first. Parents must come before their
        /// children in dt, because each child looks up its parent by Name. An ordering by Mastro
        /// and Codice is assumed to place the higher levels first.
        /// </summary>
        public TreeView generateTreenode(TreeView treeViewPconti, DataTable dt)
        {
            // vnode holds the parent node found or created for the current row and is reused at
            // each level check. node holds the child being added.
            TreeNode vnode = null;
            TreeNode node = null;

            // The catch rethrows a plain Exception with the same message, so any failure inside
            // the loop reaches the caller as that base type, whatever it was originally.
            try
            {
                // Each row first makes sure its mastro has a root node, then adds itself under the
                // node named by its parent's key path.
                foreach (DataRow dr in dt.Rows)
                {
                    // A row with a null Mastro gets no root node. Its later lookups use the empty
                    // string, because DBNull's ToString returns "".
                    if (dr["Mastro"] != System.DBNull.Value)
                    {
                        // An existing mastro node is reused, so each mastro appears once at the
                        // root however many rows share it.
                        vnode = Searchnode(dr["Mastro"].ToString().Trim(), treeViewPconti);
                        if (vnode == null)
                        {
                            // Mastro "e" (in any case) is labelled ENTRATE. Every other mastro is
                            // labelled USCITE.
                            if (dr["Mastro"].ToString().Trim().ToLower() == "e")
                                vnode = new TreeNode(dr["Mastro"].ToString().Trim() + " - ENTRATE");
                            else
                                vnode = new TreeNode(dr["Mastro"].ToString().Trim() + " - USCITE");

                            // Name holds the bare mastro code, for example "E". It is the first
                            // segment of every key path below this node.
                            vnode.Name = dr["Mastro"].ToString().Trim();
                            vnode.ForeColor = System.Drawing.Color.Coral;
                            treeViewPconti.Nodes.Add(vnode);
                        }
                    }
                   
                    // Which level a row belongs to is decided by its deepest non-null code column.
                    // When the parent cannot be found, a root node carrying an error label is
                    // added in its place.
                    if (dr["Titolo"] != System.DBNull.Value && dr["Categoria"] == System.DBNull.Value)
                    {
                        // Looks up the mastro node that was ensured just above. A titolo node
                        // hangs directly under it.
                        vnode = Searchnode(dr["Mastro"].ToString().Trim(), treeViewPconti);
                        if (vnode != null)
                        {
                            // The display text joins mastro and Codice with no separator, then
                            // adds the short description. For mastro "E", Codice "1" and
                            // description "Spese", the label is "E1 - Spese".
                            node = new TreeNode(dr["Mastro"].ToString().Trim() + dr["Codice"].ToString().Trim() + " - " + dr["DescrizioneBreve"].ToString());
                            
                            // Node names form a key path separated by ";". For example, mastro E,
                            // titolo 1, categoria 2 gives "E;1;2", and Searchnode matches on this
                            // exact string.
                            node.Name = dr["Mastro"].ToString().Trim() + ";" + dr["Titolo"].ToString().Trim();
                            
                            // Colours mark the level: coral for mastro, blue for titolo, dark
                            // violet for categoria, red for partitaria. Capitolo nodes get no
                            // colour, so they keep the TreeView default.
                            node.ForeColor = System.Drawing.Color.Blue;
                            vnode.Nodes.Add(node);
                        }
                        else
                        {
                            // The error node goes to the root but carries the Name the missing
                            // level would have had. Rows further down the same key path then find
                            // it through Searchnode and attach beneath it, instead of each
                            // producing another error node.
                            vnode = new TreeNode("Errore creazione struttura titolo");
                            vnode.Name = dr["Mastro"].ToString().Trim() + ";" + dr["Titolo"].ToString().Trim();
                            treeViewPconti.Nodes.Add(vnode);
                        }
                    }
                    if (dr["Categoria"] != System.DBNull.Value && dr["Capitolo"] == System.DBNull.Value)
                    {
                        // A categoria's parent is the titolo node named "mastro;titolo". If that
                        // titolo row appears later in dt or is absent, this lookup fails and the
                        // error branch runs.
                        vnode = Searchnode(dr["Mastro"].ToString().Trim() + ";" + dr["Titolo"].ToString().Trim(), treeViewPconti);
                        if (vnode != null)
                        {
                            node = new TreeNode(dr["Mastro"].ToString().Trim() + dr["Codice"].ToString().Trim() + " - " + dr["DescrizioneBreve"].ToString());
                            node.Name = dr["Mastro"].ToString().Trim() + ";" + dr["Titolo"].ToString().Trim() + ";" + dr["Categoria"].ToString().Trim();
                            node.ForeColor = System.Drawing.Color.DarkViolet;
                            vnode.Nodes.Add(node);
                        }
                        else
                        {
                            vnode = new TreeNode("Errore creazione struttura categoria");
                            vnode.Name = dr["Mastro"].ToString().Trim() + ";" + dr["Titolo"].ToString().Trim() + ";" + dr["Categoria"].ToString().Trim();
                            treeViewPconti.Nodes.Add(vnode);
                        }
                    }
                    if (dr["Capitolo"] != System.DBNull.Value && dr["Partitaria"] == System.DBNull.Value)
                    {
                        // A capitolo's parent is found by its three-segment key, for example
                        // "E;1;2".
                        vnode = Searchnode(dr["Mastro"].ToString().Trim() + ";" + dr["Titolo"].ToString().Trim() + ";" + dr["Categoria"].ToString().Trim(), treeViewPconti);
                        if (vnode != null)
                        {
                            node = new TreeNode(dr["Mastro"].ToString().Trim() + dr["Codice"].ToString().Trim() + " - " + dr["DescrizioneBreve"].ToString());
                            node.Name = dr["Mastro"].ToString().Trim() + ";" + dr["Titolo"].ToString().Trim() + ";" + dr["Categoria"].ToString().Trim() + ";" + dr["Capitolo"].ToString().Trim();
                            vnode.Nodes.Add(node);
                        }
                        else
                        {
                            vnode = new TreeNode("Errore creazione struttura capitolo");
                            vnode.Name = dr["Mastro"].ToString().Trim() + ";" + dr["Titolo"].ToString().Trim() + ";" + dr["Categoria"].ToString().Trim() + ";" + dr["Capitolo"].ToString().Trim();
                            treeViewPconti.Nodes.Add(vnode);
                        }
                    }
                    if (dr["Partitaria"] != System.DBNull.Value)
                    {
                        // A partitaria looks for its capitolo with a four-segment key, for example
                        // "E;1;2;5". Searchnode's deepest level is exactly where capitolo nodes
                        // sit under mastro, titolo and categoria.
                        vnode = Searchnode(dr["Mastro"].ToString().Trim() + ";" + dr["Titolo"].ToString().Trim() + ";" + dr["Categoria"].ToString().Trim() + ";" + dr["Capitolo"].ToString().Trim(), treeViewPconti);
                        if (vnode != null)
                        {
                            node = new TreeNode(dr["Mastro"].ToString().Trim() + dr["Codice"].ToString().Trim() + " - " + dr["DescrizioneBreve"].ToString());
                            node.Name = dr["Mastro"].ToString().Trim() + ";" + dr["Titolo"].ToString().Trim() + ";" + dr["Categoria"].ToString().Trim() + ";" + dr["Capitolo"].ToString().Trim() + ";" + dr["Partitaria"].ToString().Trim();
                            node.ForeColor = System.Drawing.Color.Red;
                            vnode.Nodes.Add(node);
                        }
                        else
                        {
                            vnode = new TreeNode("Errore creazione struttura partitaria");
                            vnode.Name = dr["Mastro"].ToString().Trim() + ";" + dr["Titolo"].ToString().Trim() + ";" + dr["Categoria"].ToString().Trim() + ";" + dr["Capitolo"].ToString().Trim() + ";" + dr["Partitaria"].ToString().Trim();
                            treeViewPconti.Nodes.Add(vnode);
                        }
                    }
                }

                // Returns the same TreeView instance that was passed in, now holding the added
                // nodes.
                return treeViewPconti;
            }
            catch (Exception ex)
            {
                // Only the message is kept; the stack trace of the original exception is lost.
                throw (new Exception(ex.Message));
            }
        }

        /// <summary>
        /// Turns a value into an integer literal in invariant culture for SQL text. It throws when
        /// the trimmed text is empty or is not an integer.
        /// </summary>
        private static string valoreIntero(object value)
        {
            // Example: " 12 " becomes "12". Blank text, "1.5" and DBNull (whose ToString is "")
            // throw FormatException, values beyond Int32 throw OverflowException, and null throws
            // NullReferenceException before parsing. Each caller here relies on its own catch to
            // turn these into a failed result. Parsing uses the current culture; only the output
            // text is invariant.
            return Convert.ToInt32(value.ToString().Trim()).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Searches only the first four levels: root, titolo, categoria and capitolo. Partitaria
        /// nodes are never matched, which is enough because a partitaria has no children. The first
        /// node whose Name matches is returned, and the result is null when no node matches.
        /// </summary>
        private TreeNode Searchnode(string nodetext, TreeView trv)
        {
            // A pre-order walk: each node is compared before its children, and roots are visited
            // in the order they were added. A root error node can therefore be returned for a key
            // path that would otherwise exist deeper in the tree.
            foreach (TreeNode mainNode in trv.Nodes)
            {
                // Root level: mastro nodes named like "E", and any error nodes that
                // generateTreenode added at the root.
                if (mainNode.Name == nodetext)
                {
                    return mainNode;
                }

                // Second level: titolo nodes, named like "E;1".
                foreach (TreeNode node1 in mainNode.Nodes)
                {
                    if (node1.Name == nodetext)
                    {
                        return node1;
                    }

                    // Third level: categoria nodes, named like "E;1;2".
                    foreach (TreeNode node2 in node1.Nodes)
                    {
                        if (node2.Name == nodetext)
                        {
                            return node2;
                        }

                        // Fourth and deepest level searched: capitolo nodes, named like "E;1;2;5".
                        // The children of these nodes are not visited.
                        foreach (TreeNode node3 in node2.Nodes)
                        {
                            if (node3.Name == nodetext)
                            {
                                return node3;
                            }
                        }
                    }
                }
            }

            // No node matched. generateTreenode responds to null by adding an error node at the
            // root.
            return null;
        }
    }
}
