/*
 * Drives a Word instance through COM interop. The constructor starts Word with the requested
 * visibility, and closeWord quits Word and waits for its process to end. CreateMailMerge writes a
 * semicolon-separated text file from a query result to serve as mail-merge data, without touching
 * Word itself. The Word application and document are held in fields that callers reach through
 * properties.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using Column = Microsoft.Office.Interop.Word.Column;

namespace DataEntityThier
{
    public class WordClass
    {
        DataInterface _dataInterface = new DataInterface();
        UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

        #region Attributi

        Microsoft.Office.Interop.Word.Application _wordOBJ;//apertura word
        Microsoft.Office.Interop.Word.Document _document;//documento dove impostare i valori da riempire
        DateTime _dataSistemaAccesso;
        int _durataPraticantato;
        #endregion Attributi

        #region Proprietà

        public Microsoft.Office.Interop.Word.Application WordObj
        {
            get { return _wordOBJ; }
            set { _wordOBJ = value; }
        }

        public Microsoft.Office.Interop.Word.Document Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public DateTime DataSistemaAccesso
        {
            get { return _dataSistemaAccesso; }
            set { _dataSistemaAccesso = value; }
        }

        public int DurataPraticantato
        {
            get { return _durataPraticantato; }
            set { _durataPraticantato = value; }
        }

        #endregion Proprietà

        #region Costruttore

        public WordClass(bool visible)
        {
            _wordOBJ = new Microsoft.Office.Interop.Word.Application();
            _wordOBJ.Visible = visible;
        }

        #endregion Costruttore

        /// <summary>
        /// After Quit, polls the process list until no process named WINWORD remains, so it waits
        /// on every Word instance on the machine, not only the one this object started. Any failure
        /// is rethrown as a new Exception carrying the original message.
        /// </summary>
        public void closeWord()
        {
            try
            {
                Process[] p;
                ((_Application)_wordOBJ).Quit();
                do
                {
                    p = Process.GetProcessesByName("WINWORD");
                    if (p.Length == 0)
                    {
                        break;
                    }
                } while (p.Length != 0);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// aliasItem, table, where and orderBY go straight to returnData as the column list,
        /// source, filter and ordering. File.CreateText creates pathTxt or overwrites it if it
        /// exists.
        /// </summary>
        public void CreateMailMerge(string where, string table, string pathTxt, string aliasItem, string orderBY)
        {
            try
            {
                DataTable dt = _dataInterface.returnData(aliasItem, table, where, orderBY);
                string riga = "";
                StreamWriter sw = null;
                //Genero il file contenente i dati da riportare nel docx/dotx
                sw = File.CreateText(pathTxt);
                // The header line is the trimmed column names, each followed by a semicolon. For
                // example, columns Nome and Citta give "Nome;Citta;" followed by CRLF.
                foreach (DataColumn dc in dt.Columns)
                {
                    riga += dc.ColumnName.Trim() + ";";
                }
                sw.Write(riga + "\r\n");
                riga = "";
                // With no rows, a single placeholder line with one <valore> per column is written,
                // so the data file still has one record matching the header.
                if (dt.Rows.Count == 0)
                {
                    foreach (DataColumn dc in dt.Columns)
                    {
                        riga += "<valore>;";
                    }
                    sw.Write(riga + "\r\n");
                }
                else
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        riga = "";
                        foreach (DataColumn dc in dr.Table.Columns)
                        {
                            // Semicolons, CR and LF inside values become spaces, so each value
                            // stays in its own field and each row stays on its own line.
                            riga += dr[dc].ToString().Trim().Replace(";", " ").Replace("\r", " ").Replace("\n", " ") + ";";
                        }
                        sw.Write(riga + "\r\n");
                    }
                }
                sw.Close();
            }
            catch (IOException iex)
            {
                throw new Exception(iex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

    }
}
