/*
 * Reads a fixed-layout code string in the constructor and fills three public fields: a
 * four-character substring, a sex flag and a birth date. The date is built from a two-digit year,
 * a month letter and a two-digit day. Any of these digit positions may hold substitute letters,
 * which ToNumero turns back into digits before parsing.
 */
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
            // Takes characters at indexes 11 to 14, so input shorter than 15 characters throws
            // ArgumentOutOfRangeException here.
            belfiore = codiceFiscale.Substring(11, 4);
            Int16 cGiorno = 0;
            //Calcolo sesso e giorno

            if (ToNumero(codiceFiscale.Substring(9, 2)) < 40)
            {
                sesso = "M";
                cGiorno = ToNumero(codiceFiscale.Substring(9, 2));
            }

            else
            {
                sesso = "F";
                cGiorno = ToNumero(codiceFiscale.Substring(9, 2));
                cGiorno = (short)(cGiorno - 40);
            }

            //Calcolo il Mese
            Int16 cMese = 0;
            // Any letter not listed below leaves cMese at 0, which makes the DateTime constructor
            // throw.
            switch (codiceFiscale.Substring(8, 1))
            {
                case "A":
                    cMese = 1;
                    break;
                case "B":
                    cMese = 2;
                    break;
                case "C":
                    cMese = 3;
                    break;
                case "D":
                    cMese = 4;
                    break;
                case "E":
                    cMese = 5;
                    break;
                case "H":
                    cMese = 6;
                    break;
                case "L":
                    cMese = 7;
                    break;
                case "M":
                    cMese = 8;
                    break;
                case "P":
                    cMese = 9;
                    break;
                case "R":
                    cMese = 10;
                    break;
                case "S":
                    cMese = 11;
                    break;
                case "T":
                    cMese = 12;
                    break;
                default:

                    break;
            }
            //Calcolo L'anno

            Int16 CAnno = 0;
            CAnno = ToNumero(codiceFiscale.Substring(6,2));
            // Years up to and including the current two-digit year go to the 2000s; any later
            // value goes to the 1900s.
            if(CAnno <= Convert.ToInt16(DateTime.Now.ToString("yy")))
                CAnno = (short)(CAnno + 2000);
            else
                CAnno = (short)(CAnno + 1900);

            //Data di nascita
            datanascita = new DateTime(CAnno, cMese, cGiorno);
        }

        /// <summary>
        /// Replaces each character with its index in omocodia, so "M5" becomes "15". Other
        /// characters are kept, and a non-numeric result makes Convert.ToInt16 throw
        /// FormatException.
        /// </summary>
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
