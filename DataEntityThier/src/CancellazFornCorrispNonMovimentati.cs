/*
 * Builds an XML delete script for the suppliers/correspondents ticked in a grid, keeping only
 * those with no movements in the selected year and entity. generaXmlDelete walks the grid rows and
 * calls ConfermaNonMovimentato for each ticked row that has a personal-record id. That check
 * queries the database through DataInterface using the year and entity held in GlobalEnvironment.
 * Each accepted row adds four delete entries to a single "row" element, in a fixed order.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml.Linq;
using System.Windows.Forms;

namespace DataEntityThier
{
    public class CancellazFornCorrispNonMovimentati
    {
        UtilitiesSupport util = new UtilitiesSupport();
        DataInterface _dataInterface = new DataInterface();

        #region XmlGen Methods

        /// <summary>
        /// Returns true with the script in xsql, or false with xsql null and the exception text in
        /// message. Any failure lands in the catch, including a check error thrown by
        /// ConfermaNonMovimentato, a missing grid column, or a null cell value on which ToString is
        /// called. An empty grid, or one with nothing ticked, gives true and a "row" element with
        /// no children.
        /// </summary>
        public bool generaXmlDelete(Hashtable item, out XDocument xsql, out string message)
        {
            try
            {
                xsql = new XDocument(new XElement("row", ""));

                // Numbering runs across all rows and does not restart per row. The first accepted
                // row produces table1 to table4, and the second produces table5 to table8.
                int progr = 1;

                // All four variables point to the same "row" element. Every table entry therefore
                // becomes a sibling under it, in the order the Add calls run.
                XElement tabforncorrisp = xsql.Element("row");
                XElement tabcontatti = xsql.Element("row");
                XElement tabIndirizzi = xsql.Element("row");
                XElement tabAnag = xsql.Element("row");

                DataGridView dgvDettaglio = (DataGridView)item["DGVDettaglio"];

                foreach (DataGridViewRow dr in dgvDettaglio.Rows)
                {
                    // Convert.ToBoolean returns false for a null cell value, so rows whose
                    // checkbox was never set are skipped.
                    if (Convert.ToBoolean(dr.Cells["Elimina"].Value))
                    {
                        // The empty-string test runs first, so rows with no personal-record id are
                        // skipped without a database query.
                        if (dr.Cells["IdAnagraficaPersona"].Value.ToString() != "" && ConfermaNonMovimentato(dr.Cells["IdFornCorrisp"].Value.ToString()))
                        {
                            // Within each row the entries go FornitoriCorrispondenti, Contatti,
                            // Indirizzi, AnagraficaPersona. The supplier itself is keyed by
                            // IdFornCorrisp. The other three are keyed by the row's
                            // IdAnagraficaPersona value, under the key names IdAnagraficaCnt or
                            // IdAnagrafica.
                            tabforncorrisp.Add(new XElement("table" + progr.ToString(),
                                     new XAttribute("name", "FornitoriCorrispondenti"),
                                     new XAttribute("action", "delete"),
                                     new XAttribute("nkeyaggiuntive", "0"),
                                     new XAttribute("primarykeyname", "IdFornCorrisp"),
                                     new XAttribute("primarykeytype", "int32"),
                                     new XAttribute("primarykeyvalue", dr.Cells["IdFornCorrisp"].Value.ToString())));
                            progr++;

                            tabcontatti.Add(new XElement("table" + progr.ToString(),
                                     new XAttribute("name", "Contatti"),
                                     new XAttribute("action", "delete"),
                                     new XAttribute("nkeyaggiuntive", "0"),
                                     new XAttribute("primarykeyname", "IdAnagraficaCnt"),
                                     new XAttribute("primarykeytype", "int32"),
                                     new XAttribute("primarykeyvalue", dr.Cells["IdAnagraficaPersona"].Value.ToString()),
                                     new XAttribute("values", "")));
                            progr++;

                            tabIndirizzi.Add(new XElement("table" + progr.ToString(),
                                     new XAttribute("name", "Indirizzi"),
                                     new XAttribute("action", "delete"),
                                     new XAttribute("nkeyaggiuntive", "0"),
                                     new XAttribute("primarykeyname", "IdAnagrafica"),
                                     new XAttribute("primarykeytype", "int32"),
                                     new XAttribute("primarykeyvalue", dr.Cells["IdAnagraficaPersona"].Value.ToString()),
                                     new XAttribute("values", "")));
                            progr++;

                            tabAnag.Add(new XElement("table" + progr.ToString(),
                                     new XAttribute("name", "AnagraficaPersona"),
                                     new XAttribute("action", "delete"),
                                     new XAttribute("nkeyaggiuntive", "0"),
                                     new XAttribute("primarykeyname", "IdAnagrafica"),
                                     new XAttribute("primarykeytype", "int32"),
                                     new XAttribute("primarykeyvalue", dr.Cells["IdAnagraficaPersona"].Value.ToString()),
                                     new XAttribute("values", "")));
                            progr++;
                        }
                    }
                }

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
        /// Returns true only when ViewFornitoriCorrisp has a row for this id, year and entity that
        /// no AccertamentiImpegni entry of the same entity references. Only entries with detail
        /// lines in PianoContiEsercizioAccImp for the selected year count as references. If the id
        /// does not exist in the view for that year and entity, the result is false and the row is
        /// not deleted.
        /// </summary>
        private bool ConfermaNonMovimentato(string idFornCorrisp)
        {
            DataTable dtNonMov = new DataTable();

            try
            {
                // Convert.ToInt32 throws on a non-numeric id. IsNull maps a null IdFornCorrisp to
                // 0, so entries without a supplier never match a real id.
                string clausola = "Esercizio = " + GlobalEnvironment.EsercizioSelezionato +
                                  " And IdEnte = " + GlobalEnvironment.IdEnteSelezionato +
                                  " And Not Exists (Select * From AccertamentiImpegni " +
                                  "                 Where IdEnte = " + GlobalEnvironment.IdEnteSelezionato +
                                  "                   And ViewFornitoriCorrisp.IdFornCorrisp = IsNull(AccertamentiImpegni.IdFornCorrisp, 0) " +
                                  "                   And IdAccImp In(Select IdAccImp From DettaglioAccertamentiImpegni " +
                                  "                                   Inner Join PianoContiEsercizioAccImp " +
                                  "                                   On DettaglioAccertamentiImpegni.IdDettAccImp = PianoContiEsercizioAccImp.IdDettAccImp " +
                                  "                                   Where PianoContiEsercizioAccImp.Esercizio = " + GlobalEnvironment.EsercizioSelezionato + "))" +
                                  " And IdFornCorrisp = " + Convert.ToInt32(idFornCorrisp);
                dtNonMov = _dataInterface.returnData("IdFornCorrisp",
                                                     "ViewFornitoriCorrisp",
                                                     clausola,
                                                     "");

                if (dtNonMov.Rows.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception err)
            {
                // The exception is rewrapped with the id prepended. generaXmlDelete then catches
                // it and returns this combined text as its message.
                throw new Exception("Errore nel controllo se forn./corrisp. non movimentato (Id " + idFornCorrisp + ")" + Environment.NewLine +
                                    err.Message);
            }

        }
        #endregion

    }
}
