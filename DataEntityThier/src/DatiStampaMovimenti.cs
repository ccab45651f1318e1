/*
 * Turns a Hashtable of movement print-details values into XML documents that describe either an
 * insert or an update of a DatiStampaMovimenti row. Both methods build a row/table1 element whose
 * itemvalue children each carry a column name, a type, and a value passed through the shared
 * util.normalize with a type tag. Neither method runs the command itself. Each returns the
 * document through an out parameter, together with a success flag and a message, and the caller
 * decides what to do with it.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml.Linq;

namespace DataEntityThier
{
   public partial class DatiStampaMovimenti
    {
         /// <summary>
         /// Shared by both builders. Every column value goes through its normalize call with a tag
         /// of either int32ID or string, and that tag matches the type attribute written beside it.
         /// </summary>
         private UtilitiesSupport util = new UtilitiesSupport();
         private DataInterface _dataInterface = new DataInterface();

         /// <summary>
         /// Builds the insert command for one print-details row. Every key read from item must be
         /// present: a missing key makes the indexer return null, ToString throws, and the method
         /// returns false with the exception message instead of a partial document.
         /// </summary>
         public bool generaXmlInsert(Hashtable item, out XDocument xsql, out string message)
        {
            // Every Hashtable lookup and every normalize call happens inside this try. One bad or
            // missing value therefore turns the whole call into a false return instead of an
            // exception reaching the caller.
            try
            {
                // The values attribute lists the eleven columns in the same order as the itemvalue
                // children below. Unlike the update, no primary key value is written. Hashtable
                // keys do not match column names one to one: mIdAccImpProvv feeds
                // IdAccImpProvvisorio, localitaforn feeds CapLocalitaForn and modalitapagam feeds
                // DatiPagamento. The six id columns use the int32ID tag and the five text columns
                // use string.
                xsql = new XDocument(
         new XElement("row",
            new XElement("table1",
               new XAttribute("name", "DatiStampaMovimenti"),
               new XAttribute("action", "insert"),
               new XAttribute("primarykeyname", "IdDatiStampaMovimenti"),
               new XAttribute("primarykeytype", "int32"),
               new XAttribute("auto", "yes"),
               new XAttribute("values", "([IdAccImp],[IdAccImpProvvisorio],[IdAccImpStorno],[IdRevMand],[IdRevMandProvvisorio],[IdRevMandStorno],[DenominazioneForn],[IndirizzoForn],[CapLocalitaForn],[DatiPagamento],[Note])"),
               new XElement("itemvalue",
                  new XAttribute("itemname", "IdAccImp"),
                  new XAttribute("value",  util.normalize(item["mIdAccImp"].ToString(), "int32ID")),
                  new XAttribute("type", "int32")
               ),
                 new XElement("itemvalue",
                  new XAttribute("itemname", "IdAccImpProvvisorio"),
                  new XAttribute("value",  util.normalize(item["mIdAccImpProvv"].ToString(), "int32ID")),
                  new XAttribute("type", "int32")
               ),
                new XElement("itemvalue",
                  new XAttribute("itemname", "IdAccImpStorno"),
                  new XAttribute("value",  util.normalize(item["mIdAccImpStorno"].ToString(), "int32ID")),
                  new XAttribute("type", "int32")
               ),
                 new XElement("itemvalue",
                  new XAttribute("itemname", "IdRevMand"),
                  new XAttribute("value",  util.normalize(item["mIdRevMand"].ToString(), "int32ID")),
                  new XAttribute("type", "int32")
               ),
                new XElement("itemvalue",
                  new XAttribute("itemname", "IdRevMandProvvisorio"),
                  new XAttribute("value",  util.normalize(item["mIdRevMandProvv"].ToString(), "int32ID")),
                  new XAttribute("type", "int32")
               ),
                new XElement("itemvalue",
                  new XAttribute("itemname", "IdRevMandStorno"),
                  new XAttribute("value",  util.normalize(item["mIdRevMandStorno"].ToString(), "int32ID")),
                  new XAttribute("type", "int32")
               ),
                 new XElement("itemvalue",
                  new XAttribute("itemname", "DenominazioneForn"),
                  new XAttribute("value",  util.normalize(item["denominazioneforn"].ToString(), "string")),
                  new XAttribute("type", "string")
               ),
                new XElement("itemvalue",
                  new XAttribute("itemname", "IndirizzoForn"),
                  new XAttribute("value",  util.normalize(item["indirizzoforn"].ToString(), "string")),
                  new XAttribute("type", "string")
               ),
               new XElement("itemvalue",
                  new XAttribute("itemname", "CapLocalitaForn"),
                  new XAttribute("value",  util.normalize(item["localitaforn"].ToString(), "string")),
                  new XAttribute("type", "string")
               ),
               new XElement("itemvalue",
                  new XAttribute("itemname", "DatiPagamento"),
                  new XAttribute("value",  util.normalize(item["modalitapagam"].ToString(), "string")),
                  new XAttribute("type", "string")
               ),
             new XElement("itemvalue",
                  new XAttribute("itemname", "Note"),
                  new XAttribute("value", util.normalize(item["note"].ToString(), "string")),
                  new XAttribute("type", "string")
               )
           )
         )
      );
                // An empty message together with true is the success signal. Callers should test
                // the return value rather than the message.
                message = "";
                return true;
            }
            catch (Exception ex)
            {
                // On any failure xsql is set to null, so callers must check the return value
                // before using it.
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

         /// <summary>
         /// Builds the update command for an existing row, keyed by item["mIdDatiStampaMov"]. Only
         /// the five text fields are rewritten; the six movement ids set at insert are left as they
         /// are, so the row stays tied to the same movement. The dr parameter is not read here.
         /// </summary>
         public bool generaXmlUpdate(Hashtable item, DataRow dr, out XDocument xsql, out string message)
        {
            // Same all-or-nothing handling as the insert: any exception while reading item yields
            // false and a null document.
            try
            {
                // The primary key value is the raw ToString of item["mIdDatiStampaMov"] and is not
                // passed through normalize like the other values. An int 42 is therefore written
                // as the text 42, exactly as the Hashtable holds it. The values attribute is empty
                // here. The five itemvalue children use the same keys and tags as their insert
                // counterparts, so renaming a key or changing a tag means editing both methods.
                xsql = new XDocument(
         new XElement("row",
            new XElement("table1",
               new XAttribute("name", "DatiStampaMovimenti"),
               new XAttribute("action", "update"),
               new XAttribute("nkeyaggiuntive", "0"),
               new XAttribute("primarykeyname", "IdDatiStampaMovimenti"),
               new XAttribute("primarykeyvalue", item["mIdDatiStampaMov"].ToString()),
                new XAttribute("primarykeytype", "int32"),
                new XAttribute("values", ""),
               
                 new XElement("itemvalue",
                  new XAttribute("itemname", "DenominazioneForn"),
                  new XAttribute("value",  util.normalize(item["denominazioneforn"].ToString(), "string")),
                  new XAttribute("type", "string")
               ),
                new XElement("itemvalue",
                  new XAttribute("itemname", "IndirizzoForn"),
                  new XAttribute("value",  util.normalize(item["indirizzoforn"].ToString(), "string")),
                  new XAttribute("type", "string")
               ),
               new XElement("itemvalue",
                  new XAttribute("itemname", "CapLocalitaForn"),
                  new XAttribute("value",  util.normalize(item["localitaforn"].ToString(), "string")),
                  new XAttribute("type", "string")
               ),
               new XElement("itemvalue",
                  new XAttribute("itemname", "DatiPagamento"),
                  new XAttribute("value",  util.normalize(item["modalitapagam"].ToString(), "string")),
                  new XAttribute("type", "string")
               ),
             new XElement("itemvalue",
                  new XAttribute("itemname", "Note"),
                  new XAttribute("value", util.normalize(item["note"].ToString(), "string")),
                  new XAttribute("type", "string")
               )
           )
         )
      );
                // The success path mirrors the insert: an empty message and true.
                message = "";
                return true;
            }
            catch (Exception ex)
            {
                // The exception message is passed back unchanged. A missing key therefore surfaces
                // as the runtime's null-reference text rather than the name of the key that was
                // absent.
                message = ex.Message;
                xsql = null;
                return false;
            }
        }

     }
}
