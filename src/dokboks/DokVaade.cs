/*
 * Forwards a Windows Forms control's painting and mouse input to the DokÜmbris object given to its
 * constructor, which does all the work. Mouse down captures the mouse before forwarding, so moves
 * and the release outside the control still arrive, and mouse up releases it.
 */
namespace PDF_Builder.dokboks
{
	using System.Drawing;
	using System.Windows.Forms;

	class DokVaade : Control
	{
		private DokÜmbris m_cÜmbris;

		public DokVaade(DokÜmbris cÜmbris)
		{
			m_cÜmbris = cÜmbris;
			Paint += new PaintEventHandler(DokVaade_Paint);
			MouseDown += new MouseEventHandler(DokVaade_MouseDown);
			MouseUp += new MouseEventHandler(DokVaade_MouseUp);
			MouseDoubleClick += new MouseEventHandler(DokVaade_MouseDoubleClick);
			MouseMove += new MouseEventHandler(DokVaade_MouseMove);
		}

		private void DokVaade_MouseMove(object sender, MouseEventArgs e)
		{
			m_cÜmbris.HiirLiiguta(e);
		}

		private void DokVaade_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			m_cÜmbris.HiirTopeltAlla(e);
		}

		private void DokVaade_MouseUp(object sender, MouseEventArgs e)
		{
			m_cÜmbris.HiirÜles(e);
			Capture = false;
		}

		private void DokVaade_MouseDown(object sender, MouseEventArgs e)
		{
			// Focus goes to the parent control, so a parent must be set before the first click.
			Parent.Focus();
			Capture = true;
			m_cÜmbris.HiirAlla(e);
		}

		private void DokVaade_Paint(object sender, PaintEventArgs e)
		{
			// The control draws nothing itself; the wrapper paints onto this control's Graphics.
			m_cÜmbris.Joonista(e.Graphics);
		}
	}
}
