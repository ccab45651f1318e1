/*
 * Reads per-computer display settings from an XML file. The constructor looks under the root for
 * an element named after the machine name and takes font size and resize flag from the attributes
 * of its child nodes. Any failure, or an element with no children, falls back to resize off and
 * font 9 and fills ErrMessage. An empty ErrMessage therefore means the settings came from the
 * file.
 */
using System;
using System.Xml;
using System.IO;



namespace GarviZo
{
   internal class LoadVideoInformation
    {
        private string _computerName;
        private bool _resize;
        private double _font;
        private string _errMessage;




        public string ComputerName
        {
            set { _computerName = value; }
            get { return _computerName; }
        }
        public bool Resize
        {
            set { _resize = value; }
            get { return _resize; }
        }
        public double Font
        {
            set { _font = value; }
            get { return _font; }
        }
        public string ErrMessage
        {
            set { _errMessage = value; }
            get { return _errMessage; }
        }
  
        /// <summary>
        /// Read config file on folder app
        /// </summary>
        /// <param name="pathConfig">Path file di configurazione</param>
        public LoadVideoInformation(string pathConfig)
        {
            
            try
            {
                _computerName = System.Environment.MachineName.Trim();
                bool findConfig = false;
                _errMessage = String.Empty;
                
                XmlDocument xDoc = new XmlDocument();
                // A null resolver keeps Load from fetching external DTDs or entities named in the
                // file.
                xDoc.XmlResolver = null;
                xDoc.Load(File.OpenRead(pathConfig));
                // SelectSingleNode returns null when no element matches the machine name; the
                // foreach then throws, and the catch applies the defaults.
                XmlNode infoNode = xDoc.DocumentElement.SelectSingleNode(System.Environment.MachineName.Trim());
                // Each child overwrites both values, so with several children the last one wins; a
                // child without font or resize throws into the catch.
                foreach (XmlNode info in infoNode)
                {
                    _font = System.Convert.ToDouble(info.Attributes["font"].Value.ToString().ToLower().Trim());
                    // Lowercased, the value must be "true" or "false"; anything else throws and
                    // falls back to the defaults.
                    _resize =System.Convert.ToBoolean(info.Attributes["resize"].Value.ToString().ToLower().Trim());
                    findConfig = true;
                }

                // Reached when the machine element exists but has no child nodes.
                if (!findConfig)
                {
                    _resize = false;
                    _font = 9;
                    _errMessage = "File di configurazione grafica non trovato oppure computer non indentificato";
                }
            }
            catch (Exception e)
            {
                _resize = false;
                _font = 9;
                // The exception text is put in front of the fixed message, so the caller can see
                // why reading failed.
                _errMessage = e.Message + ":file di configurazione grafica non trovato oppure computer non indentificato";
            }
            
        }



    }
}
