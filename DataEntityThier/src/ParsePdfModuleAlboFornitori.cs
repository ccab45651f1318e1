using System;
using System.Collections.Generic;
using System.Linq;
using iTextSharp.text.pdf;

namespace DataEntityThier
{
    /// <summary>
    /// Reads the form fields of a filled supplier-registry request (PDF with AcroForm) into
    /// key/value pairs: the key is the field name (ragionesociale, partitaiva, catmerceo1…), the
    /// value its text. Pairs are in field-name order, so catmerceo9 follows the other catmerceo
    /// fields as FrmImportazioneAlboFornitoriPDF expects. An unticked check box gives "".
    /// A PDF without form fields gives no pairs.
    /// </summary>
    public class ParsePdfModuleAlboFornitori
    {
        private List<MyCollection> _pdfKeyValue = new List<MyCollection>();

        public List<MyCollection> PdfKeyValue
        {
            get { return _pdfKeyValue; }
        }

        public ParsePdfModuleAlboFornitori(string file)
        {
            PdfReader reader = null;
            try
            {
                reader = new PdfReader(file);
                AcroFields campi = reader.AcroFields;
                foreach (string nome in campi.Fields.Keys.OrderBy(k => k, StringComparer.OrdinalIgnoreCase))
                {
                    string valore = campi.GetField(nome) ?? "";
                    if (campi.GetFieldType(nome) == AcroFields.FIELD_TYPE_CHECKBOX && valore == "Off")
                        valore = "";
                    _pdfKeyValue.Add(new MyCollection(nome, valore));
                }
            }
            catch (Exception err)
            {
                throw new Exception("Lettura del modello PDF non riuscita: " + err.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }
    }
}
