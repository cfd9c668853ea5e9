/*
 * Toolbar images of the text box and formula windows. The art is missing: each image is a blank
 * 16x16 placeholder made here.
 */
using System.Drawing;

namespace PDF_Builder.Properties
{
    /// <summary>
    /// Every property builds a new 16x16 bitmap on each read, so two reads never return the same
    /// object, and each caller owns, and may dispose, the one it gets.
    /// </summary>
    internal class Resources
    {
        // Tühi kohatäitja pilt
        private static Bitmap TühiPilt()
        {
            // new Bitmap(width, height) makes a 32-bit ARGB image whose pixels all start at zero,
            // which is fully transparent, so a button using it shows no picture.
            return new Bitmap(16, 16);
        }
        internal static Bitmap paks { get { return TühiPilt(); } }
        internal static Bitmap kaldkiri { get { return TühiPilt(); } }
        internal static Bitmap allajoonitud { get { return TühiPilt(); } }
        internal static Bitmap läbijoonitud { get { return TühiPilt(); } }
        internal static Bitmap alaindeks { get { return TühiPilt(); } }
        internal static Bitmap ülaindeks { get { return TühiPilt(); } }
        internal static Bitmap joondusvasakul { get { return TühiPilt(); } }
        internal static Bitmap joonduskeskel { get { return TühiPilt(); } }
        internal static Bitmap joondusparemal { get { return TühiPilt(); } }
        internal static Bitmap joondusrööbiti { get { return TühiPilt(); } }
        internal static Bitmap esiletõst { get { return TühiPilt(); } }
        internal static Bitmap tekstivärv { get { return TühiPilt(); } }
        internal static Bitmap korruta { get { return TühiPilt(); } }
        internal static Bitmap jaga { get { return TühiPilt(); } }
        internal static Bitmap pluss { get { return TühiPilt(); } }
        internal static Bitmap miinus { get { return TühiPilt(); } }
        internal static Bitmap võrdub { get { return TühiPilt(); } }
        internal static Bitmap murd { get { return TühiPilt(); } }
        internal static Bitmap aste { get { return TühiPilt(); } }
        internal static Bitmap juur { get { return TühiPilt(); } }
        internal static Bitmap ruutjuur { get { return TühiPilt(); } }
        internal static Bitmap sulg { get { return TühiPilt(); } }
    }
}
