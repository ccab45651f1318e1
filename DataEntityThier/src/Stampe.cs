/*
 * Builds the data behind three printed reports. Each report class writes SQL filter text from
 * properties set beforehand and runs its queries through DataInterface.returnData. Callers fill
 * the properties, then call EstraiDati. StampaBilancio returns three PianoContiFin levels for one
 * year. StampaDettaglioContabileFornCorrisp returns the DatiEnte row, AccertamentiImpegni detail
 * rows and rows from linked tables. StampaLibroGiornale returns one table of movements within a
 * date range. Ids go through NumeroSql and text bounds have their single quotes doubled; any
 * failure reaches the caller as a plain Exception that keeps only the original message.
 */
using System;
using System.Data;
using System.Globalization;
using DataAccessTier;

namespace DataEntityThier
{
    /// <summary>
    /// Every property is read only inside EstraiDati, so all of them must be set before that call.
    /// IdEnte must hold an integer, or the call fails before any query runs.
    /// </summary>
    public class StampaBilancio
    {
        private int _esercizioCorrente;
        public int EsercizioCorrente
        {
            get { return _esercizioCorrente; }
            set { _esercizioCorrente = value; }
        }

        private string _idEnte;
        public string IdEnte
        {
            get { return _idEnte; }
            set { _idEnte = value; }
        }

        private bool _sePrevisione;
        public bool SePrevisione
        {
            get { return _sePrevisione; }
            set { _sePrevisione = value; }
        }

        private bool _seConsuntivo;
        public bool SeConsuntivo
        {
            get { return _seConsuntivo; }
            set { _seConsuntivo = value; }
        }
        private bool _seEntrate;
        public bool SeEntrate
        {
            get { return _seEntrate; }
            set { _seEntrate = value; }
        }

        private bool _seUscite;
        public bool SeUscite
        {
            get { return _seUscite; }
            set { _seUscite = value; }
        }

        private string _formato;
        public string Formato
        {
            get { return _formato; }
            set { _formato = value; }
        }

        private int _meseIn;
        public int MeseIn
        {
            get { return _meseIn; }
            set { _meseIn = value; }
        }

        private bool _seSottoconti;
        public bool SeSottoconti
        {
            get { return _seSottoconti; }
            set { _seSottoconti = value; }
        }
        private UtilitiesSupport _util = new UtilitiesSupport();
        private DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// The defaults give no Mastro filter and month 0. They also leave IdEnte empty, which
        /// makes NumeroSql throw, so IdEnte always has to be assigned.
        /// </summary>
        public StampaBilancio()
        {
            _esercizioCorrente = 0;
            _idEnte = "";
            _sePrevisione = _seSottoconti = _seUscite = _seEntrate = _seConsuntivo = false;
            _formato = "";
            _meseIn = 0;
        }

