/*
 * Builds the two-table DataSet for printing budget variations. One shared where clause, built from
 * the entity, year range, variation dates and consolidation flag, filters both a header query and
 * a detail query. The detail query joins the variation rows to their chart-of-accounts chapters.
 * Both queries alias TestaVariantiBilancio as TV, so the same filter text and parameters apply to
 * each. Empty results are kept; a null from returnData, or an unparsable IdEnte, ends in a plain
 * Exception carrying the message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace DataEntityThier
{
    /// <summary>
    /// Estrae i dati della stampa delle varianti al bilancio (StampaVariantialBilancio.rpt): la
    /// tabella TestaVariantiBilancio con le varianti degli esercizi e delle date chieste, e la
    /// tabella DettaglioVariantiBilancio con i capitoli variati, legate da IdVarianteBil. Una data
    /// a DateTime.MinValue non limita; con SeSoloConsolidate si tengono le varianti consolidate.
    /// </summary>
    public class StampaVariantealBilancio
    {
        /// <summary>
        /// 0 in either year bound leaves that side open.
        /// </summary>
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

        /// <summary>
        /// Held as text and parsed by Numero when the query runs; the default empty string makes
        /// that parse throw.
        /// </summary>
        private string _idEnte;
        public string IdEnte
        {
            get { return _idEnte; }
            set { _idEnte = value; }
        }

        private DateTime _dataVarianteDal;
        public DateTime DataVarianteDal
        {
            get { return _dataVarianteDal; }
            set { _dataVarianteDal = value; }
        }

        private DateTime _dataVarianteAl;
        public DateTime DataVarianteAl
        {
            get { return _dataVarianteAl; }
            set { _dataVarianteAl = value; }
        }

        private bool _seSoloConsolidate;
        public bool SeSoloConsolidate
        {
            get { return _seSoloConsolidate; }
            set { _seSoloConsolidate = value; }
        }

        private DataInterface _dataInterface = new DataInterface();

        public StampaVariantealBilancio()
        {
            _esercizioDal = _esercizioAl = 0;
            _idEnte = "";
            _dataVarianteDal = _dataVarianteAl = DateTime.MinValue;
            _seSoloConsolidate = false;
        }

        /// <summary>
        /// Trims and parses with the invariant culture, so " 12 " gives 12; null becomes empty and,
        /// like any non-integer text, throws FormatException.
        /// </summary>
        private static int Numero(string valore)
        {
            return int.Parse((valore ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        #region Dati Estratti
        /// <summary>
        /// Estrae i dataTable TestaVariantiBilancio e DettaglioVariantiBilancio della stampa
        /// </summary>
        public DataSet EstraiDati()
        {
            DataSet dataSet = new DataSet();
            try
            {
                // le date vanno nei parametri solo quando limitano: DateTime.MinValue non e' un datetime di SQL Server
                Dictionary<string, object> parametri = new Dictionary<string, object> { { "@IdEnte", Numero(_idEnte) }, { "@EsercizioDal", _esercizioDal }, { "@EsercizioAl", _esercizioAl } };
                string where = "TV.IdEnte = @IdEnte";
                // With EsercizioDal set and EsercizioAl 0, only the lower bound is added.
                if (_esercizioDal != 0) where += " and TV.Esercizio >= @EsercizioDal";
                if (_esercizioAl != 0) where += " and TV.Esercizio <= @EsercizioAl";
                // Variation dates are compared on the date part only, and both bounds are
                // inclusive.
                if (_dataVarianteDal != DateTime.MinValue) { where += " and Convert(date,TV.DataVariante) >= @DataVarianteDal"; parametri.Add("@DataVarianteDal", _dataVarianteDal.Date); }
                if (_dataVarianteAl != DateTime.MinValue) { where += " and Convert(date,TV.DataVariante) <= @DataVarianteAl"; parametri.Add("@DataVarianteAl", _dataVarianteAl.Date); }
                // A variation counts as consolidated when DataConsolidamento is set, whatever
                // MeseConsolidamento holds.
                if (_seSoloConsolidate) where += " and not TV.DataConsolidamento is null";

                // The left join keeps variations with no deliberation code; their CodiceDelibera
                // comes back null.
                DataTable testa = _dataInterface.returnData(
                    "TV.IdVarianteBil, TV.Esercizio, TV.DataVariante, TV.MeseConsolidamento, TV.DataConsolidamento, TV.Note, " +
                    "CD.CodiceDelibera, TV.NumeroDelibera, TV.DataDelibera, " +
                    "TV.EntrateCompVarPiù, TV.EntrateCompVarMeno, TV.EntrateCassaVarPiù, TV.EntrateCassaVarMeno, " +
                    "TV.UsciteCompVarPiù, TV.UsciteCompVarMeno, TV.UsciteCassaVarPiù, TV.UsciteCassaVarMeno",
                    "TestaVariantiBilancio TV left join TabellaCodificaDelibere CD on CD.Id = TV.IdCodificaDelibera",
                    where, "TV.Esercizio, TV.DataVariante, TV.IdVarianteBil", parametri);
                // Inner joins drop any detail row without a matching header or chapter. Capitolo
                // concatenates the trimmed Mastro and Codice, so "E " and "101" give "E101".
                DataTable dettaglio = _dataInterface.returnData(
                    "TV.IdVarianteBil, TV.Esercizio, PC.Mastro, rtrim(PC.Mastro) + rtrim(PC.Codice) as Capitolo, PC.Descrizione, " +
                    "DV.CompetenzaPiù, DV.CompetenzaMeno, DV.CassaPiù, DV.CassaMeno, DV.PrevisioniCompetenza, DV.PrevisioniCassa",
                    "TestaVariantiBilancio TV inner join DettaglioVariantiBilancio DV on DV.IdVarianteBil = TV.IdVarianteBil " +
                    "inner join PianoContiFin PC on PC.IdPianoContiFin = DV.IdPianoContiFin",
                    where, "TV.Esercizio, TV.IdVarianteBil, PC.Mastro, PC.Codice", parametri);
                // A null from either query aborts the whole print rather than returning half of
                // it.
                if (testa == null || dettaglio == null)
                    throw new Exception("Errore nell'estrazione delle varianti al bilancio");

                // IdVarianteBil, present in both tables, links each detail row to its header.
                testa.TableName = "TestaVariantiBilancio";
                dettaglio.TableName = "DettaglioVariantiBilancio";
                // Copies are added because a DataTable can belong to only one DataSet.
                dataSet.Tables.Add(testa.Copy());
                dataSet.Tables.Add(dettaglio.Copy());
                return dataSet;
            }
            catch (Exception ex)
            {
                // Only the message survives: callers always receive a plain Exception.
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}
