/*
 * Checks a user form held in a Hashtable and turns it into XML documents that describe inserts,
 * updates and deletes across the Utenti, UsersInRoles and LinkUserFunzioni tables. It also builds
 * the query pieces for the user grid. The Hashtable carries field values keyed by column name,
 * plus "mUserId", "RoleId" and a DataGridView under "dataGridAbilitazioni"; each row of that grid
 * becomes one permission element. Every method reports failure through a false return and an out
 * message instead of throwing. When a generaXml method fails, xsql comes back null.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml.Linq;
using DataAccessTier;


namespace DataEntityThier
{
    /// <summary>
    /// Keeps no per-user state, since the util helper is its only field and no method changes it,
    /// so one instance can serve repeated calls.
    /// </summary>
    public class Utenti
    {
        /// <summary>
        /// Normalizes every string and int32 value before it goes into an XML attribute; the
        /// UtenteBloccato flag, RoleId, mUserId and the date stamps are written without it.
        /// </summary>
        UtilitiesSupport util = new UtilitiesSupport(); 

        /// <summary>
        /// Checks the fields in a fixed order: UserName, Password, Cognome, Nome, Email. It stops
        /// at the first failure and returns false, with message holding the text to show and
        /// focusname naming the field the form should focus. PasswordDomanda, PasswordRisposta and
        /// RoleId are not checked here.
        /// </summary>
        public bool controlloDati(System.Collections.Hashtable item, out string message, out string focusname, out bool warning)
        {
            

            try
            {
                // Out parameters must be set on every path, so warning is set first; no path in
                // this method ever sets it to true.
                warning = false;
                //controllo utentename
                if (item["UserName"].ToString() == "")
                {
                    // Because of the fixed order, only the first empty field is reported. If both
                    // UserName and Nome are empty, the caller sees only UserName.
                    message = "Valorizzare il campo";
                    focusname = "UserName";
                    return false;
                }

                //controllo password
                if (item["Password"].ToString() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "Password";
                    return false;
                }
                else if (item["Password"].ToString().Length < 6)
                {
                    // Length is counted on the plain text before any hashing. For example, "abc12"
                    // has 5 characters and is rejected, while "abc123" passes. Six spaces also
                    // pass, because the emptiness test above does not trim.
                    message = "La password deve contenere almeno 6 caratteri";
                    focusname = "Password";
                    return false;
                }

                //controllo cognome
                if (item["Cognome"].ToString() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "Cognome";
                    return false;
                }

                //controllo nome
                if (item["Nome"].ToString() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "Nome";
                    return false;
                }

                //controllo email
                if (item["Email"].ToString() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "Email";
                    return false;
                }

                // The only format rule is the presence of '@'. For example, "a@" passes and "a.b"
                // fails.
                if (!item["Email"].ToString().Contains("@"))
                {
                    message = "Valorizzare correttamente il campo";
                    focusname = "Email";
                    return false;
                }


                // Empty message and focusname mean no error; callers tell success apart by the
                // return value.
                message = "";
                focusname = "";
                return true;
            }
            catch (Exception ex)
            {
                // A missing key makes the Hashtable indexer return null, and ToString then throws,
                // which lands here. Focus goes to UserName whichever field caused the exception.
                message = ex.Message;
                focusname = "UserName";
                warning = false;
                return false;
            }
        }

        /// <summary>
        /// Builds an insert document with a single "row" root. table1 adds the Utenti record with a
        /// generated guid key, and table2 adds the UsersInRoles record. One extra table element is
        /// then added for each grid row, holding the LinkUserFunzioni rows. Elements are appended
        /// in that order, so table2 and the link tables follow the Utenti entry that produces the
        /// key.
        /// </summary>
        public bool generaXmlInsert(System.Collections.Hashtable item, out XDocument xsql, out string message)
        {
            try
            {

                // The password is hashed through GetValidateUser.CalcolaHashPassword before
                // normalization, so the plain text never reaches the document. DataCreazione,
                // UltimaModificaPassword and UltimoBloccoUtente all get today's date as
                // yyyy-MM-dd, typed as string.
                xsql = new XDocument(
                    new XElement("row",
                        new XElement("table1",
                            new XAttribute("name", "Utenti"),
                            new XAttribute("action", "insert"),
                            new XAttribute("primarykeyname", "UserId"),
                            new XAttribute("primarykeytype", "guid"),
                            new XAttribute("auto", "yes"),
                            new XAttribute("values", ""),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "UserName"),
                                new XAttribute("value", util.normalize(item["UserName"].ToString(),"string")),
                                new XAttribute("type", "string")),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "Password"),
                                new XAttribute("value", util.normalize(GetValidateUser.CalcolaHashPassword(item["Password"].ToString()), "string")),
                                new XAttribute("type", "string")),
                             new XElement("itemvalue",
                                new XAttribute("itemname", "Cognome"),
                                new XAttribute("value", util.normalize(item["Cognome"].ToString(), "string")),
                                new XAttribute("type", "string")),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "Nome"),
                                new XAttribute("value", util.normalize(item["Nome"].ToString(), "string")),
                                new XAttribute("type", "string")),
                             new XElement("itemvalue",
                                new XAttribute("itemname", "Email"),
                                new XAttribute("value", util.normalize(item["Email"].ToString(), "string")),
                                new XAttribute("type", "string")),
                                new XElement("itemvalue",
                                new XAttribute("itemname", "PasswordDomanda"),
                                new XAttribute("value", util.normalize(item["PasswordDomanda"].ToString(), "string")),
                                new XAttribute("type", "string")),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "PasswordRisposta"),
                                new XAttribute("value", util.normalize(item["PasswordRisposta"].ToString(), "string")),
                                new XAttribute("type", "string")),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "UtenteBloccato"),
                                new XAttribute("value", item["UtenteBloccato"].ToString()),
                                new XAttribute("type", "bit")),
                             new XElement("itemvalue",
                                new XAttribute("itemname", "DataCreazione"),
                                new XAttribute("value", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("type", "string")),
                             new XElement("itemvalue",
                                new XAttribute("itemname", "UltimaModificaPassword"),
                                new XAttribute("value", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("type", "string")),
                             new XElement("itemvalue",
                                new XAttribute("itemname", "UltimoBloccoUtente"),
                                new XAttribute("value", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("type", "string"))
                        ),
                         new XElement("table2",
                            new XAttribute("name", "UsersInRoles"),
                            new XAttribute("action", "insert"),
                            new XAttribute("primarykeyname", "UserId"),
                            new XAttribute("primarykeytype", "guid"),
                            new XAttribute("auto", "none"),
                            new XAttribute("values", ""),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "UserId"),
                                new XAttribute("value", "autogenerate"),
                                new XAttribute("type", "guid"),
                                new XAttribute("table", "table1")),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "RoleId"),
                                new XAttribute("value", item["RoleId"].ToString().Trim()),
                                new XAttribute("type", "guid"))
                             )
                        )
                    );


                // The permission tables are appended under the same root, after table1 and table2.
                XElement row = xsql.Element("row");
                // If the key holds something other than a DataGridView, the cast throws. If the
                // key is missing, dg is null and dg.Rows throws. Both cases are caught below and
                // return false.
                System.Windows.Forms.DataGridView dg = (System.Windows.Forms.DataGridView)item["dataGridAbilitazioni"];
                foreach (DataGridViewRow r in dg.Rows)
                {

                    // The element name comes from the row index, so the names stay unique after
                    // table1 and table2: row 0 becomes table3, row 1 becomes table4, and so on.
                    row.Add(new XElement("table" + (3 + r.Index).ToString(),
                            new XAttribute("name", "LinkUserFunzioni"),
                            new XAttribute("action", "insert"),
                            new XAttribute("primarykeyname", "IdLinkFunzioni"),
                            new XAttribute("primarykeytype", "int32"),
                            new XAttribute("auto", "yes"),
                            new XAttribute("values", "")));
                    // The element just added is looked up again by name so its items can be
                    // attached; this works only because each generated name is unique.
                    XElement row1 = xsql.Element("row").Element("table"+ (3 + r.Index).ToString());
                    // UserId is not a literal value here: it is "autogenerate" with
                    // table="table1", the same link used by table2. AbilitatoScrittura goes
                    // through Convert.ToInt32, so a checkbox value of true becomes 1 and false
                    // becomes 0 before normalization. IdEnte comes from
                    // GlobalEnvironment.IdEnteSelezionato.
                    row1.Add(new XElement("itemvalue",
                                new XAttribute("itemname", "IdFunzione"),
                                new XAttribute("value", util.normalize(r.Cells["IdFunzione"].Value.ToString(), "int32")),
                                new XAttribute("type", "int32")),
                           new XElement("itemvalue",
                                new XAttribute("itemname", "UserId"),
                                new XAttribute("value", "autogenerate"),
                                new XAttribute("type", "guid"),
                                new XAttribute("table","table1")),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "AbilitatoScrittura"),
                                new XAttribute("value", util.normalize(Convert.ToInt32(r.Cells["AbilitatoScrittura"].Value).ToString(), "int32")),
                                new XAttribute("type", "int32")),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "IdEnte"),
                                new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")),
                                new XAttribute("type", "int32")));
                }

                message = "";

                return true;
            }
            catch (Exception ex)
            {
                // On failure xsql is null, so callers must check the return value before using the
                // document.
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// dr is the stored row for this user. It is compared with the form to decide whether to
        /// hash the password and which date stamps to add. Every element is keyed by the guid in
        /// item["mUserId"], not generated.
        /// </summary>
        public bool generaXmlUpdate(System.Collections.Hashtable item,DataRow dr, out XDocument xsql, out string message)
        {
            try
            {
                // la password cambiata si salva come hash, quella non toccata resta com'è
                string password = item["Password"].ToString().Trim() != dr["Password"].ToString().Trim() ? GetValidateUser.CalcolaHashPassword(item["Password"].ToString()) : item["Password"].ToString();
                // Unlike the insert, no auto attribute is set, nkeyaggiuntive "0" marks a
                // single-column key, and DataCreazione is left out, so the creation date is not
                // overwritten.
                xsql = new XDocument(
                     new XElement("row",
                         new XElement("table1",
                            new XAttribute("name", "Utenti"),
                            new XAttribute("action", "update"),
                            new XAttribute("nkeyaggiuntive","0"),
                            new XAttribute("primarykeyname", "UserId"),
                            new XAttribute("primarykeyvalue", item["mUserId"].ToString()),
                            new XAttribute("primarykeytype", "guid"),
                             new XElement("itemvalue",
                                new XAttribute("itemname", "UserName"),
                                new XAttribute("value", util.normalize(item["UserName"].ToString(), "string")),
                                new XAttribute("type", "string")),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "Password"),
                                new XAttribute("value", util.normalize(password, "string")),
                                new XAttribute("type", "string")),
                             new XElement("itemvalue",
                                new XAttribute("itemname", "Cognome"),
                                new XAttribute("value", util.normalize(item["Cognome"].ToString(), "string")),
                                new XAttribute("type", "string")),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "Nome"),
                                new XAttribute("value", util.normalize(item["Nome"].ToString(), "string")),
                                new XAttribute("type", "string")),
                             new XElement("itemvalue",
                                new XAttribute("itemname", "Email"),
                                new XAttribute("value", util.normalize(item["Email"].ToString(), "string")),
                                new XAttribute("type", "string")),
                                new XElement("itemvalue",
                                new XAttribute("itemname", "PasswordDomanda"),
                                new XAttribute("value", util.normalize(item["PasswordDomanda"].ToString(), "string")),
                                new XAttribute("type", "string")),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "PasswordRisposta"),
                                new XAttribute("value", util.normalize(item["PasswordRisposta"].ToString(), "string")),
                                new XAttribute("type", "string")),
                            new XElement("itemvalue",
                                new XAttribute("itemname", "UtenteBloccato"),
                                new XAttribute("value", item["UtenteBloccato"].ToString()),
                                new XAttribute("type", "bit"))),
                                
                        
                         new XElement("table2",
                            new XAttribute("name", "UsersInRoles"),
                            new XAttribute("action", "update"),
                            new XAttribute("nkeyaggiuntive", "0"),
                            new XAttribute("primarykeyname", "UserId"),
                            new XAttribute("primarykeyvalue", item["mUserId"].ToString()),
                            new XAttribute("primarykeytype", "guid"),
                              new XElement("itemvalue",
                                new XAttribute("itemname", "RoleId"),
                                new XAttribute("value", item["RoleId"].ToString().Trim()),
                                new XAttribute("type", "guid")))



                        )
                    );

                // Stamps UltimoBloccoUtente only on the change from unblocked in dr to blocked
                // ("1") in the form. For example, stored False with form "1" adds the stamp,
                // stored True with form "1" does not, and form "0" never does. Convert.ToBoolean
                // needs "True" or "False" text; any other text throws and ends in the catch.
                if ((!Convert.ToBoolean(dr["UtenteBloccato"].ToString())) & item["UtenteBloccato"].ToString() == "1")
                {
                    XElement row2 = xsql.Element("row").Element("table1");
                    row2.Add(new XElement("itemvalue",
                                new XAttribute("itemname", "UltimoBloccoUtente"),
                                new XAttribute("value", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("type", "string")));
                }
                // Uses the same trimmed comparison that chose hashing above. A changed password
                // therefore gets both a new hash and a fresh UltimaModificaPassword, while an
                // untouched one gets neither.
                if ((item["Password"].ToString().Trim() != dr["Password"].ToString().Trim()))
                {
                    XElement row2 = xsql.Element("row").Element("table1");
                    row2.Add(new XElement("itemvalue",
                                new XAttribute("itemname", "UltimaModificaPassword"),
                                new XAttribute("value", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("type", "string")));
                }

                // For an update, each grid row targets LinkUserFunzioni by a two-column key:
                // IdFunzione plus UserId. That is why nkeyaggiuntive is "1" and the
                // primarykeyname1/value1/type1 attributes carry the second column. Only
                // AbilitatoScrittura is written.
                XElement row = xsql.Element("row");
                System.Windows.Forms.DataGridView dg = (System.Windows.Forms.DataGridView)item["dataGridAbilitazioni"];
                foreach (DataGridViewRow r in dg.Rows)
                {

                    // Names follow the same table3, table4, ... pattern as the insert, so the
                    // lookup just below finds the element that was added.
                    row.Add(new XElement("table" + (3 + r.Index).ToString(),
                            new XAttribute("name", "LinkUserFunzioni"),
                            new XAttribute("action", "update"),
                            new XAttribute("nkeyaggiuntive", "1"),
                            new XAttribute("primarykeyname", "IdFunzione"),
                            new XAttribute("primarykeyvalue", util.normalize(r.Cells["IdFunzione"].Value.ToString(),"int32")),
                            new XAttribute("primarykeytype", "int32"),
                            new XAttribute("primarykeyname1", "UserId"),
                            new XAttribute("primarykeyvalue1", item["mUserId"].ToString()),
                            new XAttribute("primarykeytype1", "guid")));
                    XElement row1 = xsql.Element("row").Element("table" + (3 + r.Index).ToString());
                    row1.Add(
                            new XElement("itemvalue",
                                new XAttribute("itemname", "AbilitatoScrittura"),
                                new XAttribute("value", util.normalize(Convert.ToInt32(r.Cells["AbilitatoScrittura"].Value).ToString(),"int32")),
                                new XAttribute("type", "int32")));
                }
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
        /// Builds a delete for all three tables, keyed by item["mUserId"]. The Utenti row comes
        /// last, after LinkUserFunzioni and UsersInRoles, which carry the same UserId. The key
        /// object is passed directly to XAttribute. A missing key gives null, which makes the
        /// XAttribute constructor throw, so the method returns false.
        /// </summary>
        public bool generaXmlDelete(System.Collections.Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                // Set first because the success path does not assign message later.
                message = "";

                xsql = new XDocument(new XElement("row",
                    new XElement("table1",
                           new XAttribute("name", "LinkUserFunzioni"),
                           new XAttribute("action", "delete"),
                            new XAttribute("nkeyaggiuntive", "0"),
                            new XAttribute("primarykeyname", "UserId"),
                            new XAttribute("primarykeytype", "guid"),
                            new XAttribute("primarykeyvalue", item["mUserId"])),

                     new XElement("table2",
                          new XAttribute("name", "UsersInRoles"),
                          new XAttribute("action", "delete"),
                           new XAttribute("nkeyaggiuntive", "0"),
                            new XAttribute("primarykeyname", "UserId"),
                            new XAttribute("primarykeytype", "guid"),
                            new XAttribute("primarykeyvalue", item["mUserId"])),

                     new XElement("table3",
                          new XAttribute("name", "Utenti"),
                          new XAttribute("action", "delete"),
                           new XAttribute("nkeyaggiuntive", "0"),
                            new XAttribute("primarykeyname", "UserId"),
                            new XAttribute("primarykeytype", "guid"),
                            new XAttribute("primarykeyvalue", item["mUserId"]))
                    )
                    );
 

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
        /// Returns the select list, from clause, where condition and order for the user grid. The
        /// tabella argument is not read.
        /// </summary>
        public generaQuery generaQueryGrid(string tabella)
        {
            generaQuery q = new generaQuery();
            // The password column is replaced by the literal '*', so stored hashes are not sent to
            // the grid. The role appears as Ruolo, taken from LoweredRoleName.
            q.itemName = "Utenti.[UserId],[UserName],'*' as [Password],[Cognome],[Nome], LoweredRoleName as Ruolo,[Email],[PasswordDomanda] as PasswordDomanda,[PasswordRisposta] as PasswordRisposta,[UtenteBloccato],DataCreazione,UltimaModificaPassword,UltimoBloccoUtente ";
            // Because both joins are inner joins, a user with no UsersInRoles row is not listed,
            // and a user with two role rows appears twice.
            q.tableName = "Utenti inner join UsersInRoles on UsersInRoles.UserId = Utenti.UserId inner Join Roles on Roles.RoleId = UsersInRoles.RoleId";
            // An always-true condition, so the query returns every joined row unless more
            // conditions are combined with it.
            q.whereCond = "0 = 0";
            q.orderBy = "";
            return q;
        }
    }
}
