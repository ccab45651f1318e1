/*
 * Builds an Italian tax code from the person data held in the fields: three letters from the
 * surname, three from the first name, five characters for birth year, month and day with sex
 * folded into the day, then the Belfiore value as given, and finally a check letter. Callers set
 * the properties first and then read Codice_Fiscale. That getter runs ExtractChars twice, then
 * GetCharData, then CodFiscControl, all over one growing string. Nothing is cached, so every read
 * recomputes the code from the current field values.
 */
using System;

namespace DataEntityThier
{
    public class GeneraCodiceFiscale
    {
        private string m_strNome;
        private string m_strCognome;
        private bool m_bSesso;      // 1=M ,0=F
        private DateTime m_dtDataNasc;
        private string m_strComNasc;
        private string m_belfiore;

        /// <summary>
        /// Defaults to male and to the current moment as the birth date. Name, surname and Belfiore
        /// stay null, so reading Codice_Fiscale before the names are set throws.
        /// </summary>
        public GeneraCodiceFiscale()
        {
            m_strNome = null;
            m_strCognome = null;
            m_bSesso = true;
            m_dtDataNasc = DateTime.Now;
            m_strComNasc = null;
            m_belfiore = null;
        }

        public string Nome
        {
            get { return m_strNome; }
            set { m_strNome = value; }
        }

        public string Cognome
        {
            get { return m_strCognome; }
            set { m_strCognome = value; }
        }

        public string Comune_Nascita
        {
            get { return m_strComNasc; }
            set { m_strComNasc = value; }
        }

        /// <summary>
        /// True selects the plain day number in GetCharData; false adds 40 to the day.
        /// </summary>
        public bool Sesso
        {
            get { return m_bSesso; }
            set { m_bSesso = value; }
        }

        public DateTime Data_Nascita
        {
            get { return m_dtDataNasc; }
            set { m_dtDataNasc = value; }
        }

        /// <summary>
        /// Appended verbatim after the date part and before the check letter; a null value adds
        /// nothing to the string.
        /// </summary>
        public string Belfiore
        {
            get { return m_belfiore; }
            set { m_belfiore = value; }
        }

        /// <summary>
        /// Linear scan that returns true on the first character equal to cVal; ExtractChars uses it
        /// to test whether a character is a vowel.
        /// </summary>
        private Boolean FindString(string strVal, char cVal)
        {
            foreach (char cX in strVal)
            {
                if (cX == cVal)
                    return true;
            }
            return false;
        }

        //Partendo dal cognome/nome produce un prefisso di 3 caratteri
        private string ExtractChars(bool bCognome)
        {
            // Reads the name when bCognome is false and the surname otherwise, so a null field
            // throws here. Apostrophes and hyphens are removed and the listed accented vowels are
            // flattened, so that none of them is counted as a consonant.
            string strVal;
            if (bCognome == false)
                strVal = m_strNome.Replace("'","").ToUpper();
            else
                strVal = m_strCognome.Replace("'", "").ToUpper();
            strVal = strVal.Replace("-", "").Replace("À", "A").Replace("Á", "A").Replace("È", "E").Replace("É", "E").Replace("Ì", "I").Replace("Í", "I").Replace("Ò", "O").Replace("Ó", "O").Replace("Ù", "U").Replace("Ú", "U");

            string strRetVal = "";

            // Despite the name, this holds the vowels; any character not in it and not a space
            // counts as a consonant, including digits and accented consonants.
            string strCons = "AaEeIiOoUu";    // Non considera vocali e spazi
            int j = 0;
            int k = 0;
            // The first pass collects consonants in order. For example, the surname ROSSI gives R,
            // S, S and stops at three.
            for (int i = 0; i < strVal.Length; i++)
            {
                if (FindString(strCons, strVal[i]) == false && strVal[i] != ' ')
                {
                    strRetVal += strVal[i].ToString();
                    j++;
                }

                if (j >= 3)
                {
                    if (bCognome == true)
                        break;

                    // Name branch only: once three consonants exist, it looks for a fourth and, if
                    // one is found, keeps the first plus the last two, which are consonants 1, 3
                    // and 4. GIANFRANCO collects GNF, finds R, builds GNFR and keeps G plus FR,
                    // giving GFR. Setting i to the length also ends the outer loop.
                    for (int ii = i + 1; ii < strVal.Length; ii++)
                    {
                        if (FindString(strCons, strVal[ii]) == false && strVal[ii] != ' ')
                        {
                            strRetVal += strVal[ii].ToString();
                            string tm = strRetVal;
                            strRetVal = tm.Substring(0, 1);
                            strRetVal += tm.Substring(tm.Length - 2, 2);
                            i = strVal.Length;
                            break;
                        }
                    }
                }
            }
            // With fewer than three consonants, vowels are appended in order of appearance until
            // there are three letters. MARIO gives the consonants MR and then the vowel A, so MRA.
            if (j < 3)
            {
                for (int i = 0; i < strVal.Length; i++)
                {
                    if (FindString(strCons, strVal[i]) == true)
                    {
                        strRetVal += strVal[i].ToString();
                        k++;
                    }

                    if (j+k >= 3)
                        break;
                }
            }
            // If the result is still short, two letters are padded with X, so LI becomes LIX. Zero
            // or one letter is replaced by ***, whose characters CodFiscControl ignores.
            if (j+k < 3)
            {
                if (j+k == 0) strRetVal = "***";
                if (j+k == 1) strRetVal = "***";
                if (j+k == 2) strRetVal += "X";

            }
            return strRetVal;
        }

