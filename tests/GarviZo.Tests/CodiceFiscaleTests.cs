using System;
using DataEntityThier;
using Xunit;

namespace GarviZo.Tests
{
    public class CodiceFiscaleTests
    {
        [Fact]
        public void GeneraCodiceFiscale_DonnaConNomeDiQuattroConsonanti()
        {
            // Calcolato a mano: VERDI -> VRD; GIANFRANCA -> G,F,R (1a, 3a, 4a consonante);
            // 5 giugno 1975, femmina -> 75H45; Milano F205; controllo: somma 149 mod 26 = 19 -> T
            var cf = new GeneraCodiceFiscale
            {
                Cognome = "Verdi",
                Nome = "Gianfranca",
                Sesso = false,
                Data_Nascita = new DateTime(1975, 6, 5),
                Belfiore = "F205"
            };
            Assert.Equal("VRDGFR75H45F205T", cf.Codice_Fiscale);
        }
    }
}
