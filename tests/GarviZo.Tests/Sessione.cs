/*
 * Logs in through the real login form, then opens the main window, and supplies a timer that
 * dismisses the print dialog raised after a save. Apri calls Accedi inside a Messaggi scope, so
 * any message box shown during login is answered automatically. ChiudiStampe's timer keeps running
 * until the caller stops it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using GarviZo;

namespace GarviZo.Tests
{
    // Accesso come lo fa l'utente: FrmLogin con l'amministratore di GarviZoDati.sql, poi la
    // finestra principale
    public static class Sessione
    {
        public static FrmLogin Login(string utente, string password, object idEnte)
        {
            // Italian culture is set on the calling thread before the form is built, so the form
            // and its controls use Italian formats.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            FrmLogin login = new FrmLogin();
            login.Show();
            ((TextBox)login.Controls["utente"]).Text = utente;
            ((TextBox)login.Controls["password"]).Text = password;
            ((ComboBox)login.Controls["cboSedi"]).SelectedValue = idEnte;
            return login;
        }

        public static FrmPrincipale Apri(int idEnte = 1)
        {
            // The Messaggi scope ends before FrmPrincipale is created, so message boxes from the
            // main window are not recorded in it.
            using (FrmLogin login = Login("admin", "garvizo", idEnte))
            using (new Messaggi())
            {
                if (!login.Accedi())
                    throw new InvalidOperationException("accesso non riuscito");
            }
            FrmPrincipale principale = new FrmPrincipale();
            principale.Show();
            return principale;
        }

        // Dopo il salvataggio i form aprono (modale) la stampa del movimento: il timer la chiude
        // con Annulla, come farebbe l'utente
        public static Timer ChiudiStampe()
        {
            Timer stampa = new Timer { Interval = 50 };
            stampa.Tick += (s, e) =>
            {
                // Tick runs on the UI thread, so it fires while a modal dialog pumps messages. The
                // list is copied first because closing a form changes OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f is FrmDatiStampaMovimenti && f.Visible)
                        f.DialogResult = DialogResult.Cancel;
            };
            stampa.Start();
            return stampa;
        }
    }
}
