using System;
using System.Collections.Generic;

//Questa classe gestisce le reversali e i mandati e anche gli storni. Serve per la riconciliazione bancaria.

namespace DataEntityThier
{
    /// <summary>
    /// One row per order or reversal movement and detail line. The Rimanenza fields hold what is
    /// still left per component once the split amounts have been applied.
    /// </summary>
    public class EntityReversaleMandato
    {
        public int IdMovimento { get; set; }
        public int IdMovimentoDettaglio { get; set; }
        public DateTime DataEmissione { get; set; }
        public string TipoMovimento { get; set; }
        public string TipoMovimentoDescrizione
        {
            get
            {
                // A null TipoMovimento is treated as empty, so it gives an empty description.
                // Lower-casing and trimming mean " LM " and "lm" both map to the provisional
                // payment order.
                switch ((TipoMovimento ?? "").ToLower().Trim())
                {
                    case "lr":
                        return "Reversale provvisoria";
                    case "lm":
                        return "Mandato provvisorio";
                    case "r":
                        return "Reversale";
                    case "m":
                        return "Mandato";
                    case "sr":
                        return "StornoReversale";
                    case "sm":
                        return "StornoMandato";
                    // Any unknown code gives an empty description rather than an error, so a new
                    // movement type shows blank until a case is added.
                    default:
                        return "";
                }
            }
            // The setter is empty so serializers and binders can write the property without
            // effect; the value always comes from TipoMovimento.
            set
            {
            }
        }
        public short Esercizio { get; set; }
        public int Numero { get; set; }

        public string Capitolo { get; set; }

        public string Causale { get; set; }

        /// <summary>
        /// Importo per versamento con o senza ritenuta
        /// </summary>
        public decimal Imponibile { get; set; }

        public decimal Rimanenza { get; set; }

        public string SeQuadrato { get; set; }

        /// <summary>
        ///  Anno di riferimento dell'accertamento o impegno collegato a questo movimento
        /// </summary>
        public int AnnoRiferimento
        {
            // The year comes only from the linked commitment or assessment; with no link it reads
            // 0, not the issue year.
            get
            {
                if (AccImpCollegato != null)
                    return AccImpCollegato.AnnoRiferimento;
                else return 0;
            }
            // Assignments are ignored, so setting the year never changes AccImpCollegato.
            set
            {
            }
        }

        //Forma di Pagamento che appari in uscita dal comando InfoReversaliMandati
        public string FormaPagamento { get; set; }

        //Descrizione della Forma di Pagamento
        public string DesFormaPagamento { get; set; }

        //Estremi dell'atto
        public string Contratto { get; set; }

        //Codice del Pagamento / Ricezione SIOPE.
        //CodiceRicerca In Ricerca è sempre nel formato Cxxx dove C sta per Creditore / Cliente = Clf
        public string CodiceRicerca { get; set; }

        //Cognome Creditore / Cliente = Clf
        public string Cognome { get; set; }

        //Nome Creditore / Cliente = Clf
        public string Nome { get; set; }

        //Denominazione Alternativa Soggetto collegato al mandato o alla reversale
        public string DenominazioneAna { get; set; }
        //Importo Versamento Competenza
        public decimal Competenza { get; set; }
        //Capitolo Percentuale di Cassa
        public string CapitoloPercentualeCassa { get; set; }
        //Importo Percentuale di Cassa
        public decimal PercentualeCassa { get; set; }
        //Capitolo Versamento IVA
        public string CapitoloIva { get; set; }
        //Importo IVA
        public decimal Iva { get; set; }
        //Capitolo Versamento Spese Notifica
        public string CapitoloSpese { get; set; }
        //Importo di Spese Notifica
        public decimal Spese { get; set; }
        //Importo Toale Versamento (deriva dalla somma di Competenza+Percentuale Cassa ecc..)
        public decimal Totale { get; set; }
        //Rimanenza Competenza  
        public decimal RimanenzaCompetenza { get; set; }
        //Rimanenza PercentualeCassa
        public decimal RimanenzaPercentuale { get; set; }
        //Rimsanenza IVA
        public decimal RimanenzaIva { get; set; }
        //Rimanenza Spese
        public decimal RimanenzaSpese { get; set; }
        
        //Tipo Delibera dal descrBreveDelibera su tmovimenti
        public string TipoDelibera { get; set; }

        //Data Delibera
        public DateTime DataDelibera { get; set; }

        //Numero Delibera
        public int NumeroDelibera { get; set; }


        /// <summary>
        /// Lista di Movimenti collegati alla reversale o al mandato o allo storno.Se è una reversale o un mandato il numero di movimenti sarà sempre 2
        /// se saranno di più. La lista servirà per gli storni dei movimenti collegati. Servirà per poter annullare i movimenti la lista
        /// veerrà utilizzata per annullare i movimenti collegati al seguente movimento.
        /// Storni -> Storno -> CodiceMandatoCollefato,CodiceReversaleCollegata. Reversale Ritenuta Prevede Una Reversale Hai Creditori Per Liquidazione. Un Mandato può essere silutato a favore di una ritenuta.
        /// </summary>
        public List<EntityReversaleMandato> ListaRevMandCollegati { get; set; } = new List<EntityReversaleMandato>();

        /// <summary>
        /// Lista di Movimenti collegati alla ritenuta
        /// </summary>
        public List<EntityReversaleMandato> ListaRevRitenutaCollegate { get; set; } = new List<EntityReversaleMandato>();

        /// <summary>
        /// Like the other two lists it starts empty, so callers can add to it without a null check.
        /// </summary>
        public List<EntityReversaleMandato> ListaStorniCollegati { get; set; } = new List<EntityReversaleMandato>();

        /// <summary>
        /// Metodo che restituisce l'accertamento o l'impegno collegato a questa reversale o mandato, servirà per verificare se il movimento
        /// passato è sqquadrato.Essendo diviso in residui e competenza bisoegna verificare la frazione del mandato sulla sua competenza.
        /// Esempio : Mandato da 1000,00 di cui 200,00 residuo e 800,00 di competenza, se all'atto dell'impegno si è previsto un totale impegno di 900,00  di
        /// cui 500,00 residui e 400,00 di competenza nella prima frazione del mandato si dovra pagare 480,00 in conto residui e 320,00 in conto competenza
        /// con un rimanente di residuo di 20,00 e di competenza di 80,00 e così via con le frazioni. Questa classe quara la corrispondenza importante per capire
        /// se il mandato è per impegno è è quadrato.
        /// </summary>
        public EntityAccertamentoImpegno AccImpCollegato { get; set; }

        /// <summary>
        /// Costruttore vuoto.
        /// </summary>
        public EntityReversaleMandato()
        {


        }
    }
}
