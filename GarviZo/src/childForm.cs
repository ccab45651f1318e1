namespace GarviZo;

using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DataEntityThier;

/// <summary>
/// Base for data-entry child windows. Each instance adds one to Program.childFormNumber on creation
/// and removes it when disposed.
/// </summary>
public class childForm : Form
{
    private Bitmap memoryImage;
    private string _modalita;
    private string _gridChoice;
    private Form? _openerForm;
    private bool _modale;
    private bool _warning;

    [DllImport("gdi32.dll")]
    public static extern long BitBlt(nint hdcDest, int nXDest, int nYDest, int nWidth,

        int nHeight, nint hdcSrc, int nXSrc, int nYSrc, int dwRop);

    // Stampa
    private PrintDocument printDoc = new();
    private PrintPreviewDialog printPrewDial = new();

    // Modalità di stampa
    public string Modalita
    {
        get
        {
            return _modalita;
        }
        set
        {
            _modalita = value;
        }
    }

    // Mantiene il filtro impostato
    public string GridChoice
    {
        get
        {
            return _gridChoice;
        }
        set
        {
            _gridChoice = value;
        }
    }

    // Form opener
    public Form? OpenerForm
    {
        get
        {
            return _openerForm;
        }
        set
        {
            _openerForm = value;
        }
    }

    // Modale
    public bool Modale
    {
        get
        {
            return _modale;
        }
        set
        {
            _modale = value;
        }
    }

    public bool Warning
    {
        get
        {
            return _warning;
        }
        set
        {
            _warning = value;
        }
    }


    public childForm()
        : base()
    {
        // Dispose decrements this on both exit paths, so the count matches open children only
        // while every child gets disposed.
        Program.childFormNumber++;

        // Setta il colore della form
        BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);

        // Disabilita il Max della form
        MaximizeBox = false;

        // Default
        _modalita = string.Empty;
        _openerForm = null;

