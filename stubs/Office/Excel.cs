// Sostituto di Microsoft.Office.Interop.Excel: Excel e' un programma ospite (COM) che qui non si
// puo' avere. Il sostituto legge la cartella di lavoro (.xls o .xlsx) con ExcelDataReader e
// risponde alle chiamate del programma: seleziona una cella e ne da' il contenuto come testo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform
    {
        xlWindows
    }

    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get; private set; }

        /// <summary>
        /// L'ultima cella selezionata con Range.Select.
        /// </summary>
        public Range ActiveCell { get; internal set; }

        public void Quit()
        {
            ActiveCell = null;
        }
    }

    public class Workbooks
    {
        private readonly Application _applicazione;

        internal Workbooks(Application applicazione)
        {
            _applicazione = applicazione;
        }

        /// <summary>
        /// Legge tutti i fogli del file. Le altre opzioni (formato, separatore, piattaforma...)
        /// non contano: ExcelDataReader riconosce da se' .xls e .xlsx.
        /// </summary>
        public Workbook Open(string nomeFile, object opzione1, object opzione2, object opzione3, object opzione4,
            object opzione5, object opzione6, object opzione7, object opzione8, object opzione9, object opzione10,
            object opzione11, object opzione12, object opzione13, object opzione14)
        {
            Workbook cartella = new Workbook();
            using (FileStream fs = File.OpenRead(nomeFile.Replace('\\', Path.DirectorySeparatorChar)))
            using (IExcelDataReader lettore = ExcelReaderFactory.CreateReader(fs))
            {
                do
                {
                    Worksheet foglio = new Worksheet(_applicazione);
                    while (lettore.Read())
                    {
                        object[] riga = new object[lettore.FieldCount];
                        for (int i = 0; i < riga.Length; i++)
                            riga[i] = lettore.GetValue(i);
                        foglio.Righe.Add(riga);
                    }
                    cartella.Worksheets.Fogli.Add(foglio);
                } while (lettore.NextResult());
            }
            return cartella;
        }
    }

    public class Workbook
    {
        internal Workbook()
        {
            Worksheets = new Sheets();
        }

        public Sheets Worksheets { get; private set; }
    }

    /// <summary>
    /// I fogli della cartella, numerati da 1.
    /// </summary>
    public class Sheets
    {
        internal readonly List<Worksheet> Fogli = new List<Worksheet>();

        public object this[object indice]
        {
            get { return Fogli[Convert.ToInt32(indice) - 1]; }
        }
    }

    public class Worksheet
    {
        internal Worksheet(Application applicazione)
        {
            Applicazione = applicazione;
            Righe = new List<object[]>();
            Range = new Intervalli(this);
        }

        internal Application Applicazione { get; private set; }
        internal List<object[]> Righe { get; private set; }

        /// <summary>
        /// Range["A2", "A2"]: l'intervallo dalla prima cella alla seconda.
        /// </summary>
        public Intervalli Range { get; private set; }
    }

    public class Intervalli
    {
        private readonly Worksheet _foglio;

        internal Intervalli(Worksheet foglio)
        {
            _foglio = foglio;
        }

        public Range this[object cella1, object cella2]
        {
            get { return new Range(_foglio, Convert.ToString(cella1)); }
        }
    }

    /// <summary>
    /// Intervallo di celle: qui conta solo la cella in alto a sinistra, l'unica che il programma
    /// legge.
    /// </summary>
    public class Range
    {
        private readonly Worksheet _foglio;
        private readonly int _riga;
        private readonly int _colonna;

        internal Range(Worksheet foglio, string cella)
        {
            _foglio = foglio;
            // "AB12": le lettere danno la colonna, le cifre la riga (da 1)
            int i = 0;
            while (i < cella.Length && char.IsLetter(cella[i]))
            {
                _colonna = _colonna * 26 + (char.ToUpperInvariant(cella[i]) - 'A' + 1);
                i++;
            }
            _colonna -= 1;
            _riga = int.Parse(cella.Substring(i), CultureInfo.InvariantCulture) - 1;
        }

        public object Select()
        {
            _foglio.Applicazione.ActiveCell = this;
            return true;
        }

        /// <summary>
        /// Contenuto della cella come testo, "" se vuota.
        /// </summary>
        public dynamic FormulaR1C1
        {
            get
            {
                if (_riga >= _foglio.Righe.Count || _colonna >= _foglio.Righe[_riga].Length)
                    return "";
                object valore = _foglio.Righe[_riga][_colonna];
                return valore == null ? "" : Convert.ToString(valore, CultureInfo.InvariantCulture);
            }
        }
    }
}
