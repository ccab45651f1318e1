/*
 * Records an opening balance ("SALDO INIZIALE") for a payment form in the fiscal year after the
 * selected one, for the selected entity. It first asks DataInterface whether that next year
 * exists, has been opened and is not yet closed. If so, it builds an XML descriptor for an insert
 * into MovimentiFormePagamento. Otherwise, it builds a descriptor with an empty action and a
 * select on Id 0. Either descriptor is passed to ModifyTable. A false result and every other error
 * surface as one exception with a fixed prefix.
 */
using System;
using System.Xml.Linq;
using System.Data;

namespace DataEntityThier
{
    public class AllineamentoContabileEsercizi
    {
        /// <summary>
        /// Both helpers are created with each instance.
        /// </summary>
        private UtilitiesSupport util = new UtilitiesSupport();
        private DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// The movement type is fixed as I, the date is the moment of the call, and the target year
        /// is always GlobalEnvironment.EsercizioSelezionato plus one.
        /// </summary>
        public void AllineamentoDisponibilitàLiquide(Guid UserId,string IdFormePagamento, decimal Importo)
        {
            XDocument xmlDsPointer = null;
            string tipomovimento = "I";
            // This timestamp passes through ToString, so its text follows the current culture
            // before util.normalize handles it as datenull.
            DateTime dataoperazione = DateTime.Now;
            string causale = "SALDO INIZIALE";
            try
            {
                //controllo che l'esercizio successivo sia aperto e non chiuso
                DataTable DT = _dataInterface.returnData("Esercizio", "EsercizioContabile", "Esercizio = " + (GlobalEnvironment.EsercizioSelezionato + 1) + " And IdEnte = " + GlobalEnvironment.IdEnteSelezionato + " And Not DataApertura Is Null And DataChiusura Is Null", "");

                // The filter is built by string concatenation. With a selected year of 7, it asks
                // for Esercizio = 8, with DataApertura set and DataChiusura null.
                if (DT.Rows.Count != 0)
                {
                    // The values attribute lists the columns in the same order as the itemvalue
                    // elements that follow, and Id is declared as an auto int32 primary key.
                    xmlDsPointer = new XDocument(
                        new XElement("row",
                            new XElement("table1",
                                    new XAttribute("name", "MovimentiFormePagamento"),
                                    new XAttribute("action", "insert"),
                                    new XAttribute("primarykeyname", "Id"),
                                    new XAttribute("primarykeytype", "int32"),
                                    new XAttribute("auto", "yes"),
                                    new XAttribute("values", "([IdFormePagamento],[Esercizio],[TipoMovimento],[DataMovimento],[Causale],[ImportoMovimento],[IdEnte])"),
                                    new XElement("itemvalue",
                                    new XAttribute("itemname", "IdFormePagamento"),
                                    new XAttribute("value", util.normalize(IdFormePagamento, "stringID")),
                                    new XAttribute("type", "int32")),
                                    new XElement("itemvalue",
                                    new XAttribute("itemname", "Esercizio"),
                                    new XAttribute("value", (GlobalEnvironment.EsercizioSelezionato + 1)),
                                    new XAttribute("type", "int32")),
                                    new XElement("itemvalue",
                                    new XAttribute("itemname", "TipoMovimento"),
                                    new XAttribute("value", util.normalize(tipomovimento, "string")),
                                    new XAttribute("type", "string")),
                                    new XElement("itemvalue",
                                    new XAttribute("itemname", "DataMovimento"),
                                    new XAttribute("value", util.normalize(dataoperazione.ToString(), "datenull")),
                                    new XAttribute("type", "int32")),
                                    new XElement("itemvalue",
                                    new XAttribute("itemname", "Causale"),
                                    new XAttribute("value", util.normalize(causale, "string")),
                                    new XAttribute("type", "string")),
                                    new XElement("itemvalue",
                                    new XAttribute("itemname", "ImportoMovimento"),
                                    new XAttribute("value", util.normalize(Importo.ToString(), "float")),
                                    new XAttribute("type", "float")),
                                    new XElement("itemvalue",
                                    new XAttribute("itemname", "IdEnte"),
                                    new XAttribute("value", util.normalize(GlobalEnvironment.IdEnteSelezionato, "int32ID")),
                                    new XAttribute("type", "int32"))
                                )
                            ));
                }
                else 
                {
                    // When no open next year is found, no insert is built. ModifyTable still runs,
                    // with an empty action and a select that names only Id 0.
                    xmlDsPointer = new XDocument(
                       new XElement("row",
                           new XElement("table1",
                                   new XAttribute("name", "MovimentiFormePagamento"),
                                   new XAttribute("action", ""),
                                   new XAttribute("value", "Select * From MovimentiFormePagamento Where Id = 0")
                               )
                           ));

                }

                //salvo
                if (!_dataInterface.ModifyTable(xmlDsPointer, UserId, "AllineamentoDisponibilitàLiquide", false))
                {
                    // This exception is caught by the handler below, so the caller sees it with
                    // the "Errore allineamento disponibilità liquide: " prefix in front.
                    throw new Exception("Impossibile riservare l'ambiente per l'elaborazione");
                }
            }
            catch (Exception ex)
            {
                // Only the message is carried over; the original exception type and stack trace
                // are not kept.
                throw new Exception("Errore allineamento disponibilità liquide: " + ex.Message);
            }
        }
    }
}