        // Delegate per stampa
        printDoc.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);

        // Default
        _modale = false;
    }


    /// <summary>
    /// When Warning is set, the user must confirm leaving without the final save. Decrementing the
    /// counter, notifying the parent and base disposal happen only on Yes.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.Warning)
            {
                if (MessageBox.Show("Il salvataggio finale non è stato eseguito, conferma l'uscita", "Conferma", MessageBoxButtons.YesNo) ==
                    DialogResult.Yes)
                {
                    Program.childFormNumber--;

                    // Avvisa il parent
                    mdiForm? pad = (mdiForm)this.MdiParent;

                    // The parent must be an mdiForm, since the cast throws for any other form
                    // type. Null means the window is not hosted in an MDI parent.
                    if (pad != null)
                    {
                        // The host is told about the closing before the tree is re-enabled for
                        // modal children.
                        pad.chiusuraChildForm();

                        // Ripristina la visibilità del tree (se form modale)
                        if (this.Modale == true)
                            pad.enableTree();
                    }

                    base.Dispose(disposing);
                }
            }

            else
            {
                Program.childFormNumber--;

                // Avvisa il parent
                mdiForm? pad = (mdiForm)this.MdiParent;

                if (pad != null)
                {
                    pad.chiusuraChildForm();

                    // Ripristina la visibilità del tree (se form modale)
                    if (this.Modale == true)
                        pad.enableTree();
                }

                base.Dispose(disposing);
            }
        }
    }


    // Garantiamo che la management bar sia sempre visibile nella form
    protected override void OnActivated(System.EventArgs e)
    {
        // Pins the window to the top edge on every activation. Base OnActivated is not called, so
        // Activated event handlers on this form are not raised.
        this.Top = 0;
    }


    // Metodi di base

    /// <summary>
    /// Salvataggio di un record
    /// </summary>
    public virtual bool Salva()
    {
        // Default for screens that do not override. False tells the caller that nothing was saved.
        MessageBox.Show("MESSAGGIO DI DEBUG: Salvataggio non possibile, metodo 'Salva()' non implementato nella form visualizzata!", "Attenzione");
        return false;
    }


    public virtual bool Modifica(DataGridViewRow recordDaModificare)
    {
        MessageBox.Show("MESSAGGIO DI DEBUG: Salvataggio non possibile, metodo 'Modifica' non implementato nella form visualizzata!", "Attenzione");
        return false;
    }


    /// <summary>
    /// Eliminazione di un record
    /// </summary>
    public virtual bool Elimina()
    {
        MessageBox.Show("MESSAGGIO DI DEBUG: Metodo 'Elimina' non implementato nella form visualizzata!", "Attenzione");
        return false;
    }


    /// <summary>
    /// Export in Excel 
    /// </summary>
    public virtual void EsportaInExcel()
    {
    }


    /// <summary>
    /// Edit di un record
    /// </summary>
    public virtual bool Edit()
    {
        MessageBox.Show("MESSAGGIO DI DEBUG: Metodo 'Edit' non implementato nella form visualizzata!", "Attenzione");
        return false;
    }


    /// <summary>
    /// Search di un record
    /// </summary>
    public virtual bool Search()
    {
        // Unlike Salva, Elimina and Edit, this default returns false without showing any message.
        return false;
    }


    /// <summary>
    /// Copia le informazioni di un anagrafico in un'altro
    /// </summary>
    public virtual bool Copy()
    {
        return false;
    }


    /// <summary>
    /// Informazioni help
    /// </summary>
    public virtual void HelpTopic()
    {
    }


    /// <summary>
    /// Indice help all'argomento trattato
    /// </summary>
    public virtual void Link()
    {
    }


    /// <summary>
    /// Funzionalità di stampa form
    /// </summary>
    public virtual void Stampa()
    {
        // The capture must come before the preview, because PrintPage draws the bitmap stored at
        // this moment.
        try
        {
            // Cattura printscreen
            CaptureScreen();

            // Nome documento al spool di stampa
            printDoc.DocumentName = this.Text.ToUpper();

            // Collego i vari documenti di stampa alla finestra di preview stampa
            printPrewDial.Document = printDoc;

            // Default in landscape
            printPrewDial.Document.DefaultPageSettings.Landscape = true;

            // Visualizzo finestra di preview stampa
            printPrewDial.ShowDialog();
        }
        catch (Exception stpE)
        {
            // Errors from capture or preview are shown to the user, not rethrown.
            MessageBox.Show(stpE.Message, "Stampa", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }


    // Cattura video della schermo
    private void CaptureScreen()
    {
        var myGraphics = this.CreateGraphics();
        Size s = this.Size;
        // The bitmap takes the full window size, but only the client area is copied into it, so
        // the border strip stays empty.
        memoryImage = new Bitmap(s.Width, s.Height, myGraphics);
        Graphics memoryGraphics = Graphics.FromImage(memoryImage);
        nint dc1 = myGraphics.GetHdc();
        nint dc2 = memoryGraphics.GetHdc();
        BitBlt(dc2, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height, dc1, 0, 0, 13369376);
        // Both device contexts are released after the copy so the Graphics objects become usable
        // again.
        myGraphics.ReleaseHdc(dc1);
        memoryGraphics.ReleaseHdc(dc2);
    }


    // Eventi della stampa
    private void printDoc_PrintPage(object? sender, PrintPageEventArgs e)
    {
        // Disegno il valore attuale dell'oggetto
        e.Graphics!.DrawImage(memoryImage, 0, 0);
    }

    /// <summary>
    /// Imposta i bottoni sulle toolbar
    /// </summary>
    public virtual void setToolBarButtons()
    {
        System.Windows.Forms.MessageBox.Show("MESSAGGIO DI DEBUG: Metodo 'setToolBarButtons()' non implementato nella form visualizzata!", "Attenzione");
    }

    /// <summary>
    /// Empty hook; derived screens override it to start a new record.
    /// </summary>
    public virtual void NuovoRecord()
    {
    }
}