        private string GetCharData()
        {
            // Keeps the last two digits of the year, so 1985 gives 85. Substring(2, 2) throws for
            // a year with fewer than four digits.
            string strRetVal = m_dtDataNasc.Year.ToString();
            strRetVal = strRetVal.Substring(2, 2);
            // Each month maps to a fixed letter, for example 6 gives H.
            switch (m_dtDataNasc.Month)
            {
                case 1:
                    strRetVal += "A";
                    break;
                case 2:
                    strRetVal += "B";
                    break;
                case 3:
                    strRetVal += "C";
                    break;
                case 4:
                    strRetVal += "D";
                    break;
                case 5:
                    strRetVal += "E";
                    break;
                case 6:
                    strRetVal += "H";
                    break;
                case 7:
                    strRetVal += "L";
                    break;
                case 8:
                    strRetVal += "M";
                    break;
                case 9:
                    strRetVal += "P";
                    break;
                case 10:
                    strRetVal += "R";
                    break;
                case 11:
                    strRetVal += "S";
                    break;
                case 12:
                    strRetVal += "T";
                    break;
            }
            // For males the day is zero-padded to two digits, so 5 gives 05. For females it is the
            // day plus 40, so 5 gives 45, which always leaves two digits from 41 to 71.
            if (m_bSesso == true)
            {
                string str = m_dtDataNasc.Day.ToString();
                if (str.Length <= 1)
                {
                    strRetVal += "0";
                    strRetVal += str;
                }
                else
                    strRetVal += str;
            }
            else
                strRetVal += (m_dtDataNasc.Day + 40).ToString();

            return strRetVal;
        }

        internal char CodFiscControl(string strVal)
        {
            int iVal = 0;
            int[] dispari = new int[36] { 1, 0, 5, 7, 9, 13, 15, 17, 19, 21,
                                            1, 0, 5, 7, 9, 13, 15, 17, 19, 21,
                                            2, 4, 18, 20, 11, 3, 6, 8, 12,
                                            14, 16, 10, 22, 25, 24, 23 };

            strVal = strVal.ToUpper();
            // Positions count from 1. Even positions add a digit's value or a letter's alphabet
            // index, with A as 0. Odd positions add a dispari entry, indexed 0–9 for digits and
            // 10–35 for A–Z. Characters outside 0–9 and A–Z, such as *, add nothing.
            for (int i = 0; i < strVal.Length; i++)
            {
                if ((i + 1) % 2 == 0)
                {
                    if (Convert.ToInt32(strVal[i]) >= Convert.ToInt32('0') && Convert.ToInt32(strVal[i]) <= Convert.ToInt32('9'))
                        iVal += Convert.ToInt32(strVal[i]) - Convert.ToInt32('0');
                    else if (Convert.ToInt32(strVal[i]) >= Convert.ToInt32('A') && Convert.ToInt32(strVal[i]) <= Convert.ToInt32('Z'))
                        iVal += Convert.ToInt32(strVal[i]) - Convert.ToInt32('A');
                }
                else
                {
                    if (Convert.ToInt32(strVal[i]) >= Convert.ToInt32('0') && Convert.ToInt32(strVal[i]) <= Convert.ToInt32('9'))
                        iVal += dispari[Convert.ToInt32(strVal[i]) - Convert.ToInt32('0')];
                    else if (Convert.ToInt32(strVal[i]) >= Convert.ToInt32('A') && Convert.ToInt32(strVal[i]) <= Convert.ToInt32('Z'))
                        iVal += dispari[Convert.ToInt32(strVal[i]) - Convert.ToInt32('A') + 10];
                }
            }
            // The sum modulo 26 selects a letter counted from A, so a sum of 27 gives 1 and
            // therefore B.
            return Convert.ToChar(65 + iVal % 26);
        }

        //Produce il Codice Fiscale
        public string Codice_Fiscale
        {
            get
            {
                try
                {
                    // Order matters: each part is appended to the same string, and the check
                    // letter has to be computed over the complete prefix, including Belfiore.
                    string strRetVal = ExtractChars(true);  //Cognome
                    strRetVal += ExtractChars(false);       //Nome
                    strRetVal += GetCharData();             //Data
                    strRetVal += m_belfiore;                // Belfiore
                    strRetVal += CodFiscControl(strRetVal).ToString(); //Controllo
                    strRetVal = strRetVal.ToUpper();
                    return (strRetVal);
                }
                catch (Exception ex)
                {
                    // Any failure, such as a null name, null surname or short year, is rethrown as
                    // a plain Exception that carries only the original message.
                    throw (new System.Exception(ex.Message));
                }
            }
            // Assignments are ignored because the value is always derived from the other fields.
            set { }


            /* PARTE COGNOME
            Se il cognome possiede almeno tre consonanti i primi tre caratteri del codice fiscale
            corrispondono alle tre consonanti del cognome prese in ordine.
            Se il cognome possiede meno di tre consonanti,
            i primi due o soli caratteri del codice fiscale corrono alle prime due o alle prime
            consonanti del cognome e si completa il codice con la prima o le prime due vocali presenti
            nel cognome nell'ordine in cui lo sono.
             * 
            PARTE NOME          
            Se il nome possiede almeno quattro consonanti i primi tre caratteri del codice fiscale
            corrispondono alla prima, alla terzae alla quarta consonante del nome.
            Se non possiede almeno quattro consonanti si procede analogamente a quanto
            indicato per il cognome.
             */
        }
    }
}
