using System;

namespace DataEntityThier
{
    public class UnpackedCodFis
    {
        #region ignore
        public string belfiore;

        public DateTime datanascita;
        public string sesso;
        public UnpackedCodFis(string codiceFiscale)
        {
            belfiore = codiceFiscale.Substring(11, 4);
            Int16 cMese = 0;
            //Calcolo sesso e giorno

            if (ToNumero(codiceFiscale.Substring(9, 2)) < 40)
            {
                sesso = "M";
                cMese = ToNumero(codiceFiscale.Substring(9, 2));
            }

            else
            {
                sesso = "F";
                cMese = ToNumero(codiceFiscale.Substring(9, 2));
                cMese = (short)(cMese - 40);
            }

            //Calcolo il Mese
            Int16 cGiorno = 0;
            switch (codiceFiscale.Substring(8, 1))
            {
                case "A":
                    cGiorno = 1;
                    break;
                case "B":
                    cGiorno = 2;
                    break;
                case "C":
                    cGiorno = 3;
                    break;
                case "D":
                    cGiorno = 4;
                    break;
                case "E":
                    cGiorno = 5;
                    break;
                case "H":
                    cGiorno = 6;
                    break;
                case "L":
                    cGiorno = 7;
                    break;
                case "M":
                    cGiorno = 8;
                    break;
                case "P":
                    cGiorno = 9;
                    break;
                case "R":
                    cGiorno = 10;
                    break;
                case "S":
                    cGiorno = 11;
                    break;
                case "T":
                    cGiorno = 12;
                    break;
                default:

                    break;
            }
            //Calcolo L'anno

            Int16 CAnno = 0;
            CAnno = ToNumero(codiceFiscale.Substring(6,2));
            if(CAnno <= Convert.ToInt16(DateTime.Now.ToString("yy")))
                CAnno = (short)(CAnno + 2000);
            else
                CAnno = (short)(CAnno + 1900);

            //Data di nascita
            datanascita = new DateTime(CAnno, cGiorno, cMese);
        }

        private static Int16 ToNumero(string s)
        {
            const string omocodia = "LMNPQRSTUV";
            char[] c = s.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                int k = omocodia.IndexOf(c[i]);
                if (k >= 0)
                    c[i] = (char)('0' + k);
            }
            return Convert.ToInt16(new string(c));
        }
        #endregion
    }
}
