/*
 * Builds a generaQuery giving the select list, source view, filter and ordering used to load a
 * grid.
 */
using System.Windows.Forms;
using System.Security.Cryptography;
using Ionic.Zip;
using DataAccessTier;

namespace DataEntityThier
{
    public partial class AnagraficaPersonaTiIscritti
    {
        UtilitiesSupport util = new UtilitiesSupport();
        Algorithms algol = new Algorithms();

        public generaQuery generaQueryGrid(string tabella)
        {
            generaQuery qr = new generaQuery();
            // A nonzero SePersonaFisica shows as SI and zero as NO, and DataNascita is passed
            // through a database function before display.
            qr.itemName = "IdAnagrafica, Cognome, Nome, DenominazioneAna As Denominazione, Case When SePersonaFisica <> 0 Then 'SI' Else 'NO' End As SePersonaFisica, CodiceFiscale, Sesso, Dbo.CNV_DATA_WORD(DataNascita) As DataNascita, ComuneNascita, ProvinciaNascita, BelfioreNascita";
            qr.tableName = "ViewAnagraficaPersonaTiIscritti";
            // 0 = 0 is always true, so no rows are filtered out.
            qr.whereCond = "0 = 0";
            qr.orderBy = "";
            return qr;
        }
    }
}
