/*
 * Computes a SHA-1 digest of a file's full contents once, in the constructor, and keeps it as an
 * uppercase hexadecimal string in HashDocumentGen.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace DataEntityThier
{
    public class HashDocument
    {
        #region Members
        private String _hashDocument;

        public String HashDocumentGen
        {
            get { return _hashDocument; }
            set { _hashDocument = value; }
        }
        #endregion

        public HashDocument(String pathDocument)
        {
            try
            {
                using (FileStream fs = File.OpenRead(pathDocument))
                {
                    SHA1Managed sha = new SHA1Managed();
                    byte[] check = sha.ComputeHash(fs);
                    // BitConverter gives hyphenated pairs, so bytes 0A and FF become 0A-FF, then
                    // 0AFF; the 20 bytes of SHA-1 give 40 characters.
                    _hashDocument = BitConverter.ToString(check).Replace("-", String.Empty);
                }
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message);
            }
        }
    }
}
