/*
 * Lists two view modes, numbered from 1 so that no member equals 0.
 */
using System.Drawing.Text;

namespace PDF_Builder.dokboks
{
    public enum VAADE {
        KÜLJENDIVAADE = 1,
        MUSTAND = 2
     };

}
