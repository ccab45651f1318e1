/*
 * Stores a person's name, CodiceFiscale, four matricola numbers and SeDatiDisponibili in static
 * fields behind instance properties, so every EntityPersona sees one shared set of values. A write
 * through any instance is visible through all of them, and constructing with the bool overload
 * resets that shared state.
 */
namespace DataEntityThier
{
    public class EntityPersona
    {
        #region "Attributi"
        /// <summary>
        /// Static, so one value exists for the whole type rather than one per object; the same
        /// applies to every field in this region.
        /// </summary>
        private static string _cognome;
        private static string _nome;
        private static string _codiceFiscale;
        private static int _matricolaAlbo;
        private static int _matricolaRegistro;
        private static int _matricolaEsterno;
        private static int _matricolaProfessionista;
        private static bool _seDatiDisponibili;
        #endregion

        #region "Proprietà"
        public string Cognome { get { return _cognome; } set { _cognome = value; } }
        public string Nome { get { return _nome; } set { _nome = value; } }
        public string CodiceFiscale { get { return _codiceFiscale; } set { _codiceFiscale = value; } }
        public int MatricolaAlbo { get { return _matricolaAlbo; } set { _matricolaAlbo = value; } }
        public int MatricolaRegistro { get { return _matricolaRegistro; } set { _matricolaRegistro = value; } }
        public int MatricolaEsterno { get { return _matricolaEsterno; } set { _matricolaEsterno = value; } }
        public int MatricolaProfessionista { get { return _matricolaProfessionista; } set { _matricolaProfessionista = value; } }
        public bool SeDatiDisponibili { get { return _seDatiDisponibili; } set { _seDatiDisponibili = value; } }
        #endregion
        public EntityPersona() { }
        /// <summary>
        /// Clears every shared field to an empty string, zero or false whether _resetValue is true
        /// or false. The parameterless constructor instead keeps whatever shared values are already
        /// set.
        /// </summary>
        public EntityPersona (bool _resetValue)
        {
            _cognome = "";
            _nome = "";
            _codiceFiscale = "";
            _matricolaAlbo = 0;
            _matricolaEsterno = 0;
            _matricolaProfessionista = 0;
            _matricolaRegistro = 0;
            _seDatiDisponibili = false;
        }
    }
}
