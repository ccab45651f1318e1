/*
 * Checks a storno entry described by a Hashtable of form values and turns it into an XML document
 * of numbered "tableN" elements, each naming a table and either a delete by key or a ready-made
 * update statement. controlloDati and controlloDatiTab check the form values first and report the
 * failure text and the control to focus. generaXmlInsert then builds the document. Through
 * CreaListaCapitoliImporti it fills the shared _listaCapitoli field from the detail grid, and it
 * groups that list per capitolo to write the budget updates. Only the
 * "DettaglioAccertamentiImpegniStorno" tab adds checks or XML;
 * "DettaglioAccertamentiImpegniProvvisoriStorno" and any other tab value pass straight through.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;

namespace DataEntityThier
{
    public class AnnullamentoAccImpResidui
    {
        /// <summary>
        /// Helper used for the date checks and, through normalize, for turning amounts, months and
        /// ids into the text placed inside the generated update statements.
        /// </summary>
        private UtilitiesSupport util = new UtilitiesSupport();

        private DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// Rebuilt from scratch by CreaListaCapitoliImporti on every generaXmlInsert call for the
        /// storno tab, with one entry per non-empty capitolo cell in each grid row, so its contents
        /// always reflect the most recent generation.
        /// </summary>
        private List<ImportiPerCapitolo> _listaCapitoli;

        /// <summary>
        /// Exposes the per-row capitolo entries from the last generation; a value set here is
        /// replaced the next time generaXmlInsert runs for the storno tab.
        /// </summary>
        public List<ImportiPerCapitolo> ListaCapitoli
        {
            get { return _listaCapitoli; }
            set { _listaCapitoli = value; }
        }

        /// <summary>
        /// Returns true when every check passes or the tab has no checks. The checks run in a fixed
        /// order and stop at the first failure, filling message and focusname; warning is false on
        /// every path. A missing Hashtable key or an unparsable value raises an exception, which
        /// the catch turns into a false result carrying the exception text.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            try
            {
                switch (item["Tab"].ToString().Trim())
                {
                    case "DettaglioAccertamentiImpegniProvvisoriStorno":
                        break;
                    case "DettaglioAccertamentiImpegniStorno":
                        // In "modifica" mode only the day of the emission date may change: the
                        // edited date is compared with the loaded one (DataEmissCaricata). For
                        // example, moving from day 15 to day 20 of the same month passes, while
                        // moving to any day of the next month fails the month check.
                        if (item["Modalità"].ToString() == "modifica")
                        {
                            if (!util.IsDate(item["dataemissione"].ToString(), true))
                            {
                                message = "Data emissione mancante o non corretta";
                                focusname = "dataemissione";
                                warning = false;
                                return false;
                            }
                            else
                            {
                                DateTime DataEmissModificata = Convert.ToDateTime(item["dataemissione"]);
                                DateTime DataEmissCaricata = Convert.ToDateTime(item["DataEmissCaricata"]);
                                if (!DataEmissModificata.Year.Equals(DataEmissCaricata.Year))
                                {
                                    message = "L'anno della data emissione è stato variato." + Environment.NewLine + "Si può variare solo il giorno.";
                                    focusname = "dataemissione";
                                    warning = false;
                                    return false;
                                }
                                if (!DataEmissModificata.Month.Equals(DataEmissCaricata.Month))
                                {
                                    message = "Il mese della data emissione è stato variato." + Environment.NewLine + "Si può variare solo il giorno.";
                                    focusname = "dataemissione";
                                    warning = false;
                                    return false;
                                }
                            }
                        }
                        // The delibera type and the delibera date must be given together. Any type
                        // id other than "0" needs a valid date, and the next check covers the
                        // reverse case.
                        if (item["IdCodificaDelibera"].ToString() != "0")
                        {
                            if (!util.IsDate(item["datadelibera"].ToString(), true))
                            {
                                message = "Data delibera mancante o non corretta" + Environment.NewLine + "(obbligatoria se si è selezionato un tipo delibera)";
                                focusname = "datadelibera";
                                warning = false;
                                return false;
                            }
                        }

                        // Removing the slashes and trimming makes a date field that holds only its
                        // separators count as empty, so only a date with real digits demands a
                        // delibera type.
                        if (item["datadelibera"].ToString().Replace("/", "").Trim() != "")
                        {
                            if (item["IdCodificaDelibera"].ToString() == "0")
                            {
                                message = "Selezionare un tipo delibera" + Environment.NewLine + "(obbligatorio se la data delibera è presente)";
                                focusname = "cboTipoDelibera";
                                warning = false;
                                return false;
                            }
                        }

                        if (item["Modalità"].ToString() == "nuovo")
                        {
                            // A new movement may not belong to a year later than the selected
                            // exercise. The same year or an earlier year passes.
                            if (Convert.ToInt32(item["AnnoMovimento"]) > GlobalEnvironment.EsercizioSelezionato)
                            {
                                message = "L'anno esercizio non può essere superiore a quello della data di accesso";
                                focusname = "esercizio";
                                warning = false;
                                return false;
                            }
                        }

                        DataGridView dgvTemp = new DataGridView();
                        dgvTemp = (DataGridView)item["DGVDettaglio"];
                        // The detail grid taken from the Hashtable must hold at least one row. An
                        // empty grid fails with no control to focus.
                        if (dgvTemp.Rows.Count.Equals(0))
                        {
                            message = "Inserire almeno un elemento nella griglia di dettaglio";
                            focusname = "";
                            warning = false;
                            return false;
                        }

                        if (item["Modalità"].ToString() == "nuovo")
                        {
                            // A new storno whose total is exactly zero is rejected before the
                            // per-row checks run.
                            if (Convert.ToDecimal(item["TotaleMovimento"]).Equals((decimal)0))
                            {
                                message = "Il totale storno è zero per tutto il movimento" + Environment.NewLine + "Salvataggio non possibile";
                                focusname = "";
                                warning = false;
                                return false;
                            }

                            // Each row's four storno amounts (Competenza, PercentualeCassa, Iva,
                            // Spese) are compared with their matching Rimanenza cells, and the
                            // first amount that exceeds its remainder fails. An amount equal to
                            // its remainder passes.
                            foreach (DataGridViewRow r in dgvTemp.Rows)
                            {
                                // The grid index starts at 0, so the first row is reported as
                                // "riga 1".
                                int nm = r.Index + 1;

                                if (Convert.ToDecimal(r.Cells["Competenza"].Value) > Convert.ToDecimal(r.Cells["RimanenzaCompetenza"].Value))
                                {
                                    // The wording says "imponibile" when IdTipoMovimento is "SI"
                                    // and "importo" for any other type.
                                    message = "Storno " + ((item["IdTipoMovimento"].ToString() == "SI") ? "imponibile" : "importo") + " maggiore della rimanenza" + Environment.NewLine + "riga " + nm;
                                    focusname = "";
                                    warning = false;
                                    return false;
                                }
                                if (Convert.ToDecimal(r.Cells["PercentualeCassa"].Value) > Convert.ToDecimal(r.Cells["RimanenzaPercentuale"].Value))
                                {
                                    message = "Storno percentuale maggiore della rimanenza" + Environment.NewLine + "riga " + nm;
                                    focusname = "";
                                    warning = false;
                                    return false;
                                }
                                if (Convert.ToDecimal(r.Cells["Iva"].Value) > Convert.ToDecimal(r.Cells["RimanenzaIva"].Value))
                                {
                                    message = "Storno iva maggiore della rimanenza" + Environment.NewLine + "riga " + nm;
                                    focusname = "";
                                    warning = false;
                                    return false;
                                }
                                if (Convert.ToDecimal(r.Cells["Spese"].Value) > Convert.ToDecimal(r.Cells["RimanenzaSpese"].Value))
                                {
                                    message = "Storno spese maggiore della rimanenza" + Environment.NewLine + "riga " + nm;
                                    focusname = "";
                                    warning = false;
                                    return false;
                                }
                            }
                        }
                        break;
                }
                message = "";
                focusname = "";
                warning = false;
                return true;
            }
            catch (Exception cex)
            {
                // Any exception during the checks, such as a missing key or a non-numeric cell,
                // becomes a plain failure whose message is the exception text.
                message = cex.Message;
                focusname = "";
                warning = false;
                return false;
            }
        }

        /// <summary>
        /// Tab-level check: on the storno tab the causale must not be exactly the empty string. A
        /// value of only spaces passes, and other tabs always pass. Exceptions are caught and
        /// returned as failures, as in controlloDati.
        /// </summary>
        public bool controlloDatiTab(Hashtable item, out string message, out string focusname, out bool warning)
        {
            try
            {
                warning = false;
                switch (item["Tab"].ToString().Trim())
                {
                    case "DettaglioAccertamentiImpegniProvvisoriStorno":
                        break;
                    case "DettaglioAccertamentiImpegniStorno":
                        if (item["causale"].ToString() == "")
                        {
                            message = "La causale è obbligatoria";
                            focusname = "causale";
                            warning = false;
                            return false;
                        }
                        break;
                }
                message = "";
                focusname = "";
                warning = false;
                return true;
            }
            catch (Exception cex)
            {
                message = cex.Message;
                focusname = "";
                warning = false;
                return false;
            }
        }

        /// <summary>
        /// Builds up to four entries per grid row, one for each amount column whose capitolo cell
        /// is filled. The competenza entry also takes in the percentuale, iva and spese amounts
        /// whose own capitolo cell is empty. Example: Competenza 100, Iva 22 with IvaCapitoli
        /// empty, and Spese 5 with SpeseCapitoli filled give a competenza entry of 122 and a spese
        /// entry of 5. When CompetenzaCapitoli is empty, amounts whose capitolo cell is also empty
        /// are added to no entry.
        /// </summary>
        private void CreaListaCapitoliImporti(DataGridView dgv)
        {
            _listaCapitoli = new List<ImportiPerCapitolo>();
            try
            {
                ImportiPerCapitolo item;
                foreach (DataGridViewRow r in dgv.Rows)
                {
                    //competenza
                    if (r.Cells["CompetenzaCapitoli"].Value.ToString() != "")
                    {
                        decimal importo = 0;
                        importo = Convert.ToDecimal(r.Cells["Competenza"].Value);
                        if (r.Cells["PercentualeCapitoli"].Value.ToString() == "")
                            importo += Convert.ToDecimal(r.Cells["PercentualeCassa"].Value);
                        if (r.Cells["IvaCapitoli"].Value.ToString() == "")
                            importo += Convert.ToDecimal(r.Cells["Iva"].Value);
                        if (r.Cells["SpeseCapitoli"].Value.ToString() == "")
                            importo += Convert.ToDecimal(r.Cells["Spese"].Value);

                        item = new ImportiPerCapitolo();
                        item.IdCapitolo = r.Cells["IdPianoContiFinCompetenzaMov"].Value.ToString().Trim();
                        item.CodCapitolo = r.Cells["CompetenzaCapitoli"].Value.ToString().Trim();
                        item.Importo = importo;
                        _listaCapitoli.Add(item);
                    }
                    //percentuale
                    if (r.Cells["PercentualeCapitoli"].Value.ToString() != "")
                    {
                        item = new ImportiPerCapitolo();
                        item.IdCapitolo = r.Cells["IdPianoContiFinPercentualeCassa"].Value.ToString().Trim();
                        item.CodCapitolo = r.Cells["PercentualeCapitoli"].Value.ToString().Trim();
                        item.Importo = Convert.ToDecimal(r.Cells["PercentualeCassa"].Value);
                        _listaCapitoli.Add(item);
                    }
                    //iva
                    if (r.Cells["IvaCapitoli"].Value.ToString() != "")
                    {
                        item = new ImportiPerCapitolo();
                        item.IdCapitolo = r.Cells["IdPianoContiFinIva"].Value.ToString().Trim();
                        item.CodCapitolo = r.Cells["IvaCapitoli"].Value.ToString().Trim();
                        item.Importo = Convert.ToDecimal(r.Cells["Iva"].Value);
                        _listaCapitoli.Add(item);
                    }
                    //spese
                    if (r.Cells["SpeseCapitoli"].Value.ToString() != "")
                    {
                        item = new ImportiPerCapitolo();
                        item.IdCapitolo = r.Cells["IdPianoContiFinSpese"].Value.ToString().Trim();
                        item.CodCapitolo = r.Cells["SpeseCapitoli"].Value.ToString().Trim();
                        item.Importo = Convert.ToDecimal(r.Cells["Spese"].Value);
                        _listaCapitoli.Add(item);
                    }
                }
            }
            catch (Exception cex)
            {
                // Only the message is carried into the new exception, so the caller sees neither
                // the original exception type nor its stack trace. generaXmlInsert catches it and
                // returns the text as its failure message.
                throw new Exception(cex.Message);
            }
        }

        /// <summary>
        /// Returns true with a built document for the storno tab. For the provisional tab or any
        /// other tab value it returns true with xsql still null, so callers must check xsql as well
        /// as the result. On an exception it returns false with xsql null and the exception text.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            xsql = null;
            message = "";

            int numTab = 0;
            string Mastro = "";

            XElement el;
            try
            {
                switch (item["Tab"].ToString().Trim())
                {
                    case "DettaglioAccertamentiImpegniProvvisoriStorno":
                        break;
                    case "DettaglioAccertamentiImpegniStorno":

                        // The two fixed deletes come first. table1 removes the LinkEserciziAccImp
                        // row keyed by IdAccImpNew together with an extra key, EsercizioNew, taken
                        // from the year of DataAccesso, which is why its nkeyaggiuntive is "1" and
                        // it carries a primarykeyname1 triple. table2 removes the
                        // DatiStampaMovimenti rows for the same movement id.
                        xsql = new XDocument(
                            new XElement("row",
                                new XElement("table1", new XAttribute("name", "LinkEserciziAccImp"), new XAttribute("action", "delete"),
                                    new XAttribute("nkeyaggiuntive", "1"), new XAttribute("primarykeyname", "IdAccImpNew"),
                                    new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mIdAccImp"].ToString()),
                                    new XAttribute("primarykeyname1", "EsercizioNew"), new XAttribute("primarykeytype1", "int32"), new XAttribute("primarykeyvalue1", GlobalEnvironment.DataAccesso.Year)),
                                new XElement("table2", new XAttribute("name", "DatiStampaMovimenti"), new XAttribute("action", "delete"),
                                    new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdAccImp"),
                                    new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mIdAccImp"].ToString()))
                            ));

                        el = xsql.Element("row");

                        // dettaglio acc imp
                        DataGridView dgv = (DataGridView)item["DGVDettaglio"];
                        // Numbering goes on from 3 after the two fixed elements, and each grid row
                        // adds its own PianoContiEsercizioAccImp delete keyed by IdDettAccImp.
                        // With two rows these become table3 and table4, and numTab is left at 5.
                        numTab = 3;
                        foreach (DataGridViewRow dr in dgv.Rows)
                        {
                            el.Add(
                                  new XElement("table" + numTab.ToString(),
                                    new XAttribute("name", "PianoContiEsercizioAccImp"), new XAttribute("action", "delete"),
                                    new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdDettAccImp"),
                                    new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", dr.Cells["IdDettAccImp"].Value.ToString()))
                                );
                            numTab++;
                        }

                        //testata acc imp
                        XElement el2 = xsql.Element("row");
                        // After the per-row deletes come the DettaglioAccertamentiImpegni delete
                        // and then the AccertamentiImpegni delete, both keyed by the movement id.
                        // With two grid rows these are table5 and table6.
                        el2.Add(
                               new XElement("table" + numTab.ToString(),
                                 new XAttribute("name", "DettaglioAccertamentiImpegni"), new XAttribute("action", "delete"),
                                 new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdAccImp"),
                                 new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mIdAccImp"].ToString()))
                             );
                        numTab++;
                        el2.Add(
                              new XElement("table" + numTab.ToString(),
                                new XAttribute("name", "AccertamentiImpegni"), new XAttribute("action", "delete"),
                                new XAttribute("nkeyaggiuntive", "0"), new XAttribute("primarykeyname", "IdAccImp"),
                                new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", item["mIdAccImp"].ToString()))
                            );

                        //generazione lista importi per capitolo e aggiornamento plafond
                        CreaListaCapitoliImporti(dgv);
                        // The movement year decides which budget columns the updates below change.
                        // It is compared with the selected exercise.
                        int annoCapitolo = Convert.ToInt32(item["AnnoMovAccImp"]);
                        // Entries with the same IdCapitolo and CodCapitolo are merged, across rows
                        // and across amount columns, into one entry whose Importo is their sum and
                        // whose Occorrenze is their count. For example, two rows each storning 50
                        // of competenza on the same capitolo give one entry of 100 with Occorrenze
                        // 2.
                        List<ImportiPerCapitolo> listaTemp = (from line in _listaCapitoli
                                                              group line by new { line.IdCapitolo, line.CodCapitolo } into gcs
                                                                  select new ImportiPerCapitolo
                                                                  {
                                                                      IdCapitolo = gcs.Key.IdCapitolo,
                                                                      CodCapitolo = gcs.Key.CodCapitolo,
                                                                      Importo = gcs.Sum(b => b.Importo),
                                                                      Occorrenze = gcs.Count()
                                                                  }
                                                              ).ToList();
                        // Moves past the number used by the AccertamentiImpegni delete, so the
                        // first update continues the sequence (table7 in the two-row example).
                        numTab++;
                        string sett = "";
                        XElement elC = xsql.Element("row");
                        foreach (ImportiPerCapitolo IPC in listaTemp)
                        {
                            // Three cases. A same-year movement with no carry-over date
                            // (dataemissRR empty) lowers MovimentiStanziatiDef. A same-year
                            // movement with a carry-over date lowers StanziatoResiduiDef and
                            // raises MinoriResidui by the same amount. A movement from an earlier
                            // year lowers both InizialeResidui and StanziatoResiduiDef. Example:
                            // an earlier-year capitolo total of 100 subtracts 100 from each of
                            // those two columns.
                            if (annoCapitolo.Equals(GlobalEnvironment.EsercizioSelezionato))
                            {
                                if (item["dataemissRR"].ToString().Replace("/", "").Trim() == "")//non è riportato a residui
                                    sett = "MovimentiStanziatiDef = MovimentiStanziatiDef - " + util.normalize(IPC.Importo.ToString(), "float");
                                else
                                    sett = "StanziatoResiduiDef = StanziatoResiduiDef - " + util.normalize(IPC.Importo.ToString(), "float") + ", MinoriResidui = MinoriResidui + " + util.normalize(IPC.Importo.ToString(), "float");

                            }
                            else if (annoCapitolo < GlobalEnvironment.EsercizioSelezionato)
                                sett = "InizialeResidui = InizialeResidui - " + util.normalize(IPC.Importo.ToString(), "float") + ", StanziatoResiduiDef = StanziatoResiduiDef - " + util.normalize(IPC.Importo.ToString(), "float");
                            // Each grouped capitolo gets an update of its DatiContabiliFin row for
                            // the selected exercise, the open month (MeseAperto) and the
                            // capitolo's IdPianoContiFin.
                            elC.Add(
                                   new XElement("table" + numTab.ToString(),
                                     new XAttribute("name", "DatiContabiliFin"), new XAttribute("action", ""),
                                     new XAttribute("value", "Update DatiContabiliFin " +
                                       "Set " + sett + " " +
                                       "Where Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " " +
                                         "And Mese = " + util.normalize(item["MeseAperto"].ToString(), "int32") + " " +
                                         "And IdPianoContiFin = " + util.normalize(IPC.IdCapitolo, "int32ID") + ""))
                                 );
                            numTab++;
                            // The lookup maps the capitolo id to another IdPianoContiFin for the
                            // selected exercise and ente. When the result is not "0", the same SET
                            // clause is applied to that row as well, in an element of its own with
                            // the next number.
                            BilancioConsuntivo BC = new BilancioConsuntivo();
                            BC.Esercizio = GlobalEnvironment.EsercizioSelezionato;
                            BC.IdEnte = GlobalEnvironment.IdEnteSelezionato;
                            string idNodoCap = BC.GetIdCapitoloDaPartitaria(IPC.IdCapitolo);
                            if (idNodoCap != "0")
                            {
                                elC.Add(
                                       new XElement("table" + numTab.ToString(),
                                         new XAttribute("name", "DatiContabiliFin"), new XAttribute("action", ""),
                                         new XAttribute("value", "Update DatiContabiliFin " +
                                           "Set " + sett + " " +
                                           "Where Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " " +
                                             "And Mese = " + util.normalize(item["MeseAperto"].ToString(), "int32") + " " +
                                             "And IdPianoContiFin = " + util.normalize(idNodoCap, "int32ID") + "")));
                                numTab++;
                            }
                        }

                        //prospetto riepilogativo
                        Mastro = item["IdTipoMovimento"].ToString() == "SA" ? "E" : "U";

                        // The summary update uses the same three year cases, but applies them to
                        // the movement's TotaleMovimento rather than the per-capitolo sums. It
                        // targets the DatiRiepilogoFin row for the selected exercise, the ente,
                        // the open month and the Mastro, which is "E" when IdTipoMovimento is "SA"
                        // and "U" otherwise.
                        XElement elP = xsql.Element("row");
                        if (annoCapitolo.Equals(GlobalEnvironment.EsercizioSelezionato))
                        {
                            if (item["dataemissRR"].ToString().Replace("/", "").Trim() == "")
                                sett = "MovimentiStanziatiDef = MovimentiStanziatiDef - " + util.normalize(item["TotaleMovimento"].ToString(), "float");
                            else
                                sett = "StanziatoResiduiDef = StanziatoResiduiDef - " + util.normalize(item["TotaleMovimento"].ToString(), "float") + ", MinoriResidui = MinoriResidui + " + util.normalize(item["TotaleMovimento"].ToString(), "float");

                        }
                        else if (annoCapitolo < GlobalEnvironment.EsercizioSelezionato)
                            sett = "InizialeResidui = InizialeResidui - " + util.normalize(item["TotaleMovimento"].ToString(), "float") + ", StanziatoResiduiDef = StanziatoResiduiDef - " + util.normalize(item["TotaleMovimento"].ToString(), "float");
                        // This is the last element added. Its number is whatever numTab reached
                        // after the capitolo updates, so the names stay unique and in sequence.
                        elP.Add(
                               new XElement("table" + numTab.ToString(),
                                 new XAttribute("name", "DatiRiepilogoFin"), new XAttribute("action", ""),
                                 new XAttribute("value", "Update DatiRiepilogoFin " +
                                       "Set " + sett + " " +
                                       "Where Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " " +
                                         "And IdEnte = " + GlobalEnvironment.IdEnteSelezionato + " " +
                                         "And Mastro = '" + Mastro + "' " +
                                         "And Mese = " + util.normalize(item["MeseAperto"].ToString(), "int32") + ""))
                             );
                        break;
                }
                message = "";
                return true;
            }
            catch (Exception cex)
            {
                // Any exception while reading the form values, building the capitolo list or doing
                // the lookup discards the partly built document. The caller gets null and the
                // exception text.
                message = cex.Message;
                xsql = null;
                return false;
            }
        }
    }
}
