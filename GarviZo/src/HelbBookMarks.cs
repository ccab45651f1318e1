namespace GarviZo
{
    // Argomenti della guida (Program.helpfile) dei form che la aprono per segnalibro: il valore e'
    // l'id dell'argomento passato a Help.ShowHelp
    public enum HelbBookMarks
    {
        GestioneDisponibilitàLiquide = 1040
    }
}
