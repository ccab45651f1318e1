/*
 * Holds the business rules and data helpers for a register of members and trainees: numbering and
 * checking registration numbers ("matricola"), deciding which legal positions allow an action,
 * date arithmetic, stamp duty and fee amounts, member lookups, and exports to Access or CSV.
 * Almost every method builds SQL text and passes it to DataInterface.returnData, then reads the
 * rows of the returned DataTable. Quoted values go through SqlEscape and numeric ones through
 * SqlInteger. The only shared mutable state is the three trainee fields set through write-only
 * properties. Only DeterminaPercentuale reads them, and it is reached only from
 * DeterminaDovutoiscrizionePraticante, so callers must set all three before asking for a trainee's
 * fee.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Cryptography;
using DataAccessTier;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;

namespace DataEntityThier
{
    /// <summary>
    /// Stateless apart from the trainee fields, so one instance can serve many unrelated calls as
    /// long as the fee calculation gets its properties set first.
    /// </summary>
    public class Algorithms
    {
        /// <summary>
        /// Every query in this class goes through this single DataInterface instance, which is
        /// created together with the Algorithms object.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Supplies the date conversions used here: DataNormal before Convert.ToDateTime,
        /// normalize(..., "datetime") before a date is put into SQL text, and isNumeric for the TXT
        /// import.
        /// </summary>
        private UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
    
        /// <summary>
        /// Read only in DeterminaPercentuale, to sum this trainee's valid suspension days.
        /// </summary>
        private int _idDatiPraticante;
        /// <summary>
        /// Start of the traineeship, passed as it is to DiffDateInMesi, which runs it through
        /// DataNormal.
        /// </summary>
        private string _dataInizioTirocinio;
        /// <summary>
        /// End of the traineeship. It is normalised, shortened by the suspended days and then
        /// compared with the start date.
        /// </summary>
        private string _dataFineTirocinio;
        
        /// <summary>
        /// Write-only: the value can be set from outside but is read only inside this class.
        /// </summary>
        public int IdDatiPraticante
        {
            set { _idDatiPraticante = value; }
        }
        
        public string DataInizioTirocinio
        {
            set { _dataInizioTirocinio = value; }
        }
        
        public string DataFineTirocinio
        {
            set { _dataFineTirocinio = value; }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal. A null input
        /// gives null back, and concatenating that null produces an empty literal.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Parses the text as a long with the invariant culture and writes it back out, so only an
        /// integer reaches the SQL text. Non-numeric input throws FormatException, values beyond
        /// the long range throw OverflowException, and null throws ArgumentNullException.
        /// </summary>
        private static string SqlInteger(string value)
        {
            return long.Parse(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
    
        /// <summary>
        /// Asks the stored procedure GeneraNuovaMatricola for the next number. The parameter names
        /// and the two values are each passed as one comma-joined string, in matching order. The
        /// first row's "matricola" column is returned, and 0 is returned when no row comes back.
        /// </summary>
        public Int32 GeneraMatricola(string tipoPosizione, string tabella)
        {
            DataTable dt = new DataTable();
            dt = _dataInterface.returnData("@POSIZIONE,@TIPO", "GeneraNuovaMatricola", tipoPosizione + "," + tabella, "STORED");
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    return Convert.ToInt32(row["matricola"].ToString());
                }
            }
            return 0;
        }
    
        /// <summary>
        /// Returns true when the number falls inside one of the two inclusive ranges stored for the
        /// position type. A range counts only when its lower bound is above 0. For example, with
        /// ranges 1000-1999 and 0-0, the number 1500 gives true, 2500 gives false, and the second
        /// range is never checked. Every returned row is tried, and the first match wins.
        /// </summary>
        public bool ValidaMatricola(string tipoPosizione, int matricola)
        {
            DataTable dt = new DataTable();
            dt = _dataInterface.returnData("*", "TipoPosGiuridiche", "TipoPosizioneGiuridica = '" + SqlEscape(tipoPosizione) + "'", "");
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // A lower bound of 0 switches this range off, so a range stored as 0-0 cannot
                    // accept the number 0.
                    if (Convert.ToInt32(row["IRangeMatricoleDa"].ToString()) > 0)
                    {
                        if (matricola >= Convert.ToInt32(row["IRangeMatricoleDa"].ToString()) & matricola <= Convert.ToInt32(row["IRangeMatricolea"].ToString()))
                            return true;
                    }
                    if (Convert.ToInt32(row["IIRangeMatricoleDa"].ToString()) > 0)
                    {
                         if (matricola >= Convert.ToInt32(row["IIRangeMatricoleDa"].ToString()) & matricola <= Convert.ToInt32(row["IIRangeMatricolea"].ToString()))
                             return true;
                    }
                }
            }
            // Reached when no row matches the position type or none of its ranges holds the
            // number.
            return false;
    
        }
    
        /// <summary>
        /// Tells whether a subject currently in position tipoPosizioneoriginale may undergo the
        /// action azione. The action is matched exactly and case-sensitively, while the position
        /// code is trimmed and upper-cased first. For example, ("  ap ", "iscrizioneregistro")
        /// gives true. An action not listed falls through to true. For a listed action, a null
        /// position throws NullReferenceException.
        /// </summary>
        public bool SePGCongruente(string tipoPosizioneoriginale, string azione)
        {
            switch (azione)
            {
                case "richiestaiscrizioneregistro":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "CP": return true;
                        default: return false;
                    }
                case "iscrizioneregistro":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "AP": return true;
                        default: return false;
                    }
                case "cancellazioneregistro":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "AP": return true;
                        case "BP": return true;
                        case "IP": return true;
                        default: return false;
                    }
                case "chiusuratirocinio":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "IP": return true;
                        default: return false;
                    }
                case "richiestaiscrizionealbo":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "BP": return true;
                        case "IA": return true;
                        case "CA": return true;
                        case "CS": return true;
                        case "AS": return true;
                        default: return false;
                    }
                case "richiestaiscrizionealbosocprof":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "SA": return true;
                        case "SC": return true;
                        default: return false;
                    }
                case "iscrizionealbo":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "AS": return true;
                        case "IA": return true;
                        default: return false;
                    }
                case "iscrizionealbosocprof":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "SA": return true;
                        default: return false;
                    }
                case "cancellazionealbo":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "AS": return true;
                        case "IX": return true;
                        case "ES": return true;
                        case "IS": return true;
                        default: return false;
                    }
                case "cancellazionealbosocprof":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "SX": return true;
                        case "SS": return true;
                        default: return false;
                    }
                case "sospensioneripresaalbo":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "IX": return true;
                        case "IS": return true;
                        default: return false;
                    }
                case "sospensioneripresaalbosocprof":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "SX": return true;
                        case "SS": return true;
                        default: return false;
                    }
                case "sospensionerevocapraticanti":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "IP": return true;
                        case "PS": return true;
                        default: return false;
                    }
                case "ripristinoiscrizionepraticante":
                    switch (tipoPosizioneoriginale.ToUpper().Trim())
                    {
                        case "CP": return true;
                        default: return false;
                    }
            }
            // Any action not named above places no limit on the position.
            return true;
        }
    
        /// <summary>
        /// Looks up the cadastral code for a municipality and province pair. Both inputs are
        /// trimmed and their quotes doubled. Only the first match is used, and the result is an
        /// empty string when nothing matches. A null argument throws before the query runs.
        /// </summary>
        public string RecuperaCodiceCatastale(string comune, string provincia)
        {
            DataTable dt = new DataTable();
            dt = _dataInterface.returnData("Catastale", "Belfiore", "Comune  = '" + comune.Trim().Replace("'", "''") + "'AND PROVINCIA = '" + provincia.Trim().Replace("'", "''") + "'", "");
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    return row["catastale"].ToString();
                }
            }
            return "";
        }
        
        /// <summary>
        /// Works on fixed-position date text: year in characters 0-3, month in 5-6 and day in 8-9,
        /// with any separators. Mode "a" subtracts the years only. Mode "m" counts calendar months
        /// with days ignored. Mode "g" gives whole days from data1 to data2, and "g-1" is the same
        /// minus one when the result is positive. Any other mode throws. Shorter strings throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int DiffDate(string data1, string data2, string tipoConfronto)
        {
            int i = 0;
            switch (tipoConfronto)
            {
                case "a":
                    // Only the year parts are compared, so a span from month 12 of one year to
                    // month 1 of the next still counts as 1.
                    i = Convert.ToInt32(data2.Substring(0, 4)) - Convert.ToInt32(data1.Substring(0, 4));
                    break;
                // Example with different years: data1 in month 11 of year Y and data2 in month 3
                // of year Y+2. The months left in the first year are a = 1 and the months into the
                // last year are b = 3. The whole years in between give f = 12*(2-1) = 12, for a
                // total of 16.
                case "m":
                    if (data1.Substring(0, 4) == data2.Substring(0, 4))
                    {
                        i = Convert.ToInt32(data2.Substring(5, 2)) - Convert.ToInt32(data1.Substring(5, 2));
                    }
                    else
                    {
                        int a = 12 - Convert.ToInt32(data1.Substring(5, 2));
                        int b = Convert.ToInt32(data2.Substring(5, 2));
                        int c = Convert.ToInt32(data1.Substring(0, 4));
                        int d = Convert.ToInt32(data2.Substring(0, 4));
                        int f = 12 * (d - c - 1);
                        i = a + f + b;
                    }
                    break;
                case "g":
                    // The DateTime constructor throws when the text holds an impossible day or
                    // month.
                    DateTime dataInizio = new DateTime(Convert.ToInt32(data1.Substring(0, 4)), Convert.ToInt32(data1.Substring(5, 2)), Convert.ToInt32(data1.Substring(8, 2)));
                    DateTime dataFine = new DateTime(Convert.ToInt32(data2.Substring(0, 4)), Convert.ToInt32(data2.Substring(5, 2)), Convert.ToInt32(data2.Substring(8, 2)));
                    i = dataFine.Subtract(dataInizio).Days;
                    break;
                case "g-1":
                    DateTime dataInizio1 = new DateTime(Convert.ToInt32(data1.Substring(0, 4)), Convert.ToInt32(data1.Substring(5, 2)), Convert.ToInt32(data1.Substring(8, 2)));
                    DateTime dataFine1 = new DateTime(Convert.ToInt32(data2.Substring(0, 4)), Convert.ToInt32(data2.Substring(5, 2)), Convert.ToInt32(data2.Substring(8, 2)));
                    TimeSpan span = dataFine1.Subtract(dataInizio1);
                    i = span.Days;
                    // A zero or negative difference is left as it is. Only positive spans lose one
                    // day.
                    if (i > 0)
                        i--;
                    break;
                default:
                    throw new Exception("Differenza tra date: tipo confronto non valido.");
            }
            
            return i;
        }
        
        /// <summary>
        /// Returns the months from data1 to data2 as a fraction. It starts from the difference of
        /// Month+12*Year and adds (day1 - day2) divided by giorniMese. Because giorniMese is date2
        /// minus one month after it, it is negative: 31 when date2 is 20 March. So for 10 January
        /// to 20 March: 2 + (10-20)/-31 ≈ 2.32.
        /// </summary>
        public double DiffDateInMesi(string data1, string data2)
        {
            DateTime date1 = Convert.ToDateTime(utilitiesSupport.DataNormal(data1));
            DateTime date2 = Convert.ToDateTime(utilitiesSupport.DataNormal(data2));
            int diffMesi = date2.Month + (date2.Year * 12) - (date1.Month + (date1.Year * 12));
            // The subtraction runs from date2 back from the following month, so the span is
            // negative and its size is the number of days between date2 and the same day one month
            // later.
            double giorniMese = (date2 - date2.AddMonths(1)).Days;
            // The day difference is an int divided by a double, so the division is done in
            // floating point and keeps the fraction.
            double diffPercentualePartziale = diffMesi+(date1.Day - date2.Day)/ giorniMese;
            return diffPercentualePartziale;
        }
        
        
        /// <summary>
        /// Before a member is cancelled or suspended, finds a trainee linked to that member whose
        /// link is active ('S' or '*') and whose position is 'IP'. The matricola of the first such
        /// trainee is returned, or an empty string when there is none. The member id must be an
        /// integer in text form, or SqlInteger throws.
        /// </summary>
        public string VerificaseCancellazioneSospensioneIscrittoPermessa(string mIdDatiIscritto)
        {
            DataTable dt = new DataTable();
            dt = _dataInterface.returnData("DatiPraticante.Matricola", "LinkPraticanteProf INNER JOIN DatiPraticante ON LinkPraticanteProf.IdDatiPraticante = DatiPraticante.IdDatiPraticante", "LinkPraticanteProf.IddatiIscritto = " + SqlInteger(mIdDatiIscritto) + " and SePratAttivo in ('S','*') and Upper(DatiPraticante.TipoPosizioneGiuridica) = 'IP'", "");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["Matricola"].ToString();
            }
            else
                return "";
        }
        
        /// <summary>
        /// Works out the stamp duty for a receipt. The payment form must apply duty in general, and
        /// for a legal subject its SeLegaleNoBollo flag must be "N". Then each TabellaBollo row in
        /// force on dataValuta whose Imponibile does not exceed the total can set the amount. Every
        /// matching row overwrites the previous one, so the last row returned wins. The result is 0
        /// when no rule applies.
        /// </summary>
        public decimal ImpostaBolloRicevuta(string formaPagamento, string dataValuta, string dataPagamento, decimal importoTotale, bool legale)
        {
            decimal impostaBollo = 0;
            // Rows[0] is read directly, so a payment form that is not in TipoFormePagamento throws
            // instead of returning 0.
            DataRow row = _dataInterface.returnData("SeBolloGenerico,dbo.CNV_DATA_NORMAL(SeBolloDataDal) as SeBolloDataDal,dbo.CNV_DATA_NORMAL(SeBollodataAl) as SeBollodataAl ,SeLegaleNoBollo", "TipoFormePagamento", "IdFormePagamento = '" + SqlEscape(formaPagamento) + "'", "").Rows[0];
            // Non-legal subjects always qualify. Legal ones qualify only when the form's
            // SeLegaleNoBollo is "N". The single & and | evaluate both sides, which is harmless
            // here because every operand is a plain comparison.
            if (row["SeBolloGenerico"].ToString() == "S" & (!legale | (legale & row["SeLegaleNoBollo"].ToString() == "N")))
            {
                // The decimal total is turned into text and any comma changed to a dot, so a value
                // written as 77,47 in a comma culture reaches SQL as 77.47.
                DataTable dtBollo = _dataInterface.returnData("*", "TabellaBollo", "DataDecorrenza <= '" + utilitiesSupport.normalize(dataValuta,"datetime") + "' and DataTermine >= '" + utilitiesSupport.normalize(dataValuta,"datetime") + "' and Imponibile <= " + importoTotale.ToString().Replace(",","."), "");
                foreach (DataRow rowBollo in dtBollo.Rows)
                {
                    // When the value date falls inside the form's own stamp window, the table
                    // amount is taken at once. Outside that window it is taken only when the value
                    // date is on or after the payment date.
                    if (Convert.ToDateTime(dataValuta) >= Convert.ToDateTime(row["SeBolloDataDal"].ToString()) & Convert.ToDateTime(dataValuta) <= Convert.ToDateTime(row["SeBollodataAl"].ToString()))
                    {
                        // Rounded to two decimals with halves going away from zero, so 2.005
                        // becomes 2.01.
                        impostaBollo = Math.Round(Convert.ToDecimal(rowBollo["ImportoBollo"].ToString()), 2, MidpointRounding.AwayFromZero);
                    }else
                    {
                        if (Convert.ToDateTime(dataValuta) >= Convert.ToDateTime(dataPagamento))
                        {
                            impostaBollo = Math.Round(Convert.ToDecimal(rowBollo["ImportoBollo"].ToString()), 2, MidpointRounding.AwayFromZero);
                        }
                    }
                }
            }
            return impostaBollo;
        }
    
        /// <summary>
        /// Returns the member fee for the given year from TabellaContributi, or 0 when that year
        /// has no row. The year must be integer text because it goes through SqlInteger.
        /// </summary>
        public decimal ImportoContributo(string annoCompetenza)
        {
            DataTable dt = _dataInterface.returnData("QuotaAssociativaIscritti", "TabellaContributi", "AnnoContributo = " + SqlInteger(annoCompetenza), "");
            if (dt.Rows.Count > 0)
                return Convert.ToDecimal(dt.Rows[0]["QuotaAssociativaIscritti"].ToString());
            else
                return 0;
        }
        
        /// <summary>
        /// Looks up one member by registration number and returns a six-item array in a fixed
        /// order: fiscal code, surname, first name, position type, matricola and IdDatiIscritto.
        /// Only the first row is used. The method returns null instead of an empty array when
        /// nothing matches, so callers must check for null before indexing.
        /// </summary>
        public String[] DatiIscrittoSingolo(string matricola)
        {
            DataTable dt = _dataInterface.returnData("matricola,CodiceFiscale, tipoPosizioneGiuridica, Cognome, Nome, IdDatiIscritto", "datiIscritto inner join Anagraficapersona on datiIscritto.IdAnagrafica = AnagraficaPersona.IdAnagrafica", "Matricola = " + SqlInteger(matricola), "");
            if (dt.Rows.Count > 0)
            {
                String[] sReturnValues = new String[6];
                sReturnValues[0] = dt.Rows[0]["CodiceFiscale"].ToString();
                sReturnValues[1] = dt.Rows[0]["Cognome"].ToString();
                sReturnValues[2] = dt.Rows[0]["Nome"].ToString();
                sReturnValues[3] = dt.Rows[0]["tipoPosizioneGiuridica"].ToString();
                sReturnValues[4] = dt.Rows[0]["matricola"].ToString();
                sReturnValues[5] = dt.Rows[0]["IdDatiIscritto"].ToString();
                return sReturnValues;
            }
            else
                return null;
        }
        
        /// <summary>
        /// Returns every member row that shares a fiscal code, with the birth date converted by the
        /// database function CNV_DATA_NORMAL. It gives null rather than an empty table when nothing
        /// matches.
        /// </summary>
        public DataTable DatiIscrittoMultiRecord(string codiceFiscale)
        {
            DataTable dt = _dataInterface.returnData("matricola, CodiceFiscale, tipoPosizioneGiuridica, Cognome, Nome, dbo.CNV_DATA_NORMAL(DataNascita) as DataNascita,IdDatiIscritto ", "datiIscritto inner join Anagraficapersona on datiIscritto.IdAnagrafica = AnagraficaPersona.IdAnagrafica", "CodiceFiscale = '" + SqlEscape(codiceFiscale) + "'", "");
            if (dt.Rows.Count > 0)
            {
                return dt;
            }
            else
                return null;
        }
    
        /// <summary>
        /// Fills a table in an Access copy on the user's desktop, named nomeFile_dataSistema.MDB
        /// with each '/' replaced by '_'. In the default mode the rows come from the database
        /// query. In "TXT" mode they come from a semicolon-separated text file with the same base
        /// name. A 32-bit process writes through the ACE OLE DB provider inside one transaction. A
        /// 64-bit process hands the job to ConsoleAppExportMDB.EXE. Any failure rolls the
        /// transaction back and is raised again with the message only.
        /// </summary>
        public bool EsportaAccess(string dataSistema, string pathFile, string nomeFile, string where, string orderBy, string tableNameOrig, string tableNameDest, string item, string _externConnectionString, string _pathExe, string _modalita, bool _addTable)
        {
            OleDbConnection cnn = null;
            OleDbTransaction tran = null;
            try
            {
                if (_modalita != "TXT")
                {
                    DataTable dt = _dataInterface.returnData(item, tableNameOrig, where, orderBy);
                    if (dt.Rows.Count > 0)
                    {
                        // When _addTable is true, the existing desktop copy is reused, so several
                        // tables can be exported into one file over successive calls. Otherwise
                        // the template is copied again and overwrites the earlier file.
                        if (!_addTable)
                            File.Copy(pathFile + "\\" + nomeFile + ".MDB ", Environment.GetEnvironmentVariable("userprofile").ToString() + "\\desktop" + "\\" + nomeFile + "_" + dataSistema.Replace("/", "_") + ".MDB", true);
                        string pathOutputFile = Environment.GetEnvironmentVariable("userprofile").ToString() + "\\desktop" + "\\" + nomeFile + "_" + dataSistema.Replace("/", "_") + ".MDB";
                        // Pointer size shows whether the process runs as 32-bit, the only case in
                        // which the ACE provider is loaded in-process here.
                        if (IntPtr.Size * 8 == 32)
                        {
                            string connetionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + pathOutputFile;
                            cnn = new OleDbConnection(connetionString);
                            cnn.Open();
                            tran = cnn.BeginTransaction();
                            string value = "";
                            // The target table is emptied inside the same transaction, so a later
                            // failure and rollback leaves its old rows in place.
                            OleDbCommand cmd = new OleDbCommand("delete * from " + tableNameDest, cnn, tran);
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            // Each source row becomes one INSERT with values in column order. The
                            // target table must therefore have the same columns in the same order.
                            foreach (DataRow row in dt.Rows)
                            {
                                value = "Insert into " + tableNameDest + " values (";
                                foreach (DataColumn column in row.Table.Columns)
                                {
                                    // DBNull becomes SQL null regardless of the column type.
                                    if (row[column.ColumnName].Equals(DBNull.Value))
                                        value += "null,";
                                    else
                                    {
                                        if (column.DataType == typeof(string))
                                        {
                                            // An empty string is written as a single space, not as
                                            // an empty literal.
                                            if (row[column.ColumnName].ToString() == string.Empty)
                                                value += "' ',";
                                            else
                                                value += "'" + row[column.ColumnName].ToString().Replace("'", "''") + "',";
                                        }
                                        if (column.DataType == typeof(int))
                                            value += row[column.ColumnName].ToString().Replace("'", "''") + ",";
                                        if (column.DataType == typeof(Int16))
                                            value += row[column.ColumnName].ToString().Replace("'", "''") + ",";
                                        if (column.DataType == typeof(long))
                                            value += ((long)row[column.ColumnName]).ToString(CultureInfo.InvariantCulture) + ",";
                                        if (column.DataType == typeof(decimal))
                                            value += ((decimal)row[column.ColumnName]).ToString(CultureInfo.InvariantCulture) + ",";
                                        // Dates go in Access #...# literal form, month first,
                                        // built with the invariant culture, so the local date
                                        // format does not change the SQL.
                                        if (column.DataType == typeof(DateTime))
                                            value += "#" + ((DateTime)row[column.ColumnName]).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#,";
                                        if (column.DataType == typeof(bool))
                                            value += ((bool)row[column.ColumnName] ? "True" : "False") + ",";
                                    }
                                }
                                // Drops the trailing comma left by the last value before the list
                                // is closed.
                                value = value.Substring(0, value.Length - 1);
                                value += ")";
                                cmd = new OleDbCommand(value, cnn, tran);
                                cmd.ExecuteNonQuery();
                                cmd.Dispose();
                            }
                            tran.Commit();
                        }
                        else
                        {
                            ProcessStartInfo info = new ProcessStartInfo();
                            // Arguments are passed quoted and in a fixed order: connection string,
                            // output file, column list, source table, filter, sort order and
                            // target table. The last argument is a quoted single space here and
                            // "TXT" in the text mode.
                            info.Arguments = "\"" + _externConnectionString + "\" \"" + pathOutputFile + "\" \"" + item + "\" \"" + tableNameOrig + "\" \"" + where + "\" \"" + orderBy + "\" \"" + tableNameDest + "\" \" \"";
                            info.FileName = _pathExe + "\\ConsoleAppExportMDB.EXE";
                            info.WindowStyle = ProcessWindowStyle.Normal;
                            info.CreateNoWindow = true;
                            using (Process process = Process.Start(info))
                            {
                                // Blocks until the helper exits, and a non-zero exit code is
                                // treated as a failed transfer.
                                process.WaitForExit();
                                int exitCode = process.ExitCode;
                                if (exitCode != 0)
                                    throw new Exception("E' stato riscontrato un errore nel trasferimento dei dati, fare riferimento al messaggio comparso nella finestra di console");
                            }
                        }

                    }
                    else
                        MessageBox.Show("Non ci sono dati da trasferire tabella (" + tableNameDest.Trim() + ")", "Trasferimento in ACCESS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    if (!_addTable)
                        File.Copy(pathFile + "\\" + nomeFile + ".MDB ", Environment.GetEnvironmentVariable("userprofile").ToString() + "\\desktop" + "\\" + nomeFile + "_" + dataSistema.Replace("/", "_") + ".MDB", true);
                    string pathOutputFile = Environment.GetEnvironmentVariable("userprofile").ToString() + "\\desktop" + "\\" + nomeFile + "_" + dataSistema.Replace("/", "_") + ".MDB";
                    if (IntPtr.Size * 8 == 32)
                    {
                        // The text input is expected on the desktop beside the MDB copy, with the
                        // same base name and a .TXT extension.
                        string filePath = Environment.GetEnvironmentVariable("userprofile").ToString() + "\\desktop" + "\\" + nomeFile + "_" + dataSistema.Replace("/", "_") + ".TXT";
                        string connetionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + pathOutputFile;
                        cnn = new OleDbConnection(connetionString);
                        cnn.Open();
                        tran = cnn.BeginTransaction();
                        OleDbCommand cmd;
                        string value = "";
                        cmd = new OleDbCommand("delete * from " + tableNameDest, cnn, tran);
                        cmd.ExecuteNonQuery();
                        cmd.Dispose();
                        using (StreamReader reader = new StreamReader(filePath))
                        {
                            string line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                value = "Insert into " + tableNameDest + " values (";
                                // Each line is split on ';' with no handling for quoted fields, so
                                // a value that contains a semicolon is split into more columns.
                                string[] recordLine = line.Split(';');
                                foreach (string valueColum in recordLine)
                                {
                                    if (valueColum.Equals(DBNull.Value))
                                        value += "null,";
                                    else
                                    {
                                        // A field counts as a number after any comma is changed to
                                        // a dot. Numbers go in unquoted with a dot as the decimal
                                        // mark, and everything else is quoted with its quotes
                                        // doubled.
                                        if (!utilitiesSupport.isNumeric(valueColum.Replace(",", ".")))
                                        {
                                            if (valueColum == string.Empty)
                                                value += "' ',";
                                            else
                                                value += "'" + valueColum.Replace("'", "''") + "',";
                                        }
                                        else
                                        {
                                            value += valueColum.Replace(",", ".") + ",";
                                        }
                                    }
                                }
                                // Same trimming of the trailing comma as in the database branch.
                                value = value.Substring(0, value.Length - 1);
                                value += ")";
                                cmd = new OleDbCommand(value, cnn, tran);
                                cmd.ExecuteNonQuery();
                                cmd.Dispose();
                            }
                        }
                        tran.Commit();
                    }
                    else
                    {
                        ProcessStartInfo info = new ProcessStartInfo();
                        // Same argument layout as the non-TXT branch, with "TXT" as the final
                        // argument so the helper reads the text file.
                        info.Arguments = "\"" + _externConnectionString + "\" \"" + pathOutputFile + "\" \"" + item + "\" \"" + tableNameOrig + "\" \"" + where + "\" \"" + orderBy + "\" \"" + tableNameDest + "\" \"" + "TXT" + "\"";
                        info.FileName = _pathExe + "\\ConsoleAppExportMDB.EXE";
                        info.WindowStyle = ProcessWindowStyle.Normal;
                        info.CreateNoWindow = true;
                        using (Process process = Process.Start(info))
                        {
                            process.WaitForExit();
                            int exitCode = process.ExitCode;
                            if (exitCode != 0)
                                throw new Exception("E' stato riscontrato un errore nel trasferimento dei dati, fare riferimento al messaggio comparso nella finestra di console");
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Undoes the table wipe and any inserts made before the failure. When the 64-bit
                // branch was taken there is no transaction, so nothing is rolled back.
                if (tran != null)
                    tran.Rollback();
                throw new Exception(ex.Message);
            }
            finally
            {
                // Runs on success and on failure. Commit has already happened on success, so
                // closing only frees the connection.
                if (cnn != null)
                    cnn.Close();
            }
        }
        
        /// <summary>
        /// Writes rows to the CSV file at nomeFile, using ';' as the separator, with an optional
        /// header. Rows come from dtValue (a copy, so the caller's table is untouched) or from a
        /// query when dtValue is null. When validaEmail is set, the listed columns are checked as
        /// e-mail addresses. Rows with any invalid address are also collected into an "ERRORI
        /// &lt;name&gt;" file on the desktop. The method returns true even when there was nothing
        /// to write.
        /// </summary>
        public bool EsportaCSV(string dataSistema, string pathFile, string nomeFile, string where, string orderBy, string tableNameOrig, string tableNameDest, string item, string _externConnectionString, string _pathExe, Boolean validaEmail, string nomeColonnedaValidare, Boolean intestaColonne, DataTable dtValue)
        {
            char divisioneCSV = ';';
            try
            {
                DataTable dt;
                int riga = 0;
                if (dtValue != null)
                    dt = dtValue.Copy();
                else
                    dt = _dataInterface.returnData(item, tableNameOrig, where, orderBy);
                Boolean errore = false;
                string datiErrati = "";
                string intestazioneDati = "";
                if (dt.Rows.Count > 0)
                {
                    // FileMode.Create overwrites an existing file at that path.
                    using (StreamWriter file = new StreamWriter(new FileStream(nomeFile, FileMode.Create, FileAccess.Write)))
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            string value = "";
                            foreach (DataColumn column in row.Table.Columns)
                            {
                                string value1 = "";
                                // A null or empty value leaves only the separator, so column
                                // positions stay aligned. Every value ends with ';', so each line
                                // also ends with one.
                                if (row[column.ColumnName].Equals(DBNull.Value))
                                    value1 += divisioneCSV;
                                else
                                {
                                    if (column.DataType == typeof(string))
                                    {
                                        if (row[column.ColumnName].ToString() == string.Empty)
                                            value1 += divisioneCSV;
                                        // un valore con il separatore (più indirizzi email) va tra virgolette
                                        else if (row[column.ColumnName].ToString().IndexOf(divisioneCSV) >= 0)
                                            value1 += "\"" + row[column.ColumnName].ToString().Trim().Replace("\"", "\"\"") + "\"" + divisioneCSV;
                                        else
                                            value1 += row[column.ColumnName].ToString().Trim() + divisioneCSV;
                                    }
                                    else
                                        value1 += row[column.ColumnName].ToString().Trim() + divisioneCSV;
                                }
                                // Column names are collected only while the first row is being
                                // written, and that header is reused for the error file.
                                if (riga == 0)
                                {
                                    intestazioneDati += column.ColumnName.Trim() + divisioneCSV;
                                }
                                // errore is reset at column 0, so it records whether any validated
                                // column in the current row failed. The row is judged as a whole.
                                if (validaEmail & nomeColonnedaValidare != "")
                                {
                                    if (column.Ordinal == 0)
                                        errore = false;
                                    // nomeColonnedaValidare is a ';'-separated list of column
                                    // names, matched without regard to case or surrounding spaces.
                                    foreach (string item1 in nomeColonnedaValidare.Split(';'))
                                    {
                                        if (item1.Trim().ToLower() == column.ColumnName.Trim().ToLower() & row[column.ColumnName].Equals(DBNull.Value) == false && row[column.ColumnName].ToString() != string.Empty && row[column.ColumnName].ToString().Trim() != "")
                                        {
                                            // A cell may hold several addresses separated by ';'.
                                            // Each one is trimmed and matched against the pattern,
                                            // case-insensitively.
                                            foreach (string item2 in row[column.ColumnName].ToString().Trim().Split(';'))
                                            {
                                                bool isEmalid = Regex.IsMatch(item2.Trim(),
                                                @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z",
                                                RegexOptions.IgnoreCase);

                                                if (!isEmalid)
                                                {
                                                    errore = true;
                                                }
                                            }
                                            if (errore)
                                            {
                                                // Whether the check passes or fails, the validated
                                                // column is written as only its first address,
                                                // without the quoting added above.
                                                value1 = row[column.ColumnName].ToString().Trim().Split(';')[0] + divisioneCSV;
                                            }
                                            else
                                                value1 = row[column.ColumnName].ToString().Trim().Split(';')[0] + divisioneCSV;
                                        }
                                    }
                                }
                                value = value + value1;
                            }
                            // The header is written just before the first data line and only when
                            // intestaColonne is set.
                            if (riga == 0 & intestaColonne & intestazioneDati != "")
                                file.WriteLine(intestazioneDati);
                            if (errore)
                                datiErrati = datiErrati + value + "\n";
                            file.WriteLine(value);
                            riga += 1;
                        }
                    }
                }
                else
                    MessageBox.Show("Non ci sono dati da trasferire tabella (" + tableNameDest.Trim() + ")", "Trasferimento in CSV", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (datiErrati != "")
                {
                    // The error file starts with the column names and then lists the failing rows
                    // in the same layout. It is written only when at least one row failed.
                    File.WriteAllText(Environment.GetEnvironmentVariable("userprofile").ToString() + "\\desktop" + "\\" + "ERRORI " + Path.GetFileName(nomeFile), intestazioneDati + "\n" + datiErrati);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        
        /// <summary>
        /// Tells whether a trainee has filed exactly the number of reports the traineeship
        /// requires. That number is the integer quotient of duration by report interval. For
        /// example, 18/6 requires exactly 3 rows and 20/6 also requires 3. A higher or lower count
        /// returns false, and an interval of 0 throws DivideByZeroException.
        /// </summary>
        public bool ControllaRelazioniChiusuraTirocinio(int durataPraticantato, int scadenzaRelazioni, int idDatiPraticante)
        {
            
            DataTable dt = _dataInterface.returnData("*", "RelazioniPraticanti", "IdDatiPraticante = " + idDatiPraticante.ToString(), "");
            if (!(dt.Rows.Count == Convert.ToInt32(durataPraticantato / scadenzaRelazioni)))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Starts from the full fee and applies every distinct percentage or fixed-amount rule
        /// valid on the request date for the trainee's dependency types. Type 'CS' counts only when
        /// its outcome is 'S' or 'D'. Any exemption then zeroes the amount and returns the
        /// exemption's description through SeEsonerato. SeEsonerato stays empty when there is no
        /// exemption.
        /// </summary>
        public double DeterminaDovutoiscrizionePraticante(int _matricola, double _quotaIscrizione, string _dataRichiesta, out string SeEsonerato)
        {
            SeEsonerato = "";
            DataTable _tabella;
            double _dovuto = _quotaIscrizione;

            //Determino la percentuale da calcolare
            _tabella = _dataInterface.returnData("Distinct TipoDipendenzaCumuliQuotaperPeriodo.PercentualeQuotaIscrizione, TipoDipendenzaCumuliQuotaperPeriodo.ImportoFissoQuotaIscrizione",
                                    "DatiPraticante Inner Join CumuliDipenPrat On DatiPraticante.IdDatiPraticante = CumuliDipenPrat.IdDatiPraticante" +
                                    " Inner Join TipoDipendenzaCumuli On TipoDipendenzaCumuli.CodiceDipendenza = CumuliDipenPrat.CodiceDipendenza" +
                                    " Inner Join TipoDipendenzaCumuliQuotaperPeriodo On TipoDipendenzaCumuli.CodiceDipendenza = TipoDipendenzaCumuliQuotaperPeriodo.CodiceDipendenza" +
                                    " And '" + utilitiesSupport.normalize(_dataRichiesta, "datetime") + "' Between TipoDipendenzaCumuliQuotaperPeriodo.DataDecorrenza" +
                                    " And TipoDipendenzaCumuliQuotaperPeriodo.DataTermine", "Matricola = " + _matricola + 
                                    " And CASE WHEN CumuliDipenPrat.CodiceDipendenza = 'CS' THEN CASE WHEN CumuliDipenPrat.EsitoPositivo in ('S','D') THEN 1 ELSE 0 END ELSE 1 END" +
                                    " <> 0", "");

            // Rules are applied in row order. A percentage multiplies the running amount, so 50%
            // and then 80% on 200 gives 100 and then 80. A fixed amount replaces whatever came
            // before.
            if (_tabella.Rows.Count > 0)
            {
                foreach (DataRow dataRow in _tabella.Rows)
                {
                    if (Convert.ToDouble(dataRow["ImportoFissoQuotaIscrizione"]) == 0)
                    {
                        double percentuale = Convert.ToDouble(dataRow["PercentualeQuotaIscrizione"]);
                        // A full 100% rule on or after the cutoff date is replaced by the
                        // traineeship-based percentage. That calculation needs IdDatiPraticante,
                        // DataInizioTirocinio and DataFineTirocinio already set on this instance.
                        if (percentuale == 100 && Convert.ToDateTime(utilitiesSupport.DataNormal(_dataRichiesta)) >= Convert.ToDateTime("01/01/2016"))
                        {
                            percentuale = DeterminaPercentuale();
                        }
                        // Rounded to two decimals, halves away from zero, after each percentage
                        // step.
                        _dovuto = Math.Round((_dovuto * percentuale) / 100, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        _dovuto = Convert.ToDouble(dataRow["ImportoFissoQuotaIscrizione"]);
                    }
                }
            }
            //Verifico se il soggetto è stato esonerato ed il caso annullo il dovuto
            DataTable dts = new DataTable();
            // Any exemption row for this matricola counts, regardless of the date. The description
            // is taken from the first row.
            dts = _dataInterface.returnData("dbo.TipoMotEsoneri.Descrizione", "EsoneriPraticanti inner join DatiPraticante on EsoneriPraticanti.IddatiPraticante = DatiPraticante.IddatiPraticante  INNER JOIN dbo.TipoMotEsoneri ON dbo.EsoneriPraticanti.IdMotivoEsonero = dbo.TipoMotEsoneri.IdMotivoEsonero", "Matricola = " + _matricola, "");
            if (dts.Rows.Count > 0)
            {
                _dovuto = 0;
                SeEsonerato = dts.Rows[0]["descrizione"].ToString();
            }
            return _dovuto;
        }

        /// <summary>
        /// Returns 50 when the traineeship, shortened by its valid suspension days, lasted six
        /// months or less, and 100 otherwise. For example, a span that works out to 5.8 months
        /// gives 50 and one of 6.1 gives 100. It relies on the three instance fields set through
        /// the properties.
        /// </summary>
        private double DeterminaPercentuale()
        {
            DataTable _dt = new DataTable();

            // IsNull(Sum(...), 0) makes the query return one row even when there are no
            // suspensions, so Rows[0] is always present.
            _dt = _dataInterface.returnData("IsNull(Sum(GiorniSosp), 0) As GiorniSosp", "SospensRipresePratic",
                "IdDatiPraticante = " + _idDatiPraticante + " And SeSospValida = 'S'", "");
            int giorniSospesi = Convert.ToInt32(_dt.Rows[0]["GiorniSosp"]);
            DateTime dataFinePratica = Convert.ToDateTime(utilitiesSupport.DataNormal(_dataFineTirocinio));
            dataFinePratica = dataFinePratica.Subtract(TimeSpan.FromDays(giorniSospesi));
            string strDataFinePratica;
            // Takes the first ten characters of the culture-dependent ToString output as the date
            // part, then normalises it again before the month comparison.
            strDataFinePratica = dataFinePratica.ToString().Substring(0, 10);
            strDataFinePratica = utilitiesSupport.normalize(strDataFinePratica, "datetime");
            double diffPercentualePartziale = DiffDateInMesi(_dataInizioTirocinio, strDataFinePratica);
            // Exactly six months, with no fractional part, still counts as short and gives the
            // half percentage.
            if (diffPercentualePartziale <= 6)
            {
                return 50;
            }
            else
            {
                return 100;
            }
        }
    }
}
