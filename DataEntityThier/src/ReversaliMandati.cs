/*
 * Checks the data of an ordinary reversal or mandate, passed as a Hashtable of form values, and
 * turns it into XML documents of table operations and SQL commands for insert or update.
 * controlloDati either passes the detail tab to AccertamentiImpegni or checks date, payment form,
 * grid, residuals, withholding and split VAT, and looks up the supplier. It leaves _idFornCorrisp
 * and _listaCapitoli on the instance, and generaXmlInsert reuses them or rebuilds them. The insert
 * reads the year's counters, numbers the new movement, and appends the header, details, residual
 * and budget updates and the withholding and split VAT chains. The counters are written back last.
 * generaXmlUpdate only rewrites descriptive fields.
 */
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
    /// Controlli e comandi XML delle reversali (R) e dei mandati (M) ordinari. Il mandato nasce da
    /// un impegno esistente ("Da_AccImp_Ordinari", ne riduce le rimanenze riga per riga) o
    /// direttamente ("Normale": il form inserisce prima l'impegno con AccertamentiImpegni e il
    /// mandato lo esaurisce). La ritenuta fiscale e lo split IVA del mandato producono ciascuno un
    /// accertamento e una reversale collegati (IdRevMandRitenuta, LinkMandRevSplitIVA).
    /// </summary>
    public class ReversaliMandati
    {
        private UtilitiesSupport util = new UtilitiesSupport();
        private DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// Supplier id found by controlloDati, or taken from the AccertamentiImpegni check; 0 means
        /// no supplier, and the insert then writes null.
        /// </summary>
        private int _idFornCorrisp;
        /// <summary>
        /// Amounts per capitolo that drive the DatiContabiliFin updates of the insert; built by
        /// CreaListaCapitoliImporti, taken from AccertamentiImpegni or replaced by
        /// item["mListaCap"].
        /// </summary>
        private List<ImportiPerCapitolo> _listaCapitoli;

        public int IdFornCorrisp
        {
            get { return _idFornCorrisp; }
            set { _idFornCorrisp = value; }
        }

        public List<ImportiPerCapitolo> ListaCapitoli
        {
            get { return _listaCapitoli; }
            set { _listaCapitoli = value; }
        }

        /// <summary>
        /// Null, DBNull and blank or whitespace text give 0; any other text goes through
        /// Convert.ToDecimal with the current culture, so a non-numeric cell throws and the
        /// caller's catch turns it into the message.
        /// </summary>
        private static decimal Decimale(object valore)
        {
            string v = valore == null || valore == DBNull.Value ? "" : valore.ToString().Trim();
            return v == "" ? 0 : Convert.ToDecimal(v);
        }

        /// <summary>
        /// Con la tab "DettaglioAccertamentiImpegni" controlla l'impegno/accertamento del mandato
        /// diretto (AccertamentiImpegni); con "DettaglioReversaliMandati" la reversale/mandato.
        /// </summary>
        public bool controlloDati(Hashtable item, ref string message, ref string focusname, ref bool warning)
        {
            try
            {
                // This tab is tested first, and on it none of the other keys below are read. The
                // out values of AccertamentiImpegni are copied into the ref parameters, and its
                // supplier and capitolo list are kept for the insert that follows.
                if (item["Tab"].ToString().Trim() == "DettaglioAccertamentiImpegni")
                {
                    AccertamentiImpegni accImp = new AccertamentiImpegni();
                    string m, f;
                    bool w;
                    bool esito = accImp.controlloDati(item, out m, out f, out w);
                    message = m;
                    focusname = f;
                    warning = w;
                    _idFornCorrisp = accImp.IdFornCorrisp;
                    _listaCapitoli = accImp.ListaCapitoli;
                    return esito;
                }

                string modalita = item["Modalità"].ToString();
                // The date is validated before the modifica comparison, because Convert.ToDateTime
                // below would throw on an unreadable date.
                if (!util.IsDate(item["dataemissione"].ToString(), true))
                {
                    message = "Data emissione mancante o non corretta";
                    focusname = "dataemissione";
                    return false;
                }
                // In modifica only the day may change: loaded 15/03 and new 28/03 passes, but
                // 01/04, or 15/03 of another year, is rejected.
                if (modalita == "modifica")
                {
                    DateTime datax = Convert.ToDateTime(item["dataemissione"]);
                    DateTime datay = Convert.ToDateTime(item["DataEmissCaricata"]);
                    if (datax.Year != datay.Year || datax.Month != datay.Month)
                    {
                        message = "L'anno o il mese della data emissione è stato variato." + Environment.NewLine + "Si può variare solo il giorno.";
                        focusname = "dataemissione";
                        return false;
                    }
                }
                // An empty id or "0" means no payment or collection form has been selected.
                if (item["mIdFormePagRisc"].ToString().Trim() == "" || item["mIdFormePagRisc"].ToString() == "0")
                {
                    message = "Selezionare la forma di pagamento/riscossione";
                    focusname = "cboFormePagamento";
                    return false;
                }

                DataGridView dgv = (DataGridView)item["DGVDettaglio"];
                // No focusname is set here, so the caller's value is left as it was.
                if (dgv.Rows.Count == 0)
                {
                    message = "Inserire almeno un elemento nella griglia di dettaglio";
                    return false;
                }
                // Any mode other than "nuovo" stops here, so amounts, residuals, withholding and
                // supplier are not checked, and the capitolo list is not rebuilt.
                if (modalita != "nuovo")
                    return true;

                decimal totale = Decimale(item["TotaleMovimento"]);
                if (totale <= 0)
                {
                    message = "Il totale del movimento è zero" + Environment.NewLine + "Salvataggio non possibile";
                    return false;
                }

                // Da un accertamento/impegno: ogni parte non può superare la rimanenza della riga.
                if (item["TipoProcedura"].ToString() == "Da_AccImp_Ordinari")
                {
                    // Each row holds the grid amount column, its residual column and the word used
                    // in the message; for a mandate the competence part is called "imponibile".
                    // Example: Competenza 120 against RimanenzaCompetenza 100 on the second row
                    // gives "Importo imponibile maggiore della rimanenza" and "riga 2".
                    string[,] parti = { { "Competenza", "RimanenzaCompetenza", item["IdTipoMovimento"].ToString() == "M" ? "imponibile" : "importo" },
                                        { "PercentualeCassa", "RimanenzaPercentuale", "percentuale" },
                                        { "Iva", "RimanenzaIva", "iva" }, { "Spese", "RimanenzaSpese", "spese" } };
                    // Rows are checked in grid order and parts in array order, and the first
                    // excess stops the check; an amount equal to the residual passes.
                    foreach (DataGridViewRow dr in dgv.Rows)
                        for (int i = 0; i < parti.GetLength(0); i++)
                            if (Decimale(dr.Cells[parti[i, 0]].Value) > Decimale(dr.Cells[parti[i, 1]].Value))
                            {
                                message = "Importo " + parti[i, 2] + " maggiore della rimanenza" + Environment.NewLine + "riga " + (dr.Index + 1);
                                return false;
                            }
                }

                // A capitolo is required only for a positive withholding or split VAT, and their
                // sum may not exceed the total: with a total of 1000, 200 + 220 passes while 700 +
                // 400 fails.
                decimal ritenuta = Decimale(item["ImpRitenuta"]);
                decimal splitIva = Decimale(item["ImpSplitIVA"]);
                if (ritenuta > 0 && item["RitenutaCapitolo"].ToString().Trim() == "")
                {
                    message = "Manca il capitolo della ritenuta";
                    focusname = "ritenutacapitoli";
                    return false;
                }
                if (splitIva > 0 && item["SplitIVACapitolo"].ToString().Trim() == "")
                {
                    message = "Manca il capitolo dello split IVA";
                    focusname = "SplitIVACapitoli";
                    return false;
                }
                if (ritenuta + splitIva > totale)
                {
                    message = "Ritenuta e split IVA superano il totale del movimento";
                    return false;
                }

                // Reset so that a supplier from an earlier check on this instance is not carried
                // over; a blank search code leaves 0, meaning no supplier.
                _idFornCorrisp = 0;
                string codice = item["codicericercafornitore"].ToString().Trim();
                if (codice != "")
                {
                    // The search code is matched within the movement's year (AnnoMovimento) and
                    // the selected ente; if several rows match, the first one's id is used.
                    DataTable dt = _dataInterface.returnData("IdFornCorrisp", "FornitoriCorrispondenti",
                        "CodiceRicerca = @CodiceRicerca And Esercizio = @Esercizio And IdEnte = @IdEnte", "", new Dictionary<string, object> {
                            { "@CodiceRicerca", codice }, { "@Esercizio", util.valoreParametro(item["AnnoMovimento"].ToString(), "int32") },
                            { "@IdEnte", util.valoreParametro(GlobalEnvironment.IdEnteSelezionato, "int32ID") } });
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        message = "Fornitore/corrispondente non trovato";
                        focusname = "codicericercafornitore";
                        return false;
                    }
                    _idFornCorrisp = Convert.ToInt32(dt.Rows[0]["IdFornCorrisp"]);
                }

                // The capitolo list is rebuilt only after every check has passed.
                CreaListaCapitoliImporti(dgv);
                return true;
            }
            catch (Exception err)
            {
                // Any exception, such as a missing key or a failed cast, becomes the message, and
                // focus and warning are cleared.
                message = err.Message;
                focusname = "";
                warning = false;
                return false;
            }
        }

        /// <summary>
        /// Controllo della riga di dettaglio: causale, importo e capitolo sono obbligatori.
        /// </summary>
        public bool controlloDatiTab(Hashtable item, out string message, out string focusname, out bool warning)
        {
            // Uses a new AccertamentiImpegni instance, so nothing from this check is kept on this
            // object.
            return new AccertamentiImpegni().controlloDatiTab(item, out message, out focusname, out warning);
        }

        /// <summary>
        /// For each grid row, cassa percentage, VAT and expenses that have their own capitolo code
        /// each become a separate entry, while those without one are added to the competence amount
        /// on the competence capitolo. Example: Competenza 100, Iva 22 with no IvaCapitoli, and
        /// Spese 5 with a capitolo code give Spese 5 on its capitolo, then 122 on the competence
        /// capitolo.
        /// </summary>
        private void CreaListaCapitoliImporti(DataGridView dgv)
        {
            _listaCapitoli = new List<ImportiPerCapitolo>();
            foreach (DataGridViewRow dr in dgv.Rows)
            {
                decimal importo = Decimale(dr.Cells["Competenza"].Value);
                string[,] parti = { { "PercentualeCassa", "PercentualeCapitoli", "IdPianoContiFinPercentualeCassa" }, { "Iva", "IvaCapitoli", "IdPianoContiFinIva" }, { "Spese", "SpeseCapitoli", "IdPianoContiFinSpese" } };
                for (int i = 0; i < 3; i++)
                {
                    // The choice depends on the code column (parti[i, 1]) being blank, while the
                    // entry's id is read from the id column (parti[i, 2]).
                    if (dr.Cells[parti[i, 1]].Value.ToString().Trim() == "")
                        importo += Decimale(dr.Cells[parti[i, 0]].Value);
                    else
                        _listaCapitoli.Add(new ImportiPerCapitolo { IdCapitolo = dr.Cells[parti[i, 2]].Value.ToString().Trim(), CodCapitolo = dr.Cells[parti[i, 1]].Value.ToString().Trim(), Importo = Decimale(dr.Cells[parti[i, 0]].Value) });
                }
                _listaCapitoli.Add(new ImportiPerCapitolo { IdCapitolo = dr.Cells["IdPianoContiFinCompetenzaMov"].Value.ToString().Trim(), CodCapitolo = dr.Cells["CompetenzaCapitoli"].Value.ToString().Trim(), Importo = importo });
            }
        }

        /// <summary>
        /// Documento del nuovo movimento: table1 è la reversale/mandato (il form ne prende l'id dal
        /// primo elemento "ReversaliMandati"), poi il dettaglio, le rimanenze
        /// dell'accertamento/impegno, ritenuta e split IVA, i contatori e gli aggiornamenti di
        /// bilancio.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            xsql = null;
            message = "";
            try
            {
                // A reversal books on the entry mastro E, and any other type books on the spending
                // mastro U.
                string tipo = item["IdTipoMovimento"].ToString().Trim().ToUpper();
                string mastro = tipo == "R" ? "E" : "U";
                int anno = GlobalEnvironment.EsercizioSelezionato;
                object idEnte = util.valoreParametro(GlobalEnvironment.IdEnteSelezionato, "int32ID");
                object meseAperto = util.valoreParametro(item["MeseAperto"].ToString(), "int32");
                object idAccImp = util.valoreParametro(item["mIdAccImp"].ToString(), "int32ID");
                bool daAccImp = item["TipoProcedura"].ToString() == "Da_AccImp_Ordinari";
                DataGridView dgv = (DataGridView)item["DGVDettaglio"];
                // A list passed in item["mListaCap"] takes precedence over the one left by the
                // check; only when neither exists is the list rebuilt from the grid.
                if (item.ContainsKey("mListaCap") && item["mListaCap"] is List<ImportiPerCapitolo>)
                    _listaCapitoli = (List<ImportiPerCapitolo>)item["mListaCap"];
                if (_listaCapitoli == null)
                    CreaListaCapitoliImporti(dgv);
                // When the check left no supplier, the form's id is used, passed through Decimale
                // so that blank becomes 0.
                if (_idFornCorrisp == 0)
                    _idFornCorrisp = Convert.ToInt32(Decimale(item["mIdFornCorrisp"]));

                // Counters come from the single EsercizioContabile row of year and ente (a missing
                // row throws and is caught). The new number is the last one plus 1: UltimoMandato
                // 41 gives mandate 42.
                DataRow contatori = _dataInterface.returnData("UltimaReversale, UltimoMandato, UltimoAccertamentoDef", "EsercizioContabile",
                    "Esercizio = @Esercizio And IdEnte = @IdEnte", "", new Dictionary<string, object> { { "@Esercizio", anno }, { "@IdEnte", idEnte } }).Rows[0];
                int ultimaReversale = Convert.ToInt32(contatori["UltimaReversale"]);
                int ultimoMandato = Convert.ToInt32(contatori["UltimoMandato"]);
                int ultimoAccertamento = Convert.ToInt32(contatori["UltimoAccertamentoDef"]);
                int numero;
                if (tipo == "R") numero = ++ultimaReversale; else numero = ++ultimoMandato;

                XElement row = new XElement("row");
                xsql = new XDocument(row);
                int count = 1;
                // IdRevMandRitenuta starts as null; a later command sets it when a withholding
                // reversal is created.
                row.Add(new XElement("table" + count++,
                    new XAttribute("name", "ReversaliMandati"), new XAttribute("action", "insert"),
                    new XAttribute("primarykeyname", "IdRevMand"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"),
                    new XAttribute("values", "([Esercizio],[TipoMovimento],[Numero],[IdEnte],[DataEmissione],[IdFormePagRisc],[IdFornCorrisp],[IdAccImp],[IdRevMandRitenuta])"),
                    util.Colonna("Esercizio", util.valoreParametro(item["AnnoMovimento"].ToString(), "int32")),
                    util.Colonna("TipoMovimento", tipo),
                    util.Colonna("Numero", numero),
                    util.Colonna("IdEnte", idEnte),
                    util.Colonna("DataEmissione", util.valoreParametro(item["dataemissione"].ToString(), "datenull")),
                    util.Colonna("IdFormePagRisc", item["mIdFormePagRisc"].ToString().Trim()),
                    util.Colonna("IdFornCorrisp", _idFornCorrisp == 0 ? null : (object)_idFornCorrisp),
                    util.Colonna("IdAccImp", idAccImp),
                    util.Colonna("IdRevMandRitenuta", null)));

                // The four arrays are parallel: index i gives an amount part, its residual column
                // and its capitolo id column.
                string[] parti = { "Competenza", "PercentualeCassa", "Iva", "Spese" };
                string[] rimanenze = { "RimanenzaCompetenza", "RimanenzaPercentuale", "RimanenzaIva", "RimanenzaSpese" };
                string[] capitoli = { "IdPianoContiFinCompetenzaMov", "IdPianoContiFinPercentualeCassa", "IdPianoContiFinIva", "IdPianoContiFinSpese" };
                foreach (DataGridViewRow dr in dgv.Rows)
                {
                    // Da accertamento/impegno la riga porta il suo IdDettAccImp (colonna
                    // IdDettRevMand); col mandato diretto è il primo dettaglio dell'impegno appena
                    // inserito non ancora collegato, perché le righe seguono lo stesso ordine.
                    object idDettAccImp = util.valoreParametro(dr.Cells["IdDettRevMand"].Value.ToString(), "int32ID");
                    XElement dett = new XElement("table" + count++,
                        new XAttribute("name", "DettaglioReversaliMandati"), new XAttribute("action", "insert"),
                        new XAttribute("primarykeyname", "IdDettRevMand"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"),
                        new XAttribute("values", "([IdRevMand],[IdDettAccImp],[IdCodificaDelibera],[DataDelibera],[NumeroDelibera],[Contratto],[Causale],[Competenza],[IdPianoContiFinCompetenzaMov],[PercentualeCassa],[IdPianoContiFinPercentualeCassa],[Iva],[IdPianoContiFinIva],[Spese],[IdPianoContiFinSpese],[Totale],[AliquotaPercentualeIva],[AliquotaPercentualeCassa],[AliquotaPercentualeRitenutaFiscale],[AliquotaPercentualeRitenutaPrevidenziale],[RimanenzaCompetenza],[RimanenzaPercentuale],[RimanenzaIva],[RimanenzaSpese])"),
                        new XElement("itemvalue", new XAttribute("itemname", "IdRevMand"), new XAttribute("value", "autogenerate"), new XAttribute("type", "int32"), new XAttribute("table", "table1")),
                        daAccImp ? util.Colonna("IdDettAccImp", idDettAccImp) : new XElement[] {
                            new XElement("itemvalue", new XAttribute("itemname", "IdDettAccImp"), new XAttribute("type", "param"), new XAttribute("value",
                                "(Select Min(IdDettAccImp) From DettaglioAccertamentiImpegni Where IdAccImp = @IdAccImp And IdDettAccImp Not In (Select IdDettAccImp From DettaglioReversaliMandati Where IdDettAccImp Is Not Null))")),
                            util.Parametro("@IdAccImp", idAccImp) },
                        util.Colonna("IdCodificaDelibera", util.valoreParametro(item["IdCodificaDelibera"].ToString() == "0" ? "" : item["IdCodificaDelibera"].ToString(), "int32ID")),
                        util.Colonna("DataDelibera", util.valoreParametro(item["datadelibera"].ToString(), "datenull")),
                        util.Colonna("NumeroDelibera", util.valoreParametro(item["numerodelibera"].ToString(), "int32")),
                        util.Colonna("Contratto", item["contratto"].ToString()),
                        util.Colonna("Causale", dr.Cells["Causale"].Value.ToString()));
                    // Amounts go in as float parameters; a capitolo id that is blank or "0" is
                    // written as null.
                    for (int i = 0; i < 4; i++)
                    {
                        dett.Add(util.Colonna(parti[i], Importo(dr.Cells[parti[i]].Value)));
                        string id = dr.Cells[capitoli[i]].Value.ToString().Trim();
                        dett.Add(util.Colonna(capitoli[i], id == "" || id == "0" ? null : util.valoreParametro(id, "int32ID")));
                    }
                    dett.Add(util.Colonna("Totale", Importo(dr.Cells["Totale"].Value)));
                    foreach (string a in new[] { "AliquotaPercentualeIva", "AliquotaPercentualeCassa", "AliquotaPercentualeRitenutaFiscale", "AliquotaPercentualeRitenutaPrevidenziale" })
                        dett.Add(util.Colonna(a, Importo(dr.Cells[a].Value)));
                    // Le rimanenze del mandato sono quello che uno storno può ancora togliere.
                    for (int i = 0; i < 4; i++)
                        dett.Add(util.Colonna(rimanenze[i], Importo(dr.Cells[parti[i]].Value)));
                    row.Add(dett);

                    // For each source row, one command subtracts the four parts from the residuals
                    // of that accertamento/impegno detail: RimanenzaCompetenza 500 with Competenza
                    // 120 leaves 380.
                    if (daAccImp)
                    {
                        row.Add(util.Comando(count++, "DettaglioAccertamentiImpegni", "Update DettaglioAccertamentiImpegni Set " +
                            string.Join(", ", Enumerable.Range(0, 4).Select(i => rimanenze[i] + " = " + rimanenze[i] + " - @" + parti[i])) +
                            " Where IdDettAccImp = @IdDettAccImp", util.Parametro("@IdDettAccImp", idDettAccImp),
                            Enumerable.Range(0, 4).Select(i => util.Parametro("@" + parti[i], Importo(dr.Cells[parti[i]].Value)))));
                    }
                }
                // Il mandato diretto esaurisce l'impegno inserito per lui.
                if (!daAccImp)
                    row.Add(util.Comando(count++, "DettaglioAccertamentiImpegni", "Update DettaglioAccertamentiImpegni Set " +
                        string.Join(", ", rimanenze.Select(r => r + " = 0")) + " Where IdAccImp = @IdAccImp", util.Parametro("@IdAccImp", idAccImp)));

                // Competenza o residui secondo l'anno dell'accertamento/impegno e la data di
                // riaccertamento/reimpegno, come negli storni; l'importo passa allo stanziato
                // all'ordinato, e l'ordinato di cassa cresce.
                int annoAccImp = daAccImp ? Convert.ToInt32(item["AnnoMovAccImp"]) : GlobalEnvironment.EsercizioSelezionato;
                // Competence applies only when the accertamento/impegno year is the selected year
                // and dataemissRR is blank once slashes are removed, so an empty masked date
                // counts as blank. A direct mandate uses the selected year, so only dataemissRR
                // decides.
                bool competenza = annoAccImp == GlobalEnvironment.EsercizioSelezionato && item["dataemissRR"].ToString().Replace("/", "").Trim() == "";
                BilancioConsuntivo bc = new BilancioConsuntivo();
                bc.Esercizio = GlobalEnvironment.EsercizioSelezionato;
                bc.IdEnte = GlobalEnvironment.IdEnteSelezionato;
                // Amounts are summed per IdCapitolo, so two rows on the same capitolo with 100 and
                // 50 give one update of 150. The same amount is also booked on the capitolo
                // returned by GetIdCapitoloDaPartitaria when that is not "0".
                foreach (var c in from l in _listaCapitoli group l by l.IdCapitolo into g select new { IdCapitolo = g.Key, Importo = g.Sum(x => x.Importo) })
                {
                    List<string> ids = new List<string> { c.IdCapitolo };
                    string idPartitaria = bc.GetIdCapitoloDaPartitaria(c.IdCapitolo);
                    if (idPartitaria != "0") ids.Add(idPartitaria);
                    foreach (string id in ids)
                        row.Add(util.Comando(count++, "DatiContabiliFin", "Update DatiContabiliFin Set " + Ordinato(competenza) + " Where Esercizio = @Esercizio And Mese = @Mese And IdPianoContiFin = @IdPianoContiFin",
                            util.Parametro("@Importo", c.Importo), util.Parametro("@Esercizio", anno), util.Parametro("@Mese", meseAperto), util.Parametro("@IdPianoContiFin", util.valoreParametro(id, "int32ID"))));
                }
                // The month summary of the mastro is moved by the form's TotaleMovimento, with the
                // same competence or residui columns.
                row.Add(util.Comando(count++, "DatiRiepilogoFin", "Update DatiRiepilogoFin Set " + Ordinato(competenza) + " Where Esercizio = @Esercizio And IdEnte = @IdEnte And Mastro = @Mastro And Mese = @Mese",
                    util.Parametro("@Importo", util.valoreParametro(item["TotaleMovimento"].ToString(), "float")), util.Parametro("@Esercizio", anno), util.Parametro("@IdEnte", idEnte),
                    util.Parametro("@Mastro", mastro), util.Parametro("@Mese", meseAperto)));

                // Ritenuta e split IVA del mandato: accertamento e reversale di entrata sul loro
                // capitolo, già ordinati; la ritenuta è collegata al mandato, lo split IVA con
                // LinkMandRevSplitIVA.
                if (tipo == "M")
                {
                    // Each row holds the amount key, the capitolo id key, the causale key and the
                    // kind. Each positive amount adds an accertamento, its detail and capitolo
                    // link, a reversal with its detail, the entry-side budget updates, and the
                    // link to the mandate.
                    string[,] trattenute = { { "ImpRitenuta", "mIdCapitoloRitenuta", "CausaleRitenuta", "ritenuta" }, { "ImpSplitIVA", "mIdCapitoloSplitIVA", "CausaleSplitIVA", "split" } };
                    for (int t = 0; t < 2; t++)
                    {
                        decimal importo = Decimale(item[trattenute[t, 0]]);
                        if (importo <= 0)
                            continue;
                        // gli stessi valori per tutti i comandi della trattenuta
                        XElement[] valori = {
                            util.Parametro("@Esercizio", anno), util.Parametro("@IdEnte", idEnte), util.Parametro("@Mese", meseAperto),
                            util.Parametro("@NumeroAccertamento", ++ultimoAccertamento), util.Parametro("@NumeroReversale", ++ultimaReversale), util.Parametro("@NumeroMandato", numero),
                            util.Parametro("@Importo", importo), util.Parametro("@IdCapitolo", util.valoreParametro(item[trattenute[t, 1]].ToString(), "int32ID")),
                            util.Parametro("@Causale", item[trattenute[t, 2]].ToString()), util.Parametro("@DataEmissione", util.valoreParametro(item["dataemissione"].ToString(), "datenull")),
                            util.Parametro("@IdFornCorrisp", _idFornCorrisp == 0 ? null : (object)_idFornCorrisp), util.Parametro("@IdFormePagRisc", item["mIdFormePagRisc"].ToString().Trim()),
                            util.Parametro("@Aliquota", util.valoreParametro(t == 0 ? item["AliquotaPercRitenutaFisc"].ToString() : "", "float")) };
                        string accertamento = "(Select IdAccImp From AccertamentiImpegni Where Esercizio = @Esercizio And IdEnte = @IdEnte And TipoMovimento = 'A' And Numero = @NumeroAccertamento)";
                        string reversale = "(Select IdRevMand From ReversaliMandati Where Esercizio = @Esercizio And IdEnte = @IdEnte And TipoMovimento = 'R' And Numero = @NumeroReversale)";
                        string mandato = "(Select IdRevMand From ReversaliMandati Where Esercizio = @Esercizio And IdEnte = @IdEnte And TipoMovimento = 'M' And Numero = @NumeroMandato)";
                        row.Add(util.Comando(count++, "AccertamentiImpegni", "Insert Into AccertamentiImpegni (Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, IdFornCorrisp, SeChiuso, SeAttivoContabIscritti, EsercizioContabile) " +
                            "Values (@Esercizio, 'A', @NumeroAccertamento, @IdEnte, @DataEmissione, @IdFornCorrisp, 0, 0, @Esercizio)", valori));
                        row.Add(util.Comando(count++, "DettaglioAccertamentiImpegni", "Insert Into DettaglioAccertamentiImpegni (IdAccImp, Causale, Competenza, Totale, RimanenzaCompetenza) Values (" +
                            accertamento + ", @Causale, @Importo, @Importo, 0)", valori));
                        // Max(IdDettAccImp) of the new accertamento is the single detail inserted
                        // by the command before.
                        row.Add(util.Comando(count++, "PianoContiEsercizioAccImp", "Insert Into PianoContiEsercizioAccImp (IdDettAccImp, Esercizio, IdPianoContiFinCompetenzaMov, IdEnte) " +
                            "Select Max(IdDettAccImp), @Esercizio, @IdCapitolo, @IdEnte From DettaglioAccertamentiImpegni Where IdAccImp = " + accertamento, valori));
                        // The new accertamento's detail gets RimanenzaCompetenza 0, while the
                        // reversal's detail keeps the full amount as residual.
                        row.Add(util.Comando(count++, "ReversaliMandati", "Insert Into ReversaliMandati (Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, IdFormePagRisc, IdFornCorrisp, IdAccImp) " +
                            "Values (@Esercizio, 'R', @NumeroReversale, @IdEnte, @DataEmissione, @IdFormePagRisc, @IdFornCorrisp, " + accertamento + ")", valori));
                        row.Add(util.Comando(count++, "DettaglioReversaliMandati", "Insert Into DettaglioReversaliMandati (IdRevMand, IdDettAccImp, Causale, Competenza, IdPianoContiFinCompetenzaMov, Totale, AliquotaPercentualeRitenutaFiscale, RimanenzaCompetenza) Select " +
                            reversale + ", Max(IdDettAccImp), @Causale, @Importo, @IdCapitolo, @Importo, @Aliquota, @Importo From DettaglioAccertamentiImpegni Where IdAccImp = " + accertamento, valori));
                        // On the entry side only ordinativi and ordinato di cassa grow; no
                        // stanziato column is reduced here.
                        row.Add(util.Comando(count++, "DatiContabiliFin", "Update DatiContabiliFin Set Ordinativi = Ordinativi + @Importo, OrdinatoCassa = OrdinatoCassa + @Importo " +
                            "Where Esercizio = @Esercizio And Mese = @Mese And IdPianoContiFin = @IdCapitolo", valori));
                        row.Add(util.Comando(count++, "DatiRiepilogoFin", "Update DatiRiepilogoFin Set Ordinativi = Ordinativi + @Importo, OrdinatoCassa = OrdinatoCassa + @Importo " +
                            "Where Esercizio = @Esercizio And IdEnte = @IdEnte And Mastro = 'E' And Mese = @Mese", valori));
                        // A withholding reversal is set on the mandate's IdRevMandRitenuta, while
                        // split VAT gets a row in LinkMandRevSplitIVA.
                        if (trattenute[t, 3] == "ritenuta")
                            row.Add(util.Comando(count++, "ReversaliMandati", "Update ReversaliMandati Set IdRevMandRitenuta = " + reversale + " Where IdRevMand = " + mandato, valori));
                        else
                            row.Add(util.Comando(count++, "LinkMandRevSplitIVA", "Insert Into LinkMandRevSplitIVA (IdRevMand, IdRevSplitIVA) Select " + mandato + ", " + reversale, valori));
                    }
                }

                // Written last, with the counters after every increment: a mandate with both
                // withholding and split VAT moves UltimoMandato by 1 and UltimaReversale and
                // UltimoAccertamentoDef by 2 each.
                row.Add(util.Comando(count++, "EsercizioContabile", "Update EsercizioContabile Set UltimaReversale = @UltimaReversale, UltimoMandato = @UltimoMandato, UltimoAccertamentoDef = @UltimoAccertamentoDef " +
                    "Where Esercizio = @Esercizio And IdEnte = @IdEnte", util.Parametro("@UltimaReversale", ultimaReversale), util.Parametro("@UltimoMandato", ultimoMandato),
                    util.Parametro("@UltimoAccertamentoDef", ultimoAccertamento), util.Parametro("@Esercizio", anno), util.Parametro("@IdEnte", idEnte)));
                return true;
            }
            catch (Exception err)
            {
                // On failure no partial document is returned.
                message = err.Message;
                xsql = null;
                return false;
            }
        }

        // importo nel parametro @Importo
        private static string Ordinato(bool competenza)
        {
            // The amount is read from @Importo. Competence moves it from MovimentiStanziatiDef to
            // Ordinativi, and residui moves it from StanziatoResiduiDef to OrdinatoResidui.
            // Ordinato di cassa grows in both cases: 100 gives stanziato −100, ordinativi +100,
            // cassa +100.
            if (competenza)
                return "MovimentiStanziatiDef = MovimentiStanziatiDef - @Importo, Ordinativi = Ordinativi + @Importo, OrdinatoCassa = OrdinatoCassa + @Importo";
            return "StanziatoResiduiDef = StanziatoResiduiDef - @Importo, OrdinatoResidui = OrdinatoResidui + @Importo, OrdinatoCassa = OrdinatoCassa + @Importo";
        }

        /// <summary>
        /// La variazione riscrive data emissione e forma di pagamento della testata, delibera,
        /// contratto e causale delle righe e la causale della reversale di ritenuta.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow dataRow, out XDocument xsql, out string message)
        {
            xsql = null;
            message = "";
            try
            {
                // The header is keyed by the @Chiave parameter from mIdRevMand, and only date and
                // payment form are rewritten.
                XElement row = new XElement("row",
                    new XElement("table1",
                        new XAttribute("name", "ReversaliMandati"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"),
                        new XAttribute("primarykeyname", "IdRevMand"), new XAttribute("primarykeytype", "param"),
                        new XAttribute("primarykeyvalue", "@Chiave"), util.Parametro("@Chiave", util.valoreParametro(item["mIdRevMand"].ToString(), "int32ID")),
                        util.Colonna("DataEmissione", util.valoreParametro(item["dataemissione"].ToString(), "datenull")),
                        util.Colonna("IdFormePagRisc", item["mIdFormePagRisc"].ToString().Trim())));
                xsql = new XDocument(row);
                int count = 2;
                // Each grid row updates its own detail through IdDettRevMand; amounts are not
                // touched, so residuals and budget figures stay as they were.
                foreach (DataGridViewRow dr in ((DataGridView)item["DGVDettaglio"]).Rows)
                {
                    row.Add(new XElement("table" + count++,
                        new XAttribute("name", "DettaglioReversaliMandati"), new XAttribute("action", "update"), new XAttribute("nkeyaggiuntive", "0"),
                        new XAttribute("primarykeyname", "IdDettRevMand"), new XAttribute("primarykeytype", "param"),
                        new XAttribute("primarykeyvalue", "@Chiave"), util.Parametro("@Chiave", util.valoreParametro(dr.Cells["IdDettRevMand"].Value.ToString(), "int32ID")),
                        util.Colonna("IdCodificaDelibera", util.valoreParametro(item["IdCodificaDelibera"].ToString() == "0" ? "" : item["IdCodificaDelibera"].ToString(), "int32ID")),
                        util.Colonna("DataDelibera", util.valoreParametro(item["datadelibera"].ToString(), "datenull")),
                        util.Colonna("NumeroDelibera", util.valoreParametro(item["numerodelibera"].ToString(), "int32")),
                        util.Colonna("Contratto", item["contratto"].ToString()),
                        util.Colonna("Causale", dr.Cells["Causale"].Value.ToString())));
                }
                // The causale is rewritten on every detail row of the withholding reversal, but
                // only when mIdMovRitenuta is neither empty nor "0".
                if (item["mIdMovRitenuta"].ToString() != "0" && item["mIdMovRitenuta"].ToString() != "")
                    row.Add(util.Comando(count++, "DettaglioReversaliMandati", "Update DettaglioReversaliMandati Set Causale = @Causale Where IdRevMand = @IdRevMand",
                        util.Parametro("@Causale", item["CausaleRitenuta"].ToString()), util.Parametro("@IdRevMand", util.valoreParametro(item["mIdMovRitenuta"].ToString(), "int32ID"))));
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
        /// Null and DBNull are turned into empty text before util.valoreParametro converts the
        /// value to a float parameter.
        /// </summary>
        private object Importo(object valore)
        {
            return util.valoreParametro(valore == null || valore == DBNull.Value ? "" : valore.ToString(), "float");
        }
    }
}
