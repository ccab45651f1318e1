/*
 * Holds process-wide selection state in static fields: the selected entity id, the selected year,
 * a read-only flag, the user role, a CollegamTiIscritti flag and an access date. Other classes
 * read it directly: LevelSecurityUser checks SeAnnoSolaLettura, and generaQuery builds its default
 * filter from the entity id and the year.
 */
using System;

namespace DataEntityThier
{
    public static class GlobalEnvironment
    {
        /// <summary>
        /// Stored as a string; generaQuery parses it as an integer and uses 0 when it is not
        /// numeric.
        /// </summary>
        private static string _idEnteSelezionato="";
        private static int _esercizioSelezionato = 0;
        /// <summary>
        /// Starts as true, so LevelSecurityUser denies access until the flag is cleared or the
        /// check is bypassed.
        /// </summary>
        private static bool _seAnnoSolaLettura = true;
        private static string _userRole = "";
        private static bool _collegamTiIscritti = false;
        private static DateTime _dataAccesso = DateTime.MinValue;

        public static string IdEnteSelezionato
        {
            set { _idEnteSelezionato = value; }
            get { return _idEnteSelezionato; }
        }
        public static int EsercizioSelezionato
        {
            set { _esercizioSelezionato = value; }
            get { return _esercizioSelezionato; }
        }
        public static Boolean SeAnnoSolaLettura
        {
            set { _seAnnoSolaLettura = value; }
            get { return _seAnnoSolaLettura; }
        }
        public static string UserRole
        {
            set { _userRole = value; }
            get { return _userRole; }
        }
        public static bool CollegamTiIscritti
        {
            set
            {
                _collegamTiIscritti = value;
            }
            get { return _collegamTiIscritti; }
        }

        public static DateTime DataAccesso
        {
            set
            {
                _dataAccesso = value;
            }
            get { return _dataAccesso; }
        }
    }
}
