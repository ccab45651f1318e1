/*
 * Loads cadastral codes from two Excel workbooks, one for Italian municipalities and one for
 * foreign ones, into the BELFIORE table. Each file is first unzipped when its name holds ".zip",
 * and the result is read row by row through Excel automation. The method builds one XML document:
 * a first element that deletes every row of BELFIORE, then one insert element per sheet row whose
 * description column is filled. The finished document goes in one call to
 * DataInterface.ModifyTable. Excel processes that were not running before the method are ended
 * after the first workbook and again in the finally block.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Ionic.Zip;

namespace DataEntityThier
{
    public class AggiornaCodiciCatastali
    {
        private string fileItalia;

        public string FileItalia
        {
            get { return fileItalia; }
            set { fileItalia = value; }
        }
        private string fileEstero;

        public string FileEstero
        {
            get { return fileEstero; }
            set { fileEstero = value; }
        }

        /// <summary>
        /// Both names start as empty strings, so Decomprimi can call ToUpper on them even if the
        /// caller never sets them.
        /// </summary>
        public AggiornaCodiciCatastali()
        {
            fileItalia = "";
            FileEstero = "";
        }
        DataInterface _dataInterface = new DataInterface();

        private Guid _utente;

        public Guid Utente
        {
            get { return _utente; }
            set { _utente = value; }
        }
        /// <summary>
        /// Folder that holds both files; it is joined to each file name with a backslash for the
        /// unzip, the extraction and Workbooks.Open.
        /// </summary>
        private string path;

        public string Path
        {
            get { return path; }
            set { path = value; }
        }
        /// <summary>
        /// Returns true only when ModifyTable succeeds; any failure surfaces as a plain Exception
        /// that carries only the original message.
        /// </summary>
        public bool EseguiAggiornamento()
        {
            Excel.Application ExcelToImport;
            Excel.Workbook myBook;
            Excel.Worksheet DataSheet;

            int i = 2;
            int start = 0;
            string azione = "";
            string codice ="";
            string comune = "";
            string provincia = "";
            // Snapshot of the Excel process ids taken before any workbook is opened, so both
            // cleanup loops can tell the processes this method started from the ones it must leave
            // alone.
            System.Collections.Generic.List<int> excelPreesistenti = System.Diagnostics.Process.GetProcessesByName("Excel").Select(p => p.Id).ToList();
            try
            {
                // Unzipping must happen before the workbooks are opened, because it replaces the
                // stored names with the extracted .XLS names.
                fileItalia = Decomprimi(Path, fileItalia);
                fileEstero = Decomprimi(Path, fileEstero);
                ExcelToImport = new Excel.Application();
                myBook = ExcelToImport.Workbooks.Open(Path + @"\" + fileItalia, 0, false, 5, "", "", true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
                DataSheet = (Excel.Worksheet)myBook.Worksheets[1];
                // The delete element is table1 and comes first in the document, so the old rows
                // are removed before the inserts from both workbooks are applied.
                XDocument xml = new XDocument(
                          new XElement("row",
                                       new XElement("table1",
                                                    new XAttribute("name", "BELFIORE"),
                                                    new XAttribute("action", ""),
                                                    new XAttribute("value", "Delete from BELFIORE"))));
                XElement innerXML;
                innerXML = xml.Element("row");

                // Cells are read by selecting them and then reading ActiveCell, so the loop test
                // always checks whichever cell was selected last; reading begins at row 2.
                DataSheet.Range["A" + i, "A" + i].Select();

                // The loop stops at the first row whose column A is empty; rows with an empty
                // description are skipped but do not stop it.
                while (ExcelToImport.ActiveCell.FormulaR1C1 != "")
                {
                    DataSheet.Range["E" + i, "E" + i].Select();
                    azione = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                    DataSheet.Range["F" + i, "F" + i].Select();
                    comune = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                    DataSheet.Range["G" + i, "G" + i].Select();
                    provincia = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                    DataSheet.Range["H" + i, "H" + i].Select();
                    codice = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                    DataSheet.Range["I" + i, "I" + i].Select();
                    string descrizione = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                    if (descrizione.Trim() != "")
                    {
                        innerXML.Add(new XElement("table" + (1 + i).ToString(),
                                     new XAttribute("name", "BELFIORE"),
                                     new XAttribute("action", "insert"),
                                     new XAttribute("primarykeyname", "Catastale"),
                                     new XAttribute("primarykeytype", "string"),
                                     new XAttribute("auto", "none"),
                                     new XAttribute("values", "")));
                        // The new element is fetched back by its unique name so its itemvalue
                        // children can be attached to it.
                        XElement innerXML1 = xml.Element("row").Element("table" + (1 + i).ToString());
                        // The values written come from columns A, D and C. They replace the values
                        // read from columns F, G and H above.
                        DataSheet.Range["A" + i, "A" + i].Select();
                        codice = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                        DataSheet.Range["D" + i, "D" + i].Select();
                        // Gli apostrofi li raddoppia ModifyTable: raddoppiati qui finivano doppi in BELFIORE
                        comune = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                        DataSheet.Range["C" + i, "C" + i].Select();
                        provincia = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                        innerXML1.Add(new XElement("itemvalue",
                                       new XAttribute("itemname", "Catastale"),
                                       new XAttribute("value", codice),
                                       new XAttribute("type", "string")),
                               new XElement("itemvalue",
                                       new XAttribute("itemname", "Comune"),
                                       new XAttribute("value", comune),
                                       new XAttribute("type", "string")
                                   ), new XElement("itemvalue",
                                       new XAttribute("itemname", "Provincia"),
                                       new XAttribute("value", provincia),
                                       new XAttribute("type", "string")
                                   ));
                    }
                    // Keeps the last row index handled in the first workbook, so the second
                    // workbook's element names continue after it. Example: if the first workbook
                    // ends at row 10, its last element is table11, and the second workbook's row 2
                    // becomes table12.
                    start = i;
                    i = i + 1;
                    // Moves the selection to column A of the next row, which is the cell the while
                    // test reads.
                    DataSheet.Range["A" + i, "A" + i].Select();
                }
                // Quit comes before the COM references are released so the Excel instance is told
                // to close first.
                ExcelToImport.Quit();
                releaseObject(DataSheet);
                releaseObject(myBook);
                releaseObject(ExcelToImport);
                // Every process named Excel that was not already running before this method is
                // ended here.
                System.Diagnostics.Process[] excelProcs = System.Diagnostics.Process.GetProcessesByName("Excel");
                foreach (System.Diagnostics.Process process in excelProcs)
                {
                    if (excelPreesistenti.Contains(process.Id)) continue;
                    process.Kill(); // must be careful, sometimes this kills even needed processes
                    System.Threading.Thread.Sleep(200);
                }
                // The second workbook is read from row 2 again in a fresh Excel instance. Its loop
                // runs while column D, which holds the code, is not empty.
                i = 2;
                ExcelToImport = new Excel.Application();

                myBook = ExcelToImport.Workbooks.Open(Path + @"\" + fileEstero, 0, false, 5, "", "", true, Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
                DataSheet = (Excel.Worksheet)myBook.Worksheets[1];
                DataSheet.Range["D" + i, "D" + i].Select();

                while (ExcelToImport.ActiveCell.FormulaR1C1.ToString() != "")
                {
                    DataSheet.Range["F" + i, "F" + i].Select();
                    azione = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                    DataSheet.Range["G" + i, "G" + i].Select();
                    comune = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                    DataSheet.Range["H" + i, "H" + i].Select();
                    provincia = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                    DataSheet.Range["I" + i, "I" + i].Select();
                    string descrizione = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();

                    if (descrizione.Trim() != "")
                    {
                        // With start at 0, because the first sheet had no rows, names begin at
                        // table2. That still does not collide with the delete element table1.
                        innerXML.Add(new XElement("table" + (start + i).ToString(),
                                     new XAttribute("name", "BELFIORE"),
                                     new XAttribute("action", "insert"),
                                     new XAttribute("primarykeyname", "Catastale"),
                                     new XAttribute("primarykeytype", "string"),
                                     new XAttribute("auto", "none"),
                                     new XAttribute("values", "")));
                        XElement innerXML1 = xml.Element("row").Element("table" + (start + i).ToString());
                        // For foreign rows the key comes from column D and the name from column C.
                        DataSheet.Range["D" + i, "D" + i].Select();
                        codice = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                        DataSheet.Range["C" + i, "C" + i].Select();
                        comune = ExcelToImport.ActiveCell.FormulaR1C1.Trim().ToString();
                        // Every foreign entry gets the fixed province value "EE".
                        provincia = "EE";
                        innerXML1.Add(new XElement("itemvalue",
                                       new XAttribute("itemname", "Catastale"),
                                       new XAttribute("value", codice),
                                       new XAttribute("type", "string")),
                               new XElement("itemvalue",
                                       new XAttribute("itemname", "Comune"),
                                       new XAttribute("value", comune),
                                       new XAttribute("type", "string")
                                   ), new XElement("itemvalue",
                                       new XAttribute("itemname", "Provincia"),
                                       new XAttribute("value", provincia),
                                       new XAttribute("type", "string")
                                   ));
                    }
                    i = i + 1;
                    DataSheet.Range["D" + i, "D" + i].Select();
                }
                releaseObject(DataSheet);
                releaseObject(myBook);
                releaseObject(ExcelToImport);
                // The whole document, delete first and then all inserts, goes to ModifyTable in
                // one call. A false result is turned into an exception, so true is returned only
                // after a successful write.
                if (!_dataInterface.ModifyTable(xml, _utente, "BELFIORE", false))
                    throw new Exception("Riscontrato un errore nella fase di aggiornamento della tabella");
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                // This runs on both success and failure, so Excel processes started by this
                // method are ended even when reading or saving throws.
                System.Diagnostics.Process[] excelProcs = System.Diagnostics.Process.GetProcessesByName("Excel");
                foreach (System.Diagnostics.Process process in excelProcs)
                {
                    if (excelPreesistenti.Contains(process.Id)) continue;
                    process.Kill(); // must be careful, sometimes this kills even needed processes
                    System.Threading.Thread.Sleep(200);
                }
            }
        }
        /// <summary>
        /// Releases a COM reference when the object is one, then forces a garbage collection.
        /// </summary>
        private void releaseObject(Object obj)
        {
            // Il sostituto di Excel non e' un oggetto COM, e ReleaseComObject rifiuta cio' che non lo e'
            if (System.Runtime.InteropServices.Marshal.IsComObject(obj))
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
            obj = null;
            // Forcing a collection lets the runtime clean up COM wrappers still held by the
            // caller's variables, which helps Excel actually exit.
            GC.Collect();
        }
        /// <summary>
        /// Returns the name to open. Names without ".ZIP" in any letter case come back unchanged;
        /// otherwise the archive is unpacked and the .XLS name is returned.
        /// </summary>
        private string Decomprimi(string path, string fileName)
        {
            if (fileName.ToUpper().IndexOf(".ZIP") == -1) return fileName;

            // The archive is opened from the same folder the workbook will later be read from.
            using (ZipFile zip1 = ZipFile.Read(path + @"\" + fileName))
            {
                foreach (ZipEntry e in zip1)
                {
                    // Only the first entry is used. It is renamed to the archive name with .ZIP
                    // replaced by .XLS, and the archive is saved so the entry is extracted under
                    // that name. Example: "italia.zip" is extracted as "ITALIA.XLS".
                    e.FileName = fileName.ToUpper().Replace(".ZIP", ".XLS");
                    zip1.Save(path + @"\" + fileName);
                    // Extraction overwrites any earlier file with the same name in the folder.
                    e.Extract(path + @"\", ExtractExistingFileAction.OverwriteSilently);
                    break;
                }
            }
            // The name is uppercased as a whole, matching the entry name set above. It is returned
            // even if the archive had no entries.
            return fileName.ToUpper().Replace(".ZIP", ".XLS");
        }
    }
}
