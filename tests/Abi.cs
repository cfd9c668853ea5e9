// Test helpers: start the program as Main does, and drive its window as a user would.
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PDF_Builder;
using PDF_Builder.dokboks;
using PDF_Builder.element;

namespace PDF_Builder.Tests
{
    static class Abi
    {
        public static RaamAken Ava()
        {
            Programm.Valmista();
            RaamAken raam = new RaamAken();
            // The page view's editor tool windows are its own top-level forms: disposed with the window
            // here, because under Mono one left to the finalizer at exit can end the test run
            DokÜmbris dok = raam.m_cDokÜmbris;
            raam.Disposed += delegate
            {
                foreach (string strVäli in new[] { "m_cTekstiboksRaam", "m_cValemRaam", "m_cDiagrammRaam" })
                    ((Form)typeof(DokÜmbris).GetField(strVäli, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(dok)).Dispose();
            };
            raam.Show();
            Application.DoEvents();
            return raam;
        }

        static void Kutsu(Control c, string strMeetod, object oArg)
        {
            typeof(Control).GetMethod(strMeetod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new[] { oArg });
        }

        public static void Kirjuta(Control c, string strTekst)
        {
            foreach (char märk in strTekst)
                Kutsu(c, "OnKeyPress", new KeyPressEventArgs(märk));
        }

        public static void Hiir(Control c, string strSündmus, int x, int y)
        {
            Kutsu(c, "OnMouse" + strSündmus, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        public static void Klahv(Control c, Keys klahv)
        {
            Kutsu(c, "OnKeyDown", new KeyEventArgs(klahv));
        }

        // What Insert > Picture does once its file dialog has given the bitmap
        public static void LisaPilt(DokÜmbris dok, Bitmap bm)
        {
            typeof(DokÜmbris).GetMethod("LisaPilt", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dok, new object[] { bm });
        }

        // Answers the next modal dialog of type T as a user would, once its loop is running
        public static void Dialoogis<T>(System.Action<T> vasta) where T : Form
        {
            System.EventHandler ootel = null;
            ootel = delegate
            {
                T dlg = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dlg != null && dlg.Visible)
                {
                    Application.Idle -= ootel;
                    vasta(dlg);
                }
            };
            Application.Idle += ootel;
        }

        public static Control Leia(Form dlg, string strNimi)
        {
            return dlg.Controls.Find(strNimi, true)[0];
        }

        public static void Vali(Form dlg, string strNimi)
        {
            ((RadioButton)dlg.Controls.Find(strNimi, true)[0]).Checked = true;
        }

        // A double-click in the middle of the n-th element on the page
        public static void TopeltKlõps(DokÜmbris dok, int n)
        {
            Rectangle r = dok.m_arrEPOSITSIOON[n].m_rElementKogu;
            dok.HiirTopeltAlla(new MouseEventArgs(MouseButtons.Left, 2, r.X + r.Width / 2, r.Y + r.Height / 2, 0));
        }

        // A click on the page far from everything, which closes an open editor
        // The middle of the n-th element on the page, in the page view's coordinates
        public static Point Keskel(DokÜmbris dok, int n)
        {
            Rectangle r = dok.m_arrEPOSITSIOON[n].m_rElementKogu;
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        public static void KlõpsLehel(DokÜmbris dok)
        {
            dok.HiirAlla(new MouseEventArgs(MouseButtons.Left, 1, 600, 600, 0));
            dok.HiirÜles(new MouseEventArgs(MouseButtons.Left, 1, 600, 600, 0));
        }

        // A toolbar button of one of the editors' tool windows
        public static ToolStripItem RaamiNupp<T>(string strTekst) where T : Form
        {
            T raam = Application.OpenForms.OfType<T>().Last();
            return raam.Controls.OfType<ToolStrip>().First().Items.Cast<ToolStripItem>().First(m => m.Text == strTekst);
        }

        public static ToolStripItem Menüü(RaamAken raam, string strMenüü, string strÜksus)
        {
            ToolStripMenuItem menüü = raam.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(m => m.Text == strMenüü);
            return menüü.DropDownItems.Cast<ToolStripItem>().First(m => m.Text == strÜksus);
        }

        public static ToolStripItem Nupp(RaamAken raam, string strVihje)
        {
            return raam.VormingRiba.Items.Cast<ToolStripItem>().First(m => m.ToolTipText == strVihje);
        }

        public static string Tekst(DokÜmbris dok)
        {
            // Paragraphs end in '\n', spaces and tabs are elements of their own
            return string.Concat(dok.m_arrLÕIK.SelectMany(l => l.m_arrELEMENT).Select(e =>
                e is ELMÄRK ? (e as ELMÄRK).m_sMärk.ToString() : e is ELTÜHIK ? " " : e is ELTAB ? "\t" : e is ELENTER ? "\n" : "[" + e.GetType().Name + "]"));
        }
    }
}
