namespace DataEntityThier
{
    // Riga del dettaglio di un movimento: importi per componente e capitolo di ciascuno
    public class GridStrucMovimenti
    {
        public decimal Competenza { get; set; }
        public string CompetenzaCapitolo { get; set; }
        public decimal Iva { get; set; }
        public string IvaCapitolo { get; set; }
        public decimal Percentuale { get; set; }
        public string PercentualeCapitolo { get; set; }
        public decimal Spese { get; set; }
        public string SpeseCapitolo { get; set; }
    }
}
