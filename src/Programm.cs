/*
 * The program's start: the culture the measure literals are written for, the math font of the
 * formula code, then the main window.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace PDF_Builder
{
    public static class Programm
    {
        // Matemaatika fondi fail programmi kõrval
        public const string MAT_FONT = "PDFBuilderMat.ttf";

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Valmista();
            Application.Run(new RaamAken());
        }

        // Mõõdud nagu "1,41 cm" on kirjutatud komaga kümnendmurdude jaoks
        public static void Valmista()
        {
            CultureInfo cKultuur = new CultureInfo("et-EE");
            CultureInfo.DefaultThreadCurrentCulture = cKultuur;
            Thread.CurrentThread.CurrentCulture = cKultuur;

            if (RaamAken.g_FontMatKogumik.Families.Length == 0)
                RaamAken.g_FontMatKogumik.AddFontFile(Path.Combine(Path.GetDirectoryName(typeof(Programm).Assembly.Location), MAT_FONT));
        }
    }
}
