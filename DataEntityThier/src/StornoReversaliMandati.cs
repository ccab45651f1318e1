using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DataEntityThier
{
    /// <summary>
    /// Controlli e comandi XML degli storni di reversale (SR) e di mandato (SM). Lo storno toglie
    /// alla reversale/mandato parte della sua rimanenza e la restituisce all'accertamento/impegno
    /// da cui era nato; in bilancio l'ordinato torna allo stanziato. Lo storno di un mandato con
    /// ritenuta o split IVA storna anche la reversale collegata (IdRevMandRitenutaStorno,
    /// LinkStornoMandRevSplitIVA); gli accertamenti di quelle reversali li storna il form con
    /// StornoAccertamentiImpegni.
    /// </summary>
    public class StornoReversaliMandati
    {
        private UtilitiesSupport util = new UtilitiesSupport();
        private DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// Parallel arrays indexed 0 to 3: the stornato part column, its remaining-balance column
        /// and its chapter-id column. Index 0 is the competence/taxable part, which also absorbs
        /// parts that have no chapter of their own, and every loop here relies on this shared
        /// order.
        /// </summary>
        private static readonly string[] Parti = { "Competenza", "PercentualeCassa", "Iva", "Spese" };
        private static readonly string[] Rimanenze = { "RimanenzaCompetenza", "RimanenzaPercentuale", "RimanenzaIva", "RimanenzaSpese" };
        private static readonly string[] Capitoli = { "IdPianoContiFinCompetenzaMov", "IdPianoContiFinPercentualeCassa", "IdPianoContiFinIva", "IdPianoContiFinSpese" };

        /// <summary>
        /// Null, DBNull and blank text give 0; other text goes through Convert.ToDecimal with the
        /// current culture, and non-numeric text throws into the caller's catch.
        /// </summary>
        private static decimal Decimale(object valore)
        {
            string v = valore == null || valore == DBNull.Value ? "" : valore.ToString().Trim();
            return v == "" ? 0 : Convert.ToDecimal(v);
        }

        /// <summary>
        /// Controlla testata e griglia prima del salvataggio; alla prima regola violata restituisce
        /// false con il messaggio e il controllo da attivare.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            message = "";
            focusname = "";
            warning = false;
            try
            {
                // Only the storno tab is checked; any other tab passes.
                if (item["Tab"].ToString().Trim() != "DettaglioReversaliMandatiStorno")
                    return true;

                // modalita is "modifica" for an edit and "nuovo" for an insert; any other value
                // skips both mode-specific checks and returns true after the grid check.
                string modalita = item["Modalità"].ToString();
                if (modalita == "modifica")
                {
                    // In variazione la data emissione può cambiare solo nel giorno.
                    if (!util.IsDate(item["dataemissione"].ToString(), true))
                    {
                        message = "Data emissione mancante o non corretta";
                        focusname = "dataemissione";
                        return false;
                    }
                    // The entered date is compared with DataEmissCaricata by year and month, so a
                    // change of the day alone is accepted.
                    DateTime datax = Convert.ToDateTime(item["dataemissione"]);
                    DateTime datay = Convert.ToDateTime(item["DataEmissCaricata"]);
                    if (datax.Year != datay.Year || datax.Month != datay.Month)
                    {
                        message = "L'anno o il mese della data emissione è stato variato." + Environment.NewLine + "Si può variare solo il giorno.";
                        focusname = "dataemissione";
                        return false;
                    }
                }

                // Tipo e data delibera vanno insieme.
                if (item["IdCodificaDelibera"].ToString() != "0" && !util.IsDate(item["datadelibera"].ToString(), true))
                {
                    message = "Data delibera mancante o non corretta" + Environment.NewLine + "(obbligatoria se si è selezionato un tipo delibera)";
                    focusname = "datadelibera";
                    return false;
                }
                // Date text made only of slashes and spaces counts as empty.
                if (item["datadelibera"].ToString().Replace("/", "").Trim() != "" && item["IdCodificaDelibera"].ToString() == "0")
                {
                    message = "Selezionare un tipo delibera" + Environment.NewLine + "(obbligatorio se la data delibera è presente)";
                    focusname = "cboTipoDelibera";
                    return false;
                }

                // Only on insert: the movement year may not exceed the selected financial year.
                if (modalita == "nuovo" && Convert.ToInt32(item["AnnoMovimento"]) > GlobalEnvironment.EsercizioSelezionato)
                {
                    message = "L'anno esercizio non può essere superiore a quello della data di accesso";
                    focusname = "esercizio";
                    return false;
                }

                // An empty grid is refused in every mode, with no control to focus.
                DataGridView dgv = (DataGridView)item["DGVDettaglio"];
                if (dgv.Rows.Count == 0)
                {
                    message = "Inserire almeno un elemento nella griglia di dettaglio";
                    return false;
                }
                // The checks below concern amounts, which only an insert writes, so an edit stops
                // here.
                if (modalita != "nuovo")
                    return true;

                decimal totale = Decimale(item["TotaleMovimento"]);
                if (totale == 0)
                {
                    message = "Il totale storno è zero per tutto il movimento" + Environment.NewLine + "Salvataggio non possibile";
                    return false;
                }
                // Ogni parte stornata non può superare quanto resta sulla riga della
                // reversale/mandato; uguale la azzera.
                string[] nomi = { item["IdTipoMovimento"].ToString() == "SM" ? "imponibile" : "importo", "percentuale", "iva", "spese" };
                // Every row and part is checked, and equal amounts pass. Competenza 100 against
                // RimanenzaCompetenza 80 on the third row gives the message ending in "riga 3",
                // since Index is zero-based.
                foreach (DataGridViewRow dr in dgv.Rows)
                    for (int i = 0; i < 4; i++)
                        if (Decimale(dr.Cells[Parti[i]].Value) > Decimale(dr.Cells[Rimanenze[i]].Value))
                        {
                            message = "Storno " + nomi[i] + " maggiore della rimanenza" + Environment.NewLine + "riga " + (dr.Index + 1);
                            return false;
                        }

                // Withholding and split VAT amounts are checked against the balances of their own
                // reversali, then together against the total.
                decimal ritenuta = Decimale(item["ImpRitenuta"]);
                decimal splitIva = Decimale(item["ImpSplitIVA"]);
                if (ritenuta > Decimale(item["RimanenzaRitenuta"]))
                {
                    message = "Storno ritenuta maggiore della rimanenza della reversale di ritenuta";
                    focusname = "ritenuta";
                    return false;
                }
                if (splitIva > Decimale(item["RimanenzaSplitIVA"]))
                {
                    message = "Storno split IVA maggiore della rimanenza della reversale di scissione IVA";
                    focusname = "ImpSplitIVA";
                    return false;
                }
                // Total 1000 with ritenuta 200 and split VAT 850 sums to 1050 and is refused.
                if (ritenuta + splitIva > totale)
                {
                    message = "Ritenuta e split IVA superano il totale dello storno";
                    return false;
                }
                return true;
            }
            catch (Exception err)
            {
                // A missing key or an unconvertible value lands here, and its exception message
                // becomes the validation message.
                message = err.Message;
                focusname = "";
                warning = false;
                return false;
            }
        }

        /// <summary>
        /// Controllo della riga di dettaglio: la causale è obbligatoria.
        /// </summary>
        public bool controlloDatiTab(Hashtable item, out string message, out string focusname, out bool warning)
        {
            warning = false;
            message = "";
            focusname = "";
            try
            {
                // Only the storno tab requires a causale; an empty string fails and other tabs
                // pass.
                if (item["Tab"].ToString().Trim() == "DettaglioReversaliMandatiStorno" && item["causale"].ToString() == "")
                {
                    message = "La causale è obbligatoria";
                    focusname = "causale";
                    return false;
                }
                return true;
            }
            catch (Exception err)
            {
                message = err.Message;
                return false;
            }
        }

        /// <summary>
        /// Documento dello storno: table1 è la testata (il form ne prende l'id dal primo elemento
        /// "ReversaliMandatiStorno"), poi per ogni riga con totale positivo il dettaglio (importi
        /// negativi), le rimanenze della reversale/mandato tolte e quelle
        /// dell'accertamento/impegno restituite; poi gli storni delle reversali di ritenuta e di
        /// split IVA, il bilancio e il contatore.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            xsql = null;
            message = "";
            try
            {
                // Trimmed and upper-cased, so "sm" counts as SM. Any value other than SR takes the
                // mandato counter and mastro U, but the withholding block runs only for SM.
                string tipo = item["IdTipoMovimento"].ToString().Trim().ToUpper();
                // The selected year keys the counters and budget rows, while the storno header's
                // Esercizio comes from AnnoMovimento.
                int anno = GlobalEnvironment.EsercizioSelezionato;
                object idEnte = util.valoreParametro(GlobalEnvironment.IdEnteSelezionato, "int32ID");
                object meseAperto = util.valoreParametro(item["MeseAperto"].ToString(), "int32");
                object data = util.valoreParametro(item["dataemissione"].ToString(), "datenull");
                // A supplier id of "0" is passed to valoreParametro as empty text, the same as no
                // supplier.
                object forn = util.valoreParametro(item["mIdFornCorrisp"].ToString() == "0" ? "" : item["mIdFornCorrisp"].ToString(), "int32ID");
                string formaPag = item["mIdFormePagRisc"].ToString().Trim();
                DataGridView dgv = (DataGridView)item["DGVDettaglio"];

                // Gli storni prendono il numero dal contatore delle reversali (SR) o dei mandati (SM).
                DataRow contatori = _dataInterface.returnData("UltimaReversale, UltimoMandato", "EsercizioContabile",
                    "Esercizio = @Esercizio And IdEnte = @IdEnte", "", new Dictionary<string, object> { { "@Esercizio", anno }, { "@IdEnte", idEnte } }).Rows[0];
                // Rows[0] needs an EsercizioContabile row for the selected year and entity;
                // without one the indexer throws and the method returns false with that message.
                int ultimaReversale = Convert.ToInt32(contatori["UltimaReversale"]);
                int ultimoMandato = Convert.ToInt32(contatori["UltimoMandato"]);
                // Pre-increment: the storno takes the last number plus one, so UltimoMandato 41
                // gives an SM numbered 42. The raised counters are written back only by the final
                // EsercizioContabile command.
                int numero = tipo == "SR" ? ++ultimaReversale : ++ultimoMandato;

                XElement row = new XElement("row");
                xsql = new XDocument(row);
                // count numbers the elements table1, table2 and so on in emission order; the
                // header must be table1 because detail rows point to it by that name.
                int count = 1;
                // IdRevMandRitenutaStorno starts null; for SM with a withholding, a later update
                // fills it once the withholding storno exists.
                row.Add(new XElement("table" + count++,
                    new XAttribute("name", "ReversaliMandatiStorno"), new XAttribute("action", "insert"),
                    new XAttribute("primarykeyname", "IdRevMandStorno"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"),
                    new XAttribute("values", "([Esercizio],[TipoMovimento],[Numero],[IdEnte],[DataEmissione],[IdFormePagRisc],[IdFornCorrisp],[IdRevMand],[IdRevMandRitenutaStorno])"),
                    util.Colonna("Esercizio", util.valoreParametro(item["AnnoMovimento"].ToString(), "int32")),
                    util.Colonna("TipoMovimento", tipo),
                    util.Colonna("Numero", numero),
                    util.Colonna("IdEnte", idEnte),
                    util.Colonna("DataEmissione", data),
                    util.Colonna("IdFormePagRisc", formaPag),
                    util.Colonna("IdFornCorrisp", forn),
                    util.Colonna("IdRevMand", util.valoreParametro(item["mIdRevMand"].ToString(), "int32ID")),
                    util.Colonna("IdRevMandRitenutaStorno", null)));

                // Collects chapter and amount pairs across all rows so the budget is updated once
                // per chapter after the loop.
                List<ImportiPerCapitolo> listaCapitoli = new List<ImportiPerCapitolo>();
                foreach (DataGridViewRow dr in dgv.Rows)
                {
                    // Rows with a zero or negative total produce nothing: no detail, no balance
                    // movement and no budget amount.
                    if (Decimale(dr.Cells["Totale"].Value) <= 0)
                        continue;
                    // The autogenerate itemvalue takes IdRevMandStorno from the key produced by
                    // the table1 insert.
                    XElement dett = new XElement("table" + count++,
                        new XAttribute("name", "DettaglioReversaliMandatiStorno"), new XAttribute("action", "insert"),
                        new XAttribute("primarykeyname", "IdDettRevMandStorno"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"),
                        new XAttribute("values", ""),
                        new XElement("itemvalue", new XAttribute("itemname", "IdRevMandStorno"), new XAttribute("value", "autogenerate"), new XAttribute("type", "int32"), new XAttribute("table", "table1")),
                        util.Colonna("IdDettRevMand", util.valoreParametro(dr.Cells["IdDettRevMand"].Value.ToString(), "int32ID")),
                        util.Colonna("IdCodificaDelibera", util.valoreParametro(item["IdCodificaDelibera"].ToString() == "0" ? "" : item["IdCodificaDelibera"].ToString(), "int32ID")),
                        util.Colonna("DataDelibera", util.valoreParametro(item["datadelibera"].ToString(), "datenull")),
                        util.Colonna("NumeroDelibera", util.valoreParametro(item["numerodelibera"].ToString(), "int32")),
                        util.Colonna("Contratto", item["contratto"].ToString()),
                        util.Colonna("Causale", dr.Cells["Causale"].Value.ToString()));
                    decimal importoCompetenza = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        decimal importo = Decimale(dr.Cells[Parti[i]].Value);
                        string idCap = dr.Cells[Capitoli[i]].Value.ToString().Trim();
                        // Una parte stornata per zero non porta capitolo; una parte senza
                        // capitolo proprio va sul capitolo dell'imponibile.
                        bool conCapitolo = importo != 0 && idCap != "" && idCap != "0";
                        // Detail amounts are stored with the opposite sign of the grid amounts.
                        dett.Add(util.Colonna(Parti[i], -importo));
                        dett.Add(util.Colonna(Capitoli[i], conCapitolo ? util.valoreParametro(idCap, "int32ID") : null));
                        if (i == 0 || !conCapitolo)
                            importoCompetenza += importo;
                        else
                            listaCapitoli.Add(new ImportiPerCapitolo { IdCapitolo = idCap, Importo = importo });
                    }
                    string idCapComp = dr.Cells["IdPianoContiFinCompetenzaMov"].Value.ToString().Trim();
                    // The competence chapter is required because all unassigned parts land on it;
                    // without it the whole document is abandoned.
                    if (idCapComp == "" || idCapComp == "0")
                        throw new Exception("Impossibile registrare lo storno della reversale/mandato: manca il riferimento al bilancio");
                    listaCapitoli.Add(new ImportiPerCapitolo { IdCapitolo = idCapComp, Importo = importoCompetenza });
                    // Totale is negated like the parts, while the four rates are copied unchanged.
                    dett.Add(util.Colonna("Totale", -Importo(dr.Cells["Totale"].Value)));
                    foreach (string a in new[] { "AliquotaPercentualeIva", "AliquotaPercentualeCassa", "AliquotaPercentualeRitenutaFiscale", "AliquotaPercentualeRitenutaPrevidenziale" })
                        dett.Add(util.Colonna(a, Importo(dr.Cells[a].Value)));
                    row.Add(dett);

                    // le parti stornate nei parametri @Competenza, @PercentualeCassa, @Iva, @Spese
                    XElement[] importi = Parti.Select(p => util.Parametro("@" + p, Importo(dr.Cells[p].Value))).ToArray();
                    // Generates "RimanenzaCompetenza = RimanenzaCompetenza - @Competenza, ..." for
                    // all four parts, taking the stornato amounts off the order row.
                    row.Add(util.Comando(count++, "DettaglioReversaliMandati", "Update DettaglioReversaliMandati Set " +
                        string.Join(", ", Enumerable.Range(0, 4).Select(i => Rimanenze[i] + " = " + Rimanenze[i] + " - @" + Parti[i])) +
                        " Where IdDettRevMand = @IdDettRevMand", importi, util.Parametro("@IdDettRevMand", util.valoreParametro(dr.Cells["IdDettRevMand"].Value.ToString(), "int32ID"))));
                    string idDettAccImp = dr.Cells["IdDettAccImp"].Value.ToString().Trim();
                    // Without a linked IdDettAccImp nothing is given back; otherwise the same four
                    // amounts are added to that row's balances.
                    if (idDettAccImp != "")
                        row.Add(util.Comando(count++, "DettaglioAccertamentiImpegni", "Update DettaglioAccertamentiImpegni Set " +
                            string.Join(", ", Enumerable.Range(0, 4).Select(i => Rimanenze[i] + " = " + Rimanenze[i] + " + @" + Parti[i])) +
                            " Where IdDettAccImp = @IdDettAccImp", importi, util.Parametro("@IdDettAccImp", util.valoreParametro(idDettAccImp, "int32ID"))));
                }

                // Competenza o residui secondo l'anno dell'accertamento/impegno e la data di
                // riaccertamento/reimpegno, come per la reversale/mandato che si storna.
                bool competenza = Convert.ToInt32(item["AnnoMovAccImp"]) == GlobalEnvironment.EsercizioSelezionato &&
                                  item["dataemissRR"].ToString().Replace("/", "").Trim() == "";
                // competenza is true only when AnnoMovAccImp equals the selected year and
                // dataemissRR is blank; any other case moves the residual columns instead.
                BilancioConsuntivo bc = new BilancioConsuntivo();
                bc.Esercizio = GlobalEnvironment.EsercizioSelezionato;
                bc.IdEnte = GlobalEnvironment.IdEnteSelezionato;
                // Grouping merges rows sharing a chapter: chapter 17 with 5 from one row and 3
                // from another yields one update of 8.
                foreach (var c in from l in listaCapitoli group l by l.IdCapitolo into g select new { IdCapitolo = g.Key, Importo = g.Sum(x => x.Importo) })
                {
                    List<string> ids = new List<string> { c.IdCapitolo };
                    // When the lookup returns an id other than "0", the same amount is also
                    // applied to that second chapter.
                    string idPartitaria = bc.GetIdCapitoloDaPartitaria(c.IdCapitolo);
                    if (idPartitaria != "0") ids.Add(idPartitaria);
                    foreach (string id in ids)
                        row.Add(util.Comando(count++, "DatiContabiliFin", "Update DatiContabiliFin Set " + Stornato(competenza) + " Where Esercizio = @Esercizio And Mese = @Mese And IdPianoContiFin = @IdPianoContiFin",
                            util.Parametro("@Importo", c.Importo), util.Parametro("@Esercizio", anno), util.Parametro("@Mese", meseAperto), util.Parametro("@IdPianoContiFin", util.valoreParametro(id, "int32ID"))));
                }
                // The entity summary gets the whole TotaleMovimento under mastro E for SR and U
                // otherwise, in the same competence or residual columns.
                row.Add(util.Comando(count++, "DatiRiepilogoFin", "Update DatiRiepilogoFin Set " + Stornato(competenza) + " Where Esercizio = @Esercizio And IdEnte = @IdEnte And Mastro = @Mastro And Mese = @Mese",
                    util.Parametro("@Importo", util.valoreParametro(item["TotaleMovimento"].ToString(), "float")), util.Parametro("@Esercizio", anno), util.Parametro("@IdEnte", idEnte),
                    util.Parametro("@Mastro", tipo == "SR" ? "E" : "U"), util.Parametro("@Mese", meseAperto)));

                // Storno del mandato: la reversale di ritenuta e quella di split IVA, nate con il
                // mandato su accertamenti di competenza, si stornano per l'importo indicato.
                if (tipo == "SM")
                {
                    // The mandato storno's key is not known while building, so later commands find
                    // it by year, entity, type SM and number. Its insert, table1, precedes them.
                    string stornoMandato = "(Select IdRevMandStorno From ReversaliMandatiStorno Where Esercizio = @Esercizio And IdEnte = @IdEnte And TipoMovimento = 'SM' And Numero = @NumeroMandato)";
                    // Row 0 is the withholding and row 1 the split VAT. Columns are the item keys
                    // for amount, order id, order detail id, accertamento detail id, chapter and
                    // causale.
                    string[,] trattenute = { { "ImpRitenuta", "mIdMovRitenuta", "mIdDettMovRitenuta", "mIdDettAccImpRitenuta", "mIdCapitoloRitenuta", "CausaleRitenuta" },
                                             { "ImpSplitIVA", "mIdMovSplitIVA", "mIdDettMovSplitIVA", "mIdDettAccImpSplitIVA", "mIdCapitoloSplitIVA", "CausaleSplitIVA" } };
                    for (int t = 0; t < 2; t++)
                    {
                        decimal importo = Decimale(item[trattenute[t, 0]]);
                        // A zero or negative amount skips that whole block, including its
                        // numbering and its link to the mandato storno.
                        if (importo <= 0)
                            continue;
                        // gli stessi valori per tutti i comandi della trattenuta
                        XElement[] valori = {
                            util.Parametro("@Esercizio", anno), util.Parametro("@IdEnte", idEnte), util.Parametro("@Mese", meseAperto),
                            util.Parametro("@NumeroReversale", ++ultimaReversale), util.Parametro("@NumeroMandato", numero),
                            util.Parametro("@AnnoMovimento", util.valoreParametro(item["AnnoMovimento"].ToString(), "int32")), util.Parametro("@DataEmissione", data),
                            util.Parametro("@IdFormePagRisc", formaPag), util.Parametro("@IdFornCorrisp", forn),
                            util.Parametro("@IdRevMand", util.valoreParametro(item[trattenute[t, 1]].ToString(), "int32ID")),
                            util.Parametro("@IdDettRevMand", util.valoreParametro(item[trattenute[t, 2]].ToString(), "int32ID")),
                            util.Parametro("@IdDettAccImp", util.valoreParametro(item[trattenute[t, 3]].ToString(), "int32ID")),
                            util.Parametro("@IdCapitolo", util.valoreParametro(item[trattenute[t, 4]].ToString(), "int32ID")),
                            util.Parametro("@Causale", item[trattenute[t, 5]].ToString()), util.Parametro("@Importo", importo),
                            util.Parametro("@Aliquota", util.valoreParametro(t == 0 ? item["AliquotaPercRitenutaFisc"].ToString() : "", "float")) };
                        // The ++ultimaReversale in valori gives each reversale storno the next
                        // reversale number: with UltimaReversale 10 and both amounts set, the
                        // withholding gets 11 and split VAT 12. This subquery finds the new header
                        // by that number.
                        string stornoReversale = "(Select IdRevMandStorno From ReversaliMandatiStorno Where Esercizio = @Esercizio And IdEnte = @IdEnte And TipoMovimento = 'SR' And Numero = @NumeroReversale)";
                        // Header of the reversale storno, with type SR and the mandato's
                        // AnnoMovimento as its year.
                        row.Add(util.Comando(count++, "ReversaliMandatiStorno", "Insert Into ReversaliMandatiStorno (Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, IdFormePagRisc, IdFornCorrisp, IdRevMand) " +
                            "Values (@AnnoMovimento, 'SR', @NumeroReversale, @IdEnte, @DataEmissione, @IdFormePagRisc, @IdFornCorrisp, @IdRevMand)", valori));
                        // Insert ... Select lets the detail take the header key just inserted.
                        // Only the competence part is stornato, negated in both Competenza and
                        // Totale, and @Aliquota is set only for the withholding.
                        row.Add(util.Comando(count++, "DettaglioReversaliMandatiStorno", "Insert Into DettaglioReversaliMandatiStorno (IdRevMandStorno, IdDettRevMand, Causale, Competenza, IdPianoContiFinCompetenzaMov, Totale, AliquotaPercentualeRitenutaFiscale) Select " +
                            stornoReversale + ", @IdDettRevMand, @Causale, -@Importo, @IdCapitolo, -@Importo, @Aliquota", valori));
                        // These two updates mirror the per-row balance moves above, for the
                        // competence part only.
                        row.Add(util.Comando(count++, "DettaglioReversaliMandati", "Update DettaglioReversaliMandati Set RimanenzaCompetenza = RimanenzaCompetenza - @Importo Where IdDettRevMand = @IdDettRevMand", valori));
                        row.Add(util.Comando(count++, "DettaglioAccertamentiImpegni", "Update DettaglioAccertamentiImpegni Set RimanenzaCompetenza = RimanenzaCompetenza + @Importo Where IdDettAccImp = @IdDettAccImp", valori));
                        // Always the competence columns, on the trattenuta's own chapter and on
                        // mastro E, whatever competenza is for the mandato.
                        row.Add(util.Comando(count++, "DatiContabiliFin", "Update DatiContabiliFin Set " + Stornato(true) +
                            " Where Esercizio = @Esercizio And Mese = @Mese And IdPianoContiFin = @IdCapitolo", valori));
                        row.Add(util.Comando(count++, "DatiRiepilogoFin", "Update DatiRiepilogoFin Set " + Stornato(true) +
                            " Where Esercizio = @Esercizio And IdEnte = @IdEnte And Mastro = 'E' And Mese = @Mese", valori));
                        // The withholding storno is recorded on the mandato storno header and the
                        // split VAT storno in the link table; both find their rows through the two
                        // number subqueries.
                        if (t == 0)
                            row.Add(util.Comando(count++, "ReversaliMandatiStorno", "Update ReversaliMandatiStorno Set IdRevMandRitenutaStorno = " + stornoReversale + " Where IdRevMandStorno = " + stornoMandato, valori));
                        else
                            row.Add(util.Comando(count++, "LinkStornoMandRevSplitIVA", "Insert Into LinkStornoMandRevSplitIVA (IdRevMandStorno, IdRevSplitIVAStorno) Select " + stornoMandato + ", " + stornoReversale, valori));
                    }
                }

                // Writes back both counters, including every reversale number taken by trattenute:
                // SM 42 with both trattenute from UltimaReversale 10 stores 12 and 42.
                row.Add(util.Comando(count++, "EsercizioContabile", "Update EsercizioContabile Set UltimaReversale = @UltimaReversale, UltimoMandato = @UltimoMandato Where Esercizio = @Esercizio And IdEnte = @IdEnte",
                    util.Parametro("@UltimaReversale", ultimaReversale), util.Parametro("@UltimoMandato", ultimoMandato), util.Parametro("@Esercizio", anno), util.Parametro("@IdEnte", idEnte)));
                return true;
            }
            catch (Exception err)
            {
                // Any failure returns false with the message and no document, so nothing partial
                // is passed on.
                message = err.Message;
                xsql = null;
                return false;
            }
        }

        /// <summary>
        /// L'ordinato stornato (parametro @Importo) torna allo stanziato di competenza o dei residui.
        /// </summary>
        private static string Stornato(bool competenza)
        {
            // @Importo 50 on competence raises MovimentiStanziatiDef by 50 and lowers Ordinativi
            // and OrdinatoCassa by 50. The residual branch does the same on StanziatoResiduiDef
            // and OrdinatoResidui.
            if (competenza)
                return "MovimentiStanziatiDef = MovimentiStanziatiDef + @Importo, Ordinativi = Ordinativi - @Importo, OrdinatoCassa = OrdinatoCassa - @Importo";
            return "StanziatoResiduiDef = StanziatoResiduiDef + @Importo, OrdinatoResidui = OrdinatoResidui - @Importo, OrdinatoCassa = OrdinatoCassa - @Importo";
        }

        /// <summary>
        /// La variazione riscrive solo la data emissione della testata e delibera, contratto e
        /// causale delle righe; importi, rimanenze e bilancio restano come sono.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow dataRow, out XDocument xsql, out string message)
        {
            xsql = null;
            message = "";
            try
            {
                // The header is keyed by the @Chiave parameter from mIdRevMandStorno, and only
                // DataEmissione is rewritten.
                XElement row = new XElement("row",
                    new XElement("table1",
                        new XAttribute("name", "ReversaliMandatiStorno"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"),
                        new XAttribute("primarykeyname", "IdRevMandStorno"), new XAttribute("primarykeytype", "param"),
                        new XAttribute("primarykeyvalue", "@Chiave"), util.Parametro("@Chiave", util.valoreParametro(item["mIdRevMandStorno"].ToString(), "int32ID")),
                        util.Colonna("DataEmissione", util.valoreParametro(item["dataemissione"].ToString(), "datenull"))));
                xsql = new XDocument(row);
                // Detail elements continue from table2, one per grid row whatever its amounts,
                // each with its own @Chiave from IdDettRevMandStorno.
                int count = 2;
                foreach (DataGridViewRow dr in ((DataGridView)item["DGVDettaglio"]).Rows)
                {
                    row.Add(new XElement("table" + count++,
                        new XAttribute("name", "DettaglioReversaliMandatiStorno"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"),
                        new XAttribute("primarykeyname", "IdDettRevMandStorno"), new XAttribute("primarykeytype", "param"),
                        new XAttribute("primarykeyvalue", "@Chiave"), util.Parametro("@Chiave", util.valoreParametro(dr.Cells["IdDettRevMandStorno"].Value.ToString(), "int32ID")),
                        util.Colonna("IdCodificaDelibera", util.valoreParametro(item["IdCodificaDelibera"].ToString() == "0" ? "" : item["IdCodificaDelibera"].ToString(), "int32ID")),
                        util.Colonna("DataDelibera", util.valoreParametro(item["datadelibera"].ToString(), "datenull")),
                        util.Colonna("NumeroDelibera", util.valoreParametro(item["numerodelibera"].ToString(), "int32")),
                        util.Colonna("Contratto", item["contratto"].ToString()),
                        util.Colonna("Causale", dr.Cells["Causale"].Value.ToString())));
                }
                return true;
            }
            catch (Exception err)
            {
                message = err.Message;
                xsql = null;
                return false;
            }
        }

        private decimal Importo(object valore)
        {
            // Null and DBNull become empty text before conversion; the cast unboxes, so it
            // succeeds only if valoreParametro returns a boxed decimal for "float".
            return (decimal)util.valoreParametro(valore == null || valore == DBNull.Value ? "" : valore.ToString(), "float");
        }
    }
}
