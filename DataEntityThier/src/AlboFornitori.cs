/*
 * Checks a Hashtable of form values for the AlboFornitori table and turns it into XML documents
 * that describe inserting, updating or deleting one row, plus a description of the grid query over
 * that table. controlloDati runs its field checks in a fixed order and stops at the first failure,
 * returning a message and the Hashtable key of the offending field. The three generaXml methods
 * map the same lower-case Hashtable keys to column names, passing most values through
 * util.normalize with a type hint. The XML builders repeat none of the checks, so values reach
 * util.normalize as given unless controlloDati has passed first. The validation and XML methods
 * catch their own exceptions and report them through the out message rather than throwing.
 */
using System;
using System.Data;
using System.Xml.Linq;
using System.Collections;
using System.Windows.Forms;

namespace DataEntityThier
{
    /// <summary>
    /// Oggetto che rappresenta la tabella del database
    /// </summary>
    /// 
    public class AlboFornitori : ITable
    {
        /// <summary>
        /// Shared helper: controlloDati uses its IsDate for the date fields, and the XML builders
        /// use its normalize to format each value. Each AlboFornitori instance creates its own.
        /// </summary>
        UtilitiesSupport util = new UtilitiesSupport();
        DataInterface _dataInterface = new DataInterface();

        #region ITable Members
        /// <summary>
        /// Returns true only when every check passes, with message and focusname empty. Otherwise
        /// it returns false with a user-facing message and, for a failed check, the Hashtable key
        /// of the field to focus. warning is false on every path, so no outcome here counts as a
        /// soft warning. The first failure wins: with an empty ragionesociale and a four-digit CAP,
        /// only the ragionesociale message comes back. Optional fields are checked only when not
        /// blank; ragionesociale and categoriemerceologiche are required.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            // Any exception lands in the catch below and becomes a failure with no field to focus.
            // Examples are a missing key, where the Hashtable indexer yields null and ToString on
            // it throws, and a non-numeric CAP.
            try
            {
                #region Controlli




                // Slashes are removed only for the blank test, so a value holding nothing but
                // separators and spaces, such as "  /  /    ", counts as empty and skips the date
                // check. The original value, slashes included, is what reaches util.IsDate.
                if (item["datanascitarapp"].ToString().Replace("/", "").Trim() != "")
                {
                    // A non-blank value that IsDate rejects fails with a message, and focus goes
                    // to the date-of-birth key.
                    if (!util.IsDate(item["datanascitarapp"].ToString(), true))
                    {
                        message = "Data nascita rappresentante non corretta";
                        focusname = "datanascitarapp";
                        warning = false;
                        return false;
                    }
                }

                // Required field. A value of only spaces also fails, because the test runs on the
                // trimmed string.
                if (item["ragionesociale"].ToString().Trim() == "")
                {
                    message = "Ragione sociale mancante";
                    focusname = "ragionesociale";
                    warning = false;
                    return false;
                }

                // Required like ragionesociale. The message speaks of classes, but focusname
                // returns the key categoriemerceologiche, which is what the caller uses to find
                // the field.
                if (item["categoriemerceologiche"].ToString().Trim() == "")
                {
                    message = "Classi merceologiche mancanti";
                    focusname = "categoriemerceologiche";
                    warning = false;
                    return false;
                }



                
                
                // The CAP checks run only for a non-blank value, in two steps: first the length,
                // then the numeric value.
                if (item["cap"].ToString().Trim() != "") {
                    // Only a trimmed length under 5 is rejected here. "1234" fails, while a longer
                    // value such as "123456" passes this test even though the message speaks of
                    // exactly 5 characters.
                    if (item["cap"].ToString().Trim().Length < 5)
                    {
                        message = "Il CAP deve essere di 5 caratteri";
                        focusname = "cap";
                        warning = false;
                        return false;
                    }

                    // Convert.ToInt32 parses the value as a whole number. "00000" gives 0 and
                    // fails with this message, and "20100" passes. "2010A" throws a
                    // FormatException, which the catch turns into a failure carrying the exception
                    // text and an empty focusname.
                    if (Convert.ToInt32(item["cap"]) == 0)
                    {
                        message = "Valorizzare correttamente il campo CAP";
                        focusname = "cap";
                        warning = false;
                        return false;
                    }
                }

                // Only a single trimmed character fails. Any length of 2 or more passes, so "AB"
                // and "ABCDE" are both accepted, and the content itself is not examined.
                if (item["provincia"].ToString().Trim() != "")
                {
                    if (item["provincia"].ToString().Trim().Length < 2)
                    {
                        message = "La Provincia deve essere di almeno 2 caratteri";
                        focusname = "provincia";
                        warning = false;
                        return false;
                    }
                }

                // Optional. When left blank, no length rule applies.
                if (item["codicefiscale"].ToString().Trim() != "")
                {
                    // A trimmed length of exactly 11 or exactly 16 passes. Lengths of 12 to 15
                    // fail, as do lengths under 11 or over 16. The characters themselves are not
                    // checked.
                    if (item["codicefiscale"].ToString().Trim().Length != 11 && item["codicefiscale"].ToString().Trim().Length != 16)
                    {
                        message = "Il Codice fiscale deve essere di 11 o 16 caratteri";
                        focusname = "codicefiscale";
                        warning = false;
                        return false;
                    }
                }

                // Optional, checked only when it holds something other than spaces.
                if (item["partitaiva"].ToString().Trim() != "")
                {
                    // Only lengths under 11 fail. An 11-character value passes, and so would a
                    // 12-character one, because no upper bound and no digit check are applied.
                    if (item["partitaiva"].ToString().Trim().Length < 11)
                    {
                        message = "La Partita IVA deve essere di 11 caratteri";
                        focusname = "partitaiva";
                        warning = false;
                        return false;
                    }
                }

                //---------------------------------
                //controlli mail e pec
                //----------------------------------

                if (item["postaelettronica"].ToString().Trim() != "")
                {
                    // The only test is that "@" appears somewhere, so "a@" passes and "a.b.c"
                    // fails. The search runs on the untrimmed value, which gives the same result
                    // because trimming removes only whitespace.
                    if (item["postaelettronica"].ToString().IndexOf("@") == -1)
                    {
                        message = "Valorizzare correttamente il campo Posta Elettronica";
                        focusname = "postaelettronica";
                        warning = false;
                        return false;
                    }
                }

                // Same single "@" test as the e-mail field above, with its own message and focus
                // key.
                if (item["pec"].ToString().Trim() != "")
                {
                    if (item["pec"].ToString().IndexOf("@") == -1)
                    {
                        message = "Valorizzare correttamente il campo PEC";
                        focusname = "pec";
                        warning = false;
                        return false;
                    }
                }

                
                // Same blank-then-IsDate pattern as datanascitarapp. The three register dates are
                // checked one by one, and no rule relates them to each other, so a cancellation
                // date earlier than the registration date is accepted.
                if (item["dataiscrizione"].ToString().Replace("/", "").Trim() != "")
                {
                    if (!util.IsDate(item["dataiscrizione"].ToString(), true))
                    {
                        message = "Data iscrizione non corretta";
                        focusname = "dataiscrizione";
                        warning = false;
                        return false;
                    }
                }

                // Independent of dataiscrizione. A suspension date is accepted whether or not a
                // registration date was given.
                if (item["datasospensione"].ToString().Replace("/", "").Trim() != "")
                {
                    if (!util.IsDate(item["datasospensione"].ToString(), true))
                    {
                        message = "Data sospensione non corretta";
                        focusname = "datasospensione";
                        warning = false;
                        return false;
                    }
                }

                // Independent of the two dates above, following the same pattern.
                if (item["datacancellazione"].ToString().Replace("/", "").Trim() != "")
                {
                    if (!util.IsDate(item["datacancellazione"].ToString(), true))
                    {
                        message = "Data cancellazione non corretta";
                        focusname = "datacancellazione";
                        warning = false;
                        return false;
                    }
                }

                //--------------------------------------
                //Controlli campi documento associato
                //--------------------------------------
                if (item["datadocumento"].ToString().Replace("/", "").Trim() != "")
                {
                    // Last check in the sequence, for the date of the associated document.
                    // documentoassociato and hashdocumento themselves are not validated.
                    if (!util.IsDate(item["datadocumento"].ToString(), true))
                    {
                        message = "Data documento non corretta";
                        focusname = "datadocumento";
                        warning = false;
                        return false;
                    }
                }

                #endregion

                // Reached only when no check returned early, so all out values are reset to their
                // success state.
                message = "";
                focusname = "";
                warning = false;
                return true;
            }
            catch (System.Exception ex)
            {
                // An exception has no field attached, so focusname stays empty and the caller has
                // nothing to focus. The exception text becomes the user message.
                message = ex.Message;
                focusname = "";
                warning = false;
                return false;
            }
        }

