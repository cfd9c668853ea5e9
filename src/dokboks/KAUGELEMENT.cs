/*
 * Plain holder for an EPOSITSIOON with two integers, m_nKaugus and m_nKursor.
 */
using PDF_Builder.element;

namespace PDF_Builder.dokboks
{
	public class KAUGELEMENT
	{
		public EPOSITSIOON m_Pos;
		public int m_nKaugus;
		public int m_nKursor;
	}
}
