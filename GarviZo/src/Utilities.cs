/*
 * Wraps an MDI parent form to find, fetch and close its child windows by class name, and also
 * supplies a fixed list of table labels and evenly sized grid columns. The parent given to the
 * constructor is the only shared state, and every child-window method walks its MdiChildren, so
 * those methods need a non-null parent.
 */
using ReportThier;
using DataEntityThier;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace GarviZo
{
    class Utilities
    {
        private SqlConnection _conn;
        /// <summary>
        /// Stays null when the constructor receives null.
        /// </summary>
        private Form _mdiForm = null;

        public Utilities(Form parentform)
        {
            if (parentform != null) _mdiForm = parentform;
        }

        /// <summary>
        /// Labels come back in a fixed order. The receipts entry is added only when
        /// Program.collegamTiIscritti is true, so the entries after it shift by one: "Modelli Word"
        /// sits at index 11 with the flag off and at 12 with it on.
        /// </summary>
        public List<String> elencoTabelleDB()
        {
            List<String> dati = new List<String>();
            dati.Add("Categorie fornitori/corrispondenti");
            dati.Add("Modalità pagamento/riscossione");
            dati.Add("Codici ritenute fiscali");
            dati.Add("Causali 770/CU");
            dati.Add("Codifica delibere");
            dati.Add("Banche");
            dati.Add("Codici disponibilità liquide");
            dati.Add("Firme movimenti");
            dati.Add("Aliquote IVA");
            dati.Add("Aliquote percentuale");
            dati.Add("Aliquote ritenuta fiscale");
            if (Program.collegamTiIscritti)
            {
                dati.Add("Accertamenti per contab. ricevute");
            }
            dati.Add("Modelli Word");
            dati.Add("Codici catastali");

            return dati;
        }

        /// <summary>
        /// Compares the given form's Name with each child's runtime class name, not with the
        /// child's Name, so a match needs the two to coincide.
        /// </summary>
        public Boolean formExistInParent(Form f)
        {
            foreach (System.Windows.Forms.Form form in _mdiForm.MdiChildren)
            {
                if (f.Name == form.GetType().Name) return true;
            }

            return false;
        }

        /// <summary>
        /// Chiude tutte le finestre aperte
        /// </summary>
        public void closeAllDisplayedForms()
        {
            foreach (System.Windows.Forms.Form form in _mdiForm.MdiChildren)
            {
                form.Close();
            }
        }

        /// <summary>
        /// Chiude le finestre griglia aperte
        /// </summary>
        public void closeGridForm()
        {
            foreach (System.Windows.Forms.Form form in _mdiForm.MdiChildren)
            {
                // Lower-casing makes the class-name check case-insensitive.
                if (form.GetType().Name.ToLower() == "frmgrid")
                {
                    form.Close();
                }
            }
        }

        /// <summary>
        /// Chiude una finestra specifica
        /// </summary>
        public void closeForm(String _nameForm)
        {
            foreach (System.Windows.Forms.Form form in _mdiForm.MdiChildren)
            {
                // Every open child of the matching class closes, not just the first.
                if (form.GetType().Name.ToLower() == _nameForm.ToLower()) form.Close();
            }
        }

        /// <summary>
        /// Chiude la finestra attiva
        /// </summary>
        public void closeActiveForm()
        {
            if (_mdiForm.ActiveMdiChild != null) _mdiForm.ActiveMdiChild.Close();
            else MessageBox.Show("Nessuna finestra attiva!", "ATTENZIONE");
        }

        /// <summary>
        /// Uses the same Name-to-class-name match as formExistInParent and returns the first hit,
        /// or null when none matches.
        /// </summary>
        public System.Windows.Forms.Form getFormObject(System.Windows.Forms.Form f)
        {
            foreach (System.Windows.Forms.Form form in _mdiForm.MdiChildren)
            {
                if (f.Name == form.GetType().Name)
                {
                    return form;
                }
            }

            return null;
        }
    
       public void setGrid(DataGridView dgv)
        {

            for (int i = 0; i < dgv.ColumnCount; i++)
            {
                // Integer division happens before the subtraction: a 400-pixel grid with 3 columns
                // gives 400/3 = 133, minus 1, so each column is 132 wide. With zero columns the
                // loop never runs, so there is no division by zero.
                dgv.Columns[i].Width = System.Convert.ToInt16(dgv.Width / dgv.ColumnCount - 1);
            }
        
        }    

    }
}
