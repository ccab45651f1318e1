/*
 * Holds one record's budget amounts, keyed by IdDatiContabiliFin, IdPianoContiFin, Esercizio and
 * Mese, as settable decimals, and derives totals and availability from them. Each computed
 * property recalculates from the current stored values on every read and caches nothing, so totals
 * stay current whatever order the amounts are set in.
 */
using System;

namespace DataEntityThier
{
    public class EntityCapitolo
    {
        public int IdDatiContabiliFin { get; set; }
        public int IdPianoContiFin { get; set; }
        public Int16 Esercizio { get; set; }
        public Int16 Mese { get; set; }
        public string Mastro { get; set; }
        public string Codice { get; set; }
        public int Titolo { get; set; }
        public int Categoria { get; set; }
        public int Capitolo { get; set; }
        public int Partitaria { get; set; }
        public string DescrizioneBreve { get; set; }
        public string Descrizione { get; set; }
        public bool SeBloccatoStanziamento { get; set; }
        public bool SeBloccatoStanziamentoCassa { get; set; }
        /// <summary>
        /// PREVISIONI INIZIALI
        /// </summary>
        public decimal PrevisioniIniziali { get; set; }
        /// <summary>
        /// VARIAZIONI_PIU
        /// </summary>
        public decimal VariazioniPrevisioniPiù { get; set; }
        /// <summary>
        /// VARIAZIONI_MENO
        /// </summary>
        public decimal VariazioniPrevisioniMeno { get; set; }
        /// <summary>
        /// IMPEGNI_PROVVISORI
        /// </summary>
        public decimal MovimentiStanziatiProvv { get; set; }
        /// <summary>
        /// IMPEGNI_DEFINITIVIST
        /// </summary>
        public decimal MovimentiStanziatiDef { get; set; }
        /// <summary>
        /// A BILANCIO COMPETENZA
        /// </summary>
        public decimal Liquidazioni { get; set; }
        /// <summary>
        /// RESIDUI INIZIALI
        /// </summary>
        public decimal InizialeResidui { get; set; }
        /// <summary>
        /// IMPEGNI DEF RESIDUI
        /// </summary>
        public decimal StanziatoResiduiDef { get; set; }
        /// <summary>
        /// VARIAZIONI RESIDUI +
        /// </summary>
        public decimal MaggioriResidui { get; set; }
        /// <summary>
        /// VARIAZIONI RESIDUI -
        /// </summary>
        public decimal MinoriResidui { get; set; }
        /// <summary>
        /// LIQUIDAZIONI RESIDUI
        /// </summary>
        public decimal LiquidatoResidui { get; set; }
        /// <summary>
        /// Adds MovimentiStanziatiDef to StanziatoResiduiDef, e.g. 100 + 40 = 140; TotaleResidui
        /// adds OrdinatoResidui instead, so the two totals can differ.
        /// </summary>
        public decimal TotaleResiduiCapitolo
        {
            get
            {
                return MovimentiStanziatiDef + StanziatoResiduiDef;
            }
        }
        public decimal TotalePrevisioni
        {
            get
            {
                // No clamping is applied, so the result is negative when reductions exceed the
                // other two terms: 1000 + 200 - 50 = 1150, but 100 + 0 - 300 = -200.
                return PrevisioniIniziali + VariazioniPrevisioniPiù - VariazioniPrevisioniMeno;
            }
        }
        public decimal TotalePrevisioniCassa
        {
            get
            {
                // Uses the same formula as TotalePrevisioni, but on the Cassa amounts declared
                // further down.
                return PrevisioniInizialiCassa + VariazioniPrevisioniCassaPiù - VariazioniPrevisioniCassaMeno;
            }
        }
        public decimal TotaleCompetenza
        {
            get
            {
                // Stored by the setter below; every default amount is 0, so an unset value adds
                // nothing.
                return MovimentiStanziatiDef + Ordinativi;
            }
        }
        public decimal Ordinativi { get; set; }
        public decimal DisponibilitàCompetenza
        {
            get
            {
                // Equals TotalePrevisioni minus the definitive, ordinativi and provisional
                // amounts, e.g. 1150 - (300 + 100 + 50) = 700, and goes negative when these exceed
                // the previsioni.
                return PrevisioniIniziali + VariazioniPrevisioniPiù - VariazioniPrevisioniMeno - (MovimentiStanziatiDef + Ordinativi + MovimentiStanziatiProvv);
            }
        }
        /// <summary>
        /// A BILANCIO RESIDUI
        /// </summary>
        public decimal OrdinatoResidui { get; set; }
        public decimal TotaleResidui
        {
            get
            {
                // StanziatoResiduiDef also appears in TotaleResiduiCapitolo, so changing it moves
                // both totals.
                return StanziatoResiduiDef + OrdinatoResidui;
            }
        }

        /// <summary>
        /// Previsioni Iniziali Cassa
        /// </summary>
        public decimal PrevisioniInizialiCassa { get; set; }
        public decimal VariazioniPrevisioniCassaPiù { get; set; }
        public decimal VariazioniPrevisioniCassaMeno { get; set; }
        public decimal OrdinatoCassa { get; set; }
        public decimal DisponibilitàCassa
        {
            get
            {
                // Subtracts only OrdinatoCassa from the cash previsioni, e.g. 500 + 100 - 20 - 400
                // = 180; competence movements do not enter this figure.
                return PrevisioniInizialiCassa + VariazioniPrevisioniCassaPiù - VariazioniPrevisioniCassaMeno - OrdinatoCassa;
            }
        }

    }
}
