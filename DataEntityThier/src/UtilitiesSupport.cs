using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DataEntityThier
{
    // Funzioni di supporto comuni alle classi entita' e ai form: normalizzazione dei valori per
    // i comandi SQL/XML, arrotondamenti in euro, controlli su date, numeri e codice fiscale
    public class UtilitiesSupport
    {
        public UtilitiesSupport()
        {
        }

        // Trasforma il valore di un campo nel testo che va nel comando SQL o nell'attributo value
        // di un itemvalue per DataInterface.ModifyTable (che racchiude tra apici solo i tipi string/guid)
        public string normalize(string valore, string tipo)
        {
            string v = (valore ?? "").Trim();
            switch (tipo)
            {
                case "string":
                    // gli apici li aggiunge (e raddoppia) ModifyTable
                    return valore ?? "";
                case "stringID":
                    if (v == "") return "null";
                    return "'" + v.Replace("'", "''") + "'";
                case "int32":
                    if (v == "") return "0";
                    return Convert.ToInt64(decimal.Parse(v, NumberStyles.Number, CultureInfo.CurrentCulture)).ToString(CultureInfo.InvariantCulture);
                case "int32ID":
                    if (v == "") return "null";
                    return Convert.ToInt64(decimal.Parse(v, NumberStyles.Number, CultureInfo.CurrentCulture)).ToString(CultureInfo.InvariantCulture);
                case "float":
                    if (v == "") return "0";
                    return decimal.Parse(v, NumberStyles.Number, CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture);
                case "bit":
                    return (v == "1" || v.ToLower() == "true" || v.ToUpper() == "S") ? "1" : "0";
                case "date":
                    return dataDaTesto(v).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case "datetime":
                    return dataDaTesto(v).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                case "datenull":
                    if (v.Replace("/", "").Trim() == "") return "null";
                    return "'" + dataDaTesto(v).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'";
                case "datetimenull":
                    if (v.Replace("/", "").Trim() == "") return "null";
                    return "'" + dataDaTesto(v).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "'";
                default:
                    return valore ?? "";
            }
        }

        // Il valore di un campo col suo tipo, per i parametri dei comandi SQL (@nome): gli stessi
        // tipi di normalize; "null" di normalize diventa null
        public object valoreParametro(string valore, string tipo)
        {
            string v = normalize(valore, tipo);
            switch (tipo)
            {
                case "stringID":
                    return v == "null" ? null : v.Substring(1, v.Length - 2).Replace("''", "'");
                case "int32":
                case "int32ID":
                    return v == "null" ? (object)null : Convert.ToInt32(v, CultureInfo.InvariantCulture);
                case "float":
                    return decimal.Parse(v, CultureInfo.InvariantCulture);
                case "bit":
                    return v == "1";
                case "date":
                case "datetime":
                    return dataDaTesto(v);
                case "datenull":
                case "datetimenull":
                    return v == "null" ? (object)null : dataDaTesto(v.Trim('\''));
                default:
                    return v;
            }
        }

        // Parametro di un elemento table per ModifyTable: nome (@nome), tipo .NET e valore
        public XElement Parametro(string nome, object valore)
        {
            XElement p = new XElement("param", new XAttribute("name", nome));
            if (valore != null && valore != DBNull.Value)
                p.Add(new XAttribute("type", valore.GetType().Name), new XAttribute("value", valore));
            return p;
        }

        // Colonna di un insert/update di ModifyTable: l'itemvalue vale @nome, il valore va nel parametro
        public XElement[] Colonna(string nome, object valore)
        {
            return new XElement[] { new XElement("itemvalue", new XAttribute("itemname", nome), new XAttribute("value", "@" + nome), new XAttribute("type", "param")), Parametro("@" + nome, valore) };
        }

        // L'esercizio dato e l'ente della sessione nei parametri @Esercizio e @IdEnte
        public Dictionary<string, object> ParametriEsercizioEnte(int esercizio)
        {
            return new Dictionary<string, object> { { "@Esercizio", esercizio }, { "@IdEnte", valoreParametro(GlobalEnvironment.IdEnteSelezionato, "int32ID") } };
        }

        // Elemento table<numero> di ModifyTable con un comando SQL e i suoi parametri
        public XElement Comando(int numero, string tabella, string sql, params object[] parametri)
        {
            return new XElement("table" + numero, new XAttribute("name", tabella), new XAttribute("action", ""), new XAttribute("value", sql), parametri);
        }

        // Legge una data scritta all'italiana (gg/mm/aaaa, anche con l'ora), nella forma
        // gg/mm/aaaa senza separatori o gia' normalizzata (aaaa-mm-gg)
        private DateTime dataDaTesto(string valore)
        {
            DateTime data;
            string v = valore.Trim();
            if (Regex.IsMatch(v, @"^\d{8}$"))
                return DateTime.ParseExact(v, "ddMMyyyy", CultureInfo.InvariantCulture);
            if (Regex.IsMatch(v, @"^\d{4}-\d{2}-\d{2}") && DateTime.TryParse(v, CultureInfo.InvariantCulture, DateTimeStyles.None, out data))
                return data;
            return DateTime.Parse(v, CultureInfo.CurrentCulture);
        }

        // Copia nella Hashtable i valori dei controlli del form (anche quelli dentro GroupBox e
        // Panel) con il nome del controllo come chiave; le chiavi gia' presenti restano come sono
        public Hashtable setHashTableItem(Hashtable item, Control.ControlCollection controlli, bool svuota)
        {
            if (svuota)
                item.Clear();
            foreach (Control controllo in controlli)
            {
                if (controllo is GroupBox || controllo is Panel)
                {
                    setHashTableItem(item, controllo.Controls, false);
                    continue;
                }
                string valore = null;
                if (controllo is CheckBox)
                    valore = ((CheckBox)controllo).Checked ? "1" : "0";
                else if (controllo is RadioButton)
                    valore = ((RadioButton)controllo).Checked ? "1" : "0";
                else if (controllo is ComboBox)
                    valore = ((ComboBox)controllo).SelectedValue == null ? "0" : ((ComboBox)controllo).SelectedValue.ToString();
                else if (controllo is DateTimePicker)
                    valore = ((DateTimePicker)controllo).Value.ToShortDateString();
                else if (controllo is TextBoxBase)
                    valore = controllo.Text;
                if (valore != null && !item.ContainsKey(controllo.Name))
                    item.Add(controllo.Name, valore);
            }
            return item;
        }

        // Importo arrotondato ai centesimi (0,005 arrotonda per eccesso); vuoto vale zero
        public decimal RoundEuro(string valore)
        {
            if (valore == null || valore.Trim() == "")
                return 0;
            return Math.Round(decimal.Parse(valore.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture), 2, MidpointRounding.AwayFromZero);
        }

        public double RoundEuroDouble(string valore)
        {
            return Convert.ToDouble(RoundEuro(valore));
        }

        public decimal RoundEuroRetZeroIfInvalid(string valore)
        {
            decimal importo;
            if (!decimal.TryParse((valore ?? "").Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out importo))
                return 0;
            return Math.Round(importo, 2, MidpointRounding.AwayFromZero);
        }

        // Data valida; con annoCompleto la data deve avere l'anno di quattro cifre (maschera gg/mm/aaaa)
        public bool IsDate(string valore, bool annoCompleto)
        {
            DateTime data;
            string v = (valore ?? "").Trim();
            if (annoCompleto && !Regex.IsMatch(v, @"^\d{1,2}/\d{1,2}/\d{4}"))
                return false;
            if (!DateTime.TryParse(v, CultureInfo.CurrentCulture, DateTimeStyles.None, out data))
                return false;
            // intervallo del tipo datetime di SQL Server
            return data.Year >= 1753;
        }

        public bool isNumeric(string valore)
        {
            decimal numero;
            return decimal.TryParse(valore, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out numero);
        }

        // Formato e carattere di controllo del codice fiscale delle persone fisiche (anche omocodici)
        public bool CheckCodiceFiscale(string valore)
        {
            string cf = (valore ?? "").Trim().ToUpper();
            if (!Regex.IsMatch(cf, @"^[A-Z]{6}[0-9LMNPQRSTUV]{2}[ABCDEHLMPRST][0-9LMNPQRSTUV]{2}[A-Z][0-9LMNPQRSTUV]{3}[A-Z]$"))
                return false;
            return new GeneraCodiceFiscale().CodFiscControl(cf.Substring(0, 15)) == cf[15];
        }

        // Data nella forma normale gg/mm/aaaa, da qualunque forma letta da dataDaTesto
        public string DataNormal(string valore)
        {
            return dataDaTesto(valore).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        // Data e ora all'italiana come letterale SQL (tra apici)
        public string DateTimeItalianSql(string valore)
        {
            return "'" + dataDaTesto(valore).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }

        // Testo per una MaskedTextBox numerica: i decimali richiesti e, con zeriIniziali, due
        // cifre intere (maschera 99.99)
        public string FormattaPerMaskedTextBox(string valore, int decimali, bool zeriIniziali)
        {
            decimal numero = RoundEuroRetZeroIfInvalid(valore);
            string formato = (zeriIniziali ? "00" : "0") + (decimali > 0 ? "." + new string('0', decimali) : "");
            return numero.ToString(formato, CultureInfo.CurrentCulture);
        }

        // Controllo del testo di una MaskedTextBox numerica: "1" parte intera errata, "2" parte
        // decimale errata, "0" valore corretto
        public string ControlloDigitazMaskedTextBox(string valore, int cifreIntere, int cifreDecimali)
        {
            string separatore = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string[] parti = (valore ?? "").Split(new string[] { separatore }, StringSplitOptions.None);
            string intera = parti[0].Trim();
            string decimale = parti.Length > 1 ? parti[1].Trim() : "";
            if (intera == "" || intera.Length > cifreIntere || !Regex.IsMatch(intera, @"^\d+$"))
                return "1";
            if (parti.Length > 2 || decimale.Length > cifreDecimali || !Regex.IsMatch(decimale, @"^\d*$"))
                return "2";
            return "0";
        }

        // Valore per una cella o un campo data della griglia: vuoto diventa DBNull
        public object normalizzacampoVuotoGrid(string valore)
        {
            if ((valore ?? "").Replace("/", "").Trim() == "")
                return DBNull.Value;
            return valore;
        }

        public void messaggioAvviso(string messaggio)
        {
            MessageBox.Show(messaggio, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void messaggioStop(string messaggio)
        {
            MessageBox.Show(messaggio, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
    }
}
