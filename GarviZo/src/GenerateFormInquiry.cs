/*
 * Takes a grid row, its column collection and a form caption, and passes all three straight from
 * the constructor to a private builder method.
 */
using System.Windows.Forms;
using DataEntityThier;
using ReportThier;


namespace GarviZo
{
    public class GenerateFormInquiry
    {


        public GenerateFormInquiry(DataGridViewRow dtInfo, DataGridViewColumnCollection dtCol, string _formText)
        {
            MakeForm(dtInfo, dtCol, _formText);
        }


        private void MakeForm(DataGridViewRow dtInfo, DataGridViewColumnCollection dtCol, string _formText)
        {
            
                
        }

    }
}
