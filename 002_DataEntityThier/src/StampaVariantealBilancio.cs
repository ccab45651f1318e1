using System;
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

        private static string NumeroSql(string valore)
        {
            return long.Parse((valore ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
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
                string where = "TV.IdEnte = " + NumeroSql(_idEnte);
                if (_esercizioDal != 0) where += " and TV.Esercizio >= " + _esercizioDal;
                if (_esercizioAl != 0) where += " and TV.Esercizio <= " + _esercizioAl;
                if (_dataVarianteDal != DateTime.MinValue) where += " and Convert(date,TV.DataVariante) >= '" + _dataVarianteDal.ToString("yyyy-MM-dd") + "'";
                if (_dataVarianteAl != DateTime.MinValue) where += " and Convert(date,TV.DataVariante) <= '" + _dataVarianteAl.ToString("yyyy-MM-dd") + "'";
                if (_seSoloConsolidate) where += " and not TV.DataConsolidamento is null";

                DataTable testa = _dataInterface.returnData(
                    "TV.IdVarianteBil, TV.Esercizio, TV.DataVariante, TV.MeseConsolidamento, TV.DataConsolidamento, TV.Note, " +
                    "CD.CodiceDelibera, TV.NumeroDelibera, TV.DataDelibera, " +
                    "TV.EntrateCompVarPiù, TV.EntrateCompVarMeno, TV.EntrateCassaVarPiù, TV.EntrateCassaVarMeno, " +
                    "TV.UsciteCompVarPiù, TV.UsciteCompVarMeno, TV.UsciteCassaVarPiù, TV.UsciteCassaVarMeno",
                    "TestaVariantiBilancio TV left join TabellaCodificaDelibere CD on CD.Id = TV.IdCodificaDelibera",
                    where, "TV.Esercizio, TV.DataVariante, TV.IdVarianteBil");
                DataTable dettaglio = _dataInterface.returnData(
                    "TV.IdVarianteBil, TV.Esercizio, PC.Mastro, rtrim(PC.Mastro) + rtrim(PC.Codice) as Capitolo, PC.Descrizione, " +
                    "DV.CompetenzaPiù, DV.CompetenzaMeno, DV.CassaPiù, DV.CassaMeno, DV.PrevisioniCompetenza, DV.PrevisioniCassa",
                    "TestaVariantiBilancio TV inner join DettaglioVariantiBilancio DV on DV.IdVarianteBil = TV.IdVarianteBil " +
                    "inner join PianoContiFin PC on PC.IdPianoContiFin = DV.IdPianoContiFin",
                    where, "TV.Esercizio, TV.IdVarianteBil, PC.Mastro, PC.Codice");
                if (testa == null || dettaglio == null)
                    throw new Exception("Errore nell'estrazione delle varianti al bilancio");

                testa.TableName = "TestaVariantiBilancio";
                dettaglio.TableName = "DettaglioVariantiBilancio";
                dataSet.Tables.Add(testa.Copy());
                dataSet.Tables.Add(dettaglio.Copy());
                return dataSet;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}
