/*
 * Validates, saves and displays entries of an economic and balance-sheet chart of accounts,
 * working from a Hashtable of form values. The "azione" key picks the mode: "conto" means an
 * account row in PianoContiPatrEcon, and any other value means a formula link row in
 * LnkPianoContiPatrEconFin. controlloDati checks the values and queries PianoContiPatrEcon through
 * DataInterface to confirm that parent levels exist. The generaXml methods then turn the same
 * Hashtable into an XDocument of numbered "table" elements under a "row" element, describing
 * inserts, updates or deletes for the caller to run. generateTreenode turns a DataTable of
 * accounts into a four-level TreeView and stores each node's identity in its Name, which is how
 * Searchnode finds parent nodes.
 */
using System;
using System.Collections;
using System.Xml.Linq;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace DataEntityThier
{
    /// <summary>
    /// Values are read from the Hashtable by case-sensitive string keys such as "azione",
    /// "mIdPianoConti", "IdEnte" and "indiceRows". A missing key gives null, and the resulting
    /// NullReferenceException is caught inside controlloDati and each generaXml method and reported
    /// through message.
    /// </summary>
    public class PianoContiEconomicoStatoPatrimoniale : ITable
    {
        /// <summary>
        /// Supplies normalize, which every generaXml method applies to each form value together
        /// with a type tag ("int32", "int32ID", "string", "stringID", "float") before writing the
        /// result into an XML attribute.
        /// </summary>
        private UtilitiesSupport util = new UtilitiesSupport();
        /// <summary>
        /// Used only by controlloDati, for the lookups that check whether a parent conto or gruppo
        /// exists.
        /// </summary>
        private DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// Returns true with empty outputs when the values pass. Otherwise it returns false, puts a
        /// user message in message, names the form field to focus in focusname, and sets warning to
        /// true only for a missing parent conto. Checks run in a fixed order and stop at the first
        /// failure, so only one problem is reported per call.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            try 
	        {
                // Account mode follows the hierarchy gruppo > conto > sottoconto, and each level
                // needs every level above it. For example, gruppo "B", conto "" and sottoconto "4"
                // fails the second check below, while gruppo "B" alone passes all three shape
                // checks.
                if (item["azione"].ToString().Trim() == "conto")
                {
                    // Rejects only when all three codes are blank; the next two checks catch gaps
                    // in a partly filled hierarchy.
                    if (item["gruppo"].ToString().Trim() == "" && item["conto"].ToString().Trim() == ""  && item["sottoconto"].ToString().Trim() == "" )
                    {
                        message = "Valorizzare correttamente la voce: gruppo, conto, sottoconto";
                        focusname = "gruppo";
                        warning = false;
                        return false;
                    }


                    // A sottoconto needs both a conto and a gruppo.
                    if ((item["sottoconto"].ToString().Trim() != "") && (item["conto"].ToString().Trim() == "" || item["gruppo"].ToString().Trim() == ""))
                    {
                        message = "Valorizzare correttamente la voce: gruppo, conto";
                        focusname = "gruppo";
                        warning = false;
                        return false;
                    }

                    // A conto needs a gruppo. Example: gruppo "" with conto "2" stops here.
                    if (item["conto"].ToString().Trim() != "" && item["gruppo"].ToString().Trim() == "")
                    {
                        message = "Valorizzare correttamente la voce: gruppo";
                        focusname = "codice";
                        warning = false;
                        return false;
                    }


                    // Checks that the parent conto (same gruppo and conto) exists for this
                    // CodificaConto, TipoConto, year and body. A missing conto is returned as a
                    // warning.
                    if (item["sottoconto"].ToString().Trim() != "")
                    {
                        // Text values have each single quote doubled so they stay inside the SQL
                        // string literals. Esercizio, conto and IdEnte go through numeroIntero
                        // instead, so a value that is not an integer throws and ends in the catch
                        // block, with the parse error as the message.
                        DataTable dtcodice = _dataInterface.returnData("*",
                                                        "PianoContiPatrEcon",
                                                        "CodificaConto = '" + item["codificaconto"].ToString().Trim().Replace("'", "''") + "' and TipoConto = '" + item["tipoconto"].ToString().Trim().Replace("'", "''") + "'" +
                                                        " and Esercizio = " + numeroIntero(item["esercizio"]) + " and gruppo = '" + item["gruppo"].ToString().Trim().Replace("'", "''") + "' and conto = " + numeroIntero(item["conto"]) + " and IdEnte = " + numeroIntero(item["IdEnte"]),
                                                        "");

                        // This is the only failure reported as a warning (warning = true); every
                        // other failure sets warning to false.
                        if (dtcodice.Rows.Count == 0)
                        {
                            message = "Conto non presente";
                            focusname = "gruppo";
                            warning = true;
                            return false;
                        }
                    }

                    // This also runs when a sottoconto was given, because a sottoconto implies a
                    // conto, so a three-level entry is checked against both its conto and its
                    // gruppo. The filter has no condition on conto, so any existing row with the
                    // same gruppo, CodificaConto, TipoConto, year and IdEnte satisfies it.
                    if (item["conto"].ToString().Trim() != "")
                    {
                        DataTable dtcodice = _dataInterface.returnData("*",
                                                        "PianoContiPatrEcon",
                                                        "CodificaConto = '" + item["codificaconto"].ToString().Trim().Replace("'", "''") + "' and TipoConto = '" + item["tipoconto"].ToString().Trim().Replace("'", "''") + "'" +
                                                        " and Esercizio = " + numeroIntero(item["esercizio"]) + " and gruppo = '" + item["gruppo"].ToString().Trim().Replace("'", "''") + "' and IdEnte = " + numeroIntero(item["IdEnte"]),
                                                        "");

                        if (dtcodice.Rows.Count == 0)
                        {
                            message = "Gruppo non presente";
                            focusname = "gruppo";
                            warning = false;
                            return false;
                        }
                    }


                    // The description is required only in account mode, and it is checked only
                    // after the lookups have passed.
                    if (item["descrizione"].ToString().Trim() == "" )
                    {
                        message = "Valorizzare la descrizione";
                        focusname = "descrizione";
                        warning = false;
                        return false;
                    }                   
                }
                else
                {
                    // Link mode: rifBilancio, rifFpag and rifECSP each hold "0" when not chosen,
                    // and at most one of them may be something else. Example: rifBilancio "12",
                    // rifFpag "0", rifECSP "3" is rejected here.
                    if (item["rifBilancio"].ToString().Trim() != "0")
                    {
                        if (item["rifFpag"].ToString().Trim() != "0" ||
                            item["rifECSP"].ToString().Trim() != "0")
                        {
                            message = "Nella costruzione della formula è possibile selezionare un solo riferimento";
                            focusname = "formula";
                            warning = false;
                            return false;
                        }

                        // A formula is required only when rifBilancio is the chosen reference.
                        if (item["formula"].ToString().Trim() == "")
                        {
                            message = "Valorizzare la formula";
                            focusname = "formula";
                            warning = false;
                            return false;
                        }

                    }

                    // Same one-reference rule, applied starting from rifFpag.
                    if (item["rifFpag"].ToString().Trim() != "0")
                    {
                        if (item["rifBilancio"].ToString().Trim() != "0" ||
                            item["rifECSP"].ToString().Trim() != "0")
                        {
                            message = "Nella costruzione della formula è possibile selezionare un solo riferimento";
                            focusname = "formula";
                            warning = false;
                            return false;
                        }                                              
                    }

                    // Same one-reference rule, applied starting from rifECSP.
                    if (item["rifECSP"].ToString().Trim() != "0")
                    {
                        if (item["rifBilancio"].ToString().Trim() != "0" ||
                            item["rifFpag"].ToString().Trim() != "0")
                        {
                            message = "Nella costruzione della formula è possibile selezionare un solo riferimento";
                            focusname = "formula";
                            warning = false;
                            return false;
                        }
                    }

                    // The entry's own id (mIdPianoConti) must not appear as its rifECSP reference.
                    // Both are compared as trimmed strings, so "7" and "07" count as different.
                    if (item["mIdPianoConti"].ToString().Trim() == item["rifECSP"].ToString().Trim())
                    {
                        message = "Nella costruzione della formula non è possibile utilizzare un riferimento a se stesso (controllare la voce economica/patrimoniale selezionata)";
                        focusname = "formula";
                        warning = false;
                        return false;
                    }
                }
                
                // Reaching this point means every check for the selected mode passed.
                message = "";
                focusname = "";
                warning = false;
                    
                    return true;
	        }
	        catch(System.Exception ec)
	        {
                // Any exception becomes a failed check with warning false and an empty focus
                // field. This covers a missing key, a non-integer value passed to numeroIntero,
                // and anything thrown by returnData.
                message = ec.Message;
                focusname = "";
                warning = false;
		        return false;	        
	        }
        }

        /// <summary>
        /// Parses with NumberStyles.Integer (surrounding white space and a leading sign allowed)
        /// under the invariant culture, then prints the number back, so the result contains only
        /// digits and an optional minus sign. Example: " 0042 " gives "42". "4.2" throws
        /// FormatException, a value outside the long range throws OverflowException, and null
        /// throws NullReferenceException.
        /// </summary>
        private static string numeroIntero(object value)
        {
            return long.Parse(value.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        public bool controlloDatiTab(Hashtable item, out string message, out string focusnam, out bool warning)
        {
            throw new NotSupportedException();
        }

        public generaQuery generaQueryGrid(string tabella)
        {
            return null;
        }

        /// <summary>
        /// Builds delete instructions matched on the primary key only (nkeyaggiuntive "0"). The key
        /// value is the raw form text, not passed through normalize.
        /// </summary>
        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {

                if (item["azione"].ToString().Trim() == "conto")
                {
                    // Account mode removes the amount rows in DatiContabiliPatrimEcon and the
                    // account row in PianoContiPatrEcon using the same mIdPianoConti value. For
                    // the amounts table the key column is IdPatrEcon, which is the column
                    // generaXmlInsert uses to tie amount rows to their account. The amounts table
                    // is listed first, as table1.
                    xsql = new XDocument(
                                    new XElement("row",
                                        new XElement("table1",
                                            new XAttribute("name", "DatiContabiliPatrimEcon"),
                                            new XAttribute("action", "delete"),
                                            new XAttribute("nkeyaggiuntive", "0"),
                                            new XAttribute("primarykeyname", "IdPatrEcon"),
                                            new XAttribute("primarykeytype", "int32"),
                                            new XAttribute("primarykeyvalue", item["mIdPianoConti"].ToString())),
                                        new XElement("table2",
                                            new XAttribute("name", "PianoContiPatrEcon"),
                                            new XAttribute("action", "delete"),
                                            new XAttribute("nkeyaggiuntive", "0"),
                                            new XAttribute("primarykeyname", "IdPatrEcon"),
                                            new XAttribute("primarykeytype", "int32"),
                                            new XAttribute("primarykeyvalue", item["mIdPianoConti"].ToString()))));
                }
                else
                {
                    // Link mode deletes a single LnkPianoContiPatrEconFin row whose IdLnkPatrEcon
                    // is given by indiceRows.
                    xsql = new XDocument(
                                    new XElement("row",
                                        new XElement("table1",
                                            new XAttribute("name", "LnkPianoContiPatrEconFin"),
                                            new XAttribute("action", "delete"),
                                            new XAttribute("nkeyaggiuntive", "0"),
                                            new XAttribute("primarykeyname", "IdLnkPatrEcon"),
                                            new XAttribute("primarykeytype", "int32"),
                                            new XAttribute("primarykeyvalue", item["indiceRows"].ToString()))));

                }
                message = "";
                return true;
            }
            catch (Exception ew)
            {
                message = ew.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Returns true with the XDocument on success. On any exception it returns false, sets xsql
        /// to null and passes the exception text back in message.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                // Numbers the table elements: it starts at 1 for table1 and is incremented before
                // the second element is added, so that element is named "table2".
                int n = 1;

                if (item["azione"].ToString().Trim() == "conto")
                {
                    // The account insert has auto "yes" and no primarykeyvalue. CodificaConto,
                    // TipoConto and gruppo are upper-cased, so gruppo "b" is stored as "B". Conto
                    // and sottoconto use the "int32ID" tag, while Esercizio uses "int32".
                    xsql = new XDocument(
                                    new XElement("row",
                                        new XElement("table1",
                                            new XAttribute("name", "PianoContiPatrEcon"),
                                            new XAttribute("action", "insert"),
                                            new XAttribute("nkeyaggiuntive", "0"),
                                            new XAttribute("primarykeyname", "IdPatrEcon"),
                                            new XAttribute("primarykeytype", "int32"),
                                            new XAttribute("auto", "yes"),
                                            new XAttribute("values", ""),
                                                    new XElement("itemvalue",
                                                        new XAttribute("itemname", "Esercizio"),
                                                        new XAttribute("value", util.normalize(item["esercizio"].ToString(), "int32")),
                                                        new XAttribute("type", "int32")),
                                                    new XElement("itemvalue",
                                                        new XAttribute("itemname", "idEnte"),
                                                        new XAttribute("value", util.normalize(item["IdEnte"].ToString(), "string")),
                                                        new XAttribute("type", "string")),
                                                    new XElement("itemvalue",
                                                        new XAttribute("itemname", "CodificaConto"),
                                                        new XAttribute("value", util.normalize(item["codificaconto"].ToString().ToUpper(), "string")),
                                                        new XAttribute("type", "string")),
                                                    new XElement("itemvalue",
                                                        new XAttribute("itemname", "TipoConto"),
                                                        new XAttribute("value", util.normalize(item["tipoconto"].ToString().ToUpper(), "string")),
                                                        new XAttribute("type", "string")),
                                                    new XElement("itemvalue",
                                                        new XAttribute("itemname", "gruppo"),
                                                        new XAttribute("value", util.normalize(item["gruppo"].ToString().ToUpper(), "string")),
                                                        new XAttribute("type", "string")),
                                                    new XElement("itemvalue",
                                                        new XAttribute("itemname", "conto"),
                                                        new XAttribute("value", util.normalize(item["conto"].ToString(), "int32ID")),
                                                        new XAttribute("type", "int32")),
                                                    new XElement("itemvalue",
                                                        new XAttribute("itemname", "sottoconto"),
                                                        new XAttribute("value", util.normalize(item["sottoconto"].ToString(), "int32ID")),
                                                        new XAttribute("type", "int32")),
                                                    new XElement("itemvalue",
                                                        new XAttribute("itemname", "Descrizione"),
                                                        new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")),
                                                        new XAttribute("type", "string")),
                                                    new XElement("itemvalue",
                                                        new XAttribute("itemname", "flagstampa"),
                                                        new XAttribute("value", util.normalize(item["flagstampa"].ToString(), "string")),
                                                        new XAttribute("type", "string")))));

                    // The amounts element is appended to the same row element, after table1.
                    XElement t = xsql.Element("row");
                    n++;
                      // The IdPatrEcon value "autogenerate" together with table "table1" points
                      // the new amount row at the key generated for the account inserted by table1
                      // in the same document. The previous-year and current-year amounts are
                      // normalized as "float".
                      t.Add(  new XElement("table" + n.ToString(),
                                            new XAttribute("name", "DatiContabiliPatrimEcon"),
                                            new XAttribute("action", "insert"),
                                            new XAttribute("primarykeyname", "IdDettContabilePatrEcon"),
                                            new XAttribute("primarykeytype", "int32"),
                                            new XAttribute("auto", "yes"),
                                            new XAttribute("values", ""),
                                                        new XElement("itemvalue",
                                                            new XAttribute("itemname", "IdPatrEcon"),
                                                            new XAttribute("value", "autogenerate"),
                                                            new XAttribute("type", "int32"),
                                                            new XAttribute("table", "table1")),
                                                        new XElement("itemvalue",
                                                            new XAttribute("itemname", "Esercizio"),
                                                            new XAttribute("value", util.normalize(item["esercizio"].ToString(), "int32")),
                                                            new XAttribute("type", "int32")),
                                                        new XElement("itemvalue",
                                                            new XAttribute("itemname", "ImpoEsercizioPrec"),
                                                            new XAttribute("value", util.normalize(item["impoesercizioprec"].ToString(), "float")),
                                                            new XAttribute("type", "float")),
                                                        new XElement("itemvalue",
                                                            new XAttribute("itemname", "ImpoEsercizioatt"),
                                                            new XAttribute("value", util.normalize(item["impoesercizioatt"].ToString(), "float")),
                                                            new XAttribute("type", "float")))
                                             );
                      
                }
                else
                {
                    // Link insert: any reference equal to "0" is replaced by an empty string
                    // before normalize, so references that were not chosen are written empty.
                    // Example: rifBilancio "0" and rifECSP "15" give IdPianoContiFin =
                    // normalize("", "int32ID") and IdPatrimEcon = normalize("15", "int32ID"). The
                    // formula is upper-cased.
                    xsql = new XDocument(
                                      new XElement("row",
                                          new XElement("table1",
                                              new XAttribute("name", "LnkPianoContiPatrEconFin"),
                                              new XAttribute("action", "insert"),
                                              new XAttribute("nkeyaggiuntive", "0"),
                                              new XAttribute("primarykeyname", "IdLnkPatrEcon"),
                                              new XAttribute("primarykeytype", "int32"),
                                              new XAttribute("auto", "yes"),
                                              new XAttribute("values", ""),
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "IdPatrEcon"),
                                                          new XAttribute("value", util.normalize(item["mIdPianoConti"].ToString(), "int32")),
                                                          new XAttribute("type", "int32")),
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "IdPianoContiFin"),
                                                          new XAttribute("value", util.normalize(item["rifBilancio"].ToString().Trim() == "0" ? "" : item["rifBilancio"].ToString().Trim(), "int32ID")),
                                                          new XAttribute("type", "int32")),
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "IdPatrimEcon"),
                                                          new XAttribute("value", util.normalize(item["rifECSP"].ToString().Trim() == "0" ? "" : item["rifECSP"].ToString().Trim(), "int32ID")),
                                                          new XAttribute("type", "int32")),
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "IdFormePagamento"),
                                                          new XAttribute("value", util.normalize(item["rifFpag"].ToString().Trim() == "0" ? "" : item["rifFpag"].ToString().Trim(), "stringID")),
                                                          new XAttribute("type", "int32")),
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "Formula"),
                                                          new XAttribute("value", util.normalize(item["formula"].ToString().ToUpper(), "string")),
                                                          new XAttribute("type", "string")),
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "segno"),
                                                          new XAttribute("value", util.normalize(item["segno"].ToString(), "string")),
                                                          new XAttribute("type", "string")))
                                              ));
                }
                
                message = "";
                return true;
            }
            catch (Exception ew)
            {
                message = ew.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// Returns the same outputs as generaXmlInsert: true with the document, or false with xsql
        /// null and the exception text in message.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow dr, out XDocument xsql, out string message)
        {
            try
            {

                if (item["azione"].ToString().Trim() == "conto")
                {
                    // An account update changes only Descrizione and FlagStampa. Year, type and
                    // codes are left out, so this path never moves an account within the
                    // hierarchy.
                    xsql = new XDocument(
                                    new XElement("row",
                                        new XElement("table1",
                                            new XAttribute("name", "PianoContiPatrEcon"),
                                            new XAttribute("action", "update"),
                                            new XAttribute("nkeyaggiuntive", "0"),
                                            new XAttribute("primarykeyname", "IdPatrEcon"),
                                            new XAttribute("primarykeytype", "int32"),
                                            new XAttribute("primarykeyvalue", item["mIdPianoConti"].ToString()),
                                                    new XElement("itemvalue",
                                                          new XAttribute("itemname", "Descrizione"),
                                                          new XAttribute("value", util.normalize(item["descrizione"].ToString(), "string")),
                                                          new XAttribute("type", "string")),
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "FlagStampa"),
                                                          new XAttribute("value", util.normalize(item["flagstampa"].ToString(), "string")),
                                                          new XAttribute("type", "string")))
                                                      ));

                    // The amounts are updated through a second element added to the same row
                    // element.
                    XElement xl = xsql.Element("row");
                    // Unlike the other elements, this one has an empty action and carries a full
                    // SQL UPDATE statement in its value attribute instead of itemvalue children.
                    // The amounts are normalized as float, and the id is inserted as raw text.
                    // Example: mIdPianoConti "31" updates every DatiContabiliPatrimEcon row with
                    // IdPatrEcon = 31.
                    xl.Add(new XElement("table2",
                                          new XAttribute("name", "DatiContabiliPatrimEcon"),
                                          new XAttribute("action", ""),
                                          new XAttribute("value", "Update DatiContabiliPatrimEcon " +
                                                " set ImpoEsercizioPrec = " + util.normalize(item["impoesercizioprec"].ToString(), "float") +
                                                ", ImpoEsercizioAtt = " + util.normalize(item["impoesercizioatt"].ToString(), "float") +
                                                " FROM DatiContabiliPatrimEcon " +
                                                " Where DatiContabiliPatrimEcon.IdPatrEcon = " + item["mIdPianoConti"].ToString()))
                                     );
                }
                else
                {
                    // The link update writes the same fields as the link insert, with the same "0"
                    // to empty rule, and targets the row whose IdLnkPatrEcon equals indiceRows.
                    xsql = new XDocument(
                                      new XElement("row",
                                          new XElement("table1",
                                              new XAttribute("name", "LnkPianoContiPatrEconFin"),
                                              new XAttribute("action", "update"),
                                              new XAttribute("nkeyaggiuntive", "0"),
                                              new XAttribute("primarykeyname", "IdLnkPatrEcon"),
                                              new XAttribute("primarykeytype", "int32"),
                                              new XAttribute("primarykeyvalue", item["indiceRows"].ToString()),        
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "IdPatrEcon"),
                                                          new XAttribute("value", util.normalize(item["mIdPianoConti"].ToString(), "int32")),
                                                          new XAttribute("type", "int32")),
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "IdPianoContiFin"),
                                                          new XAttribute("value", util.normalize(item["rifBilancio"].ToString().Trim() == "0" ? "" : item["rifBilancio"].ToString().Trim(), "int32ID")),
                                                          new XAttribute("type", "int32")),
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "IdPatrimEcon"),
                                                          new XAttribute("value", util.normalize(item["rifECSP"].ToString().Trim() == "0" ? "" : item["rifECSP"].ToString().Trim(), "int32ID")),
                                                          new XAttribute("type", "int32")),
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "IdFormePagamento"),
                                                          new XAttribute("value", util.normalize(item["rifFpag"].ToString().Trim() == "0" ? "" : item["rifFpag"].ToString().Trim(), "stringID")),
                                                          new XAttribute("type", "int32")),
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "Formula"),
                                                          new XAttribute("value", util.normalize(item["formula"].ToString().ToUpper(), "string")),
                                                          new XAttribute("type", "string")),
                                                      new XElement("itemvalue",
                                                          new XAttribute("itemname", "segno"),
                                                          new XAttribute("value", util.normalize(item["segno"].ToString(), "string")),
                                                          new XAttribute("type", "string")))
                                              ));
                }
                
                message = "";
                return true;
            }
            catch (Exception ew)
            {
                message = ew.Message;
                xsql = null;
                return false;
            }
        }

        public DataRow query(string azioni, string where)
        {
            throw new NotSupportedException();
        }

        public TreeView generateTreenode(TreeView treeViewPconti, DataTable dt)
        {
            TreeNode node = null;
            TreeNode subnode = null;
            try
            {
                // Rows should come with parents before children: a row whose parent key is not yet
                // in the tree is added at the top level instead. A single row can enter the type
                // block and then one of the level blocks, depending on which of Gruppo, Conto and
                // Sottoconto are set.
                foreach (DataRow row in dt.Rows)
                {

                    // One root per TipoConto, created the first time that type is seen. Its Id
                    // comes from the first row of that type, and seven type codes have labels.
                    if( !(row["TipoConto"] == System.DBNull.Value))
                    {
                        node = Searchnode(row["TipoConto"].ToString().Trim().PadRight(2, ' '), treeViewPconti);
                        if (node == null)
                        {
                            if (row["TipoConto"].ToString().Trim() == "C") node = new TreeNode(row["TipoConto"].ToString().Trim() + " - COSTI");
                            if (row["TipoConto"].ToString().Trim() == "R") node = new TreeNode(row["TipoConto"].ToString().Trim() + " - RICAVI");
                            if (row["TipoConto"].ToString().Trim() == "ER") node = new TreeNode(row["TipoConto"].ToString().Trim() + " - ECONOMICO RICLASSIFICATO");
                            if (row["TipoConto"].ToString().Trim() == "A") node = new TreeNode(row["TipoConto"].ToString().Trim() + " - ATTIVITA'");
                            if (row["TipoConto"].ToString().Trim() == "P") node = new TreeNode(row["TipoConto"].ToString().Trim() + " - PASSIVITA'");
                            if (row["TipoConto"].ToString().Trim() == "AR") node = new TreeNode(row["TipoConto"].ToString().Trim() + " - ATTIVO RICLASSIFICATO");
                            if (row["TipoConto"].ToString().Trim() == "PR") node = new TreeNode(row["TipoConto"].ToString().Trim() + " - PASSIVO RICLASSIFICATO");
                            // The padded code turns "C" into "C ", which is the same key the level
                            // blocks below build when they look for this root.
                            node.Name = row["IdPatrEcon"].ToString().Trim() + ";M;" + row["TipoConto"].ToString().Trim().PadRight(2, ' ');
                            node.ForeColor = System.Drawing.Color.Coral;
                            treeViewPconti.Nodes.Add(node);
                        }
                    }

                    // Gruppo rows have Gruppo set and Conto null, and their parent is the type
                    // root, found by the padded TipoConto.
                    if (row["Gruppo"] != System.DBNull.Value && row["Conto"] == System.DBNull.Value)
                    {
                        node = Searchnode(row["TipoConto"].ToString().Trim().PadRight(2, ' '), treeViewPconti);
                        if (node != null)
                        {
                            subnode = new TreeNode(row["TipoConto"].ToString().Trim().PadRight(2, ' ') + row["Gruppo"].ToString().Trim() + " - " + row["Descrizione"].ToString());
                            subnode.Name = row["IdPatrEcon"].ToString().Trim() + ";G;" + row["TipoConto"].ToString().Trim().PadRight(2, ' ') + "@" + row["Gruppo"].ToString().Trim();
                            subnode.ForeColor = System.Drawing.Color.Blue;
                            node.Nodes.Add(subnode);
                        }
                        else
                        {
                            // When no root exists for the type, the gruppo node goes at the top
                            // level with the default color.
                            node = new TreeNode(row["TipoConto"].ToString().Trim().PadRight(2, ' ') + row["Gruppo"].ToString().Trim() + " - " + row["Descrizione"].ToString());
                            node.Name = row["IdPatrEcon"].ToString().Trim() + ";G;" + row["TipoConto"].ToString().Trim().PadRight(2, ' ') + "@" + row["Gruppo"].ToString().Trim();
                            treeViewPconti.Nodes.Add(node);
                        }
                    }

                    // Conto rows have Conto set and Sottoconto null, and their parent key is the
                    // padded type plus "@gruppo".
                    if (row["Conto"] != System.DBNull.Value && row["Sottoconto"] == System.DBNull.Value)
                    {
                        node = Searchnode(row["TipoConto"].ToString().Trim().PadRight(2, ' ') + "@" + row["Gruppo"].ToString().Trim(), treeViewPconti);
                        if (node != null)
                        {
                            subnode = new TreeNode(row["TipoConto"].ToString().Trim().PadRight(2, ' ') + row["Gruppo"].ToString().Trim() + row["Conto"].ToString().Trim() + " - " + row["Descrizione"].ToString());
                            subnode.Name = row["IdPatrEcon"].ToString().Trim() + ";C;" + row["TipoConto"].ToString().Trim().PadRight(2, ' ') + "@" + row["Gruppo"].ToString().Trim() + "@" + row["Conto"].ToString().Trim();
                            subnode.ForeColor = System.Drawing.Color.DarkViolet;
                            node.Nodes.Add(subnode);
                        }
                        else
                        {
                            // When the parent gruppo is not found, the conto node is added at the
                            // top level without a color.
                            node = new TreeNode(row["TipoConto"].ToString().Trim().PadRight(2, ' ') + row["Gruppo"].ToString().Trim() + row["Conto"].ToString().Trim() + " - " + row["Descrizione"].ToString());
                            node.Name = row["IdPatrEcon"].ToString().Trim() + ";C;" + row["TipoConto"].ToString().Trim().PadRight(2, ' ') + "@" + row["Gruppo"].ToString().Trim() + "@" + row["Conto"].ToString().Trim();
                            treeViewPconti.Nodes.Add(node);
                        }
                    }

                    // Sottoconto rows look up their parent by the padded type plus
                    // "@gruppo@conto". No color is set on them.
                    if (row["Sottoconto"] != System.DBNull.Value)
                    {
                        node = Searchnode(row["TipoConto"].ToString().Trim().PadRight(2, ' ') + "@" + row["Gruppo"].ToString().Trim() + "@" + row["Conto"].ToString().Trim(), treeViewPconti);
                        if (node != null)
                        {
                            subnode = new TreeNode(row["TipoConto"].ToString().Trim().PadRight(2, ' ') + row["Gruppo"].ToString().Trim() + row["Conto"].ToString().Trim() + row["SottoConto"].ToString().Trim() + " - " + row["Descrizione"].ToString());
                            subnode.Name = row["IdPatrEcon"].ToString().Trim() + ";S;" + row["TipoConto"].ToString().Trim().PadRight(2, ' ') + "@" + row["Gruppo"].ToString().Trim() + "@" + row["Conto"].ToString().Trim() + "@" + row["SottoConto"].ToString().Trim();
                            node.Nodes.Add(subnode);
                        }
                        else
                        {
                            // When the parent conto is not found, the sottoconto node is added at
                            // the top level.
                            node = new TreeNode(row["TipoConto"].ToString().Trim().PadRight(2, ' ') + row["Gruppo"].ToString().Trim() + row["Conto"].ToString().Trim() + row["SottoConto"].ToString().Trim() + " - " + row["Descrizione"].ToString());
                            node.Name = row["IdPatrEcon"].ToString().Trim() + ";S;" + row["TipoConto"].ToString().Trim().PadRight(2, ' ') + "@" + row["Gruppo"].ToString().Trim() + "@" + row["Conto"].ToString().Trim() + "@" + row["SottoConto"].ToString().Trim();
                            treeViewPconti.Nodes.Add(node);
                        }
                    }
                }

                // Makes sure the ER, AR and PR roots exist even when no row has those types. These
                // roots get Id 0, as in "0;M;ER". The codes are already two characters long, so
                // they match the padded keys without extra spaces.
                node = Searchnode("ER", treeViewPconti);
                if (node == null)
                {
                    node = new TreeNode("ER - ECONOMICO RICLASSIFICATO");
                    node.Name = "0;M;ER";
                    node.ForeColor = System.Drawing.Color.Coral;
                    treeViewPconti.Nodes.Add(node);
                }
                node = Searchnode("AR", treeViewPconti);
                if (node == null)
                {
                    node = new TreeNode("AR - ATTIVO RICLASSIFICATO");
                    node.Name = "0;M;AR";
                    node.ForeColor = System.Drawing.Color.Coral;
                    treeViewPconti.Nodes.Add(node);
                }
                node = Searchnode("PR", treeViewPconti);
                if (node == null)
                { 
                    node = new TreeNode("PR - PASSIVO RICLASSIFICATO");
                    node.Name = "0;M;PR";
                    node.ForeColor = System.Drawing.Color.Coral;
                    treeViewPconti.Nodes.Add(node);
                }
                return treeViewPconti;
            }
            catch (System.Exception y)
            {
                // Any exception is rethrown as a plain Exception carrying only the message, so the
                // original exception type and stack trace do not reach the caller.
                throw new Exception(y.Message);
            }

        }

        /// <summary>
        /// Depth-first search over up to four levels (roots, children, grandchildren,
        /// great-grandchildren), comparing the third ';'-separated field of each Name with
        /// nodetext. The first match wins. Every Name needs at least two ';' or Split()[2] throws
        /// IndexOutOfRangeException; every name built by generateTreenode has them, and four levels
        /// cover M &gt; G &gt; C &gt; S.
        /// </summary>
        private TreeNode Searchnode(string nodetext, TreeView trv)
        {
            foreach (TreeNode node in trv.Nodes)
            {

                if (node.Name.Split(';')[2] == nodetext)
                {
                    return node;
                }

                foreach (TreeNode childnode in node.Nodes)
                {
                    if (childnode.Name.Split(';')[2] == nodetext)
                    {
                        return childnode;
                    }
                    foreach (TreeNode subchildnode in childnode.Nodes)
                    {

                        if (subchildnode.Name.Split(';')[2] == nodetext)
                        {
                            return subchildnode;
                        }

                        foreach (TreeNode subsubchildnode in subchildnode.Nodes)
                        {

                            if (subsubchildnode.Name.Split(';')[2] == nodetext)
                            {
                                return subsubchildnode;
                            }
                        }
                    }
                }

            }
            // Null tells generateTreenode to create a new type root or to place the node at the
            // top level.
            return null;
        }
    }
}
