/*
 * Checks UtilitiesSupport helpers under the it-IT culture: conversion of form values into the
 * strings written in the XML that ModifyTable consumes, euro rounding, date and codice fiscale
 * checks, and the copy of control values into a Hashtable. Normalization is tested both through
 * Tabelle.generaXmlInsert and by calling normalize with a type name directly.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;
using Xunit;

namespace GarviZo.Tests
{
    public class UtilitiesSupportTests
    {
        private readonly UtilitiesSupport util = new UtilitiesSupport();

        /// <summary>
        /// xUnit builds a new instance per test, so every test runs with comma decimals and dotted
        /// thousands.
        /// </summary>
        public UtilitiesSupportTests()
        {
            // il programma gira con le impostazioni italiane (Program.Main)
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
        }

        private static string valore(XDocument xsql, string campo)
        {
            // Returns the value attribute of the itemvalue element whose itemname matches; Single
            // throws if the field is missing or repeated.
            return xsql.Descendants("itemvalue").Single(e => e.Attribute("itemname").Value == campo).Attribute("value").Value;
        }

        [Fact]
        public void Normalize_ValoriDelXmlPerModifyTable()
        {
            // aliquota IVA: importo decimale, data in forma SQL, data vuota a null, bit
            var item = new Hashtable { { "tabella", "TabellaAliquoteIVA" }, { "datadecorrenza", "01/07/2024" },
                { "datatermine", "  /  /" }, { "aliquota", "22,50" }, { "Sesplitiva", "1" } };
            XDocument xsql; string messaggio;
            // The fields are looked up with the names generaXmlInsert writes, whose case differs
            // from the Hashtable keys.
            Assert.True(new Tabelle().generaXmlInsert(item, out xsql, out messaggio));
            // 01/07/2024 is read day first, giving 1 July.
            Assert.Equal("'2024-07-01'", valore(xsql, "DataDecorrenza"));
            Assert.Equal("null", valore(xsql, "Datatermine"));
            // 22,50 keeps both decimals, with a dot.
            Assert.Equal("22.50", valore(xsql, "Aliquota"));
            Assert.Equal("1", valore(xsql, "Sesplitiva"));
        }

        [Fact]
        public void Normalize_TestoConApiceEChiavi()
        {
            // "string" resta com'e' (ModifyTable aggiunge e raddoppia gli apici), "stringID" si
            // quota da se', gli ID vuoti diventano null, gli interi vuoti zero
            Assert.Equal("Banca d'Italia", util.normalize("Banca d'Italia", "string"));
            Assert.Equal("'D''A'", util.normalize("D'A", "stringID"));
            Assert.Equal("null", util.normalize("", "stringID"));
            Assert.Equal("null", util.normalize("", "int32ID"));
            Assert.Equal("0", util.normalize("", "int32"));
            // In 1.234,5 the dot separates thousands and the comma decimals, giving 1234.5.
            Assert.Equal("1234.5", util.normalize("1.234,5", "float"));
            // datetimenull reads the eight digits as ddMMyyyy and returns a quoted ISO date-time;
            // date returns the date unquoted and without time.
            Assert.Equal("'2024-01-05T00:00:00'", util.normalize("05012024", "datetimenull"));
            Assert.Equal("2024-01-05", util.normalize("05/01/2024", "date"));
        }

        [Fact]
        public void RoundEuro_ArrotondaAlCentesimo()
        {
            // Half away from zero at the cent: 2,345 becomes 2.35 and -2,345 becomes -2.35, not
            // the 2.34 that banker's rounding would give.
            Assert.Equal(2.35m, util.RoundEuro("2,345"));
            Assert.Equal(-2.35m, util.RoundEuro("-2,345"));
            Assert.Equal(1234.57m, util.RoundEuro("1.234,567"));
            // Invalid text gives zero with the RetZeroIfInvalid variant and a FormatException with
            // RoundEuro.
            Assert.Equal(0m, util.RoundEuroRetZeroIfInvalid("abc"));
            Assert.Throws<FormatException>(() => util.RoundEuro("abc"));
        }

        [Fact]
        public void IsDate_DataValidaENonValida()
        {
            // 2024 is a leap year, so 29 February passes and 31 February fails; the empty mask and
            // a two-digit year also fail.
            Assert.True(util.IsDate("29/02/2024", true));
            Assert.False(util.IsDate("31/02/2024", true));
            Assert.False(util.IsDate("  /  /", false));
            Assert.False(util.IsDate("05/06/19", true));
        }

        [Fact]
        public void CheckCodiceFiscale_CarattereDiControllo()
        {
            // The second code differs only in its last character, so its check character does not
            // match.
            Assert.True(util.CheckCodiceFiscale("VRDGFR75H45F205T"));
            Assert.False(util.CheckCodiceFiscale("VRDGFR75H45F205A"));
        }

        [Fact]
        public void SetHashTableItem_ControlliAnnidati()
        {
            using (var form = new Form())
            {
                var gruppo = new GroupBox();
                gruppo.Controls.Add(new CheckBox { Name = "seattiva", Checked = true });
                gruppo.Controls.Add(new TextBox { Name = "descrizione", Text = "Cassa" });
                var schede = new TabControl();
                var scheda = new TabPage();
                scheda.Controls.Add(new TextBox { Name = "contratto", Text = "X" });
                schede.TabPages.Add(scheda);
                form.Controls.Add(gruppo);
                form.Controls.Add(schede);
                form.Controls.Add(new MaskedTextBox { Name = "codice", Text = "12" });

                var item = new Hashtable { { "codice", "gia' presente" } };
                // A checked CheckBox becomes "1" and a TextBox inside a GroupBox is reached.
                // codice is already in the table, so the MaskedTextBox's 12 does not replace it.
                item = util.setHashTableItem(item, form.Controls, false);

                Assert.Equal("1", item["seattiva"]);
                Assert.Equal("Cassa", item["descrizione"]);
                Assert.Equal("gia' presente", item["codice"]);
                // le schede no: i form aggiungono da se' i campi delle schede dopo la chiamata
                Assert.False(item.ContainsKey("contratto"));
            }
        }
    }
}
