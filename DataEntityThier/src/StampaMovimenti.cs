/*
 * Builds a single SQL query over the header and detail tables chosen for the movement type, with
 * joins for chapters, resolution codes, the supplier view, saved print data and, for orders, the
 * payment form. It then splits the one result into three distinct-row tables. The public
 * properties act as filters and must be set before EstraiDati is called, which reads them all in
 * one pass. Tabelle maps the type to table and key names, Numero parses the numeric filters, and
 * Colonne projects each output table from the shared result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace DataEntityThier
{
    /// <summary>
    /// Estrae i dati della stampa dei movimenti contabili (MovimentiContabili.rpt, distinte
    /// stipendi ed esattoriale): tre tabelle legate da TipoMovimento e IdMovimento, Movimenti (la
    /// testata), DettaglioMovimenti (le righe con i capitoli) e Fornitori (il beneficiario o
    /// debitore, con i dati di stampa del movimento se salvati). Le tabelle ci sono sempre, anche
    /// vuote, perche' i chiamanti vi uniscono con Merge i movimenti collegati.
    /// I filtri si impostano con le proprieta'; un intervallo a 0 (o a DateTime.MinValue, o a
    /// stringa vuota) non limita.
    /// </summary>
    public class StampaMovimenti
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

        /// <summary>
        /// A, I, R, M, SA, SI, SR, SM, PA, PI, LR, LM; "MR" sono mandati e reversali insieme (distinte).
        /// </summary>
        private string _tipoMovimento;
        public string TipoMovimento
        {
            get { return _tipoMovimento; }
            set { _tipoMovimento = value; }
        }

        private int _esercizioDal;
        public int EsercizioDal
        {
            get { return _esercizioDal; }
            set { _esercizioDal = value; }
        }

        private int _esercizioAl;
        public int EsercizioAl
        {
            get { return _esercizioAl; }
            set { _esercizioAl = value; }
        }

        private int _numeroDal;
        public int NumeroDal
        {
            get { return _numeroDal; }
            set { _numeroDal = value; }
        }

        private int _numeroAl;
        public int NumeroAl
        {
            get { return _numeroAl; }
            set { _numeroAl = value; }
        }

        private DateTime _dataMovimentoDal;
        public DateTime DataMovimentoDal
        {
            get { return _dataMovimentoDal; }
            set { _dataMovimentoDal = value; }
        }

        private DateTime _dataMovimentoAl;
        public DateTime DataMovimentoAl
        {
            get { return _dataMovimentoAl; }
            set { _dataMovimentoAl = value; }
        }

        private string _codiceFornDa;
        public string CodiceFornDa
        {
            get { return _codiceFornDa; }
            set { _codiceFornDa = value; }
        }

        private string _codiceFornA;
        public string CodiceFornA
        {
            get { return _codiceFornA; }
            set { _codiceFornA = value; }
        }

        /// <summary>
        /// Parsed as an integer only when not blank; when set, it replaces the
        /// CodiceFornDa/CodiceFornA range entirely.
        /// </summary>
        private string _idcategoriaForn1;
        public string IdcategoriaForn1
        {
            get { return _idcategoriaForn1; }
            set { _idcategoriaForn1 = value; }
        }

        private DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// TipoMovimento and IdEnte start empty, and EstraiDati fails until both are set: Tabelle
        /// rejects an empty type and Numero cannot parse an empty string. Every optional filter
        /// starts open.
        /// </summary>
        public StampaMovimenti()
        {
            _esercizioCorrente = 0;
            _idEnte = "";
            _tipoMovimento = "";
            _esercizioDal = _esercizioAl = _numeroDal = _numeroAl = 0;
            _dataMovimentoDal = _dataMovimentoAl = DateTime.MinValue;
            _codiceFornDa = _codiceFornA = _idcategoriaForn1 = "";
        }

        /// <summary>
        /// A null value becomes an empty string, which int.Parse rejects with FormatException, so a
        /// missing id surfaces as an error from EstraiDati rather than as 0.
        /// </summary>
        private static int Numero(string valore)
        {
            return int.Parse((valore ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Tabelle di testata e di dettaglio per tipo di movimento: testata, chiave, dettaglio,
        /// chiave del dettaglio. Accertamenti e impegni hanno i capitoli dell'esercizio contabile
        /// in PianoContiEsercizioAccImp, gli altri nel dettaglio.
        /// </summary>
        private static string[] Tabelle(string tipo)
        {
            // Each pair of codes shares one table pair, and the header's TipoMovimento column
            // tells them apart, which is why the WHERE clause always filters on it.
            switch (tipo)
            {
                case "A":
                case "I":
                    return new[] { "AccertamentiImpegni", "IdAccImp", "DettaglioAccertamentiImpegni", "IdDettAccImp" };
                case "PA":
                case "PI":
                    return new[] { "AccertamentiImpegniProvvisori", "IdAccImpProvvisorio", "DettaglioAccertamentiImpegniProvvisori", "IdDettAccImpProvvisorio" };
                case "SA":
                case "SI":
                    return new[] { "AccertamentiImpegniStorno", "IdAccImpStorno", "DettaglioAccertamentiImpegniStorno", "IdDettAccImpStorno" };
                case "R":
                case "M":
                case "MR":
                    return new[] { "ReversaliMandati", "IdRevMand", "DettaglioReversaliMandati", "IdDettRevMand" };
                case "SR":
                case "SM":
                    return new[] { "ReversaliMandatiStorno", "IdRevMandStorno", "DettaglioReversaliMandatiStorno", "IdDettRevMandStorno" };
                case "LR":
                case "LM":
                    return new[] { "ReversaliMandatiProvvisori", "IdRevMandProvvisorio", "DettaglioReversaliMandatiProvvisori", "IdDettRevMandProvvisorio" };
                default:
                    throw new Exception("Tipo movimento non previsto: " + tipo);
            }
        }

        #region Dati Estratti
        /// <summary>
        /// Estrae i dataTable Movimenti, DettaglioMovimenti e Fornitori della stampa
        /// </summary>
        public DataSet EstraiDati()
        {
            DataSet dataSet = new DataSet();
            try
            {
                // Trimmed and upper-cased, so " m " selects the same tables and filter as "M".
                string tipo = (_tipoMovimento ?? "").Trim().ToUpper();
                string[] t = Tabelle(tipo);
                string testata = t[0], id = t[1], dettaglio = t[2], idDett = t[3];
                bool seAccImp = tipo == "A" || tipo == "I";
                // True for R, M, MR, SR, SM, LR and LM, whose header tables all start with
                // ReversaliMandati; it adds the payment-form join and the real payment-form
                // columns.
                bool seOrdinativo = testata.StartsWith("ReversaliMandati");
                // negli accertamenti/impegni i capitoli sono quelli dell'esercizio contabile
                string capitoli = seAccImp ? "PCE" : "D";

                // Type and range parameters are always passed, even when the WHERE text below does
                // not reference them; only date, category and code parameters are added later.
                Dictionary<string, object> parametri = new Dictionary<string, object> {
                    { "@IdEnte", Numero(_idEnte) }, { "@TipoMovimento", tipo }, { "@EsercizioCorrente", _esercizioCorrente },
                    { "@EsercizioDal", _esercizioDal }, { "@EsercizioAl", _esercizioAl }, { "@NumeroDal", _numeroDal }, { "@NumeroAl", _numeroAl } };
                // Range conditions are appended only for non-zero bounds, so a 0 leaves that side
                // open. For example, with EsercizioDal 0 and EsercizioAl set, every year up to
                // EsercizioAl is included. "MR" uses an IN list because mandates and collections
                // share ReversaliMandati.
                string where = "H.IdEnte = @IdEnte";
                where += tipo == "MR" ? " and H.TipoMovimento in ('M','R')" : " and H.TipoMovimento = @TipoMovimento";
                if (_esercizioDal != 0) where += " and H.Esercizio >= @EsercizioDal";
                if (_esercizioAl != 0) where += " and H.Esercizio <= @EsercizioAl";
                if (_numeroDal != 0) where += " and H.Numero >= @NumeroDal";
                if (_numeroAl != 0) where += " and H.Numero <= @NumeroAl";
                // Both sides are compared as dates, so a bound carrying a time still covers the
                // whole day. An upper bound at 18:00 keeps an emission at 23:00 of the same day.
                if (_dataMovimentoDal != DateTime.MinValue)
                {
                    where += " and Convert(date,H.DataEmissione) >= @DataDal";
                    parametri.Add("@DataDal", _dataMovimentoDal.Date);
                }
                if (_dataMovimentoAl != DateTime.MinValue)
                {
                    where += " and Convert(date,H.DataEmissione) <= @DataAl";
                    parametri.Add("@DataAl", _dataMovimentoAl.Date);
                }
                // la categoria prevale sull'intervallo dei codici, come nella maschera di stampa
                if (!string.IsNullOrEmpty((_idcategoriaForn1 ?? "").Trim()))
                {
                    where += " and V.IdCategoriaFornCorrisp = @IdCategoria";
                    parametri.Add("@IdCategoria", Numero(_idcategoriaForn1));
                }
                else
                {
                    // Each code bound applies on its own, so setting only CodiceFornA selects
                    // every supplier up to it; both parameters are added even when their condition
                    // is not.
                    if (!string.IsNullOrEmpty((_codiceFornDa ?? "").Trim())) where += " and V.CodiceRicerca >= @CodiceDa";
                    if (!string.IsNullOrEmpty((_codiceFornA ?? "").Trim())) where += " and V.CodiceRicerca <= @CodiceA";
                    parametri.Add("@CodiceDa", (_codiceFornDa ?? "").Trim());
                    parametri.Add("@CodiceA", (_codiceFornA ?? "").Trim());
                }

                // For A and I, the inner join with PianoContiEsercizioAccImp keeps only detail
                // rows that have chapters for EsercizioCorrente, and the four chapter joins read
                // from PCE; for other types they read from D. All other joins are left joins, so a
                // missing chapter, resolution code, supplier or saved print data yields nulls
                // instead of dropping the row.
                string from = testata + " H inner join " + dettaglio + " D on D." + id + " = H." + id +
                    (seAccImp ? " inner join PianoContiEsercizioAccImp PCE on PCE.IdDettAccImp = D.IdDettAccImp and PCE.Esercizio = @EsercizioCorrente" : "") +
                    " left join PianoContiFin C1 on C1.IdPianoContiFin = " + capitoli + ".IdPianoContiFinCompetenzaMov" +
                    " left join PianoContiFin C2 on C2.IdPianoContiFin = " + capitoli + ".IdPianoContiFinPercentualeCassa" +
                    " left join PianoContiFin C3 on C3.IdPianoContiFin = " + capitoli + ".IdPianoContiFinIva" +
                    " left join PianoContiFin C4 on C4.IdPianoContiFin = " + capitoli + ".IdPianoContiFinSpese" +
                    " left join TabellaCodificaDelibere CD on CD.Id = D.IdCodificaDelibera" +
                    " left join ViewFornitoriCorrisp V on V.IdFornCorrisp = H.IdFornCorrisp" +
                    " left join DatiStampaMovimenti DSM on DSM." + id + " = H." + id +
                    (seOrdinativo ? " left join TabellaFormePagamento FP on FP.IdFormePagamento = H.IdFormePagRisc and FP.Esercizio = H.Esercizio and FP.IdEnte = H.IdEnte" : "");

                // Returns one row per detail line, with header, supplier and print data repeated
                // on each. Saved DatiStampaMovimenti values take precedence over the supplier view
                // through isnull. For single order types, DatiPagamento falls back to the
                // collection mode when the type ends in R (R, SR, LR) and to the payment mode
                // otherwise. MR mixes both kinds, so it gets only the saved value.
                DataTable dati = _dataInterface.returnData(
                    "H." + id + " as IdMovimento, H.Esercizio, H.TipoMovimento, H.Numero, H.DataEmissione, " +
                    // colonne assenti nella tabella del movimento: gli stessi tipi, perche' le
                    // stampe uniscono (Merge) movimenti di tabelle diverse
                    (seAccImp ? "H.DataRiaccReimp, " : "cast(null as datetime) as DataRiaccReimp, ") +
                    (seOrdinativo ? "H.IdFormePagRisc as IdFormePagamento, FP.Descrizione as DescrizioneFPag, " : "cast(null as nvarchar(5)) as IdFormePagamento, cast(null as nvarchar(100)) as DescrizioneFPag, ") +
                    "H.IdFornCorrisp, V.CodiceRicerca as CodiceForn, isnull(DSM.DenominazioneForn, V.Denominazione) as DenominazioneForn, " +
                    "isnull(DSM.IndirizzoForn, V.Indirizzo) as IndirizzoForn, isnull(DSM.CapLocalitaForn, V.Localita) as CapLocalitaForn, " +
                    "V.CodiceFiscale, V.PartitaIva, " +
                    (seOrdinativo && tipo != "MR" ? (tipo.EndsWith("R") ? "isnull(DSM.DatiPagamento, V.ModalitàRiscossione)" : "isnull(DSM.DatiPagamento, V.ModalitàPagamento)") : "DSM.DatiPagamento") + " as DatiPagamento, " +
                    "DSM.Note, D." + idDett + " as IdDettaglio, CD.CodiceDelibera, D.DataDelibera, D.NumeroDelibera, D.Contratto, D.Causale, " +
                    "rtrim(C1.Mastro) + rtrim(C1.Codice) as CapitoloComp, C1.Descrizione as DescCapitoloComp, D.Competenza, " +
                    "rtrim(C2.Mastro) + rtrim(C2.Codice) as CapitoloPerc, D.PercentualeCassa, " +
                    "rtrim(C3.Mastro) + rtrim(C3.Codice) as CapitoloIva, D.Iva, " +
                    "rtrim(C4.Mastro) + rtrim(C4.Codice) as CapitoloSpese, D.Spese, D.Totale",
                    from, where, "H.Esercizio, H.TipoMovimento, H.Numero, D." + idDett, parametri);
                // A null table is treated as an error; an empty table is a valid result and still
                // yields the three empty tables.
                if (dati == null)
                    throw new Exception("Errore nell'estrazione dei movimenti da stampare");

                // All three tables carry IdMovimento and TipoMovimento, the keys that link them.
                // For example, a movement with three detail lines gives three rows in dati, one in
                // Movimenti, three in DettaglioMovimenti and one in Fornitori.
                dataSet.Tables.Add(Colonne(dati, "Movimenti", "IdMovimento", "Esercizio", "TipoMovimento", "Numero", "DataEmissione", "DataRiaccReimp", "IdFormePagamento", "DescrizioneFPag", "IdFornCorrisp"));
                dataSet.Tables.Add(Colonne(dati, "DettaglioMovimenti", "IdMovimento", "TipoMovimento", "IdDettaglio", "CodiceDelibera", "DataDelibera", "NumeroDelibera", "Contratto", "Causale", "CapitoloComp", "DescCapitoloComp", "Competenza", "CapitoloPerc", "PercentualeCassa", "CapitoloIva", "Iva", "CapitoloSpese", "Spese", "Totale"));
                dataSet.Tables.Add(Colonne(dati, "Fornitori", "IdMovimento", "TipoMovimento", "IdFornCorrisp", "CodiceForn", "DenominazioneForn", "IndirizzoForn", "CapLocalitaForn", "CodiceFiscale", "PartitaIva", "DatiPagamento", "Note"));
                return dataSet;
            }
            catch (Exception ex)
            {
                // Only the message is passed on, so callers receive the original text, whether it
                // comes from Tabelle, int.Parse or the query, in a plain Exception.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Tabella con le sole colonne indicate, senza righe doppie (una testata per movimento,
        /// una riga per dettaglio).
        /// </summary>
        private static DataTable Colonne(DataTable dati, string nome, params string[] colonne)
        {
            // With distinct set to true, ToTable keeps one row for each combination of the listed
            // columns, collapsing the header and supplier values repeated across a movement's
            // detail rows. A movement appears more than once only where those values differ.
            return new DataView(dati).ToTable(nome, true, colonne);
        }
        #endregion
    }
}
