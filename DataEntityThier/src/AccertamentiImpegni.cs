/*
 * Checks and saves accertamenti/impegni, both ordinary (A/I) and provisional (PA/PI). The form
 * calls controlloDatiTab for each detail row. It calls controlloDati before saving; in insert mode
 * that method looks up the supplier and splits the grid amounts into per-chapter entries, keeping
 * them in _idFornCorrisp and _listaCapitoli. generaXmlInsert then reads that state, or the
 * "mIdFornCorrisp"/"mListaCap" values the form passes back. It builds one XDocument of numbered
 * table elements: header, details, counter update, DatiContabiliFin and DatiRiepilogoFin updates.
 * generaXmlUpdate builds a shorter document that rewrites only the emission date and the delibera,
 * contract and causale fields.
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
    /// Controlli e comandi XML degli accertamenti/impegni ordinari (A/I, tab
    /// "DettaglioAccertamentiImpegni") e provvisori (PA/PI, tab
    /// "DettaglioAccertamentiImpegniProvvisori"). Il numero del movimento è preso dai contatori di
    /// EsercizioContabile; gli importi per capitolo muovono DatiContabiliFin (e il capitolo della
    /// partitaria) e il riepilogo DatiRiepilogoFin del mese aperto.
    /// </summary>
    public class AccertamentiImpegni
    {
        /// <summary>
        /// Shared helper for date checks, rounding, parameter conversion and the
        /// Colonna/Parametro/Comando XML builders used by every method below.
        /// </summary>
        private UtilitiesSupport util = new UtilitiesSupport();
        private DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// Set only by controlloDati in insert mode, or taken from the form by generaXmlInsert when
        /// still 0. It must survive between the two calls on the same instance.
        /// </summary>
        private int _idFornCorrisp;
        /// <summary>
        /// Null until controlloDati (insert mode) or generaXmlInsert fills it. One entry per amount
        /// and chapter, so the same chapter can appear several times until a grouping query sums
        /// it.
        /// </summary>
        private List<ImportiPerCapitolo> _listaCapitoli;

        /// <summary>
        /// Id del fornitore/corrispondente trovato da controlloDati (0 se non indicato).
        /// </summary>
        public int IdFornCorrisp
        {
            get { return _idFornCorrisp; }
            set { _idFornCorrisp = value; }
        }

        /// <summary>
        /// Importi per capitolo della griglia, calcolati da controlloDati.
        /// </summary>
        public List<ImportiPerCapitolo> ListaCapitoli
        {
            get { return _listaCapitoli; }
            set { _listaCapitoli = value; }
        }

        /// <summary>
        /// Provisional movements are recognised only by the tab name in item["Tab"]. Every other
        /// tab value is treated as ordinary by the XML builders.
        /// </summary>
        private static bool Provvisorio(Hashtable item)
        {
            return item["Tab"].ToString().Trim() == "DettaglioAccertamentiImpegniProvvisori";
        }

        /// <summary>
        /// Mastro del bilancio: entrata per accertamenti (A, PA, reversali R), uscita per impegni.
        /// </summary>
        private static string Mastro(string tipoMovimento)
        {
            // Trim and upper-case first so values such as " pa" or "i " are classified like "PA"
            // and "I".
            string t = tipoMovimento.Trim().ToUpper();
            // Example: "A" and "PA" give "E", while "I" and "PI" give "U". Any code not in the
            // list also falls to "U".
            return (t == "A" || t == "PA" || t == "R") ? "E" : "U";
        }

        /// <summary>
        /// Controllo della testata e della griglia prima del salvataggio. In inserimento trova il
        /// fornitore/corrispondente, calcola gli importi per capitolo e li confronta con la
        /// disponibilità di competenza degli impegni.
        /// </summary>
        public bool controlloDati(Hashtable item, out string message, out string focusname, out bool warning)
        {
            message = "";
            focusname = "";
            warning = false;
            try
            {
                // Tabs other than the two movement tabs pass without any check, so this method can
                // be called for every tab of the form.
                string tab = item["Tab"].ToString().Trim();
                if (tab != "DettaglioAccertamentiImpegni" && tab != "DettaglioAccertamentiImpegniProvvisori")
                    return true;

                // Compared below with the exact strings "modifica" and "nuovo", so case and
                // spacing matter. Any other value skips the checks that belong only to those two
                // modes.
                string modalita = item["Modalità"].ToString();

                // The emission date is checked first, so a bad date is reported even when other
                // fields are also wrong.
                if (!util.IsDate(item["dataemissione"].ToString(), true))
                {
                    message = "Data emissione mancante o non corretta";
                    focusname = "dataemissione";
                    return false;
                }
                if (modalita == "modifica")
                {
                    // Come negli storni si può variare solo il giorno della data emissione.
                    DateTime datax = Convert.ToDateTime(item["dataemissione"]);
                    // DataEmissCaricata holds the date loaded from the database. Example: moving
                    // 15/03 to 28/03 passes, but moving it to 01/04 fails on the month.
                    DateTime datay = Convert.ToDateTime(item["DataEmissCaricata"]);
                    if (datax.Year != datay.Year || datax.Month != datay.Month)
                    {
                        message = "L'anno o il mese della data emissione è stato variato." + Environment.NewLine + "Si può variare solo il giorno.";
                        focusname = "dataemissione";
                        return false;
                    }
                }

                // IdCodificaDelibera "0" means no delibera type was chosen. This check and the
                // next one make type and date required together: either both are present or both
                // are absent.
                if (item["IdCodificaDelibera"].ToString() != "0" && !util.IsDate(item["datadelibera"].ToString(), true))
                {
                    message = "Data delibera mancante o non corretta" + Environment.NewLine + "(obbligatoria se si è selezionato un tipo delibera)";
                    focusname = "datadelibera";
                    return false;
                }
                // Removing "/" turns a masked but empty date such as "  /  /" into blank, so an
                // untouched date box counts as no date.
                if (item["datadelibera"].ToString().Replace("/", "").Trim() != "" && item["IdCodificaDelibera"].ToString() == "0")
                {
                    message = "Selezionare un tipo delibera" + Environment.NewLine + "(obbligatorio se la data delibera è presente)";
                    focusname = "cboTipoDelibera";
                    return false;
                }

                // Applies only to new movements. An existing movement keeps its year even if the
                // selected esercizio differs.
                if (modalita == "nuovo" && Convert.ToInt32(item["AnnoMovimento"]) > GlobalEnvironment.EsercizioSelezionato)
                {
                    message = "L'anno esercizio non può essere superiore a quello della data di accesso";
                    focusname = "esercizio";
                    return false;
                }

                // The grid is read straight from the form control. Later checks and
                // CreaListaCapitoliImporti rely on its column names.
                DataGridView dgv = (DataGridView)item["DGVDettaglio"];
                // No focusname is set, because the error concerns the grid as a whole.
                if (dgv.Rows.Count == 0)
                {
                    message = "Inserire almeno un elemento nella griglia di dettaglio";
                    return false;
                }

                // When editing, the checks stop here. Totals, chapters, supplier and availability
                // are not checked again, and _idFornCorrisp and _listaCapitoli keep whatever they
                // held before.
                if (modalita != "nuovo")
                    return true;

                // An empty total is read as "0", so it fails the same way as a zero or negative
                // total.
                if (util.RoundEuro(item["TotaleMovimento"].ToString() == "" ? "0" : item["TotaleMovimento"].ToString()) <= 0)
                {
                    message = "Il totale del movimento è zero" + Environment.NewLine + "Salvataggio non possibile";
                    return false;
                }

                // Each row needs a competence chapter code, because every row adds at least one
                // entry to that chapter in CreaListaCapitoliImporti. The message gives the row
                // number counting from 1.
                foreach (DataGridViewRow dr in dgv.Rows)
                {
                    if (dr.Cells["CompetenzaCapitoli"].Value.ToString().Trim() == "")
                    {
                        message = "Manca il riferimento al bilancio" + Environment.NewLine + "riga " + (dr.Index + 1);
                        return false;
                    }
                }

                // Fornitore/corrispondente dell'esercizio e dell'ente, dal codice di ricerca.
                _idFornCorrisp = 0;
                // A blank search code is allowed: the supplier stays 0, which generaXmlInsert
                // writes as null.
                string codice = item["codicericercafornitore"].ToString().Trim();
                if (codice != "")
                {
                    // The supplier is searched within the movement year (AnnoMovimento) and the
                    // selected ente, so the same code from another year or ente does not match.
                    DataTable dt = _dataInterface.returnData("IdFornCorrisp", "FornitoriCorrispondenti",
                        "CodiceRicerca = @CodiceRicerca And Esercizio = @Esercizio And IdEnte = @IdEnte", "",
                        new Dictionary<string, object> { { "@CodiceRicerca", codice }, { "@Esercizio", util.valoreParametro(item["AnnoMovimento"].ToString(), "int32") },
                            { "@IdEnte", util.valoreParametro(GlobalEnvironment.IdEnteSelezionato, "int32ID") } });
                    // A null table (failed read) and an empty one both give "not found". When the
                    // code matches several rows, the first one is used.
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        message = "Fornitore/corrispondente non trovato";
                        focusname = "codicericercafornitore";
                        return false;
                    }
                    // Stored in the field so generaXmlInsert can write it into IdFornCorrisp
                    // without a second query.
                    _idFornCorrisp = Convert.ToInt32(dt.Rows[0]["IdFornCorrisp"]);
                }

                // Rebuilds _listaCapitoli from the grid. Any list left from an earlier call is
                // replaced.
                CreaListaCapitoliImporti(dgv);

                // Gli impegni (definitivi e provvisori) non possono superare la disponibilità di
                // competenza del capitolo nel mese aperto.
                string mastro = Mastro(item["IdTipoMovimento"].ToString());
                // Only expense movements (impegni, definitive or provisional) are limited by
                // availability. Accertamenti skip this check.
                if (mastro == "U")
                {
                    // Entries are grouped by chapter code. Example: two rows of 60 and 50 on the
                    // same chapter give 110, and with 100 available the check fails even though
                    // each row fits alone.
                    var perCapitolo = from c in _listaCapitoli
                                      group c by c.CodCapitolo into g
                                      select new { CodCapitolo = g.Key, Importo = g.Sum(x => x.Importo) };
                    foreach (var c in perCapitolo)
                    {
                        // Reads the chapter with the amounts of the open month. If the chapter is
                        // missing or is only a title or category, ValidazioneCapitolo throws, and
                        // the catch below returns its message.
                        EntityCapitolo cap = ValidazioneCapitolo(GlobalEnvironment.EsercizioSelezionato, Convert.ToInt32(item["MeseAperto"]),
                            GlobalEnvironment.IdEnteSelezionato, mastro, c.CodCapitolo);
                        // The comparison is strict, so an amount exactly equal to the availability
                        // is accepted.
                        if (c.Importo > cap.DisponibilitàCompetenza)
                        {
                            message = "Disponibilità insufficiente sul capitolo " + c.CodCapitolo + Environment.NewLine +
                                "disponibile " + cap.DisponibilitàCompetenza.ToString("N2") + ", richiesto " + c.Importo.ToString("N2");
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                // Any exception becomes a plain error. warning is false on every path of this
                // method.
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
            message = "";
            focusname = "";
            warning = false;
            try
            {
                // Checks run in this order and stop at the first failure. A blank causale is
                // reported before the amounts are checked.
                if (item["causale"].ToString().Trim() == "")
                {
                    message = "La causale è obbligatoria";
                    focusname = "causale";
                    return false;
                }
                // The competence amount must be strictly positive. A value that is not a number
                // makes Convert throw, and the catch returns that exception's message.
                if (Convert.ToDecimal(item["competenza"]) <= 0)
                {
                    message = "L'importo deve essere maggiore di zero";
                    focusname = "competenza";
                    return false;
                }
                // Unlike controlloDati, no Trim is applied here, so a chapter made only of spaces
                // passes this check.
                if (item["competenzacapitoli"].ToString() == "")
                {
                    message = "Il capitolo è obbligatorio";
                    focusname = "competenzacapitoli";
                    return false;
                }
                // Percentage, VAT and expenses may be zero; only negative values are rejected.
                if (Convert.ToDecimal(item["percentualecassa"]) < 0 || Convert.ToDecimal(item["iva"]) < 0 || Convert.ToDecimal(item["spese"]) < 0)
                {
                    message = "Gli importi non possono essere negativi";
                    return false;
                }
                return true;
            }
            catch (Exception err)
            {
                // focusname stays empty, so a conversion error does not point to any field.
                message = err.Message;
                return false;
            }
        }

        /// <summary>
        /// Capitolo mastro + codice dell'esercizio e dell'ente con gli importi del mese; "Capitolo
        /// non trovato" se non esiste o non è un capitolo (titolo o categoria).
        /// </summary>
        public EntityCapitolo ValidazioneCapitolo(int esercizio, int mese, string idEnte, string mastro, string capitolo)
        {
            // A new BilancioConsuntivo per call, so the search does not share state with other
            // lookups.
            BilancioConsuntivo bc = new BilancioConsuntivo();
            bc.Esercizio = esercizio;
            bc.Mese = mese;
            bc.IdEnte = idEnte;
            bc.Mastro = mastro;
            // A null code becomes an empty one, which finds no chapter and ends in the exception
            // below.
            bc.Codice = (capitolo ?? "").Trim();
            // Fills ListCapitoli with the matching account and the month amounts from
            // DatiContabiliFin.
            bc.GetVoceBilancioByPianoConti();
            // Capitolo 0 marks a title or category account rather than a real chapter. Throwing
            // here lets callers report the failure from their own catch blocks.
            if (bc.ListCapitoli == null || bc.ListCapitoli.Count == 0 || bc.ListCapitoli[0].Capitolo == 0)
                throw new Exception("Capitolo non trovato");
            // Mastro, codice, esercizio and ente select one account, so the first entry is the
            // chapter itself.
            return bc.ListCapitoli[0];
        }

        /// <summary>
        /// Importi della griglia per capitolo: le parti senza un capitolo proprio vanno sul capitolo
        /// di competenza, come negli storni.
        /// </summary>
        private void CreaListaCapitoliImporti(DataGridView dgv)
        {
            // Always starts a new list, so calling it twice does not double the amounts.
            _listaCapitoli = new List<ImportiPerCapitolo>();
            foreach (DataGridViewRow dr in dgv.Rows)
            {
                // Each row starts from the competence amount.
                decimal importo = Convert.ToDecimal(dr.Cells["Competenza"].Value);
                // Parts without a chapter of their own are added to the competence amount.
                // Example: Competenza 100, Iva 22 with no IvaCapitoli, Spese 5 on its own chapter
                // gives 122 on the competence chapter and 5 on the expenses chapter.
                if (dr.Cells["PercentualeCapitoli"].Value.ToString().Trim() == "") importo += Convert.ToDecimal(dr.Cells["PercentualeCassa"].Value);
                if (dr.Cells["IvaCapitoli"].Value.ToString().Trim() == "") importo += Convert.ToDecimal(dr.Cells["Iva"].Value);
                if (dr.Cells["SpeseCapitoli"].Value.ToString().Trim() == "") importo += Convert.ToDecimal(dr.Cells["Spese"].Value);
                // Each row adds one competence entry and up to three more, one for each part that
                // has its own chapter. Every part's amount is counted exactly once.
                AggiungiCapitolo(dr.Cells["IdPianoContiFinCompetenzaMov"].Value, dr.Cells["CompetenzaCapitoli"].Value, importo);
                // These tests mirror the ones above with the opposite condition, so a part goes
                // either into the competence total or into its own entry, never both.
                if (dr.Cells["PercentualeCapitoli"].Value.ToString().Trim() != "")
                    AggiungiCapitolo(dr.Cells["IdPianoContiFinPercentualeCassa"].Value, dr.Cells["PercentualeCapitoli"].Value, Convert.ToDecimal(dr.Cells["PercentualeCassa"].Value));
                if (dr.Cells["IvaCapitoli"].Value.ToString().Trim() != "")
                    AggiungiCapitolo(dr.Cells["IdPianoContiFinIva"].Value, dr.Cells["IvaCapitoli"].Value, Convert.ToDecimal(dr.Cells["Iva"].Value));
                if (dr.Cells["SpeseCapitoli"].Value.ToString().Trim() != "")
                    AggiungiCapitolo(dr.Cells["IdPianoContiFinSpese"].Value, dr.Cells["SpeseCapitoli"].Value, Convert.ToDecimal(dr.Cells["Spese"].Value));
            }
        }

        private void AggiungiCapitolo(object idCapitolo, object codCapitolo, decimal importo)
        {
            ImportiPerCapitolo capitolo = new ImportiPerCapitolo();
            // Ids and codes are trimmed strings. generaXmlInsert groups by IdCapitolo and
            // controlloDati by CodCapitolo, so spaces would otherwise split one chapter into two
            // groups.
            capitolo.IdCapitolo = idCapitolo.ToString().Trim();
            capitolo.CodCapitolo = codCapitolo.ToString().Trim();
            capitolo.Importo = importo;
            _listaCapitoli.Add(capitolo);
        }

        /// <summary>
        /// Un documento con: la testata (table1), per ogni riga il dettaglio (e per gli ordinari il
        /// suo PianoContiEsercizioAccImp), l'aggiornamento del contatore del numero, poi gli
        /// aggiornamenti dei capitoli e del riepilogo. Gli elementi sono numerati table1, table2...
        /// nell'ordine in cui ModifyTable li esegue.
        /// </summary>
        public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            xsql = null;
            message = "";
            try
            {
                // The tab decides which tables, key names and counter are used throughout the
                // document.
                bool provvisorio = Provvisorio(item);
                string tipo = item["IdTipoMovimento"].ToString().Trim().ToUpper();
                string mastro = Mastro(tipo);
                int anno = GlobalEnvironment.EsercizioSelezionato;
                // The open month selects which month's rows of DatiContabiliFin and
                // DatiRiepilogoFin are increased.
                object meseAperto = util.valoreParametro(item["MeseAperto"].ToString(), "int32");
                // The same converted ente value is used for the counter read, the header and every
                // command.
                object idEnte = util.valoreParametro(GlobalEnvironment.IdEnteSelezionato, "int32ID");
                DataGridView dgv = (DataGridView)item["DGVDettaglio"];
                // Il form ripassa fornitore e capitoli trovati dal controllo ("mIdFornCorrisp",
                // "mListaCap"); senza lista la si ricalcola dalla griglia.
                if (item.ContainsKey("mListaCap") && item["mListaCap"] is List<ImportiPerCapitolo>)
                    _listaCapitoli = (List<ImportiPerCapitolo>)item["mListaCap"];
                // The list comes from the form, then from an earlier controlloDati on this
                // instance, and is rebuilt from the grid only when neither exists.
                if (_listaCapitoli == null)
                    CreaListaCapitoliImporti(dgv);
                // The form value is used only when no supplier was found on this instance. An
                // empty string is read as 0.
                if (_idFornCorrisp == 0 && item.ContainsKey("mIdFornCorrisp"))
                    _idFornCorrisp = Convert.ToInt32(item["mIdFornCorrisp"].ToString() == "" ? "0" : item["mIdFornCorrisp"].ToString());

                // Numero: l'ultimo del contatore più uno, scritto poi nel contatore stesso.
                string contatore;
                // Four separate counters: definitive and provisional numbering for each of entrate
                // (E) and uscite (U).
                if (provvisorio)
                    contatore = mastro == "E" ? "UltimoAccertamentoProvv" : "UltimoImpegnoProvv";
                else
                    contatore = mastro == "E" ? "UltimoAccertamentoDef" : "UltimoImpegnoDef";
                // The counter is read from the selected esercizio, not from AnnoMovimento. The
                // column name comes from the fixed strings above, because a SQL parameter cannot
                // name a column.
                DataTable dt = _dataInterface.returnData(contatore, "EsercizioContabile",
                    "Esercizio = @Esercizio And IdEnte = @IdEnte", "", new Dictionary<string, object> { { "@Esercizio", anno }, { "@IdEnte", idEnte } });
                // Example: UltimoImpegnoDef 41 gives number 42, and the counter command below
                // writes 42 back. If the esercizio row is missing, Rows[0] throws and the catch
                // returns false.
                int numero = Convert.ToInt32(dt.Rows[0][contatore]) + 1;

                // The riaccertamento/reimpegno date is optional. When absent it is an empty
                // string, and it later decides which column the amounts increase.
                string dataRR = item.ContainsKey("dataemissRR") ? item["dataemissRR"].ToString() : "";
                string tabella = provvisorio ? "AccertamentiImpegniProvvisori" : "AccertamentiImpegni";
                string chiave = provvisorio ? "IdAccImpProvvisorio" : "IdAccImp";
                // Element names table1, table2… give the run order. The header must be table1
                // because every detail row refers to its generated key.
                XElement testa = new XElement("table1",
                    new XAttribute("name", tabella),
                    new XAttribute("action", "insert"),
                    new XAttribute("primarykeyname", chiave),
                    new XAttribute("primarykeytype", "int32"),
                    new XAttribute("auto", "yes"),
                    new XAttribute("values", provvisorio
                        ? "([Esercizio],[TipoMovimento],[Numero],[IdEnte],[DataEmissione],[DataRiaccReimp],[IdFornCorrisp],[SeChiuso])"
                        : "([Esercizio],[TipoMovimento],[Numero],[IdEnte],[DataEmissione],[DataRiaccReimp],[IdFornCorrisp],[SeChiuso],[SeAttivoContabIscritti],[IdAccImpProvvisorio],[EsercizioContabile])"),
                    util.Colonna("Esercizio", util.valoreParametro(item["AnnoMovimento"].ToString(), "int32")),
                    util.Colonna("TipoMovimento", tipo),
                    util.Colonna("Numero", numero),
                    util.Colonna("IdEnte", idEnte),
                    util.Colonna("DataEmissione", util.valoreParametro(item["dataemissione"].ToString(), "datenull")),
                    util.Colonna("DataRiaccReimp", util.valoreParametro(dataRR, "datenull")),
                    util.Colonna("IdFornCorrisp", _idFornCorrisp == 0 ? null : (object)_idFornCorrisp),
                    util.Colonna("SeChiuso", false));
                // Only ordinary movements have these three columns, matching the longer values
                // list above.
                if (!provvisorio)
                    testa.Add(util.Colonna("SeAttivoContabIscritti", false),
                              util.Colonna("IdAccImpProvvisorio", null),
                              util.Colonna("EsercizioContabile", anno));
                // All table elements are children of the single "row" root, added in run order.
                xsql = new XDocument(new XElement("row", testa));
                XElement row = xsql.Element("row");

                // Numbering continues from 2 after the header. Every element added below takes the
                // current count and then increases it.
                int count = 2;
                foreach (DataGridViewRow dr in dgv.Rows)
                {
                    // The name is kept because the ordinary PianoContiEsercizioAccImp element
                    // needs to refer to this detail after count has moved on.
                    string tabDettaglio = "table" + count;
                    // The itemvalue marked "autogenerate" with table="table1" fills the header-key
                    // column with the key generated by the header insert.
                    XElement dett = new XElement(tabDettaglio,
                        new XAttribute("name", provvisorio ? "DettaglioAccertamentiImpegniProvvisori" : "DettaglioAccertamentiImpegni"),
                        new XAttribute("action", "insert"),
                        new XAttribute("primarykeyname", provvisorio ? "IdDettAccImpProvvisorio" : "IdDettAccImp"),
                        new XAttribute("primarykeytype", "int32"),
                        new XAttribute("auto", "yes"),
                        new XAttribute("values", provvisorio
                            ? "([IdAccImpProvvisorio],[IdCodificaDelibera],[DataDelibera],[NumeroDelibera],[Contratto],[Causale],[Competenza],[IdPianoContiFinCompetenzaMov],[PercentualeCassa],[IdPianoContiFinPercentualeCassa],[Iva],[IdPianoContiFinIva],[Spese],[IdPianoContiFinSpese],[Totale],[AliquotaPercentualeIva],[AliquotaPercentualeCassa],[AliquotaPercentualeRitenutaFiscale],[AliquotaPercentualeRitenutaPrevidenziale],[RimanenzaCompetenza],[RimanenzaPercentuale],[RimanenzaIva],[RimanenzaSpese])"
                            : "([IdAccImp],[IdCodificaDelibera],[DataDelibera],[NumeroDelibera],[Contratto],[Causale],[Competenza],[PercentualeCassa],[Iva],[Spese],[Totale],[AliquotaPercentualeIva],[AliquotaPercentualeCassa],[AliquotaPercentualeRitenutaFiscale],[AliquotaPercentualeRitenutaPrevidenziale],[RimanenzaCompetenza],[RimanenzaPercentuale],[RimanenzaIva],[RimanenzaSpese])"),
                        new XElement("itemvalue", new XAttribute("itemname", chiave), new XAttribute("value", "autogenerate"), new XAttribute("type", "int32"), new XAttribute("table", "table1")),
                        util.Colonna("IdCodificaDelibera", util.valoreParametro(item["IdCodificaDelibera"].ToString() == "0" ? "" : item["IdCodificaDelibera"].ToString(), "int32ID")),
                        util.Colonna("DataDelibera", util.valoreParametro(item["datadelibera"].ToString(), "datenull")),
                        util.Colonna("NumeroDelibera", util.valoreParametro(item["numerodelibera"].ToString(), "int32")),
                        util.Colonna("Contratto", item["contratto"].ToString()),
                        util.Colonna("Causale", dr.Cells["Causale"].Value.ToString()));
                    // The two arrays are parallel: each amount part sits at the same index as the
                    // chapter column for that part.
                    string[] parti = { "Competenza", "PercentualeCassa", "Iva", "Spese" };
                    string[] capitoli = { "IdPianoContiFinCompetenzaMov", "IdPianoContiFinPercentualeCassa", "IdPianoContiFinIva", "IdPianoContiFinSpese" };
                    // Provisional details store the chapter of each part directly, while ordinary
                    // details store only the amounts.
                    for (int i = 0; i < parti.Length; i++)
                    {
                        dett.Add(util.Colonna(parti[i], Importo(dr.Cells[parti[i]].Value)));
                        if (provvisorio)
                            dett.Add(util.Colonna(capitoli[i], IdCapitolo(dr.Cells[capitoli[i]].Value)));
                    }
                    // Totale and the rates are copied from the grid as they are, not recalculated
                    // from the parts.
                    dett.Add(util.Colonna("Totale", Importo(dr.Cells["Totale"].Value)),
                             util.Colonna("AliquotaPercentualeIva", Importo(dr.Cells["AliquotaPercentualeIva"].Value)),
                             util.Colonna("AliquotaPercentualeCassa", Importo(dr.Cells["AliquotaPercentualeCassa"].Value)),
                             util.Colonna("AliquotaPercentualeRitenutaFiscale", Importo(dr.Cells["AliquotaPercentualeRitenutaFiscale"].Value)),
                             util.Colonna("AliquotaPercentualeRitenutaPrevidenziale", Importo(dr.Cells["AliquotaPercentualeRitenutaPrevidenziale"].Value)));
                    // Le rimanenze partono dagli importi: reversali/mandati e storni le riducono.
                    foreach (string parte in parti)
                        dett.Add(util.Colonna("Rimanenza" + (parte == "PercentualeCassa" ? "Percentuale" : parte), Importo(dr.Cells[parte].Value)));
                    // Example for two ordinary rows: table2 detail, table3 plan, table4 detail,
                    // table5 plan, then table6 counter. For two provisional rows: table2, table3
                    // details, then table4 counter.
                    row.Add(dett);
                    count++;

                    // Ordinary movements keep their chapters in a separate
                    // PianoContiEsercizioAccImp row linked to the detail's generated key.
                    if (!provvisorio)
                    {
                        XElement piano = new XElement("table" + count,
                            new XAttribute("name", "PianoContiEsercizioAccImp"),
                            new XAttribute("action", "insert"),
                            new XAttribute("primarykeyname", "Id"),
                            new XAttribute("primarykeytype", "int32"),
                            new XAttribute("auto", "yes"),
                            new XAttribute("values", "([IdDettAccImp],[Esercizio],[IdPianoContiFinCompetenzaMov],[IdPianoContiFinPercentualeCassa],[IdPianoContiFinIva],[IdPianoContiFinSpese],[IdEnte])"),
                            new XElement("itemvalue", new XAttribute("itemname", "IdDettAccImp"), new XAttribute("value", "autogenerate"), new XAttribute("type", "int32"), new XAttribute("table", tabDettaglio)),
                            util.Colonna("Esercizio", anno));
                        // A "0" or empty chapter becomes null through IdCapitolo, so parts without
                        // a chapter leave that column empty.
                        foreach (string c in capitoli)
                            piano.Add(util.Colonna(c, IdCapitolo(dr.Cells[c].Value)));
                        piano.Add(util.Colonna("IdEnte", idEnte));
                        row.Add(piano);
                        count++;
                    }
                }

                // The counter update follows all inserts and carries the same number written in
                // the header.
                row.Add(util.Comando(count, "EsercizioContabile", "Update EsercizioContabile Set " + contatore + " = @Numero Where Esercizio = @Esercizio And IdEnte = @IdEnte",
                    util.Parametro("@Numero", numero), util.Parametro("@Esercizio", anno), util.Parametro("@IdEnte", idEnte)));
                count++;

                // I provvisori muovono MovimentiStanziatiProvv; gli ordinari la competenza o, con
                // la data di riaccertamento/reimpegno, i residui.
                string colonna;
                // Example: an ordinary movement with no RR date and AnnoMovimento equal to the
                // selected esercizio increases MovimentiStanziatiDef. With an RR date, or a year
                // that differs, StanziatoResiduiDef is increased instead.
                if (provvisorio)
                    colonna = "MovimentiStanziatiProvv";
                else if (dataRR.Replace("/", "").Trim() == "" && Convert.ToInt32(item["AnnoMovimento"]) == GlobalEnvironment.EsercizioSelezionato)
                    colonna = "MovimentiStanziatiDef";
                else
                    colonna = "StanziatoResiduiDef";

                // Grouping by id gives one update per chapter even when several rows or parts
                // share it.
                var perCapitolo = from c in _listaCapitoli
                                  group c by c.IdCapitolo into g
                                  select new { IdCapitolo = g.Key, Importo = g.Sum(x => x.Importo) };
                // Used only for the partitaria lookup, so only esercizio and ente are set.
                BilancioConsuntivo bc = new BilancioConsuntivo();
                bc.Esercizio = GlobalEnvironment.EsercizioSelezionato;
                bc.IdEnte = GlobalEnvironment.IdEnteSelezionato;
                foreach (var c in perCapitolo)
                {
                    List<string> ids = new List<string> { c.IdCapitolo };
                    // For a partitaria account the chapter it belongs to also receives the same
                    // amount. "0" means it is not a partitaria, or that chapter was not found.
                    string idCapitoloPartitaria = bc.GetIdCapitoloDaPartitaria(c.IdCapitolo);
                    if (idCapitoloPartitaria != "0")
                        ids.Add(idCapitoloPartitaria);
                    foreach (string id in ids)
                    {
                        // The amount is added to the existing value (column = column + @Importo),
                        // so the command adds to whatever other movements already wrote there.
                        row.Add(util.Comando(count, "DatiContabiliFin", "Update DatiContabiliFin Set " + colonna + " = " + colonna + " + @Importo" +
                            " Where Esercizio = @Esercizio And Mese = @Mese And IdPianoContiFin = @IdPianoContiFin",
                            util.Parametro("@Importo", c.Importo), util.Parametro("@Esercizio", anno), util.Parametro("@Mese", meseAperto), util.Parametro("@IdPianoContiFin", util.valoreParametro(id, "int32ID"))));
                        count++;
                    }
                }

                // The summary row is increased once for the whole movement by TotaleMovimento, not
                // by the per-chapter sums, and is selected by mastro and open month.
                row.Add(util.Comando(count, "DatiRiepilogoFin", "Update DatiRiepilogoFin Set " + colonna + " = " + colonna + " + @Importo" +
                    " Where Esercizio = @Esercizio And IdEnte = @IdEnte And Mastro = @Mastro And Mese = @Mese",
                    util.Parametro("@Importo", util.valoreParametro(item["TotaleMovimento"].ToString(), "float")), util.Parametro("@Esercizio", anno), util.Parametro("@IdEnte", idEnte),
                    util.Parametro("@Mastro", mastro), util.Parametro("@Mese", meseAperto)));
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
        /// La variazione riscrive la data emissione della testata e, per ogni riga, delibera,
        /// contratto e causale; importi e capitoli restano come sono.
        /// </summary>
        public bool generaXmlUpdate(Hashtable item, DataRow dataRow, out XDocument xsql, out string message)
        {
            xsql = null;
            message = "";
            try
            {
                bool provvisorio = Provvisorio(item);
                // The header key comes from item["mIdAccImp"] for both kinds, and only
                // DataEmissione is rewritten.
                xsql = new XDocument(new XElement("row",
                    new XElement("table1",
                        new XAttribute("name", provvisorio ? "AccertamentiImpegniProvvisori" : "AccertamentiImpegni"),
                        new XAttribute("action", "update"),
                        new XAttribute("nkeyaggiuntive", "0"),
                        new XAttribute("primarykeyname", provvisorio ? "IdAccImpProvvisorio" : "IdAccImp"),
                        new XAttribute("primarykeytype", "param"),
                        new XAttribute("primarykeyvalue", "@Chiave"), util.Parametro("@Chiave", util.valoreParametro(item["mIdAccImp"].ToString(), "int32ID")),
                        util.Colonna("DataEmissione", util.valoreParametro(item["dataemissione"].ToString(), "datenull")))));
                // Details start at table2 and go one per grid row. No counters, chapters or
                // summaries are touched.
                int count = 2;
                DataGridView dgv = (DataGridView)item["DGVDettaglio"];
                string chiaveDett = provvisorio ? "IdDettAccImpProvvisorio" : "IdDettAccImp";
                // Each row is updated by the id in its own key column.
                foreach (DataGridViewRow dr in dgv.Rows)
                {
                    // Delibera, number and contract come from the header fields and are written
                    // the same on every row; only the causale comes from the row itself.
                    xsql.Element("row").Add(new XElement("table" + count,
                        new XAttribute("name", provvisorio ? "DettaglioAccertamentiImpegniProvvisori" : "DettaglioAccertamentiImpegni"),
                        new XAttribute("action", "update"),
                        new XAttribute("nkeyaggiuntive", "0"),
                        new XAttribute("primarykeyname", chiaveDett),
                        new XAttribute("primarykeytype", "param"),
                        new XAttribute("primarykeyvalue", "@Chiave"), util.Parametro("@Chiave", util.valoreParametro(dr.Cells[chiaveDett].Value.ToString(), "int32ID")),
                        util.Colonna("IdCodificaDelibera", util.valoreParametro(item["IdCodificaDelibera"].ToString() == "0" ? "" : item["IdCodificaDelibera"].ToString(), "int32ID")),
                        util.Colonna("DataDelibera", util.valoreParametro(item["datadelibera"].ToString(), "datenull")),
                        util.Colonna("NumeroDelibera", util.valoreParametro(item["numerodelibera"].ToString(), "int32")),
                        util.Colonna("Contratto", item["contratto"].ToString()),
                        util.Colonna("Causale", dr.Cells["Causale"].Value.ToString())));
                    count++;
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

        private object Importo(object valore)
        {
            // Null and DBNull both become an empty string before the "float" conversion, so an
            // empty cell is handled like an empty text box.
            return util.valoreParametro(valore == null || valore == DBNull.Value ? "" : valore.ToString(), "float");
        }

        /// <summary>
        /// Id del piano dei conti della cella: 0 o vuoto diventano null.
        /// </summary>
        private object IdCapitolo(object valore)
        {
            // Trimming makes " 0 " match the "0" test below.
            string v = valore == null || valore == DBNull.Value ? "" : valore.ToString().Trim();
            // "0" is the grid's value for no chapter and becomes null. Any other value, including
            // empty, goes to the "int32ID" conversion.
            return v == "0" ? null : util.valoreParametro(v, "int32ID");
        }
    }
}
