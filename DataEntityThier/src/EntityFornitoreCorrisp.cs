/*
 * Carries one record's identifying fields and per-Esercizio decimal amounts, grouped as Impegni,
 * Mandati and their Rimanenza counterparts, each split into four components. The three Totale
 * properties are computed from those components on every read, so they always reflect current
 * values and never need a separate update.
 */
namespace DataEntityThier
{
    public class EntityFornitoreCorrisp
    {
        #region "Attributi"
        public int IdFornCorrisp { get; set; }
        public int IdCategoriaFornCorrisp { get; set; }
        public string CodiceRicerca { get; set; }
        public string Cognome { get; set; }
        public string Nome { get; set; }
        public string Denominazione { get; set; }
        public short Esercizio { get; set; }
        public decimal Accertamenti { get; set; }
        public decimal Reversali { get; set; }
        public decimal RimanenzaAccertamenti { get; set; }
        public decimal AccertamentiRitenuta { get; set; }
        public decimal ReversaliRitenuta { get; set; }
        public decimal RimanenzaAccertamentiRitenuta { get; set; }
        public decimal CompetenzaImpegni { get; set; }
        public decimal CompetenzaMandati { get; set; }
        public decimal RimanenzaCompetenzaImpegni { get; set; }
        public decimal IvaImpegni { get; set; }
        public decimal IvaMandati { get; set; }
        public decimal RimanenzaIvaImpegni { get; set; }
        public decimal PercentualeImpegni { get; set; }
        public decimal PercentualeMandati { get; set; }
        public decimal RimanenzaPercentualeImpegni { get; set; }
        public decimal SpeseImpegni { get; set; }
        public decimal SpeseMandati { get; set; }
        public decimal RimanenzaSpeseImpegni { get; set; }
        /// <summary>
        /// Sum of the four Impegni components; e.g. CompetenzaImpegni 100, IvaImpegni 22,
        /// PercentualeImpegni 0 and SpeseImpegni 5 give 127. The empty setter accepts and discards
        /// any assigned value, so writing a Totale never changes what it returns.
        /// </summary>
        public decimal TotaleImpegni { get { return this.CompetenzaImpegni + this.IvaImpegni + this.PercentualeImpegni + this.SpeseImpegni; } set { } }
        public decimal TotaleMandati { get { return this.CompetenzaMandati + this.IvaMandati + this.PercentualeMandati + this.SpeseMandati; } set { } }
        public decimal TotaleRimanenzaImpegni { get { return this.RimanenzaCompetenzaImpegni + this.RimanenzaIvaImpegni + RimanenzaPercentualeImpegni + RimanenzaSpeseImpegni; } set { } }
        #endregion
    }
}
