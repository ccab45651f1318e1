/*
 * Checks a person's form data, held in a Hashtable keyed by lower-case field names, and turns it
 * into XML documents that describe insert, update and delete operations on the person, contact and
 * address tables. It also supplies the column list for the person grid. The two validators stop at
 * the first field that fails and report it through out parameters instead of throwing. The XML
 * generators do no validation of their own: they read the same keys, and the insert and update
 * also walk the address DataGridView stored in the Hashtable. Elements named table1, table2 and so
 * on each hold one operation, and later elements refer to table1's generated key by that name.
 * Every method that returns bool catches any exception and turns it into false, with the exception
 * text as message.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Linq;

namespace DataEntityThier
{
    /// <summary>
    /// Each method takes the record as a Hashtable argument. The class fields are only the two
    /// helper objects created with the instance.
    /// </summary>
    public class AnagraficaPersona
    {
        /// <summary>
        /// util supplies the date check, the tax-code check and the normalize call that most
        /// generated values pass through. Esercizio, the literal autogenerate markers and the
        /// mIdAnagrafica key values go into the XML as they are.
        /// </summary>
        private UtilitiesSupport util = new UtilitiesSupport();
        private Algorithms algol = new Algorithms();
          
        /// <summary>
        /// Returns true, with empty message and focusname, only when every check passes. The checks
        /// run in a fixed order and the first failure sets message and focusname, so reordering the
        /// ifs changes which error is reported when several fields are wrong. For example, a
        /// natural person with both cognome and nome empty gets only the Cognome message. warning
        /// is false on every path except the tax-code verification.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname,out bool warning)
        {
            // An absent key makes the Hashtable indexer return null, and the ToString call that
            // follows then throws. The catch below turns that into a false result.
            try
            {
                // Only the value "1" selects the natural-person rules. Any other value, including
                // an empty one, falls to the company branch, which requires only denominazioneana.
                if (item["sepersonafisica"].ToString()=="1")
                {
                    // Trim makes a whitespace-only surname count as empty. The same holds for
                    // every other Trim-based emptiness check in this method.
                    if(item["cognome"].ToString().Trim()=="")
                    {
                        message = "Valorizzare il campo Cognome";
                        // focusname repeats the Hashtable key that was just checked.
                        focusname = "cognome";
                        warning = false;
                        return false;
                    }
                    if(item["nome"].ToString().Trim()=="")
                    {
                        message = "Valorizzare il campo Nome";
                        focusname = "nome";
                        warning = false;
                        return false;
                    }
                    // A natural person's tax code must be exactly 16 characters. The length is
                    // taken before trimming, so surrounding spaces count toward the 16.
                    if(item["codicefiscale"].ToString().Trim()=="" | !(item["codicefiscale"].ToString().Length==16))
                    {
                        // Reached for an empty value or any untrimmed length other than 16. For
                        // example "ABCDEFGHIJKLMNOP " with a trailing space has 17 characters and
                        // stops here. The message asks to fill the field even when it is filled
                        // but has the wrong length.
                        message = "Valorizzare il campo Codice Fiscale";
                        focusname = "codicefiscale";
                        warning = false;
                        return false;
                    }
                    // Only emptiness is checked here. No value other than M or F is rejected, and
                    // focusname is empty because no single control is named.
                    if(item["sesso"].ToString()=="")
                    {
                        message = "Specificare il sesso (M/F)";
                        focusname = "";
                        warning = false;
                        return false;
                    }
                    // The second argument to IsDate is passed as true. The error text treats a
                    // failure as the birth date not being filled.
                    if (!util.IsDate(item["datanascita"].ToString(), true))
                    {
                        message = "Valorizzare il campo Data di Nascita";
                        focusname = "datanascita";
                        warning = false;
                        return false;
                    }
                    // The three birthplace fields are each required on their own. Nothing here
                    // checks that the province or the Belfiore code agrees with the comune.
                    if(item["comunenascita"].ToString().Trim()=="")
                    {
                        message = "Valorizzare il campo Comune di Nascita";
                        focusname = "comunenascita";
                        warning = false;
                        return false;
                    }
                    if (item["provincianascita"].ToString().Trim() == "")
                    {
                        message = "Valorizzare il campo Provincia di Nascita";
                        focusname = "provincianascita";
                        warning = false;
                        return false;
                    }
                    if (item["belfiorenascita"].ToString().Trim() == "")
                    {
                        message = "Valorizzare il campo Belfiore nascita";
                        focusname = "belfiorenascita";
                        warning = false;
                        return false;
                    }
                    // This check runs last, after every mandatory field for a natural person is
                    // filled. When it fails, the result is false but warning is true, so the
                    // caller can tell an unverified tax code apart from a blocking error.
                    if (!util.CheckCodiceFiscale(item["codicefiscale"].ToString()))
                    {
                        message = "Codice Fiscale non validato ma accettato, il sistema non può verificare la correttezza";
                        focusname = "codicefiscale";
                        warning = true;
                        return false;
                    }
                }
                else
                {
                    // The company branch never looks at surname, name, sex, birth date or
                    // birthplace, so those fields may be blank for a non-natural person.
                    if (item["denominazioneana"].ToString().Trim() == "")
                    {
                        // The message names no field. focusname is the only pointer to
                        // denominazioneana.
                        message = "Valorizzare il campo";
                        focusname = "denominazioneana";
                        warning = false;
                        return false;
                    }
                    // For a non-natural person the tax code is optional. When filled, it must be
                    // 11 or 16 characters long. Nothing else about it is checked here.
                    if (item["codicefiscale"].ToString().Trim() != "")
                    {
                        // Lengths are taken on the untrimmed text. "ABCDEFGHIJK " has 12
                        // characters and is rejected, although trimmed it would be 11.
                        if (item["codicefiscale"].ToString().Length!=11 && item["codicefiscale"].ToString().Length != 16)
                        {
                            message = "Valorizzare il campo Codice Fiscale";
                            focusname = "codicefiscale";
                            warning = false;
                            return false;
                        }
                    }
                    
                }
                // An address is accepted as soon as it contains "@" anywhere. An empty email or
                // pec passes, because both are optional.
                if(item["email"].ToString().Trim()!="" & item["email"].ToString().IndexOf("@")==-1)
                {
                    // The email and pec checks run in both branches, after the branch-specific
                    // ones, so they are reported only when everything above has passed.
                    // "name.example" stops here, while "a@" passes because it contains "@".
                    message = "Valorizzare correttamente il campo";
                    focusname = "email";
                    warning = false;
                    return false;
                }
                if (item["pec"].ToString().Trim() != "" & item["pec"].ToString().IndexOf("@") == -1)
                {
                    message = "Valorizzare correttamente il campo";
                    focusname = "pec";
                    warning = false;
                    return false;
                }
                // C# requires every out parameter to be assigned before each return, which is why
                // each exit path sets all three.
                message = "";
                focusname = "";
                warning = false;
                return true;
            }
            catch (Exception ex)
            {
                // Focus goes to codicefiscale whichever field raised the exception, and warning
                // stays false.
                message = ex.Message;
                focusname = "codicefiscale";
                warning = false;
                return false;
            }
        }

        /// <summary>
        /// Builds the insert document for a new person, its contact row and one address element per
        /// filled grid row. Returning true means only that the document was built, not that the
        /// data is valid. On any exception, including a dataGridindirizzi value that is absent or
        /// not a DataGridView, xsql is null and message holds the exception text.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            // In table1 the values attribute names twelve columns in the same order as the twelve
            // itemvalue children, so a new person field needs an entry in both places. IdEnte and
            // Esercizio come from GlobalEnvironment rather than the Hashtable, so the record takes
            // the entity and year selected when this runs. The contact element uses auto none and
            // takes IdAnagraficaCnt from table1 through the autogenerate marker, so the person and
            // its contact row share one id.
            try
            {
                // The document is a list of tableN elements under "row", each naming a table, an
                // action and its key. "values" lists the insert columns for the person.
                // DataNascita is normalized as "datenull" but declared with type int32.
                xsql = new XDocument(new XElement("row",
                                               new XElement("table1",
                                               new XAttribute("name", "AnagraFicaPersona"),
                                               new XAttribute("action", "insert"),
                                               new XAttribute("primarykeyname", "IdAnagrafica"),
                                               new XAttribute("primarykeytype", "int32"),
                                               new XAttribute("auto", "yes"),
                                               new XAttribute("values", "([Cognome],[Nome],[DenominazioneAna],[SepersonaFisica],[CodiceFiscale],[Sesso],[DataNascita],[ComuneNascita],[ProvinciaNascita],[BelfioreNascita],[IdEnte],[Esercizio])"),
                                               new XElement("itemvalue", new XAttribute("itemname", "Cognome"),
                                                                          new XAttribute("value", util.normalize(item["cognome"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "Nome"),
                                                                          new XAttribute("value", util.normalize(item["nome"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "DenominazioneAna"),
                                                                          new XAttribute("value", util.normalize(item["denominazioneana"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "sepersonafisica"),
                                                                          new XAttribute("value", util.normalize(item["sepersonafisica"].ToString(), "bit")),
                                                                          new XAttribute("type", "bit")),
                                                new XElement("itemvalue", new XAttribute("itemname", "CodiceFiscale"),
                                                                          new XAttribute("value", util.normalize(item["codicefiscale"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "Sesso"),
                                                                          new XAttribute("value", util.normalize(item["sesso"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "DataNascita"),
                                                                          new XAttribute("value", util.normalize(item["datanascita"].ToString(), "datenull")),
                                                                          new XAttribute("type", "int32")),
                                               new XElement("itemvalue", new XAttribute("itemname", "ComuneNascita"),
                                                                          new XAttribute("value", util.normalize(item["comunenascita"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "ProvinciaNascita"),
                                                                          new XAttribute("value", util.normalize(item["provincianascita"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "BelfioreNascita"),
                                                                          new XAttribute("value", util.normalize(item["belfiorenascita"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                                new XElement("itemvalue", new XAttribute("itemname", "IdEnte"),
                                                                          new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")),
                                                                          new XAttribute("type", "int32")),
                                               new XElement("itemvalue", new XAttribute("itemname", "Esercizio"),
                                                                          new XAttribute("value", GlobalEnvironment.EsercizioSelezionato),
                                                                          new XAttribute("type", "int32"))
                                               ),
                                            new XElement("table2",
                                               new XAttribute("name", "Contatti"),
                                               new XAttribute("action", "insert"),
                                               new XAttribute("primarykeyname", "IdAnagraficaCnt"),
                                               new XAttribute("primarykeytype", "int32"),
                                               new XAttribute("auto", "none"),
                                               new XAttribute("values", ""),
                                               new XElement("itemvalue", new XAttribute("itemname", "IdAnagraficaCnt"),
                                                                          new XAttribute("value", "autogenerate"),
                                                                          new XAttribute("type", "int32"),
                                                                          new XAttribute("table", "table1")),
                                                new XElement("itemvalue", new XAttribute("itemname", "email"),
                                                                          new XAttribute("value", util.normalize(item["email"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                                new XElement("itemvalue", new XAttribute("itemname", "pec"),
                                                                          new XAttribute("value", util.normalize(item["pec"].ToString(), "string")),
                                                                          new XAttribute("type", "string"))
                                               ))
                                        );
                // tabpri is the root element, so each address element is appended after table1 and
                // table2 and never precedes them.
                XElement tabpri = xsql.Element("row");
                // The Hashtable carries the grid control itself under dataGridindirizzi, not a
                // copy of its data. Every row in dg.Rows except the new-row placeholder is emitted, so an empty grid produces no
                // address elements.
                DataGridView dg = (DataGridView)item["dataGridindirizzi"];
                // Rows are visited in index order, so the address elements follow the grid order.
                foreach (DataGridViewRow dr in dg.Rows)
                {
                    if (dr.IsNewRow) continue;
                    // Each address row becomes its own element, named table3, table4 and so on by
                    // grid row index. table1 and table2 already hold the person and the contacts,
                    // so grid row 0 maps to table3. The name must be unique within "row" because
                    // the next statement finds the element again by that name.
                    tabpri.Add(new XElement("table" + (3 + dr.Index),
                                                   new XAttribute("name", "Indirizzi"),
                                                   new XAttribute("action", "insert"),
                                                   new XAttribute("primarykeyname", "Progressivo"),
                                                   new XAttribute("primarykeytype", "int32"),
                                                   new XAttribute("auto", "yes"),
                                                   new XAttribute("values", "")));
                    // A grid with two filled rows at indexes 0 and 1 yields table3 and table4. The
                    // new-row placeholder is the last row of a DataGridView, so skipping it leaves
                    // no gap in the numbering.
                    XElement tabsec = xsql.Element("row").Element("table" + (3 + dr.Index));
                    // Cells holds one cell for each grid column, visible or not, so hidden columns
                    // are sent too, and each column's Name becomes the itemname verbatim.
                    // Convert.ToString returns an empty string for a null cell value, so empty
                    // cells reach normalize as "".
                    foreach(DataGridViewCell dc in dr.Cells)
                    {
                        // Progressivo is left out because the address insert declares it as the
                        // generated key ("auto" yes). Every other grid column is sent as a string
                        // item named after the column.
                        if(dg.Columns[dc.ColumnIndex].Name!="Progressivo")
                        {
                            // The value "autogenerate" with table="table1" ties this address to
                            // the key that the table1 insert generates ("auto" yes). The person
                            // element must therefore stay ahead of every address element in the
                            // document.
                            if (dg.Columns[dc.ColumnIndex].Name == "IdAnagrafica")
                                tabsec.Add(new XElement("itemvalue", new XAttribute("itemname", "IdAnagrafica"),
                                                                          new XAttribute("value", "autogenerate"),
                                                                          new XAttribute("type", "int32"),
                                                                          new XAttribute("table", "table1")));
                            else
                                tabsec.Add(new XElement("itemvalue", new XAttribute("itemname", dg.Columns[dc.ColumnIndex].Name),
                                                                          new XAttribute("value", util.normalize(Convert.ToString(dc.Value), "string")),
                                                                          new XAttribute("type", "string")));                                               
                        }
                   
                    }
                }
               
                  
                 
                // On success message is set to the empty string. An empty message, together with
                // true, is how success is reported.
                message = ""; 
             
                
              
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                // xsql is set to null, so the document can be used only after checking the
                // returned bool.
                xsql = null;
                
                return false;
            }


        }

        /// <summary>
        /// Builds the update document for an existing person whose id is read from
        /// item["mIdAnagrafica"]. The person row is updated field by field, while contacts and
        /// addresses are replaced. Hashtable keys and the grid are read as in generaXmlInsert, and
        /// failure gives the same result: false, null xsql and the exception text.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item,DataRow drp, out XDocument xsql, out string message)
        {
            // table1 carries ten itemvalue elements and sends no IdEnte or Esercizio, so the
            // update supplies no new values for them. Every update and delete element here carries
            // nkeyaggiuntive set to 0, which no insert element has. The re-inserted contact row
            // gets mIdAnagrafica as its explicit key, because no new person key is generated. That
            // id fills every primarykeyvalue, so an absent mIdAnagrafica key throws before any
            // element exists.
            try
            {
                // An update does not patch contacts and addresses in place. It deletes the contact
                // row (table2) and inserts it again (table3), then deletes every address of the
                // person (table4) and re-adds the grid rows from table5 on. The delete must come
                // before the insert with the same key.
                xsql = new XDocument(new XElement("row",
                                               new XElement("table1",
                                               new XAttribute("name", "AnagraFicaPersona"),
                                               new XAttribute("action", "update"),
                                               new XAttribute("nkeyaggiuntive", "0"),
                                               new XAttribute("primarykeyname", "IdAnagrafica"),
                                               new XAttribute("primarykeyvalue",item["mIdAnagrafica"].ToString()),
                                               new XAttribute("primarykeytype", "int32"),
                                               new XAttribute("values", ""),
                                               new XElement("itemvalue", new XAttribute("itemname", "Cognome"),
                                                                          new XAttribute("value", util.normalize(item["cognome"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "Nome"),
                                                                          new XAttribute("value", util.normalize(item["nome"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "DenominazioneAna"),
                                                                          new XAttribute("value", util.normalize(item["denominazioneana"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "sepersonafisica"),
                                                                          new XAttribute("value", util.normalize(item["sepersonafisica"].ToString(), "bit")),
                                                                          new XAttribute("type", "bit")),
                                                new XElement("itemvalue", new XAttribute("itemname", "CodiceFiscale"),
                                                                          new XAttribute("value", util.normalize(item["codicefiscale"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "Sesso"),
                                                                          new XAttribute("value", util.normalize(item["sesso"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "DataNascita"),
                                                                          new XAttribute("value", util.normalize(item["datanascita"].ToString(), "datenull")),
                                                                          new XAttribute("type", "int32")),
                                               new XElement("itemvalue", new XAttribute("itemname", "ComuneNascita"),
                                                                          new XAttribute("value", util.normalize(item["comunenascita"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "ProvinciaNascita"),
                                                                          new XAttribute("value", util.normalize(item["provincianascita"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                               new XElement("itemvalue", new XAttribute("itemname", "BelfioreNascita"),
                                                                          new XAttribute("value", util.normalize(item["belfiorenascita"].ToString(), "string")),
                                                                          new XAttribute("type", "string"))
                                               ),
                                            new XElement("table2",
                                               new XAttribute("name", "Contatti"),
                                               new XAttribute("action", "delete"),
                                               new XAttribute("nkeyaggiuntive", "0"),
                                               new XAttribute("primarykeyname", "IdAnagraficaCnt"),
                                               new XAttribute("primarykeytype", "int32"),
                                               new XAttribute("primarykeyvalue", item["mIdAnagrafica"].ToString())),
                                            new XElement("table3",
                                               new XAttribute("name", "Contatti"),
                                               new XAttribute("action", "insert"),
                                               new XAttribute("primarykeyname", "IdAnagraficaCnt"),
                                               new XAttribute("primarykeytype", "int32"),
                                               new XAttribute("auto", "none"),
                                               new XAttribute("values", ""),
                                               new XElement("itemvalue", new XAttribute("itemname", "IdAnagraficaCnt"),
                                                                          new XAttribute("value", item["mIdAnagrafica"].ToString()),
                                                                          new XAttribute("type", "int32")),
                                                new XElement("itemvalue", new XAttribute("itemname", "email"),
                                                                          new XAttribute("value", util.normalize(item["email"].ToString(), "string")),
                                                                          new XAttribute("type", "string")),
                                                new XElement("itemvalue", new XAttribute("itemname", "pec"),
                                                                          new XAttribute("value", util.normalize(item["pec"].ToString(), "string")),
                                                                          new XAttribute("type", "string"))
                                               ),
                                             new XElement("table4",
                                               new XAttribute("name", "Indirizzi"),
                                               new XAttribute("action", "delete"),
                                               new XAttribute("nkeyaggiuntive", "0"),
                                               new XAttribute("primarykeyname", "IdAnagrafica"),
                                               new XAttribute("primarykeytype", "int32"),
                                               new XAttribute("primarykeyvalue", item["mIdAnagrafica"].ToString()))
                                        ));
       
                XElement tabpri = xsql.Element("row");
                // This is the same cast as in the insert. An absent or non-grid value makes the
                // method return false.
                DataGridView dg = (DataGridView)item["dataGridindirizzi"];
                foreach (DataGridViewRow dr in dg.Rows)
                {
                    // The new-row placeholder is skipped so that its empty cells are not sent as
                    // an address.
                    if (dr.IsNewRow) continue;
                    // Numbering starts at 5 because table1 through table4 are taken above. Grid
                    // row 0 becomes table5.
                    tabpri.Add(new XElement("table" + (5 + dr.Index),
                                                   new XAttribute("name", "Indirizzi"),
                                                   new XAttribute("action", "insert"),
                                                   new XAttribute("primarykeyname", "Progressivo"),
                                                   new XAttribute("primarykeytype", "int32"),
                                                   new XAttribute("auto", "yes"),
                                                   new XAttribute("values", "")));
                    // Three filled rows at indexes 0, 1 and 2 become table5, table6 and table7.
                    // All of them come after the table4 delete that clears the person's addresses.
                    XElement tabsec = xsql.Element("row").Element("table" + (5 + dr.Index));
                    foreach (DataGridViewCell dc in dr.Cells)
                    {
                        // The grid's Progressivo values are never sent, so re-added addresses do
                        // not carry their earlier Progressivo numbers with them.
                        if (dg.Columns[dc.ColumnIndex].Name != "Progressivo")
                        {
                            // Unlike the insert, the update already knows the person id, so it
                            // writes mIdAnagrafica directly instead of "autogenerate".
                            if (dg.Columns[dc.ColumnIndex].Name == "IdAnagrafica")
                                tabsec.Add(new XElement("itemvalue", new XAttribute("itemname", "IdAnagrafica"),
                                                                          new XAttribute("value", item["mIdAnagrafica"].ToString()),
                                                                          new XAttribute("type", "int32")));
                            else
                                tabsec.Add(new XElement("itemvalue", new XAttribute("itemname", dg.Columns[dc.ColumnIndex].Name),
                                                                          new XAttribute("value", util.normalize(Convert.ToString(dc.Value), "string")),
                                                                          new XAttribute("type", "string")));
                        }

                    }
                }



                message = "";



                return true;
            }
            catch (Exception ex)
            {
                // On failure the partly built document is dropped and xsql is null.
                message = ex.Message;
                xsql = null;

                return false;
            }


        }

        /// <summary>
        /// Builds the delete document for one person from item["mIdAnagrafica"] alone. No other key
        /// and no grid is read, so a Hashtable holding only that id is enough.
        /// </summary>
        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            // All three elements use the same id value. Contacts are matched on IdAnagraficaCnt,
            // while addresses and the person are matched on IdAnagrafica, so every address of the
            // person is targeted by one element.
            try
            {
                // The delete runs children first: contacts, then addresses, then the person.
                // Addresses and contacts refer to IdAnagrafica, so the person row goes last.
                // Numbering starts at table2 and no table1 is written.
                xsql = new XDocument(new XElement("row",
                                               new XElement("table2",
                                               new XAttribute("name", "Contatti"),
                                               new XAttribute("action", "delete"),
                                               new XAttribute("nkeyaggiuntive", "0"),
                                               new XAttribute("primarykeyname", "IdAnagraficaCnt"),
                                               new XAttribute("primarykeytype", "int32"),
                                               new XAttribute("primarykeyvalue",item["mIdAnagrafica"].ToString())),
                                            new XElement("table3",
                                               new XAttribute("name", "Indirizzi"),
                                               new XAttribute("action", "delete"),
                                               new XAttribute("nkeyaggiuntive", "0"),
                                               new XAttribute("primarykeyname", "IdAnagrafica"),
                                               new XAttribute("primarykeytype", "int32"),
                                               new XAttribute("primarykeyvalue", item["mIdAnagrafica"].ToString())),  
                                             new XElement("table4",
                                               new XAttribute("name", "AnagraFicaPersona"),
                                               new XAttribute("action", "delete"),
                                               new XAttribute("nkeyaggiuntive", "0"),
                                               new XAttribute("primarykeyname", "IdAnagrafica"),
                                               new XAttribute("primarykeytype", "int32"),
                                               new XAttribute("primarykeyvalue", item["mIdAnagrafica"].ToString()))
                                        ));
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
        /// Returns a new generaQuery describing the person grid. Each call builds its own instance,
        /// so changing the returned object does not affect later calls.
        /// </summary>
        public generaQuery generaQueryGrid(string tabella)
        {
            generaQuery gq = new generaQuery();
            // SePersonaFisica is shown as SI for any non-zero bit and NO otherwise.
            // DenominazioneAna is aliased to Denominazione for the grid header.
            gq.itemName = "IdAnagrafica, Cognome, Nome, DenominazioneAna As Denominazione, Case When SePersonaFisica <> 0 Then 'SI' Else 'NO' End As SePersonaFisica, CodiceFiscale, Sesso, DataNascita, ComuneNascita, ProvinciaNascita, BelfioreNascita";
            // Only person columns are listed, so the grid shows no contact or address data and no
            // IdEnte or Esercizio.
            gq.tableName = "AnagraficaPersona";
            // With no filter and no order, the grid lists every row of AnagraficaPersona across
            // all entities and years.
            gq.whereCond = "";
            gq.orderBy = "";            
            return gq;
        }

        /// <summary>
        /// These are the checks on a single address row before it enters the grid. The checks stop
        /// at the first field that fails, and focusname names the control to select.
        /// </summary>
        public bool controlloDatiTab(Hashtable item, out string message, out string focusname, out bool warning)
        {
            // As in controlloDati, an absent key makes ToString throw, and the catch below handles
            // it.
            try
            {
                if (item["denominazione"].ToString().Trim() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "denominazione";
                    warning = false;
                    return false;
                }
                // "00000" counts as empty, since the control presumably shows a masked default.
                // The comparison is made on the untrimmed text.
                if (item["cap"].ToString().Trim() == "" | item["cap"].ToString()=="00000")
                {
                    // Reached for an empty or whitespace-only value or the exact text "00000".
                    // "0000" passes this check and is caught by the length check below.
                    message = "Valorizzare il campo";
                    focusname = "cap";
                    warning = false;
                    return false;
                }
                // Only a postal code shorter than 5 characters is rejected here. A longer value
                // passes this check.
                if (item["cap"].ToString().Trim().Length <5)
                {
                    // Reached for values such as "123" or " 1234 ", which trim to fewer than five
                    // characters.
                    message = "Il CAP deve essere di 5 caratteri";
                    focusname = "cap";
                    warning = false;
                    return false;
                }
                // The comune, provincia and codicebelfiore checks each test only for emptiness, in
                // that order.
                if (item["comune"].ToString().Trim() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "comune";
                    warning = false;
                    return false;
                }
                if (item["provincia"].ToString().Trim() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "provincia";
                    warning = false;
                    return false;
                }
                if (item["codicebelfiore"].ToString().Trim() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "codicebelfiore";
                    warning = false;
                    return false;
                }
              
                // warning is false on every path of this method.
                message = "";
                focusname = "";
                warning = false;
              
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                // Focus goes to denominazione whichever field raised the exception.
                focusname = "denominazione";
                warning = false;              
                return false;
            }
        }
    }
}
