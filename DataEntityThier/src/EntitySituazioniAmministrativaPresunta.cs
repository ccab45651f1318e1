namespace DataEntityThier
{
    /// <summary>
    /// Projected version of the administrative summary. It starts from the previous year's result
    /// instead of cash, so it needs no cash figures.
    /// </summary>
    public class EntitySituazioniAmministrativaPresunta
    {
        #region "Costruttore"

        /// <summary>
        /// Costruttore Vuoto
        /// </summary>
        public EntitySituazioniAmministrativaPresunta()
        { }

        #endregion
        #region "Properties"

        /// <summary>
        /// Campo Esercizio
        /// </summary>
        public short Esercizio { get; set; }

        /// <summary>
        /// Campo Mese
        /// </summary>
        public short Mese { get; set; }

        /// <summary>
        ///  Avanzo / Disavanzo Esercizio Precedente
        /// </summary>
        public decimal AvanzoDisavanzoAnnoPrec { get; set; }

        /// <summary>
        /// Entrate già accertate da questo mese alla fine dell'anno
        /// </summary>
        public decimal EntrateGiàAccertate { get; set; }

        /// <summary>
        /// Uscite già Impegnate
        /// </summary>
        public decimal UsciteGiàImpegnate { get; set; }

        /// <summary>
        /// Variazioni residui Attivi
        /// </summary>
        public decimal VariazioneResiduiAttivi { get; set; }

        /// <summary>
        /// Variazione Residui Passivi
        /// </summary>
        public decimal VariazioneResiduiPassivi { get; set; }

        /// <summary>
        /// Avanzo / Disavanzo Amministrazione
        /// Formula = AvanzoDisavanzoAnnoPrec + EntrateGiàAccertate + VariazioneResiduiAttivi – VariazioneResiduiPassivi - UsciteGiàImpegnate
        /// </summary>
        public decimal AvanzoDisavanzoAmministrazione
        {
            get
            {
                // Matches the formula in the summary, subtracting both passive residue variations
                // and committed expenditure. Example: 500 + 2000 + 100 - 50 - 1800 gives 750.
                return  AvanzoDisavanzoAnnoPrec + EntrateGiàAccertate + VariazioneResiduiAttivi - VariazioneResiduiPassivi - UsciteGiàImpegnate;
            }
            // Empty setter so the computed value can be bound or serialized; writes are discarded.
            set
            {
            }
        }
        #endregion
    }
}
