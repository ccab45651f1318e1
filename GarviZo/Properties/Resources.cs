using System.Drawing;

namespace GarviZo.Properties
{
    // Immagini dei pulsanti usate dai designer: segnaposto vuoti, le icone originali non ci sono
    internal class Resources
    {
        private static Bitmap immagineVuota()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap bClose1 { get { return immagineVuota(); } }
        internal static Bitmap delete { get { return immagineVuota(); } }
        internal static Bitmap imageButton { get { return immagineVuota(); } }
        internal static Bitmap logo_word1 { get { return immagineVuota(); } }
        internal static Bitmap Reload { get { return immagineVuota(); } }
    }
}
