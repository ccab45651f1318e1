/*
 * Prints a grid's visible rows and columns, through a print preview when a printer is installed or
 * otherwise into a PDF in a folder that stands in for the printer. Pagine holds the layout state:
 * a snapshot of columns and rows taken when it is built, plus a current row index and a page
 * counter. Ricomincia resets that state, and each Disegna call then fills one page and reports
 * whether rows remain. Both paths reset before drawing, then call Disegna until it returns false.
 * The folder path renders each page to a bitmap and places it as a full-page image in an
 * iTextSharp PDF.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GarviZo
{
    /// <summary>
    /// Stampa della griglia (frmGrid.Stampa): le colonne visibili nell'ordine mostrato, con le
    /// larghezze in proporzione a quelle della griglia, il titolo in testa ad ogni pagina e il
    /// numero di pagina in fondo. Con una stampante installata si apre l'anteprima di stampa;
    /// senza, la stampante e' una cartella (variabile GARVIZO_STAMPANTE o chiave CartellaStampante
    /// di appSettings, come per i report) e le pagine vi si scrivono in un PDF.
    /// </summary>
    public static class PrintDGV
    {
        public static void Print_DataGridView(DataGridView dgv, string title)
        {
            // Rows and columns are captured here, so changes made to the grid after this point are
            // not printed.
            Pagine pagine = new Pagine(dgv, title);

            if (PrinterSettings.InstalledPrinters.Count > 0)
            {
                using (PrintDocument documento = new PrintDocument())
                using (PrintPreviewDialog anteprima = new PrintPreviewDialog())
                {
                    documento.DocumentName = title;
                    documento.DefaultPageSettings.Landscape = pagine.Orizzontale;
                    // Preview and a later print from the preview dialog each run the document
                    // again, and without this reset the second run would start past the last row.
                    documento.BeginPrint += (s, e) => pagine.Ricomincia();
                    // Even a grid with no rows yields one page, with the title, the header row and
                    // the page number.
                    documento.PrintPage += (s, e) => e.HasMorePages = pagine.Disegna(e.Graphics, e.MarginBounds);
                    anteprima.Document = documento;
                    anteprima.WindowState = FormWindowState.Maximized;
                    anteprima.ShowDialog();
                }
                return;
            }

            string file = StampaSuCartella(pagine);
            MessageBox.Show("Stampa della griglia scritta in " + file, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Disegna le pagine A4 come immagini e le scrive in un PDF nella cartella che fa da
        /// stampante; restituisce il percorso del file.
        /// </summary>
        internal static string StampaSuCartella(Pagine pagine)
        {
            // The folder comes from the environment variable, then the appSettings key, then a
            // subfolder of the temp directory.
            string cartella = Environment.GetEnvironmentVariable("GARVIZO_STAMPANTE");
            if (string.IsNullOrEmpty(cartella))
                cartella = ConfigurationManager.AppSettings["CartellaStampante"];
            if (string.IsNullOrEmpty(cartella))
                cartella = Path.Combine(Path.GetTempPath(), "GarviZoStampante");
            // A folder written with backslashes still works where the directory separator is
            // different.
            cartella = cartella.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(cartella);

            // Characters that cannot appear in a file name become underscores, so the title
            // "Movimenti 1/2" gives "Movimenti 1_2"; an empty result falls back to "Griglia".
            string nome = new string(pagine.Titolo.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray()).Trim();
            string file = Path.Combine(cartella, (nome.Length == 0 ? "Griglia" : nome) + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmssfff") + ".pdf");

            // A4 in centesimi di pollice, margini di mezzo pollice; immagini a 150 punti per pollice
            const float dpi = 150f;
            // A4 is 8.27 by 11.69 inches, which is 827 by 1169 in hundredths; the sides are
            // swapped for landscape.
            Size foglio = pagine.Orizzontale ? new Size(1169, 827) : new Size(827, 1169);
            // 50 hundredths is the half-inch margin, so a portrait page gives a drawing area 727
            // wide and 1069 high.
            Rectangle area = new Rectangle(50, 50, foglio.Width - 100, foglio.Height - 100);
            iTextSharp.text.Rectangle formato = pagine.Orizzontale ? iTextSharp.text.PageSize.A4.Rotate() : iTextSharp.text.PageSize.A4;

            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                iTextSharp.text.Document pdf = new iTextSharp.text.Document(formato, 0, 0, 0, 0);
                iTextSharp.text.pdf.PdfWriter.GetInstance(pdf, fs);
                pdf.Open();
                pagine.Ricomincia();
                bool altre = true;
                while (altre)
                {
                    // At 150 dpi a portrait page is 827*150/100 = 1240 by 1753 pixels.
                    using (Bitmap immagine = new Bitmap((int)(foglio.Width * dpi / 100), (int)(foglio.Height * dpi / 100)))
                    using (Graphics g = Graphics.FromImage(immagine))
                    using (MemoryStream png = new MemoryStream())
                    {
                        g.Clear(Color.White);
                        // Scaling lets Disegna work in hundredths of an inch, the same units the
                        // printer path passes as MarginBounds.
                        g.ScaleTransform(dpi / 100, dpi / 100);
                        // The page is added even when this returns false, so the last page is not
                        // lost.
                        altre = pagine.Disegna(g, area);
                        immagine.Save(png, ImageFormat.Png);
                        iTextSharp.text.Image pagina = iTextSharp.text.Image.GetInstance(png.ToArray());
                        // The bitmap is fitted to the PDF page size in points, so it covers the
                        // whole page whatever its pixel size.
                        pagina.ScaleToFit(formato.Width, formato.Height);
                        pagina.SetAbsolutePosition(0, 0);
                        pdf.NewPage();
                        pdf.Add(pagina);
                    }
                }
                pdf.Close();
            }
            return file;
        }

        /// <summary>
        /// Impaginazione della griglia: ogni chiamata a Disegna riempie una pagina e dice se ne
        /// restano altre.
        /// </summary>
        internal class Pagine
        {
            private readonly List<DataGridViewColumn> _colonne;
            private readonly List<DataGridViewRow> _righe;
            private readonly Font _fontTitolo = new Font("Arial", 12, FontStyle.Bold);
            private readonly Font _fontIntestazione = new Font("Arial", 8, FontStyle.Bold);
            private readonly Font _fontCella = new Font("Arial", 8);
            /// <summary>
            /// No wrapping plus ellipsis trimming keeps each cell to one line, and text that is too
            /// long ends in an ellipsis.
            /// </summary>
            private readonly StringFormat _formato = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center };
            private int _rigaCorrente;
            private int _pagina;

            public readonly string Titolo;
            public int NumeroPagine { get { return _pagina; } }
            // larghezza della griglia in punti dello schermo: oltre la pagina verticale si gira
            public bool Orizzontale { get { return _colonne.Sum(c => c.Width) > 800; } }

            public Pagine(DataGridView dgv, string titolo)
            {
                Titolo = titolo ?? "";
                // Sorting by DisplayIndex follows the column order the user sees after dragging
                // columns around.
                _colonne = dgv.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
                // The empty new-row placeholder at the bottom of an editable grid is left out.
                _righe = dgv.Rows.Cast<DataGridViewRow>().Where(r => r.Visible && !r.IsNewRow).ToList();
            }

            public void Ricomincia()
            {
                _rigaCorrente = 0;
                _pagina = 0;
            }

            public bool Disegna(Graphics g, Rectangle area)
            {
                // The floor of 1 avoids dividing by zero when no column is visible.
                float larghezzaTotale = Math.Max(1, _colonne.Sum(c => c.Width));
                float altezzaRiga = _fontCella.GetHeight(g) + 4;
                float y = area.Top;
                _pagina++;

                g.DrawString(Titolo, _fontTitolo, Brushes.Black, area.Left, y);
                y += _fontTitolo.GetHeight(g) + 8;

                // intestazione delle colonne
                float x = area.Left;
                foreach (DataGridViewColumn c in _colonne)
                {
                    // Widths keep the grid's proportions: on a 727-wide area, columns of 100 and
                    // 300 become 181.75 and 545.25.
                    float w = area.Width * c.Width / larghezzaTotale;
                    RectangleF cella = new RectangleF(x, y, w, altezzaRiga);
                    g.FillRectangle(Brushes.LightGray, cella);
                    g.DrawRectangle(Pens.Black, cella.X, cella.Y, cella.Width, cella.Height);
                    g.DrawString(c.HeaderText, _fontIntestazione, Brushes.Black, cella, _formato);
                    x += w;
                }
                y += altezzaRiga;

                // righe finche' c'e' spazio, lasciando il posto al numero di pagina
                while (_rigaCorrente < _righe.Count && y + altezzaRiga <= area.Bottom - altezzaRiga)
                {
                    DataGridViewRow riga = _righe[_rigaCorrente];
                    x = area.Left;
                    foreach (DataGridViewColumn c in _colonne)
                    {
                        float w = area.Width * c.Width / larghezzaTotale;
                        RectangleF cella = new RectangleF(x, y, w, altezzaRiga);
                        g.DrawRectangle(Pens.Gray, cella.X, cella.Y, cella.Width, cella.Height);
                        // Index is the column's position in the grid's collection, not its display
                        // position, so it picks the right cell after reordering.
                        object valore = riga.Cells[c.Index].FormattedValue;
                        g.DrawString(valore == null ? "" : valore.ToString(), _fontCella, Brushes.Black, cella, _formato);
                        x += w;
                    }
                    y += altezzaRiga;
                    _rigaCorrente++;
                }

                g.DrawString("Pagina " + _pagina.ToString(), _fontCella, Brushes.Black, area.Left, area.Bottom - altezzaRiga);
                // Because _rigaCorrente carries over between calls, the next page starts at the
                // first row that did not fit.
                return _rigaCorrente < _righe.Count;
            }
        }
    }
}
