/*
 * Validates field values for a set of lookup tables and turns them into XML write commands and
 * grid query fragments. Four public methods (controlloDati, controlloDatiTab and the three
 * generators) switch on the table name held in the Hashtable entry "tabella", while
 * generaQueryGrid switches on a lowercase grid label instead. Validation may read existing rows
 * through _dataInterface to reject a second flagged row, a second default or an overlapping date
 * range. The generators repeat none of those checks, so only values that have passed controlloDati
 * are guarded against blanks and clashes. Year and entity values come from GlobalEnvironment at
 * call time.
 */
using System;
using System.Data;
using System.Xml.Linq;
using System.Collections;

namespace DataEntityThier
{
    /// <summary>
    /// Besides the two helper instances, the class keeps no fields, and no method writes any
    /// instance state. Each call works from its Hashtable argument and GlobalEnvironment alone, so
    /// the order in which the methods are called changes none of their results. Every method except
    /// generaQueryGrid catches exceptions and reports them through its out message and a false
    /// return.
    /// </summary>
    public class Tabelle
    {
        /// <summary>
        /// Supplies the checks isNumeric, IsDate and ControlloDigitazMaskedTextBox, and normalize.
        /// Values that are not sent raw into a filter or an XML attribute pass through normalize
        /// with a mode string chosen per column: "string", "int32ID", "int32", "datenull", "float",
        /// "bit" or "stringID". Insert, update, delete and validation use the same mode for a given
        /// column, so the text they produce for that column matches.
        /// </summary>
        UtilitiesSupport util = new UtilitiesSupport();
        /// <summary>
        /// Only controlloDati uses this, calling returnData with "*", a table name, a filter and an
        /// empty string, and then testing whether the returned table has any rows. The XML
        /// generators and generaQueryGrid never touch it.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Returns true when the record described by item may be saved for the table named in
        /// item["tabella"]. Checks run in a fixed order and stop at the first failure, so one call
        /// reports one problem. On failure, message holds the failure text and focusname holds the
        /// item key at fault; for the tipomovimento check it holds the control name
        /// "cboTipoMovimento". On success both are empty. warning is false on every path. A missing
        /// key or an unconvertible value throws inside the try and comes back as false with the
        /// exception text.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            try
            {
                // Assigned before the switch so that the out parameter is set on every return,
                // including the many below that never mention it.
                warning = false;
                // The Hashtable indexer returns null for an absent key, so a missing "tabella"
                // entry throws NullReferenceException here and ends in the catch, with focusname
                // "UserName".
                switch (item["tabella"].ToString())
                {
                    // Both text fields must be non-blank after trimming. Only when
                    // seassociatoiscritti is exactly "1" does the code also require that no other
                    // row in the table has SeAssociatoIscritti set. That lookup has no Esercizio
                    // or IdEnte filter, so it spans the whole table.
                    case "TabellaCategorieFornCorrisp":
                        if (item["categoria"].ToString().Trim() == "") { message = "Valorizzare la categoria"; focusname = "categoria"; return false; }
                        if (item["descrizione"].ToString().Trim() == "") { message = "Valorizzare la descrizione"; focusname = "descrizione"; return false; }
                        if (item["seassociatoiscritti"].ToString().Trim() == "1")
                        {
                            // mId "0" takes the path with no row to exclude, which is a new
                            // record. Any other value is the Id of the row being edited. That row
                            // must be left out of the search, otherwise a row already saved with
                            // the flag on would always find itself.
                            if (item["mId"].ToString().Trim() != "0")
                            {
                                // Passing mId through Convert.ToInt32 puts only an integer into
                                // the filter text. Non-numeric text throws FormatException, which
                                // the catch turns into a failed check. Example: mId " 15 " becomes
                                // "SeAssociatoIscritti <>0 and Id <>15".
                                string where = "SeAssociatoIscritti <>0 and Id <>" + Convert.ToInt32(item["mId"].ToString().Trim()).ToString();
                                // Any returned row means another category already carries the
                                // flag, so this record is rejected and focus goes to the checkbox
                                // key.
                                if (_dataInterface.returnData("*", "TabellaCategorieFornCorrisp", where, "").Rows.Count > 0)
                                {
                                    message = "Esiste già una categoria associata agli Iscritti"; focusname = "seassociatoiscritti"; return false;
                                }
                            }
                            else
                            {
                                // The new-record branch uses the same flag test without an Id
                                // exclusion, so any existing flagged row blocks the insert.
                                if (_dataInterface.returnData("*", "TabellaCategorieFornCorrisp", "SeAssociatoIscritti <>0", "").Rows.Count > 0)
                                {
                                    message = "Esiste già una categoria associata agli Iscritti"; focusname = "seassociatoiscritti"; return false;
                                }
                            }
                        }
                        message = ""; focusname = ""; return true;
                    // codice and descrizione must be non-blank after trimming, and at least one of
                    // the two flags must differ from "0".
                    case "TabellaModalitaPagRisc":
                        if (item["codice"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "codice"; return false; }
                        if (item["descrizione"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "descrizione"; return false; }
                        // The flags are compared without trimming and only against "0". "0" and
                        // "0" fails. "1" with "0" passes, and so does any pair where one value is
                        // something other than "0", such as an empty string.
                        if (item["sepagamenti"].ToString() == "0" && item["seriscossioni"].ToString() == "0") { message = "Valorizzare la check Pagamenti e/o Riscossioni"; focusname = "sepagamenti"; return false; }
                        message = ""; focusname = ""; return true;
                    // Presence checks come first. A uniqueness lookup follows only when the record
                    // is marked as the default.
                    case "TabellaFormePagamento":
                        if (item["codice"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "codice"; return false; }
                        if (item["descrizione"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "descrizione"; return false; }
                        // Any value other than "0", including an empty string, counts as set and
                        // triggers the search for another default row in the same year and entity.
                        if (item["sepredefinita"].ToString() != "0")
                        {
                            string whdt = "";
                            // When editing, mId is the existing string key. It is wrapped in
                            // quotes and its single quotes are doubled so it stays one literal.
                            // For example, mId O'K becomes "IdFormePagamento <> 'O''K' And ".
                            if (item["mId"].ToString() != "0")
                            {
                                whdt = "IdFormePagamento <> '" + item["mId"].ToString().Replace("'", "''") + "' And ";
                            }
                            // The optional exclusion ends in "And " so it joins straight onto the
                            // rest of the filter; with mId "0" the filter starts at SePredefinita.
                            // Example, editing key CA with year value 7 and entity value 3:
                            // "IdFormePagamento <> 'CA' And SePredefinita <> 0 And Esercizio = 7
                            // And Idente = 3".
                            string whfp = whdt + "SePredefinita <> 0 And Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And Idente = " + GlobalEnvironment.IdEnteSelezionato;
                            DataTable dtfp = new DataTable();
                            dtfp = _dataInterface.returnData("*", "TabellaFormePagamento", whfp, "");
                            // Any matching row is another default form in the same year and
                            // entity, so this record is refused. Through this check, each year and
                            // entity can hold at most one row marked SePredefinita.
                            if (dtfp.Rows.Count != 0)
                            {
                                message = "Attenzione! In archivio esiste già un codice predefinito"; focusname = "sepredefinita"; warning = false; return false;
                            }
                        }
                        message = ""; focusname = ""; return true;
                    // Presence checks only, in the order codiceritenuta then descrizione, so a
                    // record missing both reports codiceritenuta.
                    case "TabellaRitenuteFiscali":
                        if (item["codiceritenuta"].ToString().Trim() == "") { message = "Valorizzare il codice ritenuta"; focusname = "codiceritenuta"; return false; }
                        if (item["descrizione"].ToString().Trim() == "") { message = "Valorizzare la descrizione"; focusname = "descrizione"; return false; }
                        message = ""; focusname = ""; return true;
                    // Three presence checks in the order codicecausale, causalemodello,
                    // descrizione. All three share one generic message, so only focusname tells
                    // them apart.
                    case "TabellaCausali770CU":
                        if (item["codicecausale"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "codicecausale"; return false; }
                        if (item["causalemodello"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "causalemodello"; return false; }
                        if (item["descrizione"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "descrizione"; return false; }
                        message = ""; focusname = ""; return true;
                    // Two presence checks with no database lookup.
                    case "TabellaCodificaDelibere":
                        if (item["codicedelibera"].ToString().Trim() == "") { message = "Valorizzare il codice delibera"; focusname = "codicedelibera"; return false; }
                        if (item["descrizione"].ToString().Trim() == "") { message = "Valorizzare la descrizione"; focusname = "descrizione"; return false; }
                        message = ""; focusname = ""; return true;
                    // Each bank code is checked for presence before util.isNumeric, so a blank
                    // field gets the empty-field message instead of the non-numeric one. Values
                    // are trimmed only for the test; the trimmed text is not written back into
                    // item, and the generators decide separately whether to trim.
                    case "TabellaBanche":
                        if (item["codiceabi"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "codiceabi"; return false; }
                        if (!util.isNumeric(item["codiceabi"].ToString().Trim())) { message = "Campo non numerico"; focusname = "codiceabi"; return false; }
                        if (item["codicecab"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "codicecab"; return false; }
                        if (!util.isNumeric(item["codicecab"].ToString().Trim())) { message = "Campo non numerico"; focusname = "codicecab"; return false; }
                        if (item["descrizione"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "descrizione"; return false; }
                        message = ""; focusname = ""; return true;
                    // The tipomovimento test uses the raw string without trimming. Both IsDate
                    // checks come before any conversion, so a malformed date is reported with its
                    // own focus key before Convert.ToDateTime is tried.
                    case "TabellaFirmeMovimenti":
                        if (item["tipomovimento"].ToString() == "") { message = "Scegliere un tipo movimento"; focusname = "cboTipoMovimento"; return false; }
                        if (!util.IsDate(item["datadecorrenza"].ToString(), false)) { message = "Valorizzare il campo"; focusname = "datadecorrenza"; warning = false; return false; }
                        if (!util.IsDate(item["datatermine"].ToString(), false)) { message = "Valorizzare il campo"; focusname = "datatermine"; warning = false; return false; }
                        // The comparison is strict, so equal dates pass and a range that starts
                        // and ends on the same day is accepted. Convert.ToDateTime(string) parses
                        // with the current culture, so both texts must be readable under it.
                        if (Convert.ToDateTime(item["datatermine"].ToString()) < Convert.ToDateTime(item["datadecorrenza"].ToString()))
                        {
                            message = "La data termine non può essere antecedente alla data decorrenza"; focusname = "datatermine"; warning = false; return false;
                        }
                        message = ""; focusname = ""; return true;
                    // Order: both dates valid, end not before start, no overlap with another row
                    // of this table, then aliquota non-zero and well formed. The overlap lookup
                    // has no year or entity filter, which matches the unfiltered "aliquote iva"
                    // grid query.
                    case "TabellaAliquoteIVA":
                        if (!util.IsDate(item["datadecorrenza"].ToString(), false)) { message = "Valorizzare il campo"; focusname = "datadecorrenza"; warning = false; return false; }
                        if (!util.IsDate(item["datatermine"].ToString(), false)) { message = "Valorizzare il campo"; focusname = "datatermine"; warning = false; return false; }
                        if (Convert.ToDateTime(item["datatermine"].ToString()) < Convert.ToDateTime(item["datadecorrenza"].ToString()))
                        {
                            message = "La data termine non può essere antecedente alla data decorrenza"; focusname = "datatermine"; warning = false; return false;
                        }
                        // Both dates go through normalize in "datenull" mode, and the results are
                        // spliced into the filter with no added quotes, so normalize's output must
                        // already be a literal the database accepts. ddes, dts, whesc, wh and dt
                        // are declared in this section but assigned and used by the two rate cases
                        // below, because all switch sections share one scope. Removing this
                        // section stops those cases from compiling.
                        string ddes = util.normalize(item["datadecorrenza"].ToString(), "datenull"); string dts = util.normalize(item["datatermine"].ToString(), "datenull");
                        // When editing, the row's own IdIVA is excluded from the search.
                        // Convert.ToInt32 ensures only an integer enters the filter; for example,
                        // mId 12 yields "IdIVA <> 12 And ".
                        string whesc = ""; if (item["mId"].ToString() != "0") { whesc = "IdIVA <> " + Convert.ToInt32(item["mId"].ToString().Trim()).ToString() + " And "; }
                        // Matches any stored range that touches the new one in one of three ways:
                        // its start falls inside, its end falls inside, or it spans the whole new
                        // range. SQL BETWEEN includes both ends. Example for a new range of days
                        // 10 to 20: stored 5–12 matches by its end, 15–30 by its start, 1–30 by
                        // spanning, and 20–25 because day 20 is inside. Only ranges lying wholly
                        // before day 10 or wholly after day 20 pass.
                        string wh = whesc + "((DataDecorrenza Between " + ddes + " And " + dts + " Or Datatermine Between " + ddes + " And " + dts + ") Or (DataDecorrenza < " + ddes + " And Datatermine > " + dts + "))";
                        DataTable dt = new DataTable(); dt = _dataInterface.returnData("*", "TabellaAliquoteIVA", wh, "");
                        // Any row means the periods collide, and focus goes to the start date.
                        if (dt.Rows.Count != 0)
                        {
                            message = "Attenzione! Intervallo tra date coincidente (anche solo in parte) con quello relativo ad un'altra aliquota presente in archivio";
                            focusname = "datadecorrenza"; warning = false; return false;
                        }
                        // A value of "," alone means nothing was typed around the separator.
                        // Otherwise the comma is removed and the remaining digits must not be
                        // zero. The "," test comes first because removing the comma would leave ""
                        // and Convert.ToInt32("") throws. Examples: "22,00" becomes 2200 and is
                        // accepted; "00,00" becomes 0 and is rejected; "22.00" keeps its point and
                        // throws FormatException, which the catch reports as a failure.
                        if (item["aliquota"].ToString().Trim() == "," || Convert.ToInt32(item["aliquota"].ToString().Trim().Replace(",", "")) == 0)
                        { message = "Valorizzare il campo"; focusname = "aliquota"; warning = false; return false; }
                        // A return of "1" is reported against the integer part of the number and
                        // "2" against the decimal part; any other result passes. The two arguments
                        // 2, 2 are passed as they stand.
                        string strIa = util.ControlloDigitazMaskedTextBox(item["aliquota"].ToString(), 2, 2);
                        if (strIa == "1") { message = "Valorizzare correttamente il campo" + Environment.NewLine + "(parte intera del numero)"; focusname = "aliquota"; warning = false; return false; }
                        if (strIa == "2") { message = "Valorizzare correttamente il campo" + Environment.NewLine + "(parte decimale del numero)"; focusname = "aliquota"; warning = false; return false; }
                        message = ""; focusname = ""; return true;
                    // The aliquota checks run before the date checks here, the reverse of the
                    // TabellaAliquoteIVA case, so a record with both problems reports the rate
                    // first. The overlap search adds a condition on Aliquota, so date ranges may
                    // overlap as long as the stored rates differ.
                    case "TabellaAliquotePercentuale":
                        // Same zero test as the TabellaAliquoteIVA case: "," alone or digits that
                        // amount to zero after the comma is removed are refused.
                        if (item["aliquota"].ToString().Trim() == "," || Convert.ToInt32(item["aliquota"].ToString().Trim().Replace(",", "")) == 0)
                        { message = "Valorizzare il campo"; focusname = "aliquota"; warning = false; return false; }
                        string strIp = util.ControlloDigitazMaskedTextBox(item["aliquota"].ToString(), 2, 2);
                        if (strIp == "1") { message = "Valorizzare correttamente il campo" + Environment.NewLine + "(parte intera del numero)"; focusname = "aliquota"; warning = false; return false; }
                        if (strIp == "2") { message = "Valorizzare correttamente il campo" + Environment.NewLine + "(parte decimale del numero)"; focusname = "aliquota"; warning = false; return false; }

                        // The date checks come after the rate checks in this case, but they use
                        // the same IsDate and strict end-before-start rules.
                        if (!util.IsDate(item["datadecorrenza"].ToString(), false)) { message = "Valorizzare il campo"; focusname = "datadecorrenza"; warning = false; return false; }
                        if (!util.IsDate(item["datatermine"].ToString(), false)) { message = "Valorizzare il campo"; focusname = "datatermine"; warning = false; return false; }
                        if (Convert.ToDateTime(item["datatermine"].ToString()) < Convert.ToDateTime(item["datadecorrenza"].ToString()))
                        {
                            message = "La data termine non può essere antecedente alla data decorrenza"; focusname = "datatermine"; warning = false; return false;
                        }
                        // These lines only assign the variables declared in the TabellaAliquoteIVA
                        // section. Redeclaring them here would not compile, because the names
                        // already exist in the switch block's scope.
                        ddes = util.normalize(item["datadecorrenza"].ToString(), "datenull"); dts = util.normalize(item["datatermine"].ToString(), "datenull");
                        // Same exclusion pattern as the TabellaAliquoteIVA case, keyed by
                        // IdPercentuale. With mId "0", whesc stays empty and no row is excluded.
                        whesc = ""; if (item["mId"].ToString() != "0") { whesc = "IdPercentuale <> " + Convert.ToInt32(item["mId"].ToString().Trim()).ToString() + " And "; }
                        wh = whesc + "((DataDecorrenza Between " + ddes + " And " + dts + " Or Datatermine Between " + ddes + " And " + dts + ") Or (DataDecorrenza < " + ddes + " And Datatermine > " + dts + "))";
                        // Limits clashes to rows with the same rate, using the same normalize call
                        // in "float" mode that generaXmlInsert and generaXmlUpdate use to write
                        // Aliquota. Example: a new 10–20 range at one rate passes even if a stored
                        // row covering 1–30 has a different rate.
                        wh = wh + " And Aliquota = " + util.normalize(item["aliquota"].ToString(), "float");
                        dt = new DataTable(); dt = _dataInterface.returnData("*", "TabellaAliquotePercentuale", wh, "");
                        if (dt.Rows.Count != 0)
                        {
                            message = "Attenzione! Intervallo tra date coincidente (anche solo in parte) con quello relativo ad un'altra aliquota dello stesso valore presente in archivio";
                            focusname = "datadecorrenza"; warning = false; return false;
                        }
                        message = ""; focusname = ""; return true;
                    // Same sequence as the TabellaAliquoteIVA case (dates, overlap, then rate),
                    // with IdRitenutaFisc as the key excluded when editing and no restriction on
                    // the rate value in the overlap search.
                    case "TabellaAliquoteRitenutaFiscale":
                        if (!util.IsDate(item["datadecorrenza"].ToString(), false)) { message = "Valorizzare il campo"; focusname = "datadecorrenza"; warning = false; return false; }
                        if (!util.IsDate(item["datatermine"].ToString(), false)) { message = "Valorizzare il campo"; focusname = "datatermine"; warning = false; return false; }
                        if (Convert.ToDateTime(item["datatermine"].ToString()) < Convert.ToDateTime(item["datadecorrenza"].ToString()))
                        {
                            message = "La data termine non può essere antecedente alla data decorrenza"; focusname = "datatermine"; warning = false; return false;
                        }
                        ddes = util.normalize(item["datadecorrenza"].ToString(), "datenull"); dts = util.normalize(item["datatermine"].ToString(), "datenull");
                        // mId is converted through Convert.ToInt32 as in the other rate cases, so
                        // a non-numeric Id ends in the catch rather than in the filter.
                        whesc = ""; if (item["mId"].ToString() != "0") { whesc = "IdRitenutaFisc <> " + Convert.ToInt32(item["mId"].ToString().Trim()).ToString() + " And "; }
                        wh = whesc + "((DataDecorrenza Between " + ddes + " And " + dts + " Or Datatermine Between " + ddes + " And " + dts + ") Or (DataDecorrenza < " + ddes + " And Datatermine > " + dts + "))";
                        dt = new DataTable(); dt = _dataInterface.returnData("*", "TabellaAliquoteRitenutaFiscale", wh, "");
                        if (dt.Rows.Count != 0)
                        {
                            message = "Attenzione! Intervallo tra date coincidente (anche solo in parte) con quello relativo ad un'altra aliquota presente in archivio";
                            focusname = "datadecorrenza"; warning = false; return false;
                        }
                        // The rate checks come after the overlap lookup here, so a clashing date
                        // range is reported even when the rate is blank.
                        if (item["aliquota"].ToString().Trim() == "," || Convert.ToInt32(item["aliquota"].ToString().Trim().Replace(",", "")) == 0)
                        { message = "Valorizzare il campo"; focusname = "aliquota"; warning = false; return false; }
                        string strI = util.ControlloDigitazMaskedTextBox(item["aliquota"].ToString(), 2, 2);
                        if (strI == "1") { message = "Valorizzare correttamente il campo" + Environment.NewLine + "(parte intera del numero)"; focusname = "aliquota"; warning = false; return false; }
                        if (strI == "2") { message = "Valorizzare correttamente il campo" + Environment.NewLine + "(parte decimale del numero)"; focusname = "aliquota"; warning = false; return false; }
                        message = ""; focusname = ""; return true;
                    // Years are checked only as trimmed text at least four characters long, then
                    // compared with String.CompareTo. For two four-digit strings this ordering
                    // agrees with the numeric one, so a start year later than the end year is
                    // rejected. Equal years pass.
                    case "RiferimentoPeriodiContabIscritti":
                        if (item["AnnoRifDal"].ToString().Trim().Length < 4) { message = "Anno riferimento dal mancante o non corretto"; focusname = "AnnoRifDal"; warning = false; return false; }
                        if (item["AnnoRifAl"].ToString().Trim().Length < 4) { message = "Anno riferimento al mancante o non corretto"; focusname = "AnnoRifAl"; warning = false; return false; }
                        if (item["AnnoRifDal"].ToString().Trim().CompareTo(item["AnnoRifAl"].ToString().Trim()) > 0) { message = "Controllare l'intervallo"; focusname = "AnnoRifDal"; warning = false; return false; }
                        // Only when TipoElab is exactly "Transazione" must EsercizioAcc have at
                        // least four characters, and AnnoRifAl must not exceed it. Convert.ToInt32
                        // is applied to the raw Hashtable objects, so a non-numeric year throws
                        // and is reported through the catch.
                        if (item["TipoElab"].ToString() == "Transazione")
                        {
                            if (item["EsercizioAcc"].ToString().Trim().Length < 4) { message = "Anno esercizio accertamento mancante"; focusname = "EsercizioAcc"; warning = false; return false; }
                            // Equal years pass, because the test is a strict greater-than. For
                            // example, AnnoRifAl 1005 with EsercizioAcc 1004 fails, while 1004
                            // with 1004 passes.
                            if (Convert.ToInt32(item["AnnoRifAl"]) > Convert.ToInt32(item["EsercizioAcc"]))
                            {
                                message = "L'anno riferimento al non può essere maggiore" + Environment.NewLine + "dell'anno esercizio dell'accertamento"; focusname = "AnnoRifAl"; warning = false; return false;
                            }

                        }
                        message = ""; focusname = ""; return true;
                    // Presence checks only. pathnamemodello is tested as text and nothing checks
                    // what it points to.
                    case "TabDefModelliWord":
                        if (item["codicemodello"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "codicemodello"; return false; }
                        if (item["pathnamemodello"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "pathnamemodello"; return false; }
                        message = ""; focusname = ""; return true;
                    // The code must have at least four characters after trimming. The | operator
                    // evaluates both sides, and Length < 4 already covers the empty case.
                    case "Belfiore":
                        if (item["catastale"].ToString().Trim() == "" | item["catastale"].ToString().Trim().Length < 4) { message = "Codice Catastale mancante o errato"; focusname = "catastale"; return false; }
                        // This line relies on the length check above, otherwise Substring(1, 3)
                        // would throw. It passes when util.isNumeric rejects the first character
                        // on its own and accepts the next three, as with "A123". Characters after
                        // the fourth are not examined.
                        if (!util.isNumeric(item["catastale"].ToString().Trim().Substring(1, 3)) | util.isNumeric(item["catastale"].ToString().Trim().Substring(0, 1))) { message = "Codice Catastale mancante o errato"; focusname = "catastale"; return false; }
                        if (item["comune"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "comune"; return false; }
                        if (item["provincia"].ToString().Trim() == "") { message = "Valorizzare il campo"; focusname = "provincia"; return false; }
                        message = ""; focusname = ""; return true;
                    // Tables without a case here, including a misspelled key, pass validation with
                    // nothing checked. The generators' default sections return false instead, so
                    // such a table still fails when its XML is built.
                    default:
                        message = "";
                        focusname = "";
                        return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes a failed check with its text as message. focusname is set
                // to "UserName", a key that none of the cases above use.
                message = ex.Message; focusname = "UserName"; warning = false;
                return false;
            }
        }

        /// <summary>
        /// Has only a default section, so it returns true with empty message and focusname for any
        /// table key. It returns false only when reading item["tabella"] throws, for example when
        /// that key is absent.
        /// </summary>
        public bool controlloDatiTab(Hashtable item, out string message, out string focusname, out bool warning)
        {
            try
            {
                warning = false;
                switch (item["tabella"].ToString())
                {
                    default:
                        message = "";
                        focusname = "";
                        return true;
                }
            }
            catch (Exception ex)
            {
                message = ex.Message; focusname = "UserName"; warning = false;
                return false;
            }
        }

        /// <summary>
        /// Builds one insert command as an XDocument. The root element is row, with a child table1
        /// that carries name, action "insert", primarykeyname, primarykeytype, auto and an empty
        /// values attribute, plus one itemvalue child per column holding itemname, value and type.
        /// auto is "yes" for the integer keys that are not sent, and "no" where the key travels as
        /// an itemvalue (TabellaFormePagamento, TabellaFirmeMovimenti, Belfiore). Success returns
        /// true with an empty message.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                // Same lookup as controlloDati. A missing "tabella" entry throws and is caught,
                // leaving xsql null.
                switch (item["tabella"].ToString())
                {
                    // Esercizio is written straight from GlobalEnvironment, while IdEnte goes
                    // through normalize in "int32ID" mode. The flag is sent as the raw Hashtable
                    // string with type "bit". Every case below that writes both Esercizio and
                    // IdEnte follows the same pattern.
                    case "TabellaCategorieFornCorrisp":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaCategorieFornCorrisp"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "Categoria"), new XAttribute("value", util.normalize(item["categoria"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", GlobalEnvironment.EsercizioSelezionato), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "SeAssociatoIscritti"), new XAttribute("value", item["seassociatoiscritti"].ToString()), new XAttribute("type", "bit"))
                                            ))
                                        );
                        message = ""; return true;
                    // codice is trimmed before normalize but descrizione is not, so spaces around
                    // the description are kept in the stored value. Both flags are sent raw.
                    case "TabellaModalitaPagRisc":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaModalitaPagRisc"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "Codice"), new XAttribute("value", util.normalize(item["codice"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", GlobalEnvironment.EsercizioSelezionato), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "SePagamenti"), new XAttribute("value", item["sepagamenti"].ToString()), new XAttribute("type", "bit")),
                                              new XElement("itemvalue", new XAttribute("itemname", "SeRiscossioni"), new XAttribute("value", item["seriscossioni"].ToString()), new XAttribute("type", "bit")),
                                              new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")), new XAttribute("type", "int32"))
                                            ))
                                        );
                        message = ""; return true;
                    // SeAttiva and SePredefinita are sent as raw Hashtable strings. The
                    // one-default-per-year-and-entity rule is enforced only by controlloDati, not
                    // here.
                    case "TabellaFormePagamento":
                        // This table declares a string key with auto "no". The code entered in the
                        // form is sent as the key column IdFormePagamento.
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaFormePagamento"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "IdFormePagamento"), new XAttribute("primarykeytype", "string"), new XAttribute("auto", "no"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "IdFormePagamento"), new XAttribute("value", util.normalize(item["codice"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", GlobalEnvironment.EsercizioSelezionato), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "SeAttiva"), new XAttribute("value", item["seattiva"].ToString()), new XAttribute("type", "bit")),
                                              new XElement("itemvalue", new XAttribute("itemname", "SePredefinita"), new XAttribute("value", item["sepredefinita"].ToString()), new XAttribute("type", "bit"))
                                            ))
                                        );
                        message = ""; return true;
                    // Both text fields are trimmed before normalize on insert, whereas
                    // generaXmlUpdate sends the same fields untrimmed.
                    case "TabellaRitenuteFiscali":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaRitenuteFiscali"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "CodiceRitenuta"), new XAttribute("value", util.normalize(item["codiceritenuta"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", GlobalEnvironment.EsercizioSelezionato), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")), new XAttribute("type", "int32"))

                                            ))
                                        );
                        message = ""; return true;
                    // Only codicecausale is trimmed; causalemodello and descrizione go to
                    // normalize as entered.
                    case "TabellaCausali770CU":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaCausali770CU"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "CodiceCausale"), new XAttribute("value", util.normalize(item["codicecausale"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", GlobalEnvironment.EsercizioSelezionato), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "CausaleModello"), new XAttribute("value", util.normalize(item["causalemodello"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")), new XAttribute("type", "int32"))
                                            ))
                                        );
                        message = ""; return true;
                    // Same shape as the TabellaRitenuteFiscali case, with both text fields
                    // trimmed.
                    case "TabellaCodificaDelibere":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaCodificaDelibere"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "CodiceDelibera"), new XAttribute("value", util.normalize(item["codicedelibera"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", GlobalEnvironment.EsercizioSelezionato), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")), new XAttribute("type", "int32"))
                                            ))
                                        );
                        message = ""; return true;
                    // No Esercizio or IdEnte column is written for bank rows, which matches the
                    // "banche" grid query filtering on 0 = 0 only. CodiceAbi is trimmed, but
                    // CodiceCab and Descrizione are not, even though controlloDati tested their
                    // trimmed form.
                    case "TabellaBanche":

                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaBanche"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "CodiceAbi"), new XAttribute("value", util.normalize(item["codiceabi"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "CodiceCab"), new XAttribute("value", util.normalize(item["codicecab"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string"))
                                            ))
                                        );
                        message = ""; return true;
                    // The key column is Esercizio with auto "no". Update and delete identify the
                    // row by five parts: Esercizio, IdEnte, TipoMovimento and the two dates. The
                    // item's datadecorrenza and datatermine are written to DataAttivazione and
                    // DataDisattivazione, and tipomovimento is normalized in "stringID" mode; the
                    // same modes appear in the key parts of update and delete.
                    case "TabellaFirmeMovimenti":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaFirmeMovimenti"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "Esercizio"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "no"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", GlobalEnvironment.EsercizioSelezionato), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "TipoMovimento"), new XAttribute("value", util.normalize(item["tipomovimento"].ToString(), "stringID")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "DataAttivazione"), new XAttribute("value", util.normalize(item["datadecorrenza"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "DataDisattivazione"), new XAttribute("value", util.normalize(item["datatermine"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Intestazione1"), new XAttribute("value", util.normalize(item["intestazione1"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Firma1"), new XAttribute("value", util.normalize(item["firma1"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Intestazione2"), new XAttribute("value", util.normalize(item["intestazione2"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Firma2"), new XAttribute("value", util.normalize(item["firma2"].ToString(), "string")), new XAttribute("type", "string"))
                                            ))
                                        );
                        message = ""; return true;
                    // No year or entity columns are written, so rows of this table do not depend
                    // on GlobalEnvironment. Among the rate tables only this one has Sesplitiva,
                    // which goes through normalize in "bit" mode rather than being sent raw like
                    // the flags of the year-scoped tables.
                    case "TabellaAliquoteIVA":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaAliquoteIVA"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "IdIVA"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "DataDecorrenza"), new XAttribute("value", util.normalize(item["datadecorrenza"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Datatermine"), new XAttribute("value", util.normalize(item["datatermine"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Aliquota"), new XAttribute("value", util.normalize(item["aliquota"].ToString(), "float")), new XAttribute("type", "float")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Sesplitiva"), new XAttribute("value", util.normalize(item["Sesplitiva"].ToString(), "bit")), new XAttribute("type", "bit"))
                                            ))
                                        );
                        message = ""; return true;
                    // Same columns as the TabellaAliquoteIVA insert, minus Sesplitiva.
                    case "TabellaAliquotePercentuale":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaAliquotePercentuale"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "IdPercentuale"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "DataDecorrenza"), new XAttribute("value", util.normalize(item["datadecorrenza"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Datatermine"), new XAttribute("value", util.normalize(item["datatermine"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Aliquota"), new XAttribute("value", util.normalize(item["aliquota"].ToString(), "float")), new XAttribute("type", "float"))
                                            ))
                                        );
                        message = ""; return true;
                    // Same three columns as the TabellaAliquotePercentuale case, keyed by the auto
                    // IdRitenutaFisc.
                    case "TabellaAliquoteRitenutaFiscale":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaAliquoteRitenutaFiscale"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "IdRitenutaFisc"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "DataDecorrenza"), new XAttribute("value", util.normalize(item["datadecorrenza"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Datatermine"), new XAttribute("value", util.normalize(item["datatermine"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Aliquota"), new XAttribute("value", util.normalize(item["aliquota"].ToString(), "float")), new XAttribute("type", "float"))
                                            ))
                                        );
                        message = ""; return true;
                    // Produces two elements in one document. table1 inserts the period row, and
                    // table2 updates AccertamentiImpegni, setting SeAttivoContabIscritti to
                    // normalize("1", "bit") on the row whose IdAccImp is item["mIdAccImp"]. That
                    // value is normalized as "int32ID" in the insert but sent raw as the update
                    // key. generaXmlDelete clears the same flag with "0" when AggiornaFlagAcc is
                    // "1".
                    case "RiferimentoPeriodiContabIscritti":
                        xsql = new XDocument(new XElement("row",
                                                            new XElement("table1", new XAttribute("name", "RiferimentoPeriodiContabIscritti"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "Esercizio"), new XAttribute("value", GlobalEnvironment.EsercizioSelezionato), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "IdAccImp"), new XAttribute("value", util.normalize(item["mIdAccImp"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "AnnoDa"), new XAttribute("value", util.normalize(item["AnnoRifDal"].ToString().Trim(), "int32")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "AnnoA"), new XAttribute("value", util.normalize(item["AnnoRifAl"].ToString().Trim(), "int32")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")), new XAttribute("type", "int32"))
                                            ),
                                                            new XElement("table2", new XAttribute("name", "AccertamentiImpegni"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdAccImp"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mIdAccImp"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "SeAttivoContabIscritti"), new XAttribute("value", util.normalize("1", "bit")), new XAttribute("type", "bit"))
                                            ))
                                        );
                        message = ""; return true;
                    // The code itself is the string key, with auto "no". All three values are
                    // trimmed before normalize, and the same trimmed, normalized code serves as
                    // the key value in the update and delete.
                    case "Belfiore":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "Belfiore"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "catastale"), new XAttribute("primarykeytype", "string"), new XAttribute("auto", "no"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "catastale"), new XAttribute("value", util.normalize(item["catastale"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "comune"), new XAttribute("value", util.normalize(item["comune"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "provincia"), new XAttribute("value", util.normalize(item["provincia"].ToString().Trim(), "string")), new XAttribute("type", "string"))
                                            ))
                                        );
                        message = ""; return true;
                    // No Esercizio column is written; rows are tied to IdEnte only, as in the
                    // "modelli word" grid query. Neither text field is trimmed.
                    case "TabDefModelliWord":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabDefModelliWord"), new XAttribute("action", "insert"), new XAttribute("primarykeyname", "IdModelli"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "codicemodello"), new XAttribute("value", util.normalize(item["codicemodello"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "pathnamemodello"), new XAttribute("value", util.normalize(item["pathnamemodello"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "IdEnte"), new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")), new XAttribute("type", "int32"))
                                            ))
                                        );
                        message = ""; return true;
                    // An unsupported table returns false with an empty message and a null
                    // document, while an exception returns false with its text. A caller can use
                    // the message to tell the two cases apart.
                    default:
                        message = "";
                        xsql = null;
                        return false;
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Builds an update command. table1 carries action "update", an nkeyaggiuntive attribute
        /// and the key as primarykeyname, primarykeytype and primarykeyvalue, followed by itemvalue
        /// children for the columns to change. nkeyaggiuntive is "0" in every case except
        /// TabellaFirmeMovimenti, where "4" goes with four numbered extra key attributes. Most
        /// tables take the key value raw from item["mId"]. Esercizio and IdEnte are never among the
        /// updated columns. Failure reporting is the same as in generaXmlInsert.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow dr, out XDocument xsql, out string message)
        {
            try
            {
                switch (item["tabella"].ToString())
                {
                    // Sends categoria, Descrizione and the raw flag, all untrimmed. The year and
                    // entity written at insert are not part of the update.
                    case "TabellaCategorieFornCorrisp":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaCategorieFornCorrisp"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "categoria"), new XAttribute("value", util.normalize(item["categoria"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "SeAssociatoIscritti"), new XAttribute("value", item["seassociatoiscritti"].ToString()), new XAttribute("type", "bit"))
                                            ))
                                        );
                        message = ""; return true;
                    // Both flags are sent as the raw strings held in item, as in the insert.
                    case "TabellaModalitaPagRisc":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaModalitaPagRisc"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "Codice"), new XAttribute("value", util.normalize(item["codice"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "SePagamenti"), new XAttribute("value", item["sepagamenti"].ToString()), new XAttribute("type", "bit")),
                                              new XElement("itemvalue", new XAttribute("itemname", "SeRiscossioni"), new XAttribute("value", item["seriscossioni"].ToString()), new XAttribute("type", "bit"))
                                            ))
                                        );
                        message = ""; return true;
                    // The key is the string in mId, not the item's codice. The code is not among
                    // the updated columns, so only Descrizione, SeAttiva and SePredefinita change.
                    case "TabellaFormePagamento":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaFormePagamento"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdFormePagamento"), new XAttribute("primarykeytype", "string"), new XAttribute("primarykeyvalue", item["mId"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "SeAttiva"), new XAttribute("value", item["seattiva"].ToString()), new XAttribute("type", "bit")),
                                              new XElement("itemvalue", new XAttribute("itemname", "SePredefinita"), new XAttribute("value", item["sepredefinita"].ToString()), new XAttribute("type", "bit"))
                                            ))
                                        );
                        message = ""; return true;
                    // Sends only the code and description, untrimmed. The year and entity are left
                    // out.
                    case "TabellaRitenuteFiscali":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaRitenuteFiscali"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "CodiceRitenuta"), new XAttribute("value", util.normalize(item["codiceritenuta"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string"))

                                            ))
                                        );
                        message = ""; return true;
                    // Updates all three text columns untrimmed, keyed by the integer Id in mId.
                    case "TabellaCausali770CU":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaCausali770CU"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "CodiceCausale"), new XAttribute("value", util.normalize(item["codicecausale"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "CausaleModello"), new XAttribute("value", util.normalize(item["causalemodello"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string"))

                                            ))
                                        );
                        message = ""; return true;
                    case "TabellaCodificaDelibere":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaCodificaDelibere"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "CodiceDelibera"), new XAttribute("value", util.normalize(item["codicedelibera"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string"))
                                            ))
                                        );
                        message = ""; return true;
                    // Same three columns as the insert, all untrimmed here.
                    case "TabellaBanche":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaBanche"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "CodiceAbi"), new XAttribute("value", util.normalize(item["codiceabi"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "CodiceCab"), new XAttribute("value", util.normalize(item["codicecab"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Descrizione"), new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")), new XAttribute("type", "string"))
                                            ))
                                        );
                        message = ""; return true;
                    // Identifies the row by five values: Esercizio and IdEnte from
                    // GlobalEnvironment (IdEnte raw here, normalized in the insert), then
                    // TipoMovimento and both dates, normalized in the same modes the insert used.
                    // Because the dates in item are key parts, they select the row and are not
                    // themselves updated. Only Intestazione1, Firma1, Intestazione2 and Firma2 are
                    // sent as values.
                    case "TabellaFirmeMovimenti":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaFirmeMovimenti"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "4"), new XAttribute("primarykeyname", "Esercizio"), new XAttribute("primarykeyvalue", GlobalEnvironment.EsercizioSelezionato), new XAttribute("primarykeytype", "int32"),
                                                                                          new XAttribute("primarykeyname1", "IdEnte"), new XAttribute("primarykeyvalue1", GlobalEnvironment.IdEnteSelezionato), new XAttribute("primarykeytype1", "int32"),
                                                                                          new XAttribute("primarykeyname2", "TipoMovimento"), new XAttribute("primarykeyvalue2", util.normalize(item["tipomovimento"].ToString(), "stringID")), new XAttribute("primarykeytype2", "int32"),
                                                                                          new XAttribute("primarykeyname3", "DataAttivazione"), new XAttribute("primarykeyvalue3", util.normalize(item["datadecorrenza"].ToString(), "datenull")), new XAttribute("primarykeytype3", "int32"),
                                                                                          new XAttribute("primarykeyname4", "DataDisattivazione"), new XAttribute("primarykeyvalue4", util.normalize(item["datatermine"].ToString(), "datenull")), new XAttribute("primarykeytype4", "int32"), new XAttribute("values", ""),
                                              new XElement("itemvalue", new XAttribute("itemname", "Intestazione1"), new XAttribute("value", util.normalize(item["intestazione1"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Firma1"), new XAttribute("value", util.normalize(item["firma1"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Intestazione2"), new XAttribute("value", util.normalize(item["intestazione2"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Firma2"), new XAttribute("value", util.normalize(item["firma2"].ToString(), "string")), new XAttribute("type", "string"))
                                            ))
                                        );
                        message = ""; return true;
                    // Sesplitiva is normalized in "bit" mode as in the insert. The date-overlap
                    // rule that makes this update acceptable lives only in controlloDati.
                    case "TabellaAliquoteIVA":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaAliquoteIVA"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdIVA"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "DataDecorrenza"), new XAttribute("value", util.normalize(item["datadecorrenza"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Datatermine"), new XAttribute("value", util.normalize(item["datatermine"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Aliquota"), new XAttribute("value", util.normalize(item["aliquota"].ToString(), "float")), new XAttribute("type", "float")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Sesplitiva"), new XAttribute("value", util.normalize(item["Sesplitiva"].ToString(), "bit")), new XAttribute("type", "bit"))
                                            ))
                                        );
                        message = ""; return true;
                    // Same columns as the TabellaAliquoteIVA update, minus Sesplitiva, keyed by
                    // IdPercentuale.
                    case "TabellaAliquotePercentuale":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaAliquotePercentuale"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdPercentuale"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "DataDecorrenza"), new XAttribute("value", util.normalize(item["datadecorrenza"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Datatermine"), new XAttribute("value", util.normalize(item["datatermine"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Aliquota"), new XAttribute("value", util.normalize(item["aliquota"].ToString(), "float")), new XAttribute("type", "float"))
                                            ))
                                        );
                        message = ""; return true;
                    // Dates and rate only, keyed by IdRitenutaFisc from mId.
                    case "TabellaAliquoteRitenutaFiscale":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaAliquoteRitenutaFiscale"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdRitenutaFisc"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "DataDecorrenza"), new XAttribute("value", util.normalize(item["datadecorrenza"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Datatermine"), new XAttribute("value", util.normalize(item["datatermine"].ToString(), "datenull")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "Aliquota"), new XAttribute("value", util.normalize(item["aliquota"].ToString(), "float")), new XAttribute("type", "float"))
                                            ))
                                        );
                        message = ""; return true;
                    // Only the two years change. IdAccImp is not sent and no table2 is added, so
                    // SeAttivoContabIscritti on AccertamentiImpegni is set only by the insert and
                    // cleared only by the delete.
                    case "RiferimentoPeriodiContabIscritti":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "RiferimentoPeriodiContabIscritti"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "AnnoDa"), new XAttribute("value", util.normalize(item["AnnoRifDal"].ToString().Trim(), "int32")), new XAttribute("type", "int32")),
                                              new XElement("itemvalue", new XAttribute("itemname", "AnnoA"), new XAttribute("value", util.normalize(item["AnnoRifAl"].ToString().Trim(), "int32")), new XAttribute("type", "int32"))
                                            ))
                                        );
                        message = ""; return true;
                    // The catastale code serves as the key and is not among the updated columns,
                    // so only comune and provincia change.
                    case "Belfiore":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "Belfiore"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "catastale"), new XAttribute("primarykeytype", "string"), new XAttribute("primarykeyvalue", util.normalize(item["catastale"].ToString().Trim(), "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "comune"), new XAttribute("value", util.normalize(item["comune"].ToString().Trim(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "provincia"), new XAttribute("value", util.normalize(item["provincia"].ToString().Trim(), "string")), new XAttribute("type", "string"))
                                            ))
                                        );
                        message = ""; return true;
                    // The key value comes from item["idmodelli"], not "mId", and the same holds in
                    // generaXmlDelete. If that entry is missing, the call throws and returns false
                    // with a null document.
                    case "TabDefModelliWord":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabDefModelliWord"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "idmodelli"), new XAttribute("primarykeyvalue", item["idmodelli"].ToString()), new XAttribute("primarykeytype", "int32"),
                                              new XElement("itemvalue", new XAttribute("itemname", "codicemodello"), new XAttribute("value", util.normalize(item["codicemodello"].ToString(), "string")), new XAttribute("type", "string")),
                                              new XElement("itemvalue", new XAttribute("itemname", "pathnamemodello"), new XAttribute("value", util.normalize(item["pathnamemodello"].ToString(), "string")), new XAttribute("type", "string"))
                                            ))
                                        );
                        message = ""; return true;
                    // An unsupported table gets the same result as in the insert: false, a null
                    // document and an empty message.
                    default:
                        message = "";
                        xsql = null;
                        return false;
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Builds a delete command whose table1 carries only key attributes and no itemvalue
        /// children. RiferimentoPeriodiContabIscritti is the exception: it may append a second
        /// element that updates AccertamentiImpegni. Key sources match generaXmlUpdate: item["mId"]
        /// for most tables, item["idmodelli"] for TabDefModelliWord, the trimmed and normalized
        /// code for Belfiore, and five key parts for TabellaFirmeMovimenti.
        /// </summary>
        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                message = "";
                switch (item["tabella"].ToString())
                {
                    // The key is taken raw from mId with type int32, so the row removed is the one
                    // the grid listed under that Id.
                    case "TabellaCategorieFornCorrisp":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaCategorieFornCorrisp"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString())
                                              ))
                                        );
                        message = "";
                        return true;
                    case "TabellaModalitaPagRisc":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaModalitaPagRisc"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString())
                                              ))
                                        );
                        message = "";
                        return true;
                    // The key is the string held in mId, the same value the update uses, sent with
                    // type "string".
                    case "TabellaFormePagamento":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaFormePagamento"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdFormePagamento"), new XAttribute("primarykeytype", "string"), new XAttribute("primarykeyvalue", item["mId"].ToString())
                                              ))
                                        );
                        message = ""; return true;
                    case "TabellaRitenuteFiscali":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaRitenuteFiscali"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString())
                                              ))
                                        );
                        message = ""; return true;
                    case "TabellaCausali770CU":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaCausali770CU"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString())
                                              ))
                                        );
                        message = ""; return true;
                    case "TabellaCodificaDelibere":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaCodificaDelibere"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString())
                                              ))
                                        );
                        message = ""; return true;
                    case "TabellaBanche":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaBanche"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString())
                                              ))
                                        );
                        message = ""; return true;
                    // Uses the same five key parts as the update, with nkeyaggiuntive "4" and no
                    // values attribute. The dates in item, normalized in "datenull" mode as in the
                    // insert, form part of the key.
                    case "TabellaFirmeMovimenti":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaFirmeMovimenti"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "4"), new XAttribute("primarykeyname", "Esercizio"), new XAttribute("primarykeyvalue", GlobalEnvironment.EsercizioSelezionato), new XAttribute("primarykeytype", "int32"),
                                                                                          new XAttribute("primarykeyname1", "IdEnte"), new XAttribute("primarykeyvalue1", GlobalEnvironment.IdEnteSelezionato), new XAttribute("primarykeytype1", "int32"),
                                                                                          new XAttribute("primarykeyname2", "TipoMovimento"), new XAttribute("primarykeyvalue2", util.normalize(item["tipomovimento"].ToString(), "stringID")), new XAttribute("primarykeytype2", "int32"),
                                                                                          new XAttribute("primarykeyname3", "DataAttivazione"), new XAttribute("primarykeyvalue3", util.normalize(item["datadecorrenza"].ToString(), "datenull")), new XAttribute("primarykeytype3", "int32"),
                                                                                          new XAttribute("primarykeyname4", "DataDisattivazione"), new XAttribute("primarykeyvalue4", util.normalize(item["datatermine"].ToString(), "datenull")), new XAttribute("primarykeytype4", "int32")
                                            ))
                                        );
                        message = ""; return true;
                    case "TabellaAliquoteIVA":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaAliquoteIVA"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdIVA"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString())
                                              ))
                                        );
                        message = ""; return true;
                    case "TabellaAliquotePercentuale":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaAliquotePercentuale"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdPercentuale"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString())
                                              ))
                                        );
                        message = ""; return true;
                    case "TabellaAliquoteRitenutaFiscale":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabellaAliquoteRitenutaFiscale"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdRitenutaFisc"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString())
                                              ))
                                        );
                        message = ""; return true;
                    // table1, the period delete, comes first in the document. The
                    // AccertamentiImpegni flag is cleared only when item["AggiornaFlagAcc"] is
                    // "1".
                    case "RiferimentoPeriodiContabIscritti":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "RiferimentoPeriodiContabIscritti"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mId"].ToString())
                                              ))
                                        );
                        // Only the exact string "1" appends the update. An absent AggiornaFlagAcc
                        // entry throws, and the method returns false with no document.
                        if (item["AggiornaFlagAcc"].ToString() == "1")
                        {
                            // Element("row") returns the root built just above, so the new table2
                            // element ends up beside table1 inside the same row.
                            XElement xr = xsql.Element("row");
                            // Mirrors the table2 of generaXmlInsert, with value normalize("0",
                            // "bit") and keyed by the raw mIdAccImp.
                            xr.Add(new XElement("table2", new XAttribute("name", "AccertamentiImpegni"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdAccImp"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mIdAccImp"].ToString()),
                                              new XElement("itemvalue", new XAttribute("itemname", "SeAttivoContabIscritti"), new XAttribute("value", util.normalize("0", "bit")), new XAttribute("type", "bit"))
                                            ));
                        }
                        message = ""; return true;
                    // The key attribute names IdModelli, and its value is read from
                    // item["idmodelli"].
                    case "TabDefModelliWord":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "TabDefModelliWord"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdModelli"), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["idmodelli"].ToString())
                                              ))
                                        );
                        message = ""; return true;
                    // The key value is the trimmed code passed through normalize in "string" mode,
                    // exactly as generaXmlInsert wrote it.
                    case "Belfiore":
                        xsql = new XDocument(new XElement("row", new XElement("table1", new XAttribute("name", "Belfiore"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "catastale"), new XAttribute("primarykeytype", "string"), new XAttribute("primarykeyvalue", util.normalize(item["catastale"].ToString().Trim(), "string"))
                                              ))
                                        );
                        message = ""; return true;
                    // An unsupported table returns false with a null document and an empty
                    // message, while an exception returns its text.
                    default:
                        message = "";
                        xsql = null;
                        return false;
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Maps a lowercase grid label, not the table names used by the other methods, to SQL
        /// fragments stored in a generaQuery: a column list in itemName, a table or join in
        /// tableName, a filter in whereCond and an ordering in orderBy. Year-and-entity tables
        /// filter on GlobalEnvironment's Esercizio and IdEnte, while banks, rate tables and
        /// Belfiore rows are unfiltered. Labels must match exactly, including accents and spacing.
        /// An unknown label returns the object with none of these fields assigned here.
        /// </summary>
        public generaQuery generaQueryGrid(string tabella)
        {
            generaQuery q = new generaQuery();
            switch (tabella)
            {
                // Filtered by the same Esercizio and IdEnte that generaXmlInsert writes into new
                // rows, so rows saved under another year or entity selection do not appear.
                case "categorie fornitori/corrispondenti":
                    q.itemName = "Id, Categoria, Descrizione, SeassociatoIscritti";
                    q.tableName = "TabellaCategorieFornCorrisp";
                    q.whereCond = "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and idEnte = " + GlobalEnvironment.IdEnteSelezionato;
                    q.orderBy = "Descrizione";
                    return q;
                // Lists both flags so the grid shows which of the two each row allows.
                case "modalità pagamento/riscossione":
                    q.itemName = "Id, Codice, Descrizione, SePagamenti, SeRiscossioni";
                    q.tableName = "TabellaModalitaPagRisc";
                    q.whereCond = "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and idEnte = " + GlobalEnvironment.IdEnteSelezionato;
                    q.orderBy = "Descrizione";
                    return q;
                case "codici ritenute fiscali":
                    q.itemName = "Id, CodiceRitenuta, Descrizione";
                    q.tableName = "TabellaRitenuteFiscali";
                    q.whereCond = "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and idEnte = " + GlobalEnvironment.IdEnteSelezionato;
                    q.orderBy = "Descrizione";
                    return q;
                case "causali 770/cu":
                    q.itemName = "Id, CodiceCausale, CausaleModello, Descrizione";
                    q.tableName = "TabellaCausali770CU";
                    q.whereCond = "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and idEnte = " + GlobalEnvironment.IdEnteSelezionato;
                    q.orderBy = "Descrizione";
                    return q;
                case "codifica delibere":
                    q.itemName = "Id, CodiceDelibera, Descrizione";
                    q.tableName = "TabellaCodificaDelibere";
                    q.whereCond = "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and idEnte = " + GlobalEnvironment.IdEnteSelezionato;
                    q.orderBy = "Descrizione";
                    return q;
                // 0 = 0 is an always-true filter, used here where no scope applies, and below as a
                // leading term that "and" clauses can follow.
                case "banche":
                    q.itemName = "*";
                    q.tableName = "TabellaBanche";
                    q.whereCond = "0 = 0";
                    q.orderBy = "Descrizione";
                    return q;
                // IdFormePagamento is aliased to Codice, matching the item key "codice" that
                // generaXmlInsert writes into IdFormePagamento.
                case "codici disponibilità liquide":
                    q.itemName = "IdFormePagamento as Codice, Descrizione, Seattiva, SePredefinita ";
                    q.tableName = "TabellaFormePagamento";
                    q.whereCond = "0 = 0 and Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and idEnte = " + GlobalEnvironment.IdEnteSelezionato;
                    q.orderBy = "Descrizione";
                    return q;
                // DataAttivazione and DataDisattivazione are aliased to DataDecorrenza and
                // DataTermine, matching the datadecorrenza and datatermine keys used by the
                // validation and XML code for this table.
                case "firme movimenti":
                    q.itemName = "TipoMovimento, DataAttivazione As DataDecorrenza, DataDisattivazione As DataTermine, Intestazione1, Firma1, Intestazione2, Firma2 ";
                    q.tableName = "TabellaFirmeMovimenti";
                    q.whereCond = "0 = 0 and Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and idEnte = " + GlobalEnvironment.IdEnteSelezionato;
                    q.orderBy = "TipoMovimento";
                    return q;
                // Unfiltered and ordered by start date, which matches the overlap checks in
                // controlloDati that also search the whole table.
                case "aliquote iva":
                    q.itemName = "*";
                    q.tableName = "TabellaAliquoteIVA";
                    q.whereCond = "0 = 0";
                    q.orderBy = "DataDecorrenza";
                    return q;
                case "aliquote percentuale":
                    q.itemName = "*";
                    q.tableName = "TabellaAliquotePercentuale";
                    q.whereCond = "0 = 0";
                    q.orderBy = "DataDecorrenza";
                    return q;
                case "aliquote ritenuta fiscale":
                    q.itemName = "*";
                    q.tableName = "TabellaAliquoteRitenutaFiscale";
                    q.whereCond = "0 = 0";
                    q.orderBy = "DataDecorrenza";
                    return q;
                // Joins the period rows to AccertamentiImpegni, then through
                // DettaglioAccertamentiImpegni and PianoContiEsercizioAccImp to PianoContiFin.
                // Capitolo is RTRIM(Mastro) followed by Codice. With inner joins, a period whose
                // AccertamentiImpegni row has several detail rows appears once per matching detail
                // row.
                case "accertamenti per contab. ricevute":
                    q.itemName = "RiferimentoPeriodiContabIscritti.Id, RiferimentoPeriodiContabIscritti.IdAccImp, AnnoDa, AnnoA, AccertamentiImpegni.Esercizio, Numero, RTRIM(Mastro) + Codice as Capitolo, RimanenzaCompetenza  as Disponibilità";
                    q.tableName = "RiferimentoPeriodiContabIscritti Inner Join AccertamentiImpegni On RiferimentoPeriodiContabIscritti.IdAccImp = AccertamentiImpegni.IdAccImp Inner Join DettaglioAccertamentiImpegni on DettaglioAccertamentiImpegni.IdAccimp = AccertamentiImpegni.IdAccimp Inner Join PianoContiEsercizioAccImp on PianoContiEsercizioAccImp.IdDettAccimp = DettaglioAccertamentiImpegni.IdDettAccimp Inner Join PianoContiFin on IdPianoContiFinCompetenzaMov = PianoContiFin.IdPianoContiFin";
                    // Keeps period rows of the selected year and entity, AccertamentiImpegni rows
                    // with TipoMovimento 'A', and plan rows of the same selected year.
                    q.whereCond = "RiferimentoPeriodiContabIscritti.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And RiferimentoPeriodiContabIscritti.IdEnte = " + GlobalEnvironment.IdEnteSelezionato + " And AccertamentiImpegni.TipoMovimento = 'A' and PianoContiEsercizioAccImp.Esercizio = " + GlobalEnvironment.EsercizioSelezionato;
                    q.orderBy = "AnnoDa, AnnoA";
                    return q;
                // Filtered by IdEnte only, with an empty orderBy, so no ordering term is supplied.
                case "modelli word":
                    q.itemName = "IdModelli, CodiceModello, PathNameModello";
                    q.tableName = "TabDeFModelliWord";
                    q.whereCond = "IdEnte = " + GlobalEnvironment.IdEnteSelezionato;
                    q.orderBy = "";
                    return q;
                // orderBy uses the alias CodiceCatastale from the column list rather than the
                // column name Catastale.
                case "codici catastali":
                    q.itemName = " Catastale as CodiceCatastale, Comune as ComuneStato,Provincia";
                    q.tableName = "Belfiore";
                    q.whereCond = "0 = 0";
                    q.orderBy = "CodiceCatastale asc";
                    return q;
                // For an unknown label, q is returned exactly as constructed, with none of its
                // fields assigned by this method.
                default:
                    return q;
            }
        }
    }
}
