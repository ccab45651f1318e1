/*
 * Starts the program: sets the it-IT culture for the current and future threads, reads the
 * optional settings, locates the help file, shows the login dialog and runs the main form only
 * when login returns OK. The static fields hold session, appearance and navigation state read by
 * the forms, such as meseAperto, dataSistemaAccesso and the background colour.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace GarviZo
{
    // Avvio del programma e dati della sessione di lavoro (impostati dal login)
    public static class Program
    {
        // Sessione
        public static int annoAccesso;
        public static DateTime dataSistemaAccesso;
        public static int meseAperto;
        public static Guid idutente;
        public static string userRoles = "";
        public static string idEnteAccessoLogIn = "";
        public static string denominazioneSede = "";
        public static bool seAnnoSolaLettura = true;
        public static bool collegamTiIscritti;

        // Configurazione e aspetto
        public static string prefixTest = "";
        public static string helpfile = "";
        /// <summary>
        /// Default background colour components, applied by forms through Color.FromArgb.
        /// </summary>
        public static int rgbColorRR = 230;
        public static int rgbColorRG = 236;
        public static int rgbColorRB = 245;

        // Navigazione
        public static string lastSelectedNode = "";
        public static string lastOpenedNodeInGrid = "";
        public static int childFormNumber;
        public static bool flgRichiestaSalvataggio;
        public static mdiForm Global_MdiForm;

        // Argomenti dell'help
        public enum enumHelpId
        {
            CancFornCorrNonMovimenta = 1030
        }

        [STAThread]
        static void Main()
        {
            // Il programma lavora con le impostazioni italiane (date gg/mm/aaaa, importi 1.234,56)
            CultureInfo cultura = new CultureInfo("it-IT");
            // Default cultures cover threads started later; the current thread already exists, so
            // it is set separately.
            CultureInfo.DefaultThreadCurrentCulture = cultura;
            CultureInfo.DefaultThreadCurrentUICulture = cultura;
            Thread.CurrentThread.CurrentCulture = cultura;
            Thread.CurrentThread.CurrentUICulture = cultura;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A missing setting becomes an empty string.
            prefixTest = ConfigurationManager.AppSettings["prefixTest"] ?? "";
            // Only the value 1 turns this on.
            collegamTiIscritti = ConfigurationManager.AppSettings["CollegamTiIscritti"] == "1";
            helpfile = Path.Combine(Application.StartupPath, "GarviZo.chm");

            using (FrmLogin login = new FrmLogin())
            {
                // Cancelling the login ends the program without opening the main form.
                if (login.ShowDialog() != DialogResult.OK)
                    return;
            }
            Application.Run(new FrmPrincipale());
        }
    }
}
