namespace DataEntityThier
{
    /*La Situazione Amministrativa è una classe di caricamento Dati per la maschera della stampa della situazione Ammnistrativa
     */
    public class EntitySituazioneAmministrativa
    {
        #region "Costruttore"

        /// <summary>
        /// Costruttore Vuoto.
        /// </summary>
        public EntitySituazioneAmministrativa()
        { }

        #endregion

        #region "Properties"

        /// <summary>
        /// Campo Esercizio
        /// </summary>
        public short Esercizio { get; set; }

        /// <summary>
        ///  Campo Mese
        /// </summary>
        public short  Mese { get; set; }

        
        /// <summary>
        /// Il Saldo di Cassa Iniziale del mese.
        /// </summary>
        public decimal SaldoCassaIniziale { get; set; }

        /// <summary>
        /// Riscossioni Competenza a Quella Data
        /// </summary>
        public decimal RiscossioniCompetenza { get; set; }
        /// <summary>
        /// Riscossioni Residui a Quella Data
        /// </summary>
        public decimal RiscossioniResidui { get; set; }

        /// <summary>
        /// Riscossioni Competenza presunta alla fine dell'esercizio
        /// </summary>
        public decimal RiscossioniCompetenzaPrevisteFineEsercizio { get; set; }

        /// <summary>
        /// Riscossioni Residui presunta alla fine dell'esercizio
        /// </summary>
        public decimal RiscossioniResiduiPrevisteFineEsercizio { get; set; }

        /// <summary>
        /// Fondo Tfr Residuo specifico di questo mese dell'anno corrente
        /// </summary>
        public decimal FondoTFRResiduo { get; set; }

        /// <summary>
        /// Fondo di riserva
        /// </summary>
        public decimal FondodiRiserva { get; set; }
        /// <summary>
        /// Campo Calcolato
        /// </summary>
        public decimal TotaleRiscossioni
        {
            // The total adds both the amounts collected so far and those expected by year end, so
            // it is a projection and not a cash figure at the month date. Example: 100 + 50 + 30 +
            // 20 gives 230.
            get
            {
                    return RiscossioniCompetenza + RiscossioniResidui + RiscossioniCompetenzaPrevisteFineEsercizio + RiscossioniResiduiPrevisteFineEsercizio;
            }
            // Empty setter: whatever is written is discarded and the sum is recomputed on each
            // read.
            set
            {
            }
        }
        /// <summary>
        /// Campo pagamenti di competenza a oggi
        /// </summary>
        public decimal PagamentiCompetenza { get; set; }
        /// <summary>
        /// Campo pagamenti residui a oggi
        /// </summary>
        public decimal PagamentiResidui { get; set; }
        /// <summary>
        /// Campo pagamenti di competenza previsti alla fine dell'esercizio
        /// </summary>
        public decimal PagamentiCompetenzaPrevistifineEsercizio { get; set; }
        /// <summary>
        /// Campo pagamenti residui previsti alla fine dell'esercizio
        /// </summary>
        public decimal PagamentiResiduiPrevistifineEsercizio { get; set; }
        /// <summary>
        /// Campo Calcolato
        /// </summary>
        public decimal TotalePagamenti
        {
            get
            {
                // Same shape as the receipts: payments made plus payments expected, split into
                // current year and residues.
                return PagamentiCompetenza + PagamentiResidui + PagamentiCompetenzaPrevistifineEsercizio + PagamentiResiduiPrevistifineEsercizio;
            }
            set
            {
            }
        }
        /// <summary>
        /// Campo Calcolato
        /// </summary>
        public decimal SaldoDiCassaallafineEsercizio
        {
            // End-of-year cash balance. Example: starting cash 1000, receipts 230, payments 400
            // gives 830. The result can be negative when projected payments exceed cash plus
            // receipts.
            get
            {
                return SaldoCassaIniziale + TotaleRiscossioni - TotalePagamenti;
            }
            set
            {
            }
        }

        /// <summary>
        /// Residui attivi dell'esercizio precedente
        /// </summary>
        public decimal ResiduiAttiviEserPrec { get; set; }

        /// <summary>
        /// Residui attivi dell'esercizio corrente
        /// </summary>
        public decimal ResiduiAttiviEserCorr { get; set; }
        /// <summary>
        /// Campo calcolato
        /// </summary>
        public decimal TotaleResiduiAttivi
        {
            // Residues from the previous and the current year are added with no netting between
            // them.
            get
            {
                return ResiduiAttiviEserPrec + ResiduiAttiviEserCorr; 
            }
            set
            {
            }
        }
        /// <summary>
        /// Residui passivi dell'esercizio precedente
        /// </summary>
        public decimal ResiduiPassiviEserPrec { get; set; }
        /// <summary>
        /// Residui passivi dell'esercizio corrente
        /// </summary>
        public decimal ResiduiPassiviEserCorr { get; set; }
        /// <summary>
        /// Campo Calcolato
        /// </summary>
        public decimal TotaleResiduiPassivi
        {
            get
            {
                return ResiduiPassiviEserPrec + ResiduiPassiviEserCorr;
            }
            set
            {
            }
        }
        /// <summary>
        /// Campo Calcolato
        /// </summary>
        public decimal AvanzoDisavanzoAmministrazione
        {
            // Surplus when positive, deficit when negative. It depends on the end-of-year cash
            // balance, so any change to the receipt or payment parts carries through here.
            // Example: cash 830, active residues 300, passive residues 500 gives 630.
            get
            {
                return SaldoDiCassaallafineEsercizio + TotaleResiduiAttivi - TotaleResiduiPassivi;
            }
            set
            {
            }
        }
        #endregion
    }
}
