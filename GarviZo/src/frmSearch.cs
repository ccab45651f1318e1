using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataEntityThier;

namespace GarviZo
{
    /// <summary>
    /// Finestra di ricerca della griglia (frmGrid.Search): una casella per ogni campo offerto.
    /// Ad ogni modifica riporta i valori nella lista dei campi e solleva TextChanged con la lista,
    /// cosi' frmGrid ne ricava il filtro delle righe.
    /// </summary>
    public partial class frmSearch : Form
    {
        /// <summary>
        /// Nasconde Control.TextChanged: frmGrid vi aggancia un SearchContextChangedHandler.
        /// </summary>
        public new event SearchContextChangedHandler TextChanged;

        private List<field> _fields;
        private UtilitiesSupport util = new UtilitiesSupport();

        public frmSearch(List<field> fields)
        {
            InitializeComponent();

            _fields = fields;
            // i campi sono struct: il valore si rimette nella lista per indice
            for (int i = 0; i < _fields.Count; i++)
            {
                field item = _fields[i];
                if (item.Value == null)
                    item.Value = "";
                _fields[i] = item;
                CreaCampo(i, item);
            }
        }

        /// <summary>
        /// Etichetta e casella di un campo: le date hanno la maschera gg/mm/aaaa.
        /// </summary>
        private void CreaCampo(int indice, field item)
        {
            Label etichetta = new Label();
            etichetta.AutoSize = false;
            etichetta.Size = new System.Drawing.Size(170, 20);
            etichetta.Location = new System.Drawing.Point(10, 12 + indice * 28);
            etichetta.Text = item.FriendlyName;
            etichetta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            TextBoxBase casella;
            if (item.Type == typeof(DateTime))
                casella = new MaskedTextBox { Mask = "00/00/0000", ValidatingType = typeof(DateTime) };
            else
                casella = new TextBox();
            casella.Name = item.Field;
            casella.Tag = indice;
            casella.Size = new System.Drawing.Size(220, 20);
            casella.Location = new System.Drawing.Point(190, 12 + indice * 28);
            casella.Text = item.Value;
            casella.TextChanged += new EventHandler(casella_TextChanged);

            pnlCampi.Controls.Add(etichetta);
            pnlCampi.Controls.Add(casella);
        }

        private void casella_TextChanged(object sender, EventArgs e)
        {
            Control casella = (Control)sender;
            int indice = (int)casella.Tag;
            field item = _fields[indice];

            if (item.Type == typeof(DateTime))
            {
                // la data si filtra solo completa, o vuota per togliere la condizione
                string testo = casella.Text.Replace("/", "").Trim();
                if (testo.Length == 0)
                    item.Value = "";
                else if (util.IsDate(casella.Text, true))
                    item.Value = casella.Text;
                else
                    return;
            }
            else
                item.Value = casella.Text;

            _fields[indice] = item;
            if (TextChanged != null)
                TextChanged(_fields);
        }

        private void btnPulisci_Click(object sender, EventArgs e)
        {
            foreach (Control c in pnlCampi.Controls)
            {
                if (c is TextBoxBase)
                    c.Text = "";
            }
        }

        private void btnChiudi_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