        /// <summary>
        /// Not supported for this table. Any call throws NotSupportedException instead of returning
        /// false.
        /// </summary>
        public bool controlloDatiTab(Hashtable item, out string message, out string focusnam, out bool warning)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds one row element with one table1 child naming AlboFornitori with action insert.
        /// primarykeyname Id, primarykeytype int32 and auto yes describe the key, and no
        /// primarykeyvalue is written. Each column becomes an itemvalue child with itemname, value
        /// and type, its value read by key from the Hashtable. On success xsql is set and message
        /// is empty. On any exception xsql is null and message holds the exception text.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                // Text columns go through util.normalize with "string". The five date columns
                // (DataNascitaRapp, DataDocumento, DataIscrizione, DataSospensione,
                // DataCancellazione) use "datenull" and are typed int32. The two bit flags are
                // written as their raw ToString text without normalize, and their keys are read in
                // mixed case, unlike every other key. Only rappresentante is trimmed before
                // normalizing. CodiceUnivocoCoge always receives normalize of an empty string,
                // whatever the Hashtable holds.
                xsql =

                    new XDocument(
                        new XElement("row",
                        new XElement("table1",
                        new XAttribute("name", "AlboFornitori"),
                        new XAttribute("action", "insert"),
                        new XAttribute("primarykeyname", "Id"),
                        new XAttribute("primarykeytype", "int32"),
                        new XAttribute("auto", "yes"),
                        new XAttribute("values", ""),
                        new XElement("itemvalue",
                        new XAttribute("itemname", "Rappresentante"),
                        new XAttribute("value", util.normalize(item["rappresentante"].ToString().Trim(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "DataNascitaRapp"),
                        new XAttribute("value", util.normalize(item["datanascitarapp"].ToString(), "datenull")),
                        new XAttribute("type", "int32")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "LuogoNascitaRapp"),
                        new XAttribute("value", util.normalize(item["luogonascitarapp"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "RagioneSociale"),
                        new XAttribute("value", util.normalize(item["ragionesociale"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                        new XElement("itemvalue",
                        new XAttribute("itemname", "SeCategoriaFornitori"),
                        new XAttribute("value", item["SeCategoriaFornitori"].ToString()),
                        new XAttribute("type", "bit")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "SeCategoriaConsulenti"),
                        new XAttribute("value", item["SeCategoriaConsulenti"].ToString()),
                        new XAttribute("type", "bit")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "CategorieMerceologiche"),
                        new XAttribute("value", util.normalize(item["categoriemerceologiche"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "SedeLegale"),
                        new XAttribute("value", util.normalize(item["sedelegale"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "Indirizzo"),
                        new XAttribute("value", util.normalize(item["indirizzo"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "CAP"),
                        new XAttribute("value", util.normalize(item["cap"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "Provincia"),
                        new XAttribute("value", util.normalize(item["provincia"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "CodiceFiscale"),
                        new XAttribute("value", util.normalize(item["codicefiscale"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "PartitaIVA"),
                        new XAttribute("value", util.normalize(item["partitaiva"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "Telefono"),
                        new XAttribute("value", util.normalize(item["telefono"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "Fax"),
                        new XAttribute("value", util.normalize(item["fax"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "PostaElettronica"),
                        new XAttribute("value", util.normalize(item["postaelettronica"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                        new XElement("itemvalue",
                        new XAttribute("itemname", "PEC"),
                        new XAttribute("value", util.normalize(item["pec"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "Banca"),
                        new XAttribute("value", util.normalize(item["banca"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "Filiale"),
                        new XAttribute("value", util.normalize(item["filiale"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "IBAN"),
                        new XAttribute("value", util.normalize(item["iban"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "DataDocumento"),
                        new XAttribute("value", util.normalize(item["datadocumento"].ToString(), "datenull")),
                        new XAttribute("type", "int32")
                        ),
                        new XElement("itemvalue",
                        new XAttribute("itemname", "CodiceUnivocoCoge"),
                        new XAttribute("value", util.normalize("", "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "DocumentoAssociato"),
                        new XAttribute("value", util.normalize(item["documentoassociato"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "HASHDocumento"),
                        new XAttribute("value", util.normalize(item["hashdocumento"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "DataIscrizione"),
                        new XAttribute("value", util.normalize(item["dataiscrizione"].ToString(), "datenull")),
                        new XAttribute("type", "int32")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "DataSospensione"),
                        new XAttribute("value", util.normalize(item["datasospensione"].ToString(), "datenull")),
                        new XAttribute("type", "int32")
                        ),
                        new XElement("itemvalue",
                        new XAttribute("itemname", "DataCancellazione"),
                        new XAttribute("value", util.normalize(item["datacancellazione"].ToString(), "datenull")),
                        new XAttribute("type", "int32")
                        )
                    )));



                // Reached only when every key read above was present, so no ToString call met a
                // null.
                message = "";
                return true;
            }
            catch (System.Exception ex)
            {
                // The partly built document is discarded and xsql is set to null, so a false
                // result never comes with a document.
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Writes the same itemvalue list as generaXmlInsert, minus CodiceUnivocoCoge, so the
        /// update XML carries no value for that column. The row is identified by item["mId"] as
        /// primarykeyvalue. nkeyaggiuntive is "0" and there is no auto attribute. Results and
        /// failures are reported exactly as in the insert.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow dr, out XDocument xsql, out string message)
        {
            try
            {
                // item["mId"] is written through ToString without normalize, so the key in the XML
                // is the Hashtable's text exactly. A missing mId throws before anything is
                // returned and goes to the catch.
                xsql =

                    new XDocument(
                        new XElement("row",
                        new XElement("table1",
                        new XAttribute("name", "AlboFornitori"),
                        new XAttribute("action", "update"),
                        new XAttribute("nkeyaggiuntive", "0"),
                        new XAttribute("primarykeyname", "Id"),
                        new XAttribute("primarykeyvalue", item["mId"].ToString()),
                        new XAttribute("primarykeytype", "int32"),
                        new XAttribute("values","" ),
                        new XElement("itemvalue",
                        new XAttribute("itemname", "Rappresentante"),
                        new XAttribute("value", util.normalize(item["rappresentante"].ToString().Trim(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "DataNascitaRapp"),
                        new XAttribute("value", util.normalize(item["datanascitarapp"].ToString(), "datenull")),
                        new XAttribute("type", "int32")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "LuogoNascitaRapp"),
                        new XAttribute("value", util.normalize(item["luogonascitarapp"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "RagioneSociale"),
                        new XAttribute("value", util.normalize(item["ragionesociale"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                        new XElement("itemvalue",
                        new XAttribute("itemname", "SeCategoriaFornitori"),
                        new XAttribute("value", item["SeCategoriaFornitori"].ToString()),
                        new XAttribute("type", "bit")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "SeCategoriaConsulenti"),
                        new XAttribute("value", item["SeCategoriaConsulenti"].ToString()),
                        new XAttribute("type", "bit")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "CategorieMerceologiche"),
                        new XAttribute("value", util.normalize(item["categoriemerceologiche"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "SedeLegale"),
                        new XAttribute("value", util.normalize(item["sedelegale"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "Indirizzo"),
                        new XAttribute("value", util.normalize(item["indirizzo"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "CAP"),
                        new XAttribute("value", util.normalize(item["cap"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "Provincia"),
                        new XAttribute("value", util.normalize(item["provincia"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "CodiceFiscale"),
                        new XAttribute("value", util.normalize(item["codicefiscale"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "PartitaIVA"),
                        new XAttribute("value", util.normalize(item["partitaiva"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "Telefono"),
                        new XAttribute("value", util.normalize(item["telefono"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "Fax"),
                        new XAttribute("value", util.normalize(item["fax"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "PostaElettronica"),
                        new XAttribute("value", util.normalize(item["postaelettronica"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                        new XElement("itemvalue",
                        new XAttribute("itemname", "PEC"),
                        new XAttribute("value", util.normalize(item["pec"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "Banca"),
                        new XAttribute("value", util.normalize(item["banca"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "Filiale"),
                        new XAttribute("value", util.normalize(item["filiale"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "IBAN"),
                        new XAttribute("value", util.normalize(item["iban"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "DataDocumento"),
                        new XAttribute("value", util.normalize(item["datadocumento"].ToString(), "datenull")),
                        new XAttribute("type", "int32")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "DocumentoAssociato"),
                        new XAttribute("value", util.normalize(item["documentoassociato"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "HASHDocumento"),
                        new XAttribute("value", util.normalize(item["hashdocumento"].ToString(), "string")),
                        new XAttribute("type", "string")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "DataIscrizione"),
                        new XAttribute("value", util.normalize(item["dataiscrizione"].ToString(), "datenull")),
                        new XAttribute("type", "int32")
                        ),
                                new XElement("itemvalue",
                        new XAttribute("itemname", "DataSospensione"),
                        new XAttribute("value", util.normalize(item["datasospensione"].ToString(), "datenull")),
                        new XAttribute("type", "int32")
                        ),
                        new XElement("itemvalue",
                        new XAttribute("itemname", "DataCancellazione"),
                        new XAttribute("value", util.normalize(item["datacancellazione"].ToString(), "datenull")),
                        new XAttribute("type", "int32")
                        )
                    )));

                // Success path: the document is complete and message is cleared.
                message = "";
                return true;
            }
            catch (System.Exception ex)
            {
                // As in the insert, the failure result always pairs a null xsql with the exception
                // text.
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Needs only the key. table1 carries action delete and the Id value from item["mId"], with
        /// no itemvalue children, so no other Hashtable key is read and controlloDati is not needed
        /// before a delete.
        /// </summary>
        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                xsql =
                    new XDocument(
                        new XElement("row",
                        new XElement("table1",
                        new XAttribute("name", "AlboFornitori"),
                        new XAttribute("action", "delete"),
                        new XAttribute("nkeyaggiuntive", "0"),
                        new XAttribute("primarykeyname", "Id"),
                        new XAttribute("primarykeytype", "int32"),
                        new XAttribute("primarykeyvalue", item["mId"].ToString())
                    )));
                // The delete document has been built, so the method reports success with an empty
                // message.
                message = "";
                return true;
            }
            catch (System.Exception ex)
            {
                // In practice this is reached when mId is absent, because ToString on the null
                // entry throws.
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

        #region generaQueryGrid
        /// <summary>
        /// Returns a new generaQuery on each call, describing the grid listing: ten columns of
        /// AlboFornitori sorted by RagioneSociale.
        /// </summary>
        public generaQuery generaQueryGrid(string tabella)
        {
            generaQuery gQ = new generaQuery();
            // Comma-separated column list kept as one string. The names match the itemname values
            // the XML builders write, plus Id.
            gQ.itemName = "Id, RagioneSociale, CodiceFiscale, PartitaIVA, CategorieMerceologiche, PEC, PostaElettronica, DataIscrizione, DataSospensione, DataCancellazione";
            gQ.tableName = "AlboFornitori";
            // "0 = 0" holds for every row, so this condition filters nothing out and the grid
            // lists the whole table.
            gQ.whereCond = "0 = 0";
            // Rows are ordered by company name alone. Rows with the same RagioneSociale have no
            // further sort key.
            gQ.orderBy = "RagioneSociale";
            return gQ;
        }
        #endregion

        /// <summary>
        /// Not supported for this table. Any call throws NotSupportedException, so no DataRow is
        /// ever returned from here.
        /// </summary>
        public DataRow query(string azioni, string where)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
