/*
 * Keeps a text box's content as a currency amount. On gaining focus, an editable, enabled box has
 * its text replaced by the result of RoundEuroRetZeroIfInvalid. On losing focus, the text is
 * parsed and shown in Italian format with two decimals.
 */
namespace GarviZo;

using System;
using System.Windows.Forms;
using System.Globalization;
using DataEntityThier;

/// <summary>
/// Classe di utilità per la gestione nell'input dei valori monetari
/// </summary>
public class TextEditCurrency : TextBox
{
    // Manager di utilità generiche
    private UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

    public TextEditCurrency()
        : base()
    {
        this.ForeColor = System.Drawing.Color.Black;
        // Formatting happens on LostFocus: a parsed 1234.5 is shown as "1.234,50", and blank text
        // becomes "0,00".
        this.LostFocus += new EventHandler(TextEditCurrency_LostFocus);
        this.GotFocus += new EventHandler(TextEditCurrency_GotFocus);
    }

    private void TextEditCurrency_GotFocus(object sender, EventArgs e)
    {
        if (!((TextBox)sender).ReadOnly && ((TextBox)sender).Enabled)
        {
            ((TextBox)sender).Text = utilitiesSupport.RoundEuroRetZeroIfInvalid(((TextBox)sender).Text).ToString();
        }
    }

    private void TextEditCurrency_LostFocus(object? sender, EventArgs e)
    {
        try
        {
            if (sender is TextBox tb && !tb.ReadOnly && tb.Enabled)
            {
                // double.Parse uses the current culture, not it-IT. Unparsable text throws before
                // any assignment, so it reaches the error box below with the text left unchanged.
                if (tb.Text.Trim() != "")
                    tb.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", double.Parse(tb.Text));
                else
                    tb.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", double.Parse("0"));
            }
        }
        catch
        {
            MessageBox.Show("Campo errato", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
