/*
 * Checks the values of an organisation edit form and turns them into XML command documents for the
 * registry table DatiEnte and its user links in UtentiEnte. Form values arrive as a Hashtable
 * keyed by lowercase field names, plus mId for the record key and, on update, a grid of users.
 * controlloDati reads existing rows through the data interface to enforce the single
 * central-office rule, and the generaXml builders only read item. Each builder returns a root
 * "row" element holding numbered table1, table2 and later elements, each naming a table and an
 * action. generaQueryGrid describes the registry grid query, filtered by the current user's role.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml.Linq;
using System.Windows.Forms;

namespace DataEntityThier
{
    /// <summary>
    /// Entity for the organisation registry. Validates the edit form's values and builds the XML
    /// command documents that insert, update or delete a record, together with its linked rows in
    /// UtentiEnte.
    /// </summary>
    public class DatiEnte
    {
        /// <summary>
        /// Used only by the XML builders. Every string value goes through util.normalize with a
        /// type tag ("string", or "int32ID" for the link key) before it is written into an
        /// attribute, so any escaping or conversion rules live in UtilitiesSupport.
        /// </summary>
        UtilitiesSupport util = new UtilitiesSupport();
        /// <summary>
        /// Used only by controlloDati to count DatiEnte rows that have SeSedeCentrale set. It is
        /// called with a column list, a table name, a filter and an empty fourth argument.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// Checks fields in a fixed order and stops at the first failure. On failure it returns
        /// false, with the message to show and the name of the control to focus. warning is always
        /// false. Any exception, such as a missing key in item, is turned into a failed check whose
        /// message is the exception text.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            try
            {
                // A null value makes ToString throw, and the catch block reports it. A DBNull
                // value gives an empty string instead, so it is reported as an empty field and not
                // as an error.
                if (item["codice"].ToString().Trim() == "")
                {
                    // Every empty mandatory field gets this same text. Only focusname tells the
                    // caller which field failed.
                    message = "Valorizzare il campo";
                    focusname = "codice";
                    warning = false;
                    return false;
                }

                if (item["ragionesociale"].ToString().Trim() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "ragionesociale";
                    warning = false;
                    return false;
                }

                if (item["indirizzo"].ToString().Trim() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "indirizzo";
                    warning = false;
                    return false;
                }

                if (item["cap"].ToString().Trim() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "cap";
                    warning = false;
                    return false;
                }

                // Only a minimum length is enforced, so a six-character CAP passes this check. The
                // value is still checked for being numeric below.
                if (item["cap"].ToString().Trim().Length < 5)
                {
                    message = "Il CAP deve essere di 5 caratteri";
                    focusname = "cap";
                    warning = false;
                    return false;
                }

                // Runs after the length check, so "00000" is rejected as a zero postcode. A
                // non-numeric CAP throws here and is reported through the catch block with the
                // conversion error text. The untrimmed value is converted, and Convert.ToInt32 on
                // a string tolerates surrounding whitespace.
                if (Convert.ToInt32(item["cap"]) == 0)
                {
                    message = "Valorizzare correttamente il campo CAP";
                    focusname = "cap";
                    warning = false;
                    return false;
                }

                // This runs after the three CAP checks, so a bad CAP is reported even when the
                // city is also empty.
                if (item["citta"].ToString().Trim() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "citta";
                    warning = false;
                    return false;
                }

                // Provincia is optional. Only a non-empty value must have at least 2 characters.
                if (item["provincia"].ToString().Trim() != "")
                {
                    if (item["provincia"].ToString().Trim().Length < 2)
                    {
                        message = "La Provincia deve essere di 2 caratteri";
                        focusname = "provincia";
                        warning = false;
                        return false;
                    }
                }

                // Codice fiscale and Partita IVA are both optional. When present, each needs at
                // least 11 characters after trimming, so a 16-character code also passes.
                if (item["codicefiscale"].ToString().Trim() != "")
                {
                    if (item["codicefiscale"].ToString().Trim().Length < 11)
                    {
                        message = "Il Codice fiscale deve essere di 11 caratteri";
                        focusname = "codicefiscale";
                        warning = false;
                        return false;
                    }
                }

                if (item["partitaiva"].ToString().Trim() != "")
                {
                    if (item["partitaiva"].ToString().Trim().Length < 11)
                    {
                        message = "La Partita IVA deve essere di 11 caratteri";
                        focusname = "partitaiva";
                        warning = false;
                        return false;
                    }
                }

                // Unlike Codice fiscale and Partita IVA, e-mail is mandatory.
                if (item["email"].ToString().Trim() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "email";
                    warning = false;
                    return false;
                }

                // The only format rule for e-mail is that it contains an '@'. The same rule
                // applies to PEC below.
                if (item["email"].ToString().IndexOf("@") == -1)
                {
                    message = "Valorizzare correttamente il campo Email";
                    focusname = "email";
                    warning = false;
                    return false;
                }

                // PEC is mandatory as well, and it is checked only after e-mail has passed.
                if (item["pec"].ToString().Trim() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "pec";
                    warning = false;
                    return false;
                }

                // The empty test trims but this test does not. Once trimmed text exists, any '@'
                // passes, so " @ " is accepted by both checks.
                if (item["pec"].ToString().IndexOf("@") == -1)
                {
                    message = "Valorizzare correttamente il campo PEC";
                    focusname = "pec";
                    warning = false;
                    return false;
                }

                DataTable dt = new DataTable();

                //controllo se è selezionata la sede centrale
                if (item["mId"].ToString() == "0")
                {
                    // An mId of "0" is the branch that the messages treat as a first insertion.
                    // The query counts every stored record that has the central-office flag set,
                    // with no record excluded.
                    dt = _dataInterface.returnData("*", "DatiEnte", "SeSedeCentrale <> 0", "");
                    // The flag is compared as text, so any value other than "0" counts as ticked.
                    if (item["sesedecentrale"].ToString() != "0")
                    {
                        // For example, with one record already flagged, a new ticked record finds
                        // 1 row and is rejected.
                        if (dt.Rows.Count != 0)
                        {
                            message = "Attenzione! In archivio è già presente" + Environment.NewLine + "un ente salvato come sede centrale";
                            focusname = "ckSedeCentrale";
                            warning = false;
                            return false;
                        }
                    }
                    else
                    {
                        // When unticked, the count must be non-zero. On an empty archive the count
                        // is 0, so the first record saved must be the central office.
                        if (dt.Rows.Count == 0)
                        {
                            message = "Attenzione! Essendo questo il primo inserimento in archivio, è necessario attivare l'opzione sede centrale";
                            focusname = "ckSedeCentrale";
                            warning = false;
                            return false;
                        }
                    }
                }
                else
                {
                    // For an existing record, that record is excluded from the count. It may keep
                    // its own flag, but it cannot clear the flag when no other record holds it. If
                    // mId does not parse, idEnte stays 0 and no row is excluded.
                    int idEnte;
                    int.TryParse(item["mId"].ToString(), out idEnte);
                    // idEnte is an int formatted back to text, so only digits reach this filter
                    // string.
                    dt = _dataInterface.returnData("*", "DatiEnte", "SeSedeCentrale <> 0 And Id <> " + idEnte.ToString(), "");
                    // The same two rules apply as for a new record, but the count now leaves out
                    // the record being edited.
                    if (item["sesedecentrale"].ToString() != "0")
                    {
                        if (dt.Rows.Count != 0)
                        {
                            message = "Attenzione! In archivio è già presente" + Environment.NewLine + "un ente salvato come sede centrale";
                            focusname = "ckSedeCentrale";
                            warning = false;
                            return false;
                        }
                    }
                    else
                    {
                        // Editing the only flagged record and unticking it excludes that record
                        // from the count, so 0 rows remain and the change is rejected.
                        if (dt.Rows.Count == 0)
                        {
                            message = "Attenzione! Non si può disattivare l'opzione sede centrale," + Environment.NewLine + "altrimenti in archivio non rimarrebbe nessun ente salvato come tale";
                            focusname = "ckSedeCentrale";
                            warning = false;
                            return false;
                        }
                    }
                }

                // Success is reached only after every field check and the central-office check
                // have passed. All outputs are then reset to empty.
                message = "";
                focusname = "";
                warning = false;
                return true;
            }
            catch (Exception err)
            {
                // For example, a CAP of "ABCDE" passes the length check. Convert.ToInt32 then
                // throws, and its format error text becomes the message. focusname is empty
                // because the failing field is not known here.
                message = err.Message;
                focusname = "";
                warning = false;
                return false;
            }
        }

        /// <summary>
        /// Builds a one-command document, table1, that inserts into DatiEnte with an automatic Id
        /// key. mId is not read. Each column becomes an itemvalue element with itemname, value and
        /// type attributes. On success message is empty. On any exception xsql is null and the
        /// exception text is returned.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                // Codice is trimmed before normalize, while the other string fields are passed as
                // entered. SeSedeCentrale is written raw with type "bit" and skips normalize.
                xsql = new XDocument(
                        new XElement("row",
                            new XElement("table1",
                                new XAttribute("name", "DatiEnte"),
                                new XAttribute("action", "insert"),
                                new XAttribute("primarykeyname", "Id"),
                                new XAttribute("primarykeytype", "int32"),
                                new XAttribute("auto", "yes"),
                                new XAttribute("values", ""),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "Codice"),
                                    new XAttribute("value", util.normalize(item["codice"].ToString().Trim(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "RagioneSociale"),
                                    new XAttribute("value", util.normalize(item["ragionesociale"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "Indirizzo"),
                                    new XAttribute("value", util.normalize(item["indirizzo"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "Cap"),
                                    new XAttribute("value", util.normalize(item["cap"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "Citta"),
                                    new XAttribute("value", util.normalize(item["citta"].ToString(), "string")),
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
                                    new XAttribute("itemname", "CodiceIpa"),
                                    new XAttribute("value", util.normalize(item["codiceipa"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "Email"),
                                    new XAttribute("value", util.normalize(item["email"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "PEC"),
                                    new XAttribute("value", util.normalize(item["pec"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "AcronimoIPA"),
                                    new XAttribute("value", util.normalize(item["acronimoipa"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "SeSedeCentrale"),
                                    new XAttribute("value", item["sesedecentrale"].ToString()),
                                    new XAttribute("type", "bit")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "IntestazioneStampa"),
                                    new XAttribute("value", util.normalize(item["intestazionestampa"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                )
                            )
                        )
                    );

                message = "";
                return true;
            }
            catch (Exception err)
            {
                message = err.Message;
                // Every path assigns xsql, but on failure it is null, so callers must check the
                // return value before using the document.
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Builds the update for DatiEnte. It then removes every UtentiEnte row of the record and,
        /// when requested, re-inserts the users ticked in the grid. The link table is rewritten as
        /// a whole, not diffed.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow dr, out XDocument xsql, out string message)
        {
            try
            {
                // Unlike the insert, this command carries the key, taken from mId, in
                // primarykeyvalue and has no auto attribute. It writes the same fourteen columns.
                // Codice goes to normalize without the trim used on insert.
                xsql = new XDocument(
                        new XElement("row",
                            new XElement("table1",
                                new XAttribute("name", "DatiEnte"),
                                new XAttribute("action", "update"),
                                new XAttribute("nkeyaggiuntive", "0"),
                                new XAttribute("primarykeyname", "Id"),
                                new XAttribute("primarykeytype", "int32"),
                                new XAttribute("primarykeyvalue", item["mId"].ToString().ToString()),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "Codice"),
                                    new XAttribute("value", util.normalize(item["codice"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "RagioneSociale"),
                                    new XAttribute("value", util.normalize(item["ragionesociale"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "Indirizzo"),
                                    new XAttribute("value", util.normalize(item["indirizzo"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "Cap"),
                                    new XAttribute("value", util.normalize(item["cap"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "Citta"),
                                    new XAttribute("value", util.normalize(item["citta"].ToString(), "string")),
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
                                    new XAttribute("itemname", "CodiceIPA"),
                                    new XAttribute("value", util.normalize(item["codiceipa"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "Email"),
                                    new XAttribute("value", util.normalize(item["email"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "PEC"),
                                    new XAttribute("value", util.normalize(item["pec"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "AcronimoIPA"),
                                    new XAttribute("value", util.normalize(item["acronimoipa"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "SeSedeCentrale"),
                                    new XAttribute("value", item["sesedecentrale"].ToString()),
                                    new XAttribute("type", "bit")
                                ),
                                new XElement("itemvalue",
                                    new XAttribute("itemname", "IntestazioneStampa"),
                                    new XAttribute("value", util.normalize(item["intestazionestampa"].ToString(), "string")),
                                    new XAttribute("type", "string")
                                )
                            )
                        )
                    );

                // This is the same element that xsql holds, so adding to it changes the returned
                // document directly.
                XElement wxsql = xsql.Element("row");

                // table2 deletes all links by IdEnte, which is used here as the key. It is placed
                // after table1 and before any insert, so if the tables run in name order, the old
                // links are gone before the new ones are added.
                wxsql.Add(new XElement("table2",
                            new XAttribute("name", "UtentiEnte"),
                            new XAttribute("action", "delete"),
                            new XAttribute("nkeyaggiuntive", "0"),
                            new XAttribute("primarykeyname", "IdEnte"),
                            new XAttribute("primarykeytype", "int32"),
                            new XAttribute("primarykeyvalue", item["mId"].ToString())
                        ));

                // The "1" flag tells the method to rebuild the associations. Without it, the
                // delete above still runs, and the record ends up with no linked users.
                if (item["Utenti"].ToString() == "1")
                {
                    // Numbering starts at 3 because table1 and table2 are already used. Each
                    // ticked user gets the next number. For example, three ticked rows give
                    // table3, table4 and table5.
                    int t = 3;
                    XElement rxsql = xsql.Element("row");
                    // item["DGV_Utenti"] must hold a DataGridView. A different object makes the
                    // cast throw, and the whole update then fails with xsql null. The grid needs
                    // columns named Associato and UserId.
                    DataGridView DGV = (DataGridView)item["DGV_Utenti"];
                    foreach (DataGridViewRow dgvr in DGV.Rows)
                    {
                        // A null checkbox value converts to false, so untouched rows are skipped.
                        if (Convert.ToBoolean(dgvr.Cells["Associato"].Value) == true)
                        {
                            // Each ticked row gets its own insert command on UtentiEnte, with an
                            // automatic IdUtentiEnte key.
                            rxsql.Add(new XElement("table" + t.ToString(),
                                new XAttribute("name", "UtentiEnte"),
                                new XAttribute("action", "insert"),
                                new XAttribute("primarykeyname", "IdUtentiEnte"),
                                new XAttribute("primarykeytype", "int32"),
                                new XAttribute("auto", "yes"),
                                new XAttribute("values", "")
                            ));
                            // Re-fetches the element just added by its generated name, so the two
                            // item values can be appended to it.
                            XElement grxsql = xsql.Element("row").Element("table" + t.ToString());
                            // UserId is written as text with type "guid" and skips normalize. A
                            // null UserId on a ticked row throws, so no document is returned at
                            // all.
                            grxsql.Add(new XElement("itemvalue",
                                new XAttribute("itemname", "IdUtente"),
                                new XAttribute("value", dgvr.Cells["UserId"].Value.ToString()),
                                new XAttribute("type", "guid")
                            ));
                            // The link points back to mId, the same key that table2 deleted by.
                            // The rebuilt set therefore replaces exactly the links that were
                            // removed.
                            grxsql.Add(new XElement("itemvalue",
                                new XAttribute("itemname", "IdEnte"),
                                new XAttribute("value", util.normalize(item["mId"].ToString(), "int32ID")),
                                new XAttribute("type", "int32")
                            ));
                            // The counter grows only for ticked rows, so the element names stay
                            // consecutive with no gaps for unticked rows.
                            t++;
                        }
                    }
                }

                // Success means the document holds table1, table2 and one further table per ticked
                // user. When Utenti is not "1", that is just table1 and table2.
                message = "";
                return true;
            }
            catch (Exception err)
            {
                // Any failure while reading item or the grid discards the partly built document.
                message = err.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Deletes the record's user links (table1) before the record itself (table2), so no
        /// UtentiEnte row is left pointing at a removed DatiEnte.
        /// </summary>
        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                // Both commands use mId as their key value. The link delete uses IdEnte as its
                // key, so it removes every user link of the record at once.
                xsql = new XDocument(
                        new XElement("row",
                            new XElement("table1",
                                new XAttribute("name", "UtentiEnte"),
                                new XAttribute("action", "delete"),
                                new XAttribute("nkeyaggiuntive", "0"),
                                new XAttribute("primarykeyname", "IdEnte"),
                                new XAttribute("primarykeytype", "int32"),
                                new XAttribute("primarykeyvalue", item["mId"].ToString())
                            ),
                            new XElement("table2",
                                new XAttribute("name", "DatiEnte"),
                                new XAttribute("action", "delete"),
                                new XAttribute("nkeyaggiuntive", "0"),
                                new XAttribute("primarykeyname", "Id"),
                                new XAttribute("primarykeytype", "int32"),
                                new XAttribute("primarykeyvalue", item["mId"].ToString())
                            )
                        )
                    );

                // Only the two delete commands are produced. Nothing checks that mId names an
                // existing record.
                message = "";
                return true;
            }
            catch (Exception err)
            {
                message = err.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Grid query for the registry. The tabella argument is not used. Administrators see every
        /// record. Any other role sees only the currently selected organisation.
        /// </summary>
        public generaQuery generaQueryGrid(string tabella)
        {
            // The returned object holds the column list, table, filter and sort order as separate
            // strings.
            generaQuery q = new generaQuery();
            // These are the fourteen columns written by the insert and update builders, plus Id so
            // that a grid row can be mapped back to its key for update or delete.
            q.itemName = "Id, Codice, RagioneSociale, Indirizzo, Cap, Citta, Provincia, CodiceFiscale, PartitaIVA, CodiceIpa, Email, PEC, AcronimoIPA, SeSedeCentrale, IntestazioneStampa";
            q.tableName = "DatiEnte";
            // The role comparison ignores case, so "Administrator" also gets the unfiltered list.
            if (GlobalEnvironment.UserRole.Equals("administrator", StringComparison.OrdinalIgnoreCase))
            {
                // "0 = 0" is an always-true condition. The where clause is never left empty.
                q.whereCond = "0 = 0";
            }
            else
            {
                // The selected organisation's id is joined into the filter as text. For example,
                // an IdEnteSelezionato of 7 gives "Id = 7", so the grid shows at most that one
                // record.
                q.whereCond = "Id = " + GlobalEnvironment.IdEnteSelezionato;

            }
            // Both branches sort by Codice.
            q.orderBy = "Codice";

            return q;
        }
    }
}
