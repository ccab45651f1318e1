using System;
using System.Windows.Forms;
using DataEntityThier;
using Xunit;

namespace GarviZo.Tests
{
    public class AvvioTests
    {
        [Fact]
        public void Login_AmministratoreImpostaLaSessione()
        {
            using (var messaggi = new Messaggi())
            using (FrmLogin login = Sessione.Login("admin", "garvizo", 1))
            {
                Assert.True(login.Accedi());
                Assert.Equal("administrator", Program.userRoles);
                Assert.Equal("1", Program.idEnteAccessoLogIn);
                Assert.Equal(DateTime.Today.Year, Program.annoAccesso);
                Assert.Equal(DateTime.Today.Month, Program.meseAperto);
                Assert.False(Program.seAnnoSolaLettura);
                Assert.False(GlobalEnvironment.SeAnnoSolaLettura);
                Assert.Equal("1", GlobalEnvironment.IdEnteSelezionato);
                Assert.NotEqual(Guid.Empty, Program.idutente);
            }
        }

        [Fact]
        public void Login_RifiutaPasswordErrataEDataChiusa()
        {
            using (var messaggi = new Messaggi())
            using (FrmLogin login = Sessione.Login("admin", "sbagliata", 1))
            {
                Assert.False(login.Accedi());
                Assert.Contains("password errati", messaggi.Ultimo);

                // un anno senza esercizio contabile non si apre
                ((TextBox)login.Controls["password"]).Text = "garvizo";
                ((MaskedTextBox)login.Controls["dataAccesso"]).Text = "01/01/1990";
                Assert.False(login.Accedi());
                Assert.Contains("1990 non disponibile", messaggi.Ultimo);
            }
        }
    }
}
