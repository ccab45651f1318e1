/*
 * A mutable record for one accounting movement that holds amounts, remainders and delibera data,
 * derives a description from the movement code and a reference year from the two date fields, and
 * links to related movements, reversali/mandati and reversals through lists.
 */
using System;
using System.Collections.Generic;

namespace DataEntityThier
{
    /// <summary>
    /// Only TipoMovimentoDescrizione and AnnoRiferimento hold logic; every other member just stores
    /// what a caller assigns.
    /// </summary>
    public class EntityAccertamentoImpegno
    {
        public int IdMovimento { get; set; }
        public int IdMovimentoDettaglio { get; set; }
        public bool SeChiuso { get; set; }
        public bool SeAttivoContabIscritti { get; set; }
        public DateTime DataEmissione { get; set; }
        public string TipoMovimento { get; set; }

        public string TipoMovimentoDescrizione
        {
            get
            {
                // Matching ignores case and surrounding spaces, so " PA " yields
                // "PreAccertamento". Any unlisted code yields an empty string. A null
                // TipoMovimento makes this getter throw NullReferenceException.
                switch (TipoMovimento.ToLower().Trim())
                {
                    case "pa":
                        return "PreAccertamento";
                    case "pi":
                        return "PreImpegno";
                    case "a":
                        return "Accertamento";
                    case "i":
                        return "Impegno";
                    case "sa":
                        return "StornoAccertamento";
                    case "si":
                        return "StornoImpegno";
                    default:
                        return "";
                }
            }

            set
            {
                // Valore derivato da TipoMovimento: l'assegnazione viene ignorata.
            }

        }


        public short Esercizio { get; set; }

        public int AnnoRiferimento
        {
            get
            {
                // DateTime.MinValue is the default for an unassigned DateTime, so an unset
                // DataRiaccReimp falls back to Esercizio. Any other value wins: a DataRiaccReimp
                // in year Y returns Y, whatever Esercizio holds.
                if (DataRiaccReimp != DateTime.MinValue) return DataRiaccReimp.Year; else return Esercizio;
            }
            set
            {
                // Valore derivato da DataRiaccReimp ed Esercizio: l'assegnazione viene ignorata.
            }
        }

        public DateTime DataRiaccReimp { get; set; }
        public int Numero { get; set; }
        public string Capitolo { get; set; }
        public string Contratto { get; set; }
        public string CodiceRicerca { get; set; }
        public string Cognome { get; set; }
        public string Nome { get; set; }
        public string DenominazioneAna { get; set; }
        public string Causale { get; set; }
        public decimal Competenza { get; set; }
        public decimal Imponibile { get; set; }
        public string CapitoloPercentualeCassa { get; set; }
        public decimal PercentualeCassa { get; set; }
        public string CapitoloIva { get; set; }
        public decimal Iva { get; set; }
        public string CapitoloSpese { get; set; }
        public decimal Spese { get; set; }
        public decimal Totale { get; set; }
        public decimal RimanenzaCompetenza { get; set; }
        public decimal RimanenzaPercentuale { get; set; }
        public decimal RimanenzaIva { get; set; }
        public decimal RimanenzaSpese { get; set; }
        public string TipoDelibera { get; set; }
        public DateTime DataDelibera { get; set; }
        public int NumeroDelibera { get; set; }
        public decimal TotaleStornato { get; set; }

        /// <summary>
        /// All four lists start empty, so callers can add to them without a null check. The public
        /// setters can still replace a list with null.
        /// </summary>
        public List<EntityAccertamentoImpegno> ListaAccImpCollegati { get; set; } = new List<EntityAccertamentoImpegno>();
        public List<EntityReversaleMandato> ListaRevMandCollegati { get; set; } = new List<EntityReversaleMandato>();
        public List<EntityReversaleMandato> ListaRevMandCollegatiProvv { get; set; } = new List<EntityReversaleMandato>();
        /// <summary>
        /// ListaStorniCollegati has the same type as the class itself, so reversals are held as
        /// full entities.
        /// </summary>
        public List<EntityAccertamentoImpegno> ListaStorniCollegati { get; set; } = new List<EntityAccertamentoImpegno>();


        public decimal Rimanenza { get; set; }
        public string SeQuadrato { get; set; }
        /// <summary>
        /// The parameterless constructor leaves dates at MinValue, numbers at zero and strings
        /// null.
        /// </summary>
        public EntityAccertamentoImpegno() { }

    }
}
