using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DataEntityThier
{
    /// <summary>
    /// Entity of the cash-availability screen (FrmGestioneDisponibilitàLiquide). Checks one
    /// movement before it is queued in the detail grid, and turns the queued movements into
    /// MovimentiFormePagamento rows: an opening balance ('I') is one row on the destination form,
    /// an off-ledger movement ('M', shown as 'E' by ViewRiepilogoFormePagamento) is a negative row
    /// on the source form and a positive row on the destination form.
    /// </summary>
    public class DisponibilitàLiquide
    {
        UtilitiesSupport util = new UtilitiesSupport();

        /// <summary>
        /// Checks the edit fields of one movement (keys are the control names of the form) and
        /// stops at the first failure with the message and the control to focus. warning is
        /// always false.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            warning = false;
            try
            {
                string tipo = item["cboTipoMovimento"].ToString();
                string formaDa = CodiceForma(item["cboFormaDa"]);
                string formaA = CodiceForma(item["cboFormaA"]);

                if (tipo == "I" && formaA == "")
                {
                    message = "Selezionare la forma di pagamento del saldo iniziale";
                    focusname = "cboFormaA";
                    return false;
                }
                if (tipo != "I" && formaDa == "" && formaA == "")
                {
                    message = "Selezionare almeno una forma di pagamento";
                    focusname = "cboFormaDa";
                    return false;
                }
                if (formaDa != "" && formaDa == formaA)
                {
                    message = "Le forme di pagamento di partenza e di arrivo devono essere diverse";
                    focusname = "cboFormaA";
                    return false;
                }
                if (!util.IsDate(item["datamovimento"].ToString(), true))
                {
                    message = "Data movimento errata";
                    focusname = "datamovimento";
                    return false;
                }
                // Il movimento appartiene all'esercizio del form
                if (Convert.ToDateTime(item["datamovimento"].ToString()).Year.ToString() != item["esercizio"].ToString().Trim())
                {
                    message = "La data del movimento non appartiene all'esercizio " + item["esercizio"].ToString();
                    focusname = "datamovimento";
                    return false;
                }
                if (item["causale"].ToString().Trim() == "")
                {
                    message = "Valorizzare la causale";
                    focusname = "causale";
                    return false;
                }
                if (util.RoundEuroRetZeroIfInvalid(item["importomovimento"].ToString()) <= 0)
                {
                    message = "L'importo del movimento deve essere maggiore di zero";
                    focusname = "importomovimento";
                    return false;
                }
                message = "";
                focusname = "";
                return true;
            }
            catch (Exception err)
            {
                message = err.Message;
                focusname = "";
                return false;
            }
        }

        /// <summary>
        /// Builds one insert per MovimentiFormePagamento row from the movements queued in
        /// item["DGVDettaglio"] (the detail grid). Fails with a message when nothing is queued.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            xsql = null;
            try
            {
                DataGridView dgv = (DataGridView)item["DGVDettaglio"];
                XElement row = new XElement("row");
                int n = 0;
                foreach (DataGridViewRow riga in dgv.Rows)
                {
                    if (riga.IsNewRow)
                        continue;
                    // Il tipo nella griglia e' la descrizione della combo
                    string tipo = riga.Cells["TipoMovimento"].Value.ToString() == "Saldo Iniziale" ? "I" : "M";
                    decimal importo = util.RoundEuro(riga.Cells["ImportoMovimento"].Value.ToString());
                    string data = Convert.ToDateTime(riga.Cells["DataMovimento"].Value).ToShortDateString();
                    string causale = riga.Cells["Causale"].Value.ToString();
                    string formaDa = CodiceForma(riga.Cells["CodiceDa"].Value);
                    string formaA = CodiceForma(riga.Cells["CodiceA"].Value);

                    if (tipo == "M" && formaDa != "")
                        row.Add(Movimento(++n, item, formaDa, tipo, data, causale, -importo));
                    if (formaA != "")
                        row.Add(Movimento(++n, item, formaA, tipo, data, causale, importo));
                }
                if (n == 0)
                {
                    message = "Nessun movimento da registrare";
                    return false;
                }
                xsql = new XDocument(row);
                message = "";
                return true;
            }
            catch (Exception err)
            {
                message = err.Message;
                return false;
            }
        }

        // Riga di MovimentiFormePagamento (insert posizionale, Id identity escluso)
        private XElement Movimento(int n, Hashtable item, string forma, string tipo, string data, string causale, decimal importo)
        {
            return new XElement("table" + n.ToString(),
                new XAttribute("name", "MovimentiFormePagamento"),
                new XAttribute("action", "insert"),
                new XAttribute("primarykeyname", "Id"),
                new XAttribute("primarykeytype", "int32"),
                new XAttribute("auto", "yes"),
                new XAttribute("values", ""),
                util.Colonna("IdFormePagamento", forma),
                util.Colonna("Esercizio", util.valoreParametro(item["esercizio"].ToString(), "int32")),
                util.Colonna("TipoMovimento", tipo),
                util.Colonna("DataMovimento", util.valoreParametro(data, "datenull")),
                util.Colonna("Causale", causale),
                util.Colonna("ImportoMovimento", importo),
                util.Colonna("IdEnte", util.valoreParametro(GlobalEnvironment.IdEnteSelezionato, "int32")));
        }

        // Codice della forma di pagamento dalla combo o dalla griglia: 0 o vuoto vuol dire nessuna
        private string CodiceForma(object valore)
        {
            string codice = valore == null || valore == DBNull.Value ? "" : valore.ToString().Trim();
            return codice == "0" ? "" : codice;
        }
    }
}
