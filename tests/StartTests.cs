/*
 * Opens a window, types a string into its document wrapper, and checks the wrapper links back to
 * that window, holds the text with a trailing newline, and has one paragraph.
 */
using System.Windows.Forms;
using PDF_Builder.dokboks;
using Xunit;

namespace PDF_Builder.Tests
{
    public class StartTests
    {
        [Fact]
        public void TypedCharactersLandInTheFirstParagraph()
        {
            RaamAken raam = Abi.Ava();
            Abi.Kirjuta(raam.m_cDokÜmbris, "Tere maailm");
            Assert.Same(raam, raam.m_cDokÜmbris.m_cRaam);
            Assert.Equal("Tere maailm\n", Abi.Tekst(raam.m_cDokÜmbris));
            Assert.Single(raam.m_cDokÜmbris.m_arrLÕIK);
            raam.Dispose();
        }
    }
}
