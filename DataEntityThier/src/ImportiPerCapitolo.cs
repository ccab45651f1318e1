namespace DataEntityThier
{
    // Importo di un movimento attribuito a un capitolo del bilancio
    public class ImportiPerCapitolo
    {
        public string IdCapitolo { get; set; }
        public string CodCapitolo { get; set; }
        public decimal Importo { get; set; }
        // quante righe sono confluite nell'importo raggruppato
        public int Occorrenze { get; set; }
    }
}
