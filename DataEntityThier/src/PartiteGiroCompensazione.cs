/*
 * Validates and builds persistence commands for records that pair a positive movement from
 * ReversaliMandati with a negative movement from ReversaliMandatiStorno in
 * ProvvedimentiCompensazionePartiteGiro. controlloDati reads the Competenza amount of each
 * selected movement through DataInterface and accepts the pair only when the two amounts cancel
 * out. The generaXml methods describe an insert, update or delete as a "row" document with one
 * "table1" element, whose values are formatted by UtilitiesSupport.normalize. generaQueryGrid
 * supplies the listing query, restricted to the exercise and entity selected in GlobalEnvironment.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml.Linq;
using System.Windows.Forms;
using DataAccessTier;

namespace DataEntityThier
{
    public class PartiteGiroCompensazione : ITable
    {
        /// <summary>
        /// Formats the hashtable values into the text written into the XML itemvalue attributes.
        /// </summary>
        UtilitiesSupport util = new UtilitiesSupport();
        Algorithms algol = new Algorithms();
        /// <summary>
        /// Source of the Competenza amounts read by controlloDati.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// Runs checks in order and stops at the first failure, reporting it through the out
        /// parameters instead of throwing; warning is false on every path.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            try
            {
                // A value of "0" in either combo counts as no selection. A missing key makes
                // ToString throw, and the catch below turns that into a false result with the
                // exception text.
                if (item["cboReversale"].ToString().Trim() == "0" || item["cboStornoReversale"].ToString().Trim()=="0")
                {
                    message = "Selezionare il movimento negativo e positivo a compensazione";
                    focusname = "cboStornoReversale";
                    warning = false;
                    return false;
                }

                // Only the first row of the join is read, so with several detail rows only the
                // first Competenza counts. With no rows, Rows[0] throws and the catch reports the
                // exception message, focused on cboStornoReversale.
                double importoreversale= Convert.ToDouble(_dataInterface.returnData("Competenza",
                                                             "Reversalimandati inner Join DettaglioReversaliMandati on ReversaliMandati.IdRevmand = DettaglioReversaliMandati.IdRevmand",
                                                             " ReversaliMandati.IdrevMand = " + Convert.ToInt32(item["cboReversale"].ToString()), "").Rows[0][0].ToString());
                double importostornoreversale = Convert.ToDouble(_dataInterface.returnData("Competenza",
                                                              "ReversalimandatiStorno inner Join DettaglioReversaliMandatiStorno on ReversaliMandatiStorno.IdRevmandStorno = DettaglioReversaliMandatiStorno.IdRevmandStorno",
                                                              " ReversalimandatiStorno.IdrevMandStorno = " + Convert.ToInt32(item["cboStornoReversale"].ToString()), "").Rows[0][0].ToString());

                // The amounts must be exact opposites compared as doubles: 150 and -150 pass,
                // while 150 and -100, or 150 and 150, fail.
                if (importoreversale != importostornoreversale*-1)
                {
                    message = "Gli importi dei movimenti selezionati sono diversi";
                    focusname = "cboStornoReversale";
                    warning = false;
                    return false;
                }

                message = "";
                focusname = "";
                warning = false;
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                focusname = "cboStornoReversale";
                warning = false;
                return false;
            }
        }

        /// <summary>
        /// Describes a new row whose Id is flagged auto; the values attribute lists the columns in
        /// the same order as the three itemvalue children.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                // DataProvvedimento is stamped with the current time when the XML is built, not
                // taken from the hashtable.
                xsql = new XDocument(new XElement("row",
            new XElement("table1", new XAttribute("name", "ProvvedimentiCompensazionePartiteGiro"),
                new XAttribute("action", "insert"),
                new XAttribute("primarykeyname", "Id"),
                new XAttribute("primarykeytype", "int32"),
                new XAttribute("auto", "yes"),
                new XAttribute("values", "([IdReversale],[IdreversaleStorno],[DataProvvedimento])"),
                new XElement("itemvalue", new XAttribute("itemname", "IdReversale"),
                    new XAttribute("value", util.normalize(item["cboReversale"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                    new XElement("itemvalue", new XAttribute("itemname", "IdreversaleStorno"),
                    new XAttribute("value", util.normalize(item["cboStornoReversale"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                new XElement("itemvalue", new XAttribute("itemname", "DataProvvedimento"),
                    new XAttribute("value", util.normalize(DateTime.Now.ToString(), "datetime")), new XAttribute("type", "string"))
                )));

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
        /// Targets the row whose key comes from item["mId"] and rewrites both movement ids. It also
        /// resets DataProvvedimento to the current time on every update.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow drp, out XDocument xsql, out string message)
        {
            try
            {


                xsql = new XDocument(new XElement("row",
            new XElement("table1", new XAttribute("name", "ProvvedimentiCompensazionePartiteGiro"), new XAttribute("action", "update"),
                new XAttribute("nkeyaggiuntive", "0"),
                new XAttribute("primarykeyname", "Id"),
                new XAttribute("primarykeyvalue", item["mId"].ToString()),
                new XAttribute("primarykeytype", "int32"), new XAttribute("values", ""),
                new XElement("itemvalue", new XAttribute("itemname", "IdReversale"),
                    new XAttribute("value", util.normalize(item["cboReversale"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                    new XElement("itemvalue", new XAttribute("itemname", "IdreversaleStorno"),
                    new XAttribute("value", util.normalize(item["cboStornoReversale"].ToString(), "int32ID")), new XAttribute("type", "int32")),
                new XElement("itemvalue", new XAttribute("itemname", "DataProvvedimento"),
                    new XAttribute("value", util.normalize(DateTime.Now.ToString(), "datetime")), new XAttribute("type", "string"))
                )));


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
        /// Only the key is sent; no itemvalue children are needed to remove the row identified by
        /// item["mId"].
        /// </summary>
        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {




                xsql = new XDocument(new XElement("row",
                        new XElement("table1", new XAttribute("name", "ProvvedimentiCompensazionePartiteGiro"),
                            new XAttribute("action", "delete"),
                            new XAttribute("nkeyaggiuntive", "0"),
                            new XAttribute("primarykeyname", "Id"),
                            new XAttribute("primarykeytype", "int32"),
                            new XAttribute("primarykeyvalue", item["mId"].ToString()))));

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
        /// Lists each provvedimento with the Numero of both movements. Because both joins are inner
        /// joins, a row appears only while both referenced movements still exist.
        /// </summary>
        public generaQuery generaQueryGrid(string tabella)
        {
            generaQuery qg = new generaQuery();
            qg.itemName = @"ProvvedimentiCompensazionePartiteGiro.Id, ReversaliMandatiStorno.Numero as NumReversaleNegativa, ReversaliMandati.Numero as NumReversalePositiva,DataProvvedimento as DataRegistrazione";
            qg.tableName = @"ProvvedimentiCompensazionePartiteGiro inner join ReversaliMandati on ProvvedimentiCompensazionePartiteGiro.IdReversale = ReversaliMandati.IdrevMand inner join ReversaliMandatiStorno on ProvvedimentiCompensazionePartiteGiro.IdReversaleStorno =ReversaliMandatiStorno.IdRevMandStorno";
            // The selected exercise and entity are concatenated straight into the condition text.
            qg.whereCond = @"ReversaliMandati.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " and ReversaliMandati.IdEnte = " + GlobalEnvironment.IdEnteSelezionato;
            qg.orderBy = "ReversaliMandati.Numero";
            return qg;
        }

        /// <summary>
        /// Checks denominazione, cap, comune, provincia and codicebelfiore in that order. It stops
        /// at the first failing field and names it in focusname.
        /// </summary>
        public bool controlloDatiTab(Hashtable item, out string message, out string focusname, out bool warning)
        {
            try
            {
                if (item["denominazione"].ToString().Trim() == "")
                {
                    message = "Valorizzare il campo";
                    focusname = "denominazione";
                    warning = false;
                    return false;
                }

                // The single | evaluates both operands, and "00000" is compared against the
                // untrimmed value, so an all-zero CAP counts as empty.
                if (item["cap"].ToString().Trim() == "" |item["cap"].ToString()=="00000")
                {
                    message = "Valorizzare il campo";
                    focusname = "cap";
                    warning = false;
                    return false;
                }

                // Only a minimum length is enforced after trimming: "1234" is rejected, while
                // "123456" passes this check.
                if (item["cap"].ToString().Trim().Length < 5)
                {
                    message = "Il CAP deve essere di 5 caratteri";
                    focusname = "cap";
                    warning = false;
                    return false;
                }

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

                message = "";
                focusname = "";
                warning = false;
                return true;
            }
            catch (Exception ex) { message = ex.Message; focusname = "denominazione"; warning = false; return false; }
        }

        /// <summary>
        /// Ignores both arguments and returns null.
        /// </summary>
        public System.Data.DataRow query(string azioni, string where)
        {
            return null;
        }
    }
}
