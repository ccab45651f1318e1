namespace DataEntityThier
{
    public class MesiBilancio
    {
        // Mesi del bilancio: il valore e' il numero del mese, 0 per la previsione
        public enum MesiCalendario
        {
            Previsione = 0,
            Gennaio,
            Febbraio,
            Marzo,
            Aprile,
            Maggio,
            Giugno,
            Luglio,
            Agosto,
            Settembre,
            Ottobre,
            Novembre,
            Dicembre
        }
    }
}
