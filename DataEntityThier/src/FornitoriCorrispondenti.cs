/*
 * Checks the form values of one FornitoriCorrispondenti record, held in a Hashtable keyed by field
 * name, and turns them into XML documents that describe an insert, update or delete of that table,
 * plus the select, join, filter and order parts for a list grid. controlloDati does not build XML
 * and the generaXml methods do not validate, so the caller has to run validation before building.
 * The duplicate checks query the database through the DataInterface field, and both the checks and
 * the grid filter are scoped by GlobalEnvironment.EsercizioSelezionato and IdEnteSelezionato. The
 * validation and XML methods catch exceptions and report failure through a false result and an out
 * message rather than throwing.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml.Linq;

namespace DataEntityThier
{
    public partial class FornitoriCorrispondenti
    {
        /// <summary>
        /// Used by the XML builders: most values written into an itemvalue attribute go through
        /// util.normalize with a mode string chosen per column ("int32ID", "int32", "string" or
        /// "bit"). The insert's Esercizio and the primary key values of update and delete are
        /// written as they are, without normalize.
        /// </summary>
        private UtilitiesSupport util = new UtilitiesSupport();
        /// <summary>
        /// Used only by controlloDati, for the two duplicate lookups against ViewFornitoriCorrisp;
        /// each instance of this class creates its own DataInterface.
        /// </summary>
        private DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, so only one message is
        /// produced per call: category chosen, at least one of codicefiscale and partitaiva filled,
        /// partitaiva length and uniqueness, the two option and selection pairs, then codicefiscale
        /// uniqueness. On failure it returns false with message set and focusname naming the
        /// control to focus, or empty when there is none. warning is true only for the
        /// codicefiscale duplicate. Every out is assigned on every path, including the catch.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            // The Hashtable indexer returns null for an absent key, so a form that omits any key
            // read here makes ToString throw a NullReferenceException, as does a null Hashtable.
            // The catch below turns that, and any error raised by returnData, into a false result
            // with the exception text as message.
            try
            {
                // Compared as text: only the exact string "0" counts as no category chosen.
                if (item["IdCategorie"].ToString() == "0")
                {
                    message = "Selezionare una categoria";
                    focusname = "cboCategorie";
                    warning = false;
                    return false;
                }
                // Both values are trimmed first, so fields holding only spaces count as empty. The
                // check fails only when both are blank. One filled value is enough here, and each
                // filled one is checked further below.
                if (item["codicefiscale"].ToString().Trim() == "" && item["partitaiva"].ToString().Trim() == "" )
                {
                    // In this method an mIdFornCorrisp of "0" marks a record with no stored row to
                    // exclude from the duplicate queries. Here it only decides which of the two
                    // hints the message gives about where to enter the codicefiscale.
                    if (item["mIdFornCorrisp"].ToString() == "0")
                        message = "Obbligatorio il codice fiscale o la partita IVA" + Environment.NewLine + "(eventualmente il codice fiscale inserirlo nella" + Environment.NewLine + "gestione anagrafica prima di aprire questa schermata)"; 
                    else message = "Obbligatorio il codice fiscale o la partita IVA" + Environment.NewLine + "(eventualmente il codice fiscale inserirlo nella" + Environment.NewLine + "gestione anagrafica - pulsante in alto a destra)";
                    // Focus goes to partitaiva even though either field would satisfy the rule.
                    focusname = "partitaiva";
                    warning = false;
                    return false;
                }
                // Skipped when partitaiva is blank, which, after the previous check, means
                // codicefiscale is filled.
                if (item["partitaiva"].ToString().Trim() != "")
                {
                    // Length is measured after trimming, and only values shorter than 11
                    // characters are rejected here. For example "1234567890" (10 characters)
                    // fails, while "12345678901" (11) goes on to the duplicate lookup.
                    if (item["partitaiva"].ToString().Trim().Length < 11)
                    {
                        message = "La Partita IVA deve essere di 11 caratteri";
                        focusname = "partitaiva";
                        warning = false;
                        return false;
                    }
                    DataTable dt = new DataTable();
                    // The filter is built by concatenation. With EsercizioSelezionato 7,
                    // IdEnteSelezionato 3, mIdFornCorrisp "42" and partitaiva "AB'C", the result
                    // is Esercizio = 7 And IdEnte = 3 And IdFornCorrisp <> 42 And
                    // RTrim(PartitaIva) = 'AB''C'. The scope limits the search to the selected
                    // Esercizio and IdEnte, so the same value may exist under another one without
                    // failing.
                    string where = "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And IdEnte = " + GlobalEnvironment.IdEnteSelezionato;
                    // For a stored record its own row is excluded; without this, saving an
                    // unchanged record would find itself and report a duplicate. For "0" every row
                    // in scope is compared.
                    if (item["mIdFornCorrisp"].ToString() != "0")
                        where += " And IdFornCorrisp <> " + item["mIdFornCorrisp"].ToString();
                    where += " And RTrim(PartitaIva) = '" + sqlQuote(item["partitaiva"].ToString().Trim()) + "'";
                    // RTrim on the stored column and Trim on the input make trailing spaces
                    // irrelevant on both sides, while leading spaces in stored values still count.
                    // Only IdFornCorrisp and Denominazione are read, and Denominazione is used
                    // just to build the message.
                    dt = _dataInterface.returnData("IdFornCorrisp, Denominazione", "ViewFornitoriCorrisp", where, "");
                    // Any matching row fails the check. Each match's Denominazione is appended on
                    // its own line in parentheses, so with two matches the message has three
                    // lines.
                    if (dt.Rows.Count != 0)
                    {
                        message = "Partita IVA fornitore già presente in archivio";
                        string denom = "";
                        foreach (DataRow dr in dt.Rows)
                            denom += Environment.NewLine + "(" + dr["Denominazione"].ToString().Trim() + ")";
                        message += denom;
                        focusname = "partitaiva";
                        warning = false;
                        return false;
                    }
                }
                // The option flag is compared as text against "0", so any other text, such as "1"
                // or "True", counts as enabled, and the paired id must then differ from "0".
                // focusname is left empty, so the caller gets no control to focus.
                if (item["SeSoggettoRitenutaFiscale"].ToString() != "0" && item["IdRitenuteFiscali"].ToString() == "0")
                {
                    message = "Se si è attivata l'opzione Sogg. a Riten. Fiscale, bisogna selezionare una voce dal relativo menù a tendina";
                    focusname = "";
                    warning = false;
                    return false;
                }
                // Same pairing rule as the previous check, for SeSoggetto770CU and IdCausali770CU.
                // When both pairs are incomplete only the first one is reported.
                if (item["SeSoggetto770CU"].ToString() != "0" && item["IdCausali770CU"].ToString() == "0")
                {
                    message = "Se si è attivata l'opzione Sogg. a 770/CU, bisogna selezionare una voce dal relativo menù a tendina";
                    focusname = "";
                    warning = false;
                    return false;
                }
                // Runs after every other check, so a codicefiscale duplicate is reported only once
                // the record passes everything else.
                if (item["codicefiscale"].ToString().Trim() != "" )
                {
                    DataTable dt = new DataTable();
                    string where = "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And IdEnte = " + GlobalEnvironment.IdEnteSelezionato;
                    if (item["mIdFornCorrisp"].ToString() != "0")
                        where += " And IdFornCorrisp <> " + item["mIdFornCorrisp"].ToString();
                    where += " And RTrim(CodiceFiscale) = '" + sqlQuote(item["codicefiscale"].ToString().Trim()) + "'";
                    // Same query shape as the partitaiva lookup, with the trimmed and quoted
                    // codicefiscale compared against RTrim(CodiceFiscale) in the same Esercizio
                    // and IdEnte scope.
                    dt = _dataInterface.returnData("IdFornCorrisp, Denominazione", "ViewFornitoriCorrisp", where, "");
                    if (dt.Rows.Count != 0)
                    {
                        message = "Codice fiscale fornitore già presente in archivio";
                        string denom = "";
                        foreach (DataRow dr in dt.Rows)
                            denom += Environment.NewLine + "(" + dr["Denominazione"].ToString().Trim() + ")";
                        message += denom;
                        focusname = "codicefiscale";
                        // This is the only failure that sets warning to true, so the caller can
                        // tell a duplicate codicefiscale apart from the other failures. The method
                        // still returns false, and any different handling is left to the caller.
                        warning = true;
                        return false;
                    }
                }
                // Reached only when no check failed. The outs are set to empty or false rather
                // than left unassigned, so callers get non-null strings.
                message = "";
                focusname = "";
                warning = false;
                return true;
            }
            catch (Exception err)
            {
                // The exception text becomes the message and no control is focused. warning stays
                // false, so an exception is never reported like the codicefiscale duplicate.
                message = err.Message;
                focusname = "";
                warning = false;
                return false;
            }
        }


        /// <summary>
        /// Builds the insert description without touching the database and without validating, so
        /// controlloDati has to succeed first. The Hashtable must hold every key read below;
        /// otherwise the exception is caught and xsql is null. IdFornCorrisp is not among the
        /// values and auto is "yes". Codice is normalized with mode "int32", while the foreign key
        /// ids use "int32ID".
        /// </summary>
        public bool generaXmlInsert(Hashtable item,out XDocument xsql, out string message)
        {
            try
            {
                // The document is a row element with one table1 child. Its attributes give the
                // table, action and key, and its itemvalue children carry itemname, value and
                // type. The values attribute lists the same 27 columns in the same order as the
                // itemvalue children, so adding or removing a column means changing both.
                // Esercizio and IdEnte come from GlobalEnvironment rather than the Hashtable,
                // which ties the new row to the selected scope. codicefiscale is checked by
                // controlloDati but is not written to this table.
                xsql = new XDocument(
                                                  new XElement("row",
                                                        new XElement("table1",
                                                                new XAttribute("name", "FornitoriCorrispondenti"),
                                                                new XAttribute("action", "insert"),
                                                                new XAttribute("primarykeyname", "IdFornCorrisp"),
                                                                new XAttribute("primarykeytype", "int32"),
                                                                new XAttribute("auto", "yes"),
                                                                new XAttribute("values", "([Esercizio],[IdCategoriaFornCorrisp],[Codice],[IdAnagraficaPersona],[IdModalitàPagamento],[IdModalitàRiscossione],[ModalitàPagamento],[ModalitàRiscossione],[IdRitenuteFiscali],[Idcausali770CU],[SeSoggettoRitenutaFiscale],[SeSoggetto770CU],[SeSoggettoIVA],[SeSoggettoContributoPrev],[IdTabellaBanche],[CodiceAbi],[CodiceCab],[ContoCorrente],[Cin],[PartitaIVA],[CodiceAttivitàIVA],[IdEnte],[CodiceRicerca],[IBAN],[Note],[IdAnagraficaTiIscritti],[IdPercentuale])"),
                                                                    new XElement("itemvalue",
                                                                                        new XAttribute("itemname", "Esercizio"),
                                                                                        new XAttribute("value", GlobalEnvironment.EsercizioSelezionato),
                                                                                        new XAttribute("type", "int32")),
                                                                    new XElement("itemvalue",
                                                                                        new XAttribute("itemname", "IdCategoriaFornCorrisp"),
                                                                                        new XAttribute("value", util.normalize(item["IdCategorie"].ToString(), "int32ID")),
                                                                                        new XAttribute("type", "int32")),
                                                                    new XElement("itemvalue",
                                                                                        new XAttribute("itemname", "Codice"),
                                                                                        new XAttribute("value", util.normalize(item["CodiceForn"].ToString(), "int32")),
                                                                                        new XAttribute("type", "int32")),
                                                                new XElement("itemvalue",
                                                                                        new XAttribute("itemname", "IdAnagraficaPersona"),
                                                                                        new XAttribute("value", util.normalize(item["mIdAnagrafica"].ToString(), "int32ID")),
                                                                                        new XAttribute("type", "int32")),
                                                                new XElement("itemvalue",
                                                                                        new XAttribute("itemname", "IdModalitàPagamento"),
                                                                                        new XAttribute("value", util.normalize(item["IdModPagam"].ToString(), "int32ID")),
                                                                                        new XAttribute("type", "int32")),
                                                                new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "IdModalitàRiscossione"),
                                                                                       new XAttribute("value", util.normalize(item["IdModRisco"].ToString(),"int32ID")),
                                                                                       new XAttribute("type", "int32")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "ModalitàPagamento"),
                                                                                       new XAttribute("value", util.normalize(item["modalitàpagamento"].ToString(),"string")),
                                                                                       new XAttribute("type", "string")),
                                                                new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "ModalitàRiscossione"),
                                                                                       new XAttribute("value", util.normalize(item["modalitàriscossione"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "IdRitenuteFiscali"),
                                                                                       new XAttribute("value", util.normalize(item["IdRitenuteFiscali"].ToString(),"int32ID")),
                                                                                       new XAttribute("type", "int32")),
                                                                new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "Idcausali770CU"),
                                                                                       new XAttribute("value", util.normalize(item["IdCausali770CU"].ToString(), "int32ID")),
                                                                                       new XAttribute("type", "int32")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "SeSoggettoRitenutaFiscale"),
                                                                                       new XAttribute("value", util.normalize(item["SeSoggettoRitenutaFiscale"].ToString(), "bit")),
                                                                                       new XAttribute("type", "bit")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "SeSoggetto770CU"),
                                                                                       new XAttribute("value", util.normalize(item["SeSoggetto770CU"].ToString(), "bit")),
                                                                                       new XAttribute("type", "bit")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "SeSoggettoIVA"),
                                                                                       new XAttribute("value", util.normalize(item["SeSoggettoIVA"].ToString(), "bit")),
                                                                                       new XAttribute("type", "bit")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "SeSoggettoContributoPrev"),
                                                                                       new XAttribute("value", util.normalize(item["SeSoggettoContributoPrev"].ToString(),"bit")),
                                                                                       new XAttribute("type", "bit")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "IdTabellaBanche"),
                                                                                       new XAttribute("value", util.normalize(item["IdTabellaBanche"].ToString(), "int32ID")),
                                                                                       new XAttribute("type", "int32")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "CodiceAbi"),
                                                                                       new XAttribute("value", util.normalize(item["codiceabi"].ToString(),"string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "CodiceCab"),
                                                                                       new XAttribute("value", util.normalize(item["codicecab"].ToString(),"string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "ContoCorrente"),
                                                                                       new XAttribute("value", util.normalize(item["contocorrente"].ToString(),"string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "Cin"),
                                                                                       new XAttribute("value", util.normalize(item["cin"].ToString(),"string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "PartitaIVA"),
                                                                                       new XAttribute("value", util.normalize(item["partitaiva"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "CodiceAttivitàIVA"),
                                                                                       new XAttribute("value", util.normalize(item["codiceattivitàiva"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "IdEnte"),
                                                                                       new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato,"int32ID")),
                                                                                       new XAttribute("type", "int32")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "CodiceRicerca"),
                                                                                       new XAttribute("value", util.normalize(item["CodRicerca"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "IBAN"),
                                                                                       new XAttribute("value", util.normalize(item["iban"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "Note"),
                                                                                       new XAttribute("value", util.normalize(item["note"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "IdAnagraficaTiIscritti"),
                                                                                       new XAttribute("value", util.normalize(item["mIdAnagTiIscritti"].ToString(), "int32ID")),
                                                                                       new XAttribute("type", "int32")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "IdPercentuale"),
                                                                                       new XAttribute("value", util.normalize(item["IdPercCassa"].ToString(), "int32ID")),
                                                                                       new XAttribute("type", "int32")))));
                // Reached only when every element was built. message is set to empty rather than
                // left null, and the return value tells success from failure.
                message = "";
                return true;
            }
            catch (System.Exception err)
            {
                // On failure xsql is null, so callers must check the return value before using the
                // document.
                message = err.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Builds an update keyed on mIdFornCorrisp, which must hold the id of a stored row. The
        /// key string goes into primarykeyvalue as it is, without normalize, and a missing key ends
        /// in the catch.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow dr,out XDocument xsql, out string message)
        {
            try
            {
                // Writes 23 columns, fewer than the insert. Esercizio, IdEnte, IdAnagraficaPersona
                // and IdAnagraficaTiIscritti are not sent, so this method gives no way to change
                // them, including the person link set at insert. The values attribute is empty and
                // nkeyaggiuntive is "0", unlike the insert. The shared columns use the same
                // normalize modes as the insert.
                xsql = new XDocument(
                                                  new XElement("row",
                                                        new XElement("table1",
                                                                new XAttribute("name", "FornitoriCorrispondenti"),
                                                                new XAttribute("action", "update"),
                                                                new XAttribute("nkeyaggiuntive", "0"),
                                                                new XAttribute("primarykeyname", "IdFornCorrisp"),
                                                                new XAttribute("primarykeyvalue",item["mIdFornCorrisp"].ToString()),
                                                                new XAttribute("primarykeytype", "int32"),
                                                                new XAttribute("values",""),
                                                                    new XElement("itemvalue",
                                                                                        new XAttribute("itemname", "IdCategoriaFornCorrisp"),
                                                                                        new XAttribute("value", util.normalize(item["IdCategorie"].ToString(), "int32ID")),
                                                                                        new XAttribute("type", "int32")),
                                                                    new XElement("itemvalue",
                                                                                        new XAttribute("itemname", "Codice"),
                                                                                        new XAttribute("value", util.normalize(item["CodiceForn"].ToString(), "int32")),
                                                                                        new XAttribute("type", "int32")),
                                                                new XElement("itemvalue",
                                                                                        new XAttribute("itemname", "IdModalitàPagamento"),
                                                                                        new XAttribute("value", util.normalize(item["IdModPagam"].ToString(), "int32ID")),
                                                                                        new XAttribute("type", "int32")),
                                                                new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "IdModalitàRiscossione"),
                                                                                       new XAttribute("value", util.normalize(item["IdModRisco"].ToString(), "int32ID")),
                                                                                       new XAttribute("type", "int32")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "ModalitàPagamento"),
                                                                                       new XAttribute("value", util.normalize(item["modalitàpagamento"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "ModalitàRiscossione"),
                                                                                       new XAttribute("value", util.normalize(item["modalitàriscossione"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "IdRitenuteFiscali"),
                                                                                       new XAttribute("value", util.normalize(item["IdRitenuteFiscali"].ToString(), "int32ID")),
                                                                                       new XAttribute("type", "int32")),
                                                                new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "Idcausali770CU"),
                                                                                       new XAttribute("value", util.normalize(item["IdCausali770CU"].ToString(), "int32ID")),
                                                                                       new XAttribute("type", "int32")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "SeSoggettoRitenutaFiscale"),
                                                                                       new XAttribute("value", util.normalize(item["SeSoggettoRitenutaFiscale"].ToString(), "bit")),
                                                                                       new XAttribute("type", "bit")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "SeSoggetto770CU"),
                                                                                       new XAttribute("value", util.normalize(item["SeSoggetto770CU"].ToString(), "bit")),
                                                                                       new XAttribute("type", "bit")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "SeSoggettoIVA"),
                                                                                       new XAttribute("value", util.normalize(item["SeSoggettoIVA"].ToString(), "bit")),
                                                                                       new XAttribute("type", "bit")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "SeSoggettoContributoPrev"),
                                                                                       new XAttribute("value", util.normalize(item["SeSoggettoContributoPrev"].ToString(), "bit")),
                                                                                       new XAttribute("type", "bit")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "IdTabellaBanche"),
                                                                                       new XAttribute("value", util.normalize(item["IdTabellaBanche"].ToString(), "int32ID")),
                                                                                       new XAttribute("type", "int32")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "CodiceAbi"),
                                                                                       new XAttribute("value", util.normalize(item["codiceabi"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "CodiceCab"),
                                                                                       new XAttribute("value", util.normalize(item["codicecab"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "ContoCorrente"),
                                                                                       new XAttribute("value", util.normalize(item["contocorrente"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "Cin"),
                                                                                       new XAttribute("value", util.normalize(item["cin"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "PartitaIVA"),
                                                                                       new XAttribute("value", util.normalize(item["partitaiva"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "CodiceAttivitàIVA"),
                                                                                       new XAttribute("value", util.normalize(item["codiceattivitàiva"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "CodiceRicerca"),
                                                                                       new XAttribute("value", util.normalize(item["CodRicerca"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "IBAN"),
                                                                                       new XAttribute("value", util.normalize(item["iban"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "Note"),
                                                                                       new XAttribute("value", util.normalize(item["note"].ToString(), "string")),
                                                                                       new XAttribute("type", "string")),
                                                                    new XElement("itemvalue",
                                                                                       new XAttribute("itemname", "IdPercentuale"),
                                                                                       new XAttribute("value", util.normalize(item["IdPercCassa"].ToString(), "int32ID")),
                                                                                       new XAttribute("type", "int32")))));
                // Success clears message, as in the insert and delete builders.
                message = "";
                return true;
            }
            catch (System.Exception err)
            {
                // As in the insert builder, a missing Hashtable key or any other exception leaves
                // xsql null and returns the exception text.
                message = err.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Reads only mIdFornCorrisp from the Hashtable, so a Hashtable holding just that key is
        /// enough. The key string goes into primarykeyvalue as it is.
        /// </summary>
        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                // Unlike insert and update, table1 has no itemvalue children and no values
                // attribute; it carries only the table name, action and key.
                xsql = new XDocument(
                                                  new XElement("row",
                                                        new XElement("table1",
                                                                new XAttribute("name", "FornitoriCorrispondenti"),
                                                                new XAttribute("action", "delete"),
                                                                new XAttribute("nkeyaggiuntive", "0"),
                                                                new XAttribute("primarykeyname", "IdFornCorrisp"),
                                                                   new XAttribute("primarykeytype", "int32"),
                                                                new XAttribute("primarykeyvalue", item["mIdFornCorrisp"].ToString()))));
                message = "";
                return true;
            }
            catch (System.Exception err)
            {
                // A null Hashtable or a missing mIdFornCorrisp key ends here, with xsql null and
                // the exception text as message.
                message = err.Message;
                xsql = null;
                return false;
            }
        }

       
     
        /// <summary>
        /// Returns a generaQuery filled with the select list, from clause, filter and order for a
        /// grid of the selected Esercizio and IdEnte; nothing is executed here. The shape depends
        /// on GlobalEnvironment.CollegamTiIscritti, so the grid columns differ between the two
        /// settings.
        /// </summary>
        public generaQuery generaQueryGrid(string tabella)
        {
            generaQuery genq = new generaQuery();
            // When this flag is set, a row may refer to a person through IdAnagraficaPersona or
            // through IdAnagraficaTiIscritti. Both sources are therefore left-joined, and each
            // name column is taken from whichever one applies.
            if(GlobalEnvironment.CollegamTiIscritti )
            {
                // Each CASE uses AnagraficaPersona when IdAnagraficaPersona is set and the view
                // otherwise. For example, a row with IdAnagraficaPersona null and
                // IdAnagraficaTiIscritti 15 shows Cognome, Nome, DenominazioneAna and
                // CodiceFiscale from the view row with IdAnagrafica 15. The four flags become 'SI'
                // for any nonzero value and 'NO' otherwise. IscrittoCollegio is 'SI' whenever
                // IdAnagraficaTiIscritti is set.
                genq.itemName = "IdFornCorrisp, CodiceRicerca, Codice, TabellaCategorieFornCorrisp.Descrizione As Categoria, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Cognome Else AnagraficaPersona.Cognome End As Cognome, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Nome Else AnagraficaPersona.Nome End As Nome, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.DenominazioneAna Else AnagraficaPersona.DenominazioneAna End As Denominazione, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.CodiceFiscale Else AnagraficaPersona.CodiceFiscale End As CodiceFiscale, PartitaIVA, Case When SeSoggettoRitenutaFiscale <> 0 Then 'SI' Else 'NO' End As SeSoggRitenutaFisc, Case When SeSoggetto770CU <> 0 Then 'SI' Else 'NO' End As SeSoggetto770CU, Case When SeSoggettoIVA <> 0 Then 'SI' Else 'NO' End As SeSoggettoIVA, Case When SeSoggettoContributoPrev <> 0 Then 'SI' Else 'NO' End As SeSoggContributoPrev, Case When IdAnagraficaTiIscritti Is Null Then 'NO' Else 'SI' End As IscrittoCollegio";
                // The left joins keep rows whose person is found in only one source. The category
                // join stays inner, so a row whose IdCategoriaFornCorrisp has no match in
                // TabellaCategorieFornCorrisp is not listed in either mode.
                genq.tableName = "FornitoriCorrispondenti Inner Join TabellaCategorieFornCorrisp On FornitoriCorrispondenti.IdCategoriaFornCorrisp = TabellaCategorieFornCorrisp.Id Left Join AnagraficaPersona On FornitoriCorrispondenti.IdAnagraficaPersona = AnagraficaPersona.IdAnagrafica Left Join ViewAnagraficaPersonaTiIscritti On FornitoriCorrispondenti.IdAnagraficaTiIscritti = ViewAnagraficaPersonaTiIscritti.IdAnagrafica";
            }
            else
            {
                // Without the flag, the name columns are selected without CASE and
                // IscrittoCollegio is not produced, so grid code must not expect that column in
                // this mode.
                genq.itemName = "IdFornCorrisp, CodiceRicerca, Codice, TabellaCategorieFornCorrisp.Descrizione As Categoria, Cognome, Nome, DenominazioneAna As Denominazione, CodiceFiscale, PartitaIVA, Case When SeSoggettoRitenutaFiscale <> 0 Then 'SI' Else 'NO' End As SeSoggRitenutaFisc, Case When SeSoggetto770CU <> 0 Then 'SI' Else 'NO' End As SeSoggetto770CU, Case When SeSoggettoIVA <> 0 Then 'SI' Else 'NO' End As SeSoggettoIVA, Case When SeSoggettoContributoPrev <> 0 Then 'SI' Else 'NO' End As SeSoggContributoPrev";
                // Inner join on AnagraficaPersona: a row with a null IdAnagraficaPersona, such as
                // one linked only through IdAnagraficaTiIscritti, does not appear in this mode.
                genq.tableName = "FornitoriCorrispondenti Inner Join TabellaCategorieFornCorrisp On FornitoriCorrispondenti.IdCategoriaFornCorrisp = TabellaCategorieFornCorrisp.Id Inner Join AnagraficaPersona On FornitoriCorrispondenti.IdAnagraficaPersona = AnagraficaPersona.IdAnagrafica";
            }
          
            // Qualified with FornitoriCorrispondenti so that Esercizio and IdEnte are read from
            // this table and not from a joined one. The values are concatenated from
            // GlobalEnvironment, like the filters in controlloDati.
            genq.whereCond = "FornitoriCorrispondenti.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And FornitoriCorrispondenti.IdEnte = " + GlobalEnvironment.IdEnteSelezionato;
            // Orders by the Categoria alias of the category description, so rows group by category
            // text. No second sort key is given, so order within a category is left to the
            // database.
            genq.orderBy = "Categoria";
            return genq;
        }

        /// <summary>
        /// Doubles every single quote so the value can be placed inside a quoted SQL string literal
        /// in the where clauses of controlloDati. For example, AB'C becomes AB''C, and a string
        /// without quotes comes back unchanged. controlloDati passes values that are already
        /// trimmed, so quoting happens after trimming.
        /// </summary>
        private static string sqlQuote(string value)
        {
            return value.Replace("'", "''");
        }
    }
}
