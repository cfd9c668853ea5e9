/*
 * Declares two delegate types for handlers that take one integer and return nothing.
 */
using System.Drawing.Text;
using System.Windows.Forms;

namespace PDF_Builder.juhtija
{
	public delegate void MuutusVärvSündmus(int nUusVärv);
	public delegate void VärvKlikkida(int nVärv);
}