        /// <summary>
        /// Turns an id into plain invariant digits, so only a number reaches the SQL text: " 42 "
        /// gives "42" and "+7" gives "7". Null or empty text throws FormatException, and values
        /// outside the long range throw OverflowException.
        /// </summary>
        private static string NumeroSql(string valore)
        {
            return long.Parse((valore ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        #region Dati Estratti
        /// <summary>
        /// Estrae tutti i dataTable inerenti la stampa 
        /// </summary>
        public DataSet EstraiDati()
        {
            DataSet dataSet = new DataSet();
            // This year filter is shared by all three queries. Each later clause is appended to
            // it, so every table sees the same year, book, body and Partitaria restrictions.
            string where = "PianoContiFin.Esercizio = " + _esercizioCorrente;
            try
            {
                // When both flags are set, either book letter is accepted.
                if (_seEntrate && _seUscite)
                    where += " and PianoContiFin.Mastro in ('E','U')";
                else if (_seEntrate)
                    where += " and PianoContiFin.Mastro = 'E'";
                else if (_seUscite)
                    where += " and PianoContiFin.Mastro = 'U'";
                where = where + " and IdEnte = " + NumeroSql(_idEnte);
                // Without SeSottoconti, rows whose Partitaria is non-zero are dropped. A null
                // Partitaria counts as 0 and is kept.
                if (!_seSottoconti)
                    where += " and isnull(PianoContiFin.Partitaria,0) = 0";
                DataTable dataTable = new DataTable();
                // Mese is a constant column: 0 when SePrevisione is set, otherwise MeseIn, so
                // MeseIn 6 puts 6 on every row. Requiring Categoria to be null keeps only the
                // title-level rows.
                dataTable = _dataInterface.returnData("PianoContiFin.Esercizio, PianoContiFin.Mastro," + (_sePrevisione ? "0" : _meseIn.ToString()) + "as Mese,PianoContiFin.Titolo, PianoContiFin.Descrizione as Descrizione",
                                                     "PianoContiFin", where + " and PianoContiFin.Categoria is null",
                                                    "PianoContiFin.Esercizio, PianoContiFin.Mastro,PianoContiFin.Titolo");
                dataTable.TableName = "TitoliCofi";
                // Copy gives the DataSet its own table, so dataTable can be reassigned for the
                // next query without changing what was already added.
                dataSet.Tables.Add(dataTable.Copy());

                dataTable = new DataTable();
                // Category level: Categoria is set and Capitolo is empty. Rows are ordered by
                // year, book, title and category, which matches the title table's key columns plus
                // Categoria.
                dataTable = _dataInterface.returnData("PianoContiFin.Esercizio, PianoContiFin.Mastro, " + (_sePrevisione ? "0" : _meseIn.ToString()) + "as Mese,PianoContiFin.Titolo, PianoContiFin.Categoria,PianoContiFin.Descrizione as Descrizione",
                                                    "PianoContiFin", where + " and PianoContiFin.Capitolo is null and not PianoContiFin.Categoria is null",
                                                    "PianoContiFin.Esercizio, PianoContiFin.Mastro, PianoContiFin.Titolo, PianoContiFin.Categoria");
                dataTable.TableName = "CategorieCofi";
                dataSet.Tables.Add(dataTable.Copy());

                dataTable = new DataTable();

                // The chapter level joins the amounts in DatiContabiliFin on both id and year. It
                // keeps only the month used for Mese, so a forecast print reads the month-0
                // figures. ProgStampa 1 marks this first copy.
                dataTable = _dataInterface.returnData("DatiContabiliFin.Esercizio, DatiContabiliFin.Mastro, DatiContabiliFin.Mese, PianoContiFin.Titolo, PianoContiFin.Categoria,PianoContiFin.Capitolo, isnull(PianoContiFin.Partitaria,0) as Partitaria,Codice, PianoContiFin.Descrizione as Descrizione, PrevisioniIniziali, VariazioniPrevisioniPiù, VariazioniPrevisioniMeno, MovimentiStanziatiProvv, MovimentiStanziatiDef, Liquidazioni, Ordinativi, InizialeResidui, StanziatoResiduiDef , MaggioriResidui, MinoriResidui, LiquidatoResidui, OrdinatoResidui, PrevisioniInizialiCassa , VariazioniPrevisioniCassaPiù, VariazioniPrevisioniCassaMeno, OrdinatoCassa,1 as ProgStampa",
                                                    " DatiContabiliFin inner Join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin and  DatiContabiliFin.Esercizio = PianoContiFin.Esercizio",
                                                    where + " and mese = " + (_sePrevisione ? "0" : _meseIn.ToString()),
                                                    "DatiContabiliFin.Esercizio, DatiContabiliFin.Mastro, DatiContabiliFin.Mese,PianoContiFin.Titolo,PianoContiFin.Categoria,PianoContiFin.Capitolo, PianoContiFin.Partitaria");

                #region In caso di formato tipografico, aggiungo una seconda copia dei capitoli
                // The comparison runs after ToLower, so "Tipografico" also matches. A null Formato
                // throws at this point.
                if (_formato.ToLower() == "tipografico")
                {
                    // This is the same query with ProgStampa set to 2, so after the merge the
                    // report can tell the two copies of each chapter apart.
                    DataTable dataTable1 = _dataInterface.returnData("DatiContabiliFin.Esercizio, DatiContabiliFin.Mastro, DatiContabiliFin.Mese, PianoContiFin.Titolo, PianoContiFin.Categoria,PianoContiFin.Capitolo, isnull(PianoContiFin.Partitaria,0) as Partitaria,Codice, PianoContiFin.Descrizione as Descrizione, PrevisioniIniziali, VariazioniPrevisioniPiù, VariazioniPrevisioniMeno, MovimentiStanziatiProvv, MovimentiStanziatiDef, Liquidazioni, Ordinativi, InizialeResidui, StanziatoResiduiDef , MaggioriResidui, MinoriResidui, LiquidatoResidui, OrdinatoResidui, PrevisioniInizialiCassa , VariazioniPrevisioniCassaPiù, VariazioniPrevisioniCassaMeno, OrdinatoCassa,2 as ProgStampa",
                                                         " DatiContabiliFin inner Join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin and  DatiContabiliFin.Esercizio = PianoContiFin.Esercizio",
                                                         where + " and mese = " + (_sePrevisione ? "0" : _meseIn.ToString()),
                                                         "DatiContabiliFin.Esercizio, DatiContabiliFin.Mastro, DatiContabiliFin.Mese,PianoContiFin.Titolo,PianoContiFin.Categoria,PianoContiFin.Capitolo, PianoContiFin.Partitaria");
                    // Both results have the same columns, so the rows of dataTable1 are merged
                    // into dataTable.
                    dataTable.Merge(dataTable1);
                }
                #endregion
                dataTable.TableName = "CapitoliCofi";
                dataSet.Tables.Add(dataTable.Copy());

                return dataSet;
            }
            catch (Exception ex)
            {
                // Only the message survives, so "Non ci sono movimenti"-style texts and database
                // errors reach the caller as plain text.
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }


    /// <summary>
    /// Gathers the rows for a per-supplier detail print. Every optional filter is applied only when
    /// its property differs from its default, and the same where text feeds the movement queries.
    /// </summary>
    public class StampaDettaglioContabileFornCorrisp
    {
        private int _esercizioCorrente;
        public int EsercizioCorrente
        {
            get { return _esercizioCorrente; }
            set { _esercizioCorrente = value; }
        }

        private string _capitoloDal;
        public string CapitoloDal
        {
            get { return _capitoloDal; }
            set { _capitoloDal = value; }
        }

        private string _capitoloAl;
        public string CapitoloAl
        {
            get { return _capitoloAl; }
            set { _capitoloAl = value; }
        }

        private string _idEnte;
        public string IdEnte
        {
            get { return _idEnte; }
            set { _idEnte = value; }
        }

        private DateTime _dataDal;
        public DateTime DataDal
        {
            get { return _dataDal; }
            set { _dataDal = value; }
        }
        private DateTime _dataAl;
        public DateTime DataAl
        {
            get { return _dataAl; }
            set { _dataAl = value; }
        }

        private int _idCategoriaFornCorrisp;
        public int IdCategoriaFornCorrisp
        {
            get { return _idCategoriaFornCorrisp; }
            set { _idCategoriaFornCorrisp = value; }
        }
        private string _dalCodiceRicerca;
        public string DalCodiceRicerca
        {
            get { return _dalCodiceRicerca; }
            set { _dalCodiceRicerca = value; }
        }
        private string _alCodiceRicerca;
        public string AlCodiceRicerca
        {
            get { return _alCodiceRicerca; }
            set { _alCodiceRicerca = value; }
        }

        private string _dallaRagSoc;
        public string DallaRagSoc
        {
            get { return _dallaRagSoc; }
            set { _dallaRagSoc = value; }
        }
        private string _allaRagSoc;
        public string AllaRagSoc
        {
            get { return _allaRagSoc; }
            set { _allaRagSoc = value; }
        }

        private bool _soloAperti;
        public bool SoloAperti
        {
            get { return _soloAperti; }
            set { _soloAperti = value; }
        }

        private string _tipoMovimento;
        public string TipoMovimento
        {
            get { return _tipoMovimento; }
            set { _tipoMovimento = value; }
        }

        private UtilitiesSupport _util = new UtilitiesSupport();
        private DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// These defaults switch off every optional filter in EstraiDati. Only the year and IdEnte
        /// still restrict the rows, and IdEnte must be assigned.
        /// </summary>
        public StampaDettaglioContabileFornCorrisp()
        {
            _esercizioCorrente = 0;
            _idEnte = "";
            _capitoloDal = _capitoloAl = "";
            _dalCodiceRicerca = _alCodiceRicerca = _dallaRagSoc = _allaRagSoc = "";
            _dataDal = _dataAl = DateTime.MinValue;
            _idCategoriaFornCorrisp = 0;
            _soloAperti = false;
            _tipoMovimento = "";
        }

        private static string NumeroSql(string valore)
        {
            return long.Parse((valore ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
        #region Dati Estratti
        /// <summary>
        /// Estrae tutti i dataTable inerenti la stampa 
        /// </summary>
        public DataSet EstraiDati()
        {
            DataSet dataSet = new DataSet();
            // Every movement query in this method aliases its head table as masterTable and the
            // supplier view as vf, and joins PianoContiFin. Because of that, this one filter text
            // works unchanged in all of them.
            string where = "vf.Esercizio = " + _esercizioCorrente;
            try
            {
                where += " and vf.IdEnte = " + NumeroSql(_idEnte);
                // The chapter bounds compare the right-trimmed Mastro joined to Codice as text, so
                // "E" and "0101" give "E0101". The comparison is alphabetical, and the bounds are
                // inclusive. A blank bound is skipped, but a null one throws on Trim.
                if (_capitoloDal.Trim() != "")
                    where += " and rtrim(PianoContiFin.mastro) + PianoContiFin.Codice >= '" + _capitoloDal.ToString().Replace("'", "''") + "'";
                if (_capitoloAl.Trim() != "")
                    where += " and rtrim(PianoContiFin.mastro) + PianoContiFin.Codice <= '" + _capitoloAl.ToString().Replace("'", "''") + "'";
                // DateTime.MinValue means the date is unset. Set dates become inclusive yyyy-MM-dd
                // bounds on DataEmissione.
                if (_dataDal != DateTime.MinValue)
                    where += " and masterTable.DataEmissione >= '" + _dataDal.ToString("yyyy-MM-dd") + "'";
                if (_dataAl != DateTime.MinValue)
                    where += " and masterTable.DataEmissione <= '" + _dataAl.ToString("yyyy-MM-dd") + "'";
                // Search-code and company-name ranges follow the chapter pattern: inclusive text
                // bounds, blank meaning no bound, single quotes doubled.
                if (_dalCodiceRicerca.Trim() != "")
                    where += " and vf.CodiceRicerca >= '" + _dalCodiceRicerca.Replace("'", "''") + "'";
                if (_alCodiceRicerca.Trim() != "")
                    where += " and vf.CodiceRicerca <= '" + _alCodiceRicerca.Replace("'", "''") + "'";
                if (_dallaRagSoc.Trim() != "")
                    where += " and vf.Denominazione >= '" + _dallaRagSoc.Replace("'", "''") + "'";
                if (_allaRagSoc.Trim() != "")
                    where += " and vf.Denominazione <= '" + _allaRagSoc.Replace("'", "''") + "'";
                // A category of 0 means every category is included.
                if (_idCategoriaFornCorrisp != 0)
                    where += " and vf.IdCategoriaFornCorrisp = " + _idCategoriaFornCorrisp;
                // Keeps only rows whose four residuals add up to more than zero, the same test
                // that labels Stato as Aperti. This clause names DettaglioAccertamentiImpegni,
                // which only the main query joins. The linked queries run only when SoloAperti is
                // off, so they never receive this clause.
                if (_soloAperti)
                    where += " and (dbo.DettaglioAccertamentiImpegni.RimanenzaCompetenza + dbo.DettaglioAccertamentiImpegni.RimanenzaIva + " +
                                    " dbo.DettaglioAccertamentiImpegni.RimanenzaPercentuale + dbo.DettaglioAccertamentiImpegni.RimanenzaSpese) > 0";
                if (_tipoMovimento != "")
                    where += " and masterTable.TipoMovimento = '" + (_tipoMovimento ?? "").Replace("'", "''") + "'";

                DataTable dataTable = new DataTable();

                // The DatiEnte row is picked by id alone and ignores the where text. The four
                // empty Intestazione and Firma columns give the report these fields with blank
                // values.
                dataTable = _dataInterface.returnData("dbo.DatiEnte.Id, dbo.DatiEnte.Codice, dbo.DatiEnte.RagioneSociale, dbo.DatiEnte.Indirizzo, dbo.DatiEnte.Cap, dbo.DatiEnte.Citta, dbo.DatiEnte.Provincia, "+
                                        "dbo.DatiEnte.CodiceFiscale, dbo.DatiEnte.PartitaIVA,  dbo.DatiEnte.CodiceIpa, dbo.DatiEnte.Email, dbo.DatiEnte.PEC, dbo.DatiEnte.AcronimoIPA, dbo.DatiEnte.SeSedeCentrale, " +
                                        "dbo.DatiEnte.IntestazioneStampa, '' as Intestazione1, '' as Firma1, '' as Intestazione2, '' as Firma2"
                                , " dbo.DatiEnte ", " dbo.DatiEnte.Id = " + NumeroSql(_idEnte), "");

                dataTable.TableName = "DatiEnte";
                dataSet.Tables.Add(dataTable.Copy());
                dataTable = new DataTable();
                DataTable dtDettaglio = new DataTable();
                // Detail rows come from AccertamentiImpegni through the per-year
                // PianoContiEsercizioAccImp link, and EsercizioContabile is the link's year. CR is
                // R when the movement's year comes before that year or a DataRiaccReimp exists,
                // otherwise C. DataRiaccReimp is shown only when the two years match. Stato comes
                // from the residual sum: 100+0+0-20 = 80 gives Aperti, a negative sum gives
                // Anomalia, and zero gives Chiusi.
                dtDettaglio = _dataInterface.returnData("dbo.PianoContiEsercizioAccImp.Esercizio AS EsercizioContabile, dbo.DettaglioAccertamentiImpegni.IdDettAccImp AS IdMovimentoDett, masterTable.Esercizio, "+
                        " masterTable.TipoMovimento, masterTable.Numero, masterTable.DataEmissione, CASE WHEN masterTable.Esercizio = dbo.PianoContiEsercizioAccImp.Esercizio THEN masterTable.DataRiaccReimp ELSE NULL END AS DataRiaccReimp, " +
                        " dbo.TabellaCodificaDelibere.Descrizione AS TipoDelibera, dbo.DettaglioAccertamentiImpegni.DataDelibera, dbo.DettaglioAccertamentiImpegni.NumeroDelibera, "+
                        " dbo.DettaglioAccertamentiImpegni.Causale, rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice as Capitolo, PianoContiFin.Descrizione as DescCapitolo, CASE WHEN masterTable.Esercizio < dbo.PianoContiEsercizioAccImp.Esercizio OR " +
                        " NOT masterTable.DataRiaccReimp IS NULL THEN 'R' ELSE 'C' END AS CR, '' AS FormaPag, vf.CodiceRicerca, vf.Denominazione, vf.IdEnte, " + 
                        " dbo.DettaglioAccertamentiImpegni.Competenza, dbo.DettaglioAccertamentiImpegni.Iva, dbo.DettaglioAccertamentiImpegni.PercentualeCassa, " +
                        " dbo.DettaglioAccertamentiImpegni.Spese, dbo.DettaglioAccertamentiImpegni.RimanenzaCompetenza, dbo.DettaglioAccertamentiImpegni.RimanenzaIva, " + 
                        " dbo.DettaglioAccertamentiImpegni.RimanenzaPercentuale, dbo.DettaglioAccertamentiImpegni.RimanenzaSpese, " + 
                        " case when (dbo.DettaglioAccertamentiImpegni.RimanenzaCompetenza + dbo.DettaglioAccertamentiImpegni.RimanenzaIva + " + 
                        " dbo.DettaglioAccertamentiImpegni.RimanenzaPercentuale + dbo.DettaglioAccertamentiImpegni.RimanenzaSpese) >0 then 'Aperti' " +
                        " when (dbo.DettaglioAccertamentiImpegni.RimanenzaCompetenza + dbo.DettaglioAccertamentiImpegni.RimanenzaIva + " +
                        " dbo.DettaglioAccertamentiImpegni.RimanenzaPercentuale + dbo.DettaglioAccertamentiImpegni.RimanenzaSpese) <0 then 'Anomalia' " +
                        " else 'Chiusi' end as Stato"
                        , " dbo.AccertamentiImpegni as masterTable INNER JOIN " +
                        " dbo.DettaglioAccertamentiImpegni ON masterTable.IdAccImp = dbo.DettaglioAccertamentiImpegni.IdAccImp INNER JOIN " +
                        " dbo.PianoContiEsercizioAccImp ON dbo.DettaglioAccertamentiImpegni.IdDettAccImp = dbo.PianoContiEsercizioAccImp.IdDettAccImp " +
                        " INNER JOIN "+
                        " dbo.PianoContiFin on dbo.PianoContiFin.IdPianoContiFin = dbo.PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov LEFT OUTER JOIN " +
                        " dbo.TabellaCodificaDelibere ON dbo.DettaglioAccertamentiImpegni.IdCodificaDelibera = dbo.TabellaCodificaDelibere.Id INNER JOIN " +
                        " dbo.ViewFornitoriCorrisp Vf ON masterTable.IdFornCorrisp = vf.IdFornCorrisp "
                        , where,"");
                dtDettaglio.TableName = "DettaglioMov";
                // If there are no detail rows, the method ends here. The catch rethrows this same
                // message, so the caller gets no DataSet.
                if (dtDettaglio.Rows.Count == 0)
                    throw new Exception("Non ci sono movimenti da stampare");
                dataSet.Tables.Add(dtDettaglio.Copy());
                // When SoloAperti is set this table stays empty and unnamed. It is still added, so
                // the DataSet holds a fourth table either way.
                DataTable dtDettagllioColl = new DataTable();
                if (!_soloAperti)
                {
                    dataTable = new DataTable();
                    // The first linked source is the DettaglioReversaliMandati rows, carrying
                    // their own residuals, with CR and Stato left blank. Merging into the empty
                    // table takes the columns from this result.
                    dataTable = _dataInterface.returnData("masterTable.Esercizio AS EsercizioContabile, dbo.DettaglioReversaliMandati.IdDettAccImp AS IdMovimentoDettColl, masterTable.Esercizio, " +
                                   " masterTable.TipoMovimento, masterTable.Numero, masterTable.DataEmissione, NULL AS DataRiaccReimp, " +
                                   " dbo.TabellaCodificaDelibere.Descrizione AS TipoDelibera, dbo.DettaglioReversaliMandati.DataDelibera, dbo.DettaglioReversaliMandati.NumeroDelibera, " +
                                   " dbo.DettaglioReversaliMandati.Causale, rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice as Capitolo, PianoContiFin.Descrizione as DescCapitolo, '' AS CR, '' AS FormaPag, vf.CodiceRicerca, vf.Denominazione, vf.IdEnte, " +
                                    " dbo.DettaglioReversaliMandati.Competenza, dbo.DettaglioReversaliMandati.Iva, dbo.DettaglioReversaliMandati.PercentualeCassa, " +
                        " dbo.DettaglioReversaliMandati.Spese, dbo.DettaglioReversaliMandati.RimanenzaCompetenza, dbo.DettaglioReversaliMandati.RimanenzaIva, " +
                                        " dbo.DettaglioReversaliMandati.RimanenzaPercentuale, dbo.DettaglioReversaliMandati.RimanenzaSpese, " +
                                        " '' as Stato"
                                    , " dbo.ReversaliMandati as masterTable INNER JOIN " +
                              " dbo.DettaglioReversaliMandati ON masterTable.IdRevMand= dbo.DettaglioReversaliMandati.IdRevMand INNER JOIN " +
                              " dbo.PianoContiFin on dbo.PianoContiFin.IdPianoContiFin = dbo.DettaglioReversaliMandati.IdPianoContiFinCompetenzaMov LEFT OUTER JOIN " +
                              " dbo.TabellaCodificaDelibere ON dbo.DettaglioReversaliMandati.IdCodificaDelibera = dbo.TabellaCodificaDelibere.Id INNER JOIN " +
                              " dbo.ViewFornitoriCorrisp Vf ON masterTable.IdFornCorrisp = vf.IdFornCorrisp "
                                    , where, "");
                    dtDettagllioColl.Merge(dataTable);
                    dataTable = new DataTable();
                    // Storno rows of ReversaliMandati reach DettaglioReversaliMandati only to read
                    // its IdDettAccImp. Their residuals are fixed at decimal(18,2) zero, so the
                    // column list matches the first result for Merge.
                    dataTable = _dataInterface.returnData("masterTable.Esercizio AS EsercizioContabile, dbo.DettaglioReversaliMandati.IdDettAccimp AS IdMovimentoDettColl, masterTable.Esercizio, " +
                                    " masterTable.TipoMovimento, masterTable.Numero, masterTable.DataEmissione, NULL AS DataRiaccReimp, " +
                                    " dbo.TabellaCodificaDelibere.Descrizione AS TipoDelibera, dbo.DettaglioReversaliMandatiStorno.DataDelibera, dbo.DettaglioReversaliMandatiStorno.NumeroDelibera, " +
                                    " dbo.DettaglioReversaliMandatiStorno.Causale, rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice as Capitolo, PianoContiFin.Descrizione as DescCapitolo, '' AS CR, '' AS FormaPag, vf.CodiceRicerca, vf.Denominazione, vf.IdEnte, " +
                                     " dbo.DettaglioReversaliMandatiStorno.Competenza, dbo.DettaglioReversaliMandatiStorno.Iva, dbo.DettaglioReversaliMandatiStorno.PercentualeCassa, " +
                         " dbo.DettaglioReversaliMandatiStorno.Spese, convert(decimal(18,2), 0) as RimanenzaCompetenza, " +
                                         " convert(decimal(18,2), 0) as RimanenzaIva,   convert(decimal(18,2), 0) as RimanenzaPercentuale, " +
                                         " convert(decimal(18,2), 0) as RimanenzaSpese, " +
                                         " '' as Stato"
                                    , " dbo.ReversaliMandatiStorno as masterTable INNER JOIN " +
                                " dbo.DettaglioReversaliMandatiStorno ON masterTable.IdRevMandStorno = dbo.DettaglioReversaliMandatiStorno.IdRevMandStorno INNER JOIN " +
                                " dbo.DettaglioReversaliMandati on dbo.DettaglioReversaliMandati.IdDettrevMand = dbo.DettaglioReversaliMandatiStorno.IdDettrevMand INNER JOIN " +
                                " dbo.PianoContiFin on dbo.PianoContiFin.IdPianoContiFin = dbo.DettaglioReversaliMandatiStorno.IdPianoContiFinCompetenzaMov LEFT OUTER JOIN " +
                                " dbo.TabellaCodificaDelibere ON dbo.DettaglioReversaliMandatiStorno.IdCodificaDelibera = dbo.TabellaCodificaDelibere.Id INNER JOIN " +
                                " dbo.ViewFornitoriCorrisp Vf ON masterTable.IdFornCorrisp = vf.IdFornCorrisp "
                                    , where, "");
                    dtDettagllioColl.Merge(dataTable);
                    dataTable = new DataTable();
                    // Storno rows of AccertamentiImpegni also have zeroed residuals. Their
                    // IdDettAccImp comes straight from the storno detail.
                    dataTable = _dataInterface.returnData("masterTable.Esercizio AS EsercizioContabile, dbo.DettaglioAccertamentiImpegniStorno.IdDettAccImp AS IdMovimentoDettColl, masterTable.Esercizio, " +
                                 " masterTable.TipoMovimento, masterTable.Numero, masterTable.DataEmissione, NULL AS DataRiaccReimp, " +
                                 " dbo.TabellaCodificaDelibere.Descrizione AS TipoDelibera, dbo.DettaglioAccertamentiImpegniStorno.DataDelibera, dbo.DettaglioAccertamentiImpegniStorno.NumeroDelibera, " +
                                 " dbo.DettaglioAccertamentiImpegniStorno.Causale, rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice as Capitolo, PianoContiFin.Descrizione as DescCapitolo, '' AS CR, '' AS FormaPag, vf.CodiceRicerca, vf.Denominazione, vf.IdEnte, " +
                    " dbo.DettaglioAccertamentiImpegniStorno.Competenza, dbo.DettaglioAccertamentiImpegniStorno.Iva, dbo.DettaglioAccertamentiImpegniStorno.PercentualeCassa, " +
                                    " dbo.DettaglioAccertamentiImpegniStorno.Spese, convert(decimal(18,2), 0) AS RimanenzaCompetenza, " +
                                       " convert(decimal(18,2), 0)  AS RimanenzaIva,  convert(decimal(18,2), 0)   AS RimanenzaPercentuale, convert(decimal(18,2), 0)  as RimanenzaSpese, " +
                                    " '' as Stato"
                                 , " dbo.AccertamentiImpegniStorno as masterTable INNER JOIN " +
                             " dbo.DettaglioAccertamentiImpegniStorno ON masterTable.IdAccimpStorno= dbo.DettaglioAccertamentiImpegniStorno.IdAccImpStorno INNER JOIN " +
                             " dbo.PianoContiFin on dbo.PianoContiFin.IdPianoContiFin = dbo.DettaglioAccertamentiImpegniStorno.IdPianoContiFinCompetenzaMov LEFT OUTER JOIN " +
                             " dbo.TabellaCodificaDelibere ON dbo.DettaglioAccertamentiImpegniStorno.IdCodificaDelibera = dbo.TabellaCodificaDelibere.Id INNER JOIN " +
                             " dbo.ViewFornitoriCorrisp Vf ON masterTable.IdFornCorrisp = vf.IdFornCorrisp "
                                 , where, "");
                    dtDettagllioColl.Merge(dataTable);
                    // The name is set only in this branch, after all three merges.
                    dtDettagllioColl.TableName = "DettaglioMovCollegati";
                }
                dataSet.Tables.Add(dtDettagllioColl.Copy());
                return dataSet;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }

    /// <summary>
    /// Lists the movements of one year and body between two dates, optionally limited to some
    /// movement types, as a single table.
    /// </summary>
    public class StampaLibroGiornale
    {
        private int _esercizioCorrente;
        public int EsercizioCorrente
        {
            get { return _esercizioCorrente; }
            set { _esercizioCorrente = value; }
        }
        
        /// <summary>
        /// A comma-separated list of movement types. It may be wrapped in parentheses, and each
        /// item may be quoted or not, since ListaSql normalizes both forms.
        /// </summary>
        private string _tipiMovimento;
        public string TipiMovimento
        {
            get { return _tipiMovimento; }
            set { _tipiMovimento = value; }
        }

        private string _idEnte;
        public string IdEnte
        {
            get { return _idEnte; }
            set { _idEnte = value; }
        }
        
        private DateTime _dallaData;
        public DateTime DallaData
        {
            get { return _dallaData; }
            set { _dallaData = value; }
        }

        private DateTime _allaData;
        public DateTime AllaData
        {
            get { return _allaData; }
            set { _allaData = value; }
        }

        private UtilitiesSupport _util = new UtilitiesSupport();
        private DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// The dates default to DateTime.MinValue and are always used. If AllaData is left unset,
        /// the upper bound becomes 0001-01-01, no rows match and EstraiDati throws.
        /// </summary>
        public StampaLibroGiornale()
        {
            _esercizioCorrente = 0;
            _idEnte = "";
            _dallaData = _allaData = DateTime.MinValue;
            _tipiMovimento = "";
        }

        private static string NumeroSql(string valore)
        {
            return long.Parse((valore ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Rebuilds an SQL IN list with every item trimmed, stripped of surrounding quotes and
        /// requoted with inner quotes doubled. For example, "(R, 'M')" loses its parentheses,
        /// splits into "R" and " 'M'", and returns "('R','M')". Blank input yields "('')".
        /// </summary>
        private static string ListaSql(string lista)
        {
            string contenuto = lista.Trim();
            if (contenuto.StartsWith("(") && contenuto.EndsWith(")"))
                contenuto = contenuto.Substring(1, contenuto.Length - 2);
            string[] voci = contenuto.Split(',');
            for (int i = 0; i < voci.Length; i++)
                voci[i] = "'" + voci[i].Trim().Trim('\'').Replace("'", "''") + "'";
            return "(" + string.Join(",", voci) + ")";
        }
        #region Dati Estratti
        /// <summary>
        /// Estrae il dataTable dei movimenti inerenti la stampa 
        /// </summary>
        public DataTable EstraiDati()
        {
            DataTable dt = new DataTable();
            try
            {
                // Reads ViewNormalizeMovimentiByCapitolo, matching the year against
                // EsercizioContabile. Convert(date, ...) drops the time, so both date bounds
                // include whole days. Importo is exposed as Competenza. The type filter is added
                // only for a non-empty TipiMovimento. Rows are ordered by emission date, then
                // year, type and number.
                dt = _dataInterface.returnData("IdEnte,IdMovimento,Esercizio,TipoMovimento,Numero,DataEmissione,Rtrim(Mastro) + rtrim(Codice) as Capitolo,Causale as Descrizione,Importo as Competenza,FormaPag"
                                                , "ViewNormalizeMovimentiByCapitolo", "EsercizioContabile = " + EsercizioCorrente + " and IdEnte = " + NumeroSql(_idEnte)
                                                + " and Convert(date,dataEmissione) >= '" + _dallaData.ToString("yyyy-MM-dd") + "' and Convert(date,dataEmissione) <= '" + _allaData.ToString("yyyy-MM-dd")+"'"
                                                + (!string.IsNullOrEmpty(_tipiMovimento) ? "and TipoMovimento in " + ListaSql(_tipiMovimento) : ""), "DataEmissione,Esercizio,TipoMovimento,Numero");
                dt.TableName = "Movimenti";
                // An empty result is reported as an exception, so callers receive either rows or
                // this message.
                if (dt.Rows.Count == 0)
                    throw new Exception("Non ci sono movimenti da stampare");
                return dt;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}
