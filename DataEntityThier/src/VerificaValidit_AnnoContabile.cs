/*
 * Reads the accounting-year record of one entity for the year of a given date and turns it into
 * closure flags plus the open month. Everything is computed once in the constructor and exposed
 * through plain get/set properties. If the query returns no row or more than one, every flag stays
 * false and MeseAperto stays 0.
 */
using System.Data;
namespace DataEntityThier
{
    public class VerificaValiditàAnnoContabile
    {
        #region Attributi

        private bool _seAnnoDisponibile;

        private bool _seMeseChiuso;

        private bool _seAnnoConsolidatoChiuso;

        private int _meseAperto;

        private bool _seGiornoChiuso;

        #endregion Attributi

        #region Proprietà

        public bool SeAnnoDisponibile
        {
            get { return _seAnnoDisponibile; }
            set { _seAnnoDisponibile = value; }
        }

        public bool SeMeseChiuso
        {
            get { return _seMeseChiuso; }
            set { _seMeseChiuso = value; }
        }

        public bool SeAnnoConsolidatoChiuso
        {
            get { return _seAnnoConsolidatoChiuso; }
            set { _seAnnoConsolidatoChiuso = value; }
        }

        public int MeseAperto
        {
            get
            {
                return _meseAperto;
            }
            set
            {
                _meseAperto = value;
            }
        }

        public bool SeGiornoChiuso
        {
            get { return _seGiornoChiuso; }
            set { _seGiornoChiuso = value; }
        }

        #endregion Proprietà

        #region Costruttore

        /// <summary>
        /// Filters on dataSistema.Year and on IdEnte, with single quotes doubled and null treated
        /// as empty. Any exception from the query or the conversions below is rethrown as a new
        /// Exception that carries only the original message.
        /// </summary>
        public VerificaValiditàAnnoContabile(System.DateTime dataSistema, string IdEnte)
        {
            _meseAperto = 0;
            _seAnnoConsolidatoChiuso = false;
            _seAnnoDisponibile = false;
            _seMeseChiuso = false;
            _seGiornoChiuso = false;
            try
            {
                DataInterface myint = new DataInterface();
                System.Data.DataTable dt = myint.returnData(
                    "[Esercizio], [DataApertura], [DataChiusura], [SeConsolidato], " +
                    "[DataConsolidamento], [UltimoMeseChiuso], [UltimoGiornoChiuso]", "EsercizioContabile", "Esercizio = " +
                    dataSistema.Year.ToString() + " and IdEnte = '" + (IdEnte ?? "").Replace("'", "''") + "'", "");

                if (dt.Rows.Count == 1)
                {
                    _seAnnoDisponibile = true;
                    // X is the step from the last closed month to the open one. It is 1 normally
                    // and 0 when December is already closed, so the open month never passes 12.
                    // Example: UltimoMeseChiuso 3 gives open month 4, so a date in April is not in
                    // a closed month but one in May is.
                    short X = 1;
                    if (System.Convert.ToInt32(dt.Rows[0]["UltimoMeseChiuso"].ToString()) == 12)
                        X = 0;
                    _seMeseChiuso = (System.Convert.ToInt32(dt.Rows[0]["UltimoMeseChiuso"].ToString()) + X) != dataSistema.Month;

                    if (!_seMeseChiuso)
                    {
                        // This is checked only when the date falls in the open month. The
                        // comparison uses full date and time, so a date equal to
                        // UltimoGiornoChiuso counts as closed.
                        if (dt.Rows[0]["UltimoGiornoChiuso"] != System.DBNull.Value &&
                            dataSistema <= System.Convert.ToDateTime(dt.Rows[0]["UltimoGiornoChiuso"].ToString()))
                            _seGiornoChiuso = true;
                    }

                    _meseAperto = System.Convert.ToInt32(dt.Rows[0]["UltimoMeseChiuso"].ToString()) + X;

                    // Either a closing date or a true SeConsolidato marks the year as closed.
                    _seAnnoConsolidatoChiuso = dt.Rows[0]["DataChiusura"] != System.DBNull.Value ||
                        System.Convert.ToBoolean(dt.Rows[0]["SeConsolidato"]);
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        #endregion Costruttore
    }
}
