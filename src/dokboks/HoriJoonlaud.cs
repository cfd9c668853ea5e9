/*
 * Draws a horizontal ruler for the current paragraph and turns left-button drags on it into
 * paragraph-format and tab requests sent to m_cÜmbris. Värskenda stores the unit, paragraph,
 * margins, origin, zoom, tabs and scroll offset, then repaints through an offscreen bitmap; Paint,
 * Resize and Layout also lead to Joonista. A press hit-tests the four indent handles, then the tab
 * markers, and otherwise adds a tab. The press snapshots handle positions, and each move and the
 * release turn the pointer offset from that snapshot into absolute values at zoom 100. The mouse
 * handlers never change the ruler's own fields, so new positions appear only after Värskenda is
 * called again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using PDF_Builder.element;
using System.Drawing.Drawing2D;

namespace PDF_Builder.dokboks
{
	internal class HoriJoonlaud : Control
	{
		DokÜmbris m_cÜmbris;
		MÕÕT.MÕÕTÜHIK m_MÕÕTÜHIK;
		PARLÕIK m_LÕIK;
		MÕÕT m_mLAIUS;
		MÕÕT m_mPAREM;
		MÕÕT m_mVASAK;
		/// <summary>
		/// Page start x before the scroll offset m_nHoriKerija is subtracted; every handler and
		/// Joonista work from m_nXAlgus - m_nHoriKerija.
		/// </summary>
		int m_nXAlgus;
		/// <summary>
		/// Zoom in percent; measures are scaled with TooMõõt(m_nSuum) and pointer offsets are
		/// scaled back with value * 100 / m_nSuum, truncating, e.g. 300 px at 150 gives 200.
		/// </summary>
		int m_nSuum;
		List<PARTAB> m_arrTAB;
		int m_nHoriKerija;
		bool m_bKüljendivaade;
		/// <summary>
		/// Offscreen buffer, 1x1 until Küljenda sizes it to the client area.
		/// </summary>
		Bitmap m_bmGraafika;
		Graphics m_gGraafika;
		/// <summary>
		/// 0 when no handle is dragged, else 1 top handle, 2 lower left handle, 3 box, 4 right
		/// handle; reset to 0 on left release.
		/// </summary>
		int m_nLohista;
		int m_nLohistaX;
		bool m_bLohistaTabulaator;
		int m_nTabulaatorIndeks;
		/// <summary>
		/// Handle positions captured at press, in page coordinates without scroll, used as fixed
		/// ends while dragging.
		/// </summary>
		int m_nNupp1;
		int m_nNupp2;
		int m_nNupp3;
		int m_nNupp4;

		public HoriJoonlaud(DokÜmbris cÜmbris)
		{
			m_cÜmbris = cÜmbris;
			m_bmGraafika = new Bitmap(1, 1);
			m_gGraafika = Graphics.FromImage(m_bmGraafika);
			m_nLohista = 0;
			m_bLohistaTabulaator = false;

			m_MÕÕTÜHIK = MÕÕT.MÕÕTÜHIK.CM;
			m_LÕIK = new PARLÕIK();
			m_mVASAK = new MÕÕT();
			m_mLAIUS = new MÕÕT();
			m_mPAREM = new MÕÕT();
			m_nXAlgus = 0;
			m_nSuum = 100;
			m_arrTAB = new List<PARTAB>();
			m_nHoriKerija = 0;
			m_bKüljendivaade = false;

			MouseUp += HoriJoonlaud_MouseUp;
			MouseMove += HoriJoonlaud_MouseMove;
			MouseDown += HoriJoonlaud_MouseDown;
			Layout += HoriJoonlaud_Layout;
			Resize += HoriJoonlaud_Resize;
			Paint += HoriJoonlaud_Paint;

		}

		private void HoriJoonlaud_Paint(Object sender, PaintEventArgs e)
		{
			Joonista(e.Graphics);
		}

		private void HoriJoonlaud_Resize(Object sender, EventArgs e)
		{
			Küljenda();
		}

		private void HoriJoonlaud_Layout(Object sender, LayoutEventArgs e)
		{
			Küljenda();
		}

		private void HoriJoonlaud_MouseDown(Object sender, MouseEventArgs e)
		{
			// Capture is taken for any button so moves and the release keep arriving after the
			// pointer leaves the ruler; MouseUp clears it for any button.
			Capture = true;
			if (e.Button == MouseButtons.Left) {
				int nEsimeneKorrastusX = m_nHoriKerija;
				int nXAlgus = m_nXAlgus - nEsimeneKorrastusX;
				int nVasak = m_LÕIK.m_mVasak.TooMõõt(m_nSuum);
				int nParem = m_mLAIUS.TooMõõt(m_nSuum) - m_LÕIK.m_mParem.TooMõõt(m_nSuum);
				int nTaandrida = m_LÕIK.m_mTaandrida.TooMõõt(m_nSuum);
				int nTaand1 = 0;
				int nTaand2 = 0;
				int nTaand3 = 0;
				int nPParem = 0;
				// Same placement as in Joonista: with the default TAANE all left handles sit on
				// the left indent; with LÕIGUTAANE the lower handle and box move right by
				// Taandrida; otherwise the top handle does. Example with left 50 and Taandrida 20
				// under LÕIGUTAANE: handle 1 at 50, handles 2 and 3 at 70.
				if (m_LÕIK.m_TAANE == default(PARLÕIK.TAANE)) {
					nTaand1 = nVasak;
					nTaand2 = nVasak;
					nTaand3 = nVasak;
					nPParem = nParem;
				} else if (m_LÕIK.m_TAANE == PARLÕIK.TAANE.LÕIGUTAANE) {
					nTaand1 = nVasak;
					nTaand2 = nVasak + nTaandrida;
					nTaand3 = nVasak + nTaandrida;
					nPParem = nParem;
				} else {
					nTaand1 = nVasak + nTaandrida;
					nTaand2 = nVasak;
					nTaand3 = nVasak;
					nPParem = nParem;
				}
				// Stored before nXAlgus is added; m_nNupp3 takes nVasak itself, not nTaand3.
				m_nNupp1 = nTaand1;
				m_nNupp2 = nTaand2;
				m_nNupp3 = nVasak;
				m_nNupp4 = nPParem;
				nTaand1 += nXAlgus;
				nTaand2 += nXAlgus;
				nTaand3 += nXAlgus;
				nPParem += nXAlgus;
				// Hit boxes are 10 px wide, centred on each handle: top handle y 4-12, lower
				// handles y 15-23, box y 25-30. Handle 2 is tested before handle 4, so where they
				// overlap the left one wins.
				Rectangle rcNupp1 = new Rectangle(nTaand1 - 5, 4, 10, 9);
				Rectangle rcNupp2 = new Rectangle(nTaand2 - 5, 15, 10, 9);
				Rectangle rcNupp3 = new Rectangle(nTaand3 - 5, 25, 10, 6);
				Rectangle rcNupp4 = new Rectangle(nPParem - 5, 15, 10, 9);
				Point ptHiir = e.Location;
				if (rcNupp1.Contains(ptHiir)) {
					m_nLohista = 1;
					m_nLohistaX = ptHiir.X;
					return;
				}
				if (rcNupp2.Contains(ptHiir)) {
					m_nLohista = 2;
					m_nLohistaX = ptHiir.X;
					return;
				}
				if (rcNupp3.Contains(ptHiir)) {
					m_nLohista = 3;
					m_nLohistaX = ptHiir.X;
					return;
				}
				if (rcNupp4.Contains(ptHiir)) {
					m_nLohista = 4;
					m_nLohistaX = ptHiir.X;
					return;
				}
				// Tab markers are tested only after every handle missed; each hit box spans 8 px
				// right of the tab x and y 6-21.
				for (int nI = 0; nI < m_arrTAB.Count; nI++) {
					PARTAB cTAB = m_arrTAB[nI];
					int nTAB = nXAlgus + cTAB.m_mVÄÄRTUS.TooMõõt(m_nSuum);
					Rectangle rcTAB = new Rectangle(nTAB, 6, 8, 16);
					if (rcTAB.Contains(ptHiir)) {
						m_nTabulaatorIndeks = nI;
						m_bLohistaTabulaator = true;
						return;
					}
				}
				// A press in the tab row away from handles and markers adds a tab at the pointer,
				// scaled back to zoom 100; 90 px right of the page start at zoom 200 adds 45.
				if (ptHiir.Y >= 6 && ptHiir.Y <= 22) {
					int nTab = (ptHiir.X - nXAlgus) * 100 / m_nSuum;
					m_cÜmbris.LõikLisaTabulaator(nTab);
				}
			}
		}

		/// <summary>
		/// Applies the drag live on each left-button move; since it uses the press snapshot plus
		/// the total pointer offset, repeated events send the same absolute values instead of
		/// adding up.
		/// </summary>
		private void HoriJoonlaud_MouseMove(Object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) {
				int nEsimeneKorrastusX = m_nHoriKerija;
				int nXAlgus = m_nXAlgus - nEsimeneKorrastusX;
				if (m_bLohistaTabulaator) {
					int nTab = (e.Location.X - nXAlgus) * 100 / m_nSuum;
					// Once nTab plus the scaled left margin turns negative the tab is deleted and
					// the tab drag ends, so later moves and the release leave that index alone.
					if (nTab + m_mVASAK.TooMõõt(m_nSuum) < 0) {
						m_cÜmbris.LõikKustutaTabulaator(m_nTabulaatorIndeks);
						m_bLohistaTabulaator = false;
						return;
					}
					m_cÜmbris.LõikMuudaTabulaator(m_nTabulaatorIndeks, nTab);
					return;
				}
				// Whichever left handle ends up further left becomes the left indent and the gap
				// becomes Taandrida, so no negative width is sent. At zoom 100 with handle 2 at
				// 100: dragging handle 1 to 60 gives LÕIGUTAANE, left 60, Taandrida 40; to 130
				// gives ESIREATAANE, left 100, Taandrida 30.
				if (m_nLohista == 1) {
					int nTaand1 = m_nNupp1 + (e.Location.X - m_nLohistaX);
					if (m_nNupp2 > nTaand1) {
						// Each branch sends three VormindaParagraaf calls: type, then left indent,
						// then Taandrida.
						PVORMINDA cVal1 = new PVORMINDA();
						cVal1.m_TÜÜP = PVORMINDA.TÜÜP.TAANDRIDA;
						cVal1.m_oVäärtus = PARLÕIK.TAANE.LÕIGUTAANE;
						m_cÜmbris.VormindaParagraaf(cVal1);
						PVORMINDA cVal2 = new PVORMINDA();
						cVal2.m_TÜÜP = PVORMINDA.TÜÜP.TAANEVASAK;
						cVal2.m_oVäärtus = nTaand1 * 100 / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal2);
						PVORMINDA cVal3 = new PVORMINDA();
						cVal3.m_TÜÜP = PVORMINDA.TÜÜP.TAANETAANDRIDA;
						cVal3.m_oVäärtus = ((m_nNupp2 - nTaand1) * 100) / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal3);
					} else {
						PVORMINDA cVal1 = new PVORMINDA();
						cVal1.m_TÜÜP = PVORMINDA.TÜÜP.TAANDRIDA;
						cVal1.m_oVäärtus = PARLÕIK.TAANE.ESIREATAANE;
						m_cÜmbris.VormindaParagraaf(cVal1);
						PVORMINDA cVal3 = new PVORMINDA();
						cVal3.m_TÜÜP = PVORMINDA.TÜÜP.TAANEVASAK;
						cVal3.m_oVäärtus = m_nNupp2 * 100 / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal3);
						PVORMINDA cVal2 = new PVORMINDA();
						cVal2.m_TÜÜP = PVORMINDA.TÜÜP.TAANETAANDRIDA;
						cVal2.m_oVäärtus = ((nTaand1 - m_nNupp2) * 100) / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal2);
					}
					return;
				}
				// Mirror of handle 1 with the top handle's snapshot as the fixed end; equal
				// positions fall to ESIREATAANE with Taandrida 0.
				if (m_nLohista == 2) {
					int nTaand2 = m_nNupp2 + (e.Location.X - m_nLohistaX);
					if (m_nNupp1 < nTaand2) {
						PVORMINDA cVal1 = new PVORMINDA();
						cVal1.m_TÜÜP = PVORMINDA.TÜÜP.TAANDRIDA;
						cVal1.m_oVäärtus = PARLÕIK.TAANE.LÕIGUTAANE;
						m_cÜmbris.VormindaParagraaf(cVal1);
						PVORMINDA cVal2 = new PVORMINDA();
						cVal2.m_TÜÜP = PVORMINDA.TÜÜP.TAANEVASAK;
						cVal2.m_oVäärtus = m_nNupp1 * 100 / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal2);
						PVORMINDA cVal3 = new PVORMINDA();
						cVal3.m_TÜÜP = PVORMINDA.TÜÜP.TAANETAANDRIDA;
						cVal3.m_oVäärtus = ((nTaand2 - m_nNupp1) * 100) / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal3);
					} else {
						PVORMINDA cVal1 = new PVORMINDA();
						cVal1.m_TÜÜP = PVORMINDA.TÜÜP.TAANDRIDA;
						cVal1.m_oVäärtus = PARLÕIK.TAANE.ESIREATAANE;
						m_cÜmbris.VormindaParagraaf(cVal1);
						PVORMINDA cVal2 = new PVORMINDA();
						cVal2.m_TÜÜP = PVORMINDA.TÜÜP.TAANEVASAK;
						cVal2.m_oVäärtus = nTaand2 * 100 / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal2);
						PVORMINDA cVal3 = new PVORMINDA();
						cVal3.m_TÜÜP = PVORMINDA.TÜÜP.TAANETAANDRIDA;
						cVal3.m_oVäärtus = ((m_nNupp1 - nTaand2) * 100) / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal3);
					}
					return;
				}
				// Only the left indent changes; type and Taandrida are not sent.
				if (m_nLohista == 3) {
					int nEsimese = m_nNupp3 + (e.Location.X - m_nLohistaX);
					PVORMINDA cVal = new PVORMINDA();
					cVal.m_TÜÜP = PVORMINDA.TÜÜP.TAANEVASAK;
					cVal.m_oVäärtus = (nEsimese * 100) / m_nSuum;
					m_cÜmbris.VormindaParagraaf(cVal);
					return;
				}
				// The handle sits at page width minus right indent, so the new indent is width
				// minus the new position: width 600, handle dragged from 550 to 530 gives 70, sent
				// as 70 at zoom 100.
				if (m_nLohista == 4) {
					int nInvParem = m_nNupp4 + (e.Location.X - m_nLohistaX);
					int nParem = m_mLAIUS.TooMõõt(m_nSuum) - nInvParem;
					PVORMINDA cVal = new PVORMINDA();
					cVal.m_TÜÜP = PVORMINDA.TÜÜP.TAANEPAREM;
					cVal.m_oVäärtus = (nParem * 100) / m_nSuum;
					m_cÜmbris.VormindaParagraaf(cVal);
					return;
				}
			}
		}

		/// <summary>
		/// Applies the drag once more at the release point, so the final position is kept even
		/// without a last move event, then clears both drag states.
		/// </summary>
		private void HoriJoonlaud_MouseUp(Object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) {
				int nEsimeneKorrastusX = m_nHoriKerija;
				int nXAlgus = m_nXAlgus - nEsimeneKorrastusX;
				// Stays false for a tab MouseMove already deleted, so that index is not touched
				// again.
				if (m_bLohistaTabulaator) {
					int nTab = (e.Location.X - nXAlgus) * 100 / m_nSuum;
					if (nTab + m_mVASAK.TooMõõt(m_nSuum) < 0) {
						m_cÜmbris.LõikKustutaTabulaator(m_nTabulaatorIndeks);
					} else {
						m_cÜmbris.LõikMuudaTabulaator(m_nTabulaatorIndeks, nTab);
					}
				} else if (m_nLohista == 1) {
					int nTaand1 = m_nNupp1 + (e.Location.X - m_nLohistaX);
					if (m_nNupp2 > nTaand1) {
						PVORMINDA cVal1 = new PVORMINDA();
						cVal1.m_TÜÜP = PVORMINDA.TÜÜP.TAANDRIDA;
						cVal1.m_oVäärtus = PARLÕIK.TAANE.LÕIGUTAANE;
						m_cÜmbris.VormindaParagraaf(cVal1);
						PVORMINDA cVal2 = new PVORMINDA();
						cVal2.m_TÜÜP = PVORMINDA.TÜÜP.TAANEVASAK;
						cVal2.m_oVäärtus = nTaand1 * 100 / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal2);
						PVORMINDA cVal3 = new PVORMINDA();
						cVal3.m_TÜÜP = PVORMINDA.TÜÜP.TAANETAANDRIDA;
						cVal3.m_oVäärtus = ((m_nNupp2 - nTaand1) * 100) / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal3);
					} else {
						PVORMINDA cVal1 = new PVORMINDA();
						cVal1.m_TÜÜP = PVORMINDA.TÜÜP.TAANDRIDA;
						cVal1.m_oVäärtus = PARLÕIK.TAANE.ESIREATAANE;
						m_cÜmbris.VormindaParagraaf(cVal1);
						PVORMINDA cVal3 = new PVORMINDA();
						cVal3.m_TÜÜP = PVORMINDA.TÜÜP.TAANEVASAK;
						cVal3.m_oVäärtus = m_nNupp2 * 100 / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal3);
						PVORMINDA cVal2 = new PVORMINDA();
						cVal2.m_TÜÜP = PVORMINDA.TÜÜP.TAANETAANDRIDA;
						cVal2.m_oVäärtus = ((nTaand1 - m_nNupp2) * 100) / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal2);
					}
				} else if (m_nLohista == 2) {
					int nTaand2 = m_nNupp2 + (e.Location.X - m_nLohistaX);
					if (m_nNupp1 < nTaand2) {
						PVORMINDA cVal1 = new PVORMINDA();
						cVal1.m_TÜÜP = PVORMINDA.TÜÜP.TAANDRIDA;
						cVal1.m_oVäärtus = PARLÕIK.TAANE.LÕIGUTAANE;
						m_cÜmbris.VormindaParagraaf(cVal1);
						PVORMINDA cVal2 = new PVORMINDA();
						cVal2.m_TÜÜP = PVORMINDA.TÜÜP.TAANEVASAK;
						cVal2.m_oVäärtus = m_nNupp1 * 100 / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal2);
						PVORMINDA cVal3 = new PVORMINDA();
						cVal3.m_TÜÜP = PVORMINDA.TÜÜP.TAANETAANDRIDA;
						cVal3.m_oVäärtus = ((nTaand2 - m_nNupp1) * 100) / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal3);
					} else {
						PVORMINDA cVal1 = new PVORMINDA();
						cVal1.m_TÜÜP = PVORMINDA.TÜÜP.TAANDRIDA;
						cVal1.m_oVäärtus = PARLÕIK.TAANE.ESIREATAANE;
						m_cÜmbris.VormindaParagraaf(cVal1);
						PVORMINDA cVal2 = new PVORMINDA();
						cVal2.m_TÜÜP = PVORMINDA.TÜÜP.TAANEVASAK;
						cVal2.m_oVäärtus = nTaand2 * 100 / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal2);
						PVORMINDA cVal3 = new PVORMINDA();
						cVal3.m_TÜÜP = PVORMINDA.TÜÜP.TAANETAANDRIDA;
						cVal3.m_oVäärtus = ((m_nNupp1 - nTaand2) * 100) / m_nSuum;
						m_cÜmbris.VormindaParagraaf(cVal3);
					}
				} else if (m_nLohista == 3) {
					int nEsimene = m_nNupp3 + (e.Location.X - m_nLohistaX);
					PVORMINDA cVal = new PVORMINDA();
					cVal.m_TÜÜP = PVORMINDA.TÜÜP.TAANEVASAK;
					cVal.m_oVäärtus = (nEsimene * 100) / m_nSuum;
					m_cÜmbris.VormindaParagraaf(cVal);
				} else if (m_nLohista == 4) {
					int nInvParem = m_nNupp4 + (e.Location.X - m_nLohistaX);
					int nParem = m_mLAIUS.TooMõõt(m_nSuum) - nInvParem;
					PVORMINDA cVal = new PVORMINDA();
					cVal.m_TÜÜP = PVORMINDA.TÜÜP.TAANEPAREM;
					cVal.m_oVäärtus = (nParem * 100) / m_nSuum;
					m_cÜmbris.VormindaParagraaf(cVal);
				}
				// Tab order is tidied only once a tab drag finishes.
				if (m_bLohistaTabulaator) {
					m_cÜmbris.LõikKorrastaTabulaatorid();
				}
				m_nLohista = 0;
				m_bLohistaTabulaator = false;
			}
			Capture = false;
		}

		/// <summary>
		/// A zero width or height is skipped because a Bitmap cannot have a zero dimension, so the
		/// old buffer stays.
		/// </summary>
		private void Küljenda()
		{
			Size szMeet = ClientSize;
			if (szMeet.Width > 0 && szMeet.Height > 0) {
				m_bmGraafika.Dispose();
				m_bmGraafika = new Bitmap(szMeet.Width, szMeet.Height);
				m_gGraafika.Dispose();
				m_gGraafika = Graphics.FromImage(m_bmGraafika);
				VärskendaGraafika();
			}
		}

		/// <summary>
		/// Copies the buffer onto the control through CreateGraphics, so updates show without
		/// waiting for Paint.
		/// </summary>
		private void VärskendaGraafika()
		{
			Joonista(m_gGraafika);
			Graphics gGraafika = CreateGraphics();
			gGraafika.DrawImage(m_bmGraafika, new Point(0, 0));
			gGraafika.Dispose();
		}

		/// <summary>
		/// Stores Klooni results of the paragraph, measures and each tab rather than the caller's
		/// objects, replaces the tab list and redraws at once.
		/// </summary>
		public void Värskenda(MÕÕT.MÕÕTÜHIK mõõtühik, PARLÕIK lõik, MÕÕT vasak, MÕÕT laius, MÕÕT parem, int nXAlgus, int nSuum, List<PARTAB> arrTAB, int nHoriKerija, bool bKüljendivaade)
		{
			m_MÕÕTÜHIK = mõõtühik;
			m_LÕIK = lõik.Klooni();
			m_mVASAK = vasak.Klooni();
			m_mLAIUS = laius.Klooni();
			m_mPAREM = parem.Klooni();
			m_nXAlgus = nXAlgus;
			m_nSuum = nSuum;
			m_arrTAB.Clear();
			for (int nI = 0; nI < arrTAB.Count; nI++) {
				m_arrTAB.Add(arrTAB[nI].Klooni());
			}
			m_nHoriKerija = nHoriKerija;
			m_bKüljendivaade = bKüljendivaade;
			VärskendaGraafika();
		}

		/// <summary>
		/// Layers are painted in order, so the indent handles end up over the scale and tab
		/// markers.
		/// </summary>
		private void Joonista(Graphics g)
		{
			int nEsimeneKorrastusX = m_nHoriKerija;
			int nXAlgus = m_nXAlgus - nEsimeneKorrastusX;
			Size szMeet = ClientSize;
			Color cr1 = Color.FromArgb(32, 32, 32);
			Color cr2 = Color.FromArgb(96, 96, 96);
			Color cr3 = Color.FromArgb(210, 210, 210);
			Font fnt1 = new Font("Arial", 8);
			Pen p1 = new Pen(cr1), p2 = new Pen(cr2);
			SolidBrush b1 = new SolidBrush(cr1), b3 = new SolidBrush(cr3);
			using (SolidBrush bTaust = new SolidBrush(Color.FromArgb(230, 230, 230)))
				g.FillRectangle(bTaust, ClientRectangle);
			// Picks the smallest whole count of units whose scaled length exceeds a sample
			// number's width. If one centimetre scales to 20 px, two to 40 px and the sample is 35
			// px, labels read 2, 4, 6 every 40 px. If no count qualifies, both stay 1.
			int nSammuM = 0;
			int nSammSuurus = 0;
			switch (m_MÕÕTÜHIK) {
				case MÕÕT.MÕÕTÜHIK.CM: {
						SizeF szNumber = g.MeasureString("00000", fnt1);
						nSammuM = 1;
						nSammSuurus = 1;
						for (int nMeetr = 1; nMeetr < 99999; nMeetr++) {
							int nPikkus = (m_mLAIUS.TooPikselCM(nMeetr) * m_nSuum) / 100;
							if (nPikkus > szNumber.Width) {
								nSammuM = nPikkus;
								nSammSuurus = nMeetr;
								break;
							}
						}
						break;
					}
				case MÕÕT.MÕÕTÜHIK.MM: {
						SizeF szNumber = g.MeasureString("0000000", fnt1);
						nSammuM = 1;
						nSammSuurus = 1;
						for (int nMeetr = 1; nMeetr < 99999; nMeetr++) {
							int nPikkus = (m_mLAIUS.TooPikselMM(nMeetr) * m_nSuum) / 100;
							if (nPikkus > szNumber.Width) {
								nSammuM = nPikkus;
								nSammSuurus = nMeetr;
								break;
							}
						}
						break;
					}
				case MÕÕT.MÕÕTÜHIK.PUNKT: {
						SizeF szNumber = g.MeasureString("0000000", fnt1);
						nSammuM = 1;
						nSammSuurus = 1;
						for (int nMeetr = 1; nMeetr < 99999; nMeetr++) {
							int nPikkus = (m_mLAIUS.TooPikselPunkt(nMeetr) * m_nSuum) / 100;
							if (nPikkus > szNumber.Width) {
								nSammuM = nPikkus;
								nSammSuurus = nMeetr;
								break;
							}
						}
						break;
					}
				case MÕÕT.MÕÕTÜHIK.TOLL: {
						SizeF szNumber = g.MeasureString("00000", fnt1);
						nSammuM = 1;
						nSammSuurus = 1;
						for (int nMeetr = 1; nMeetr < 99999; nMeetr++) {
							int nPikkus = (m_mLAIUS.TooPikselToll(nMeetr) * m_nSuum) / 100;
							if (nPikkus > szNumber.Width) {
								nSammuM = nPikkus;
								nSammSuurus = nMeetr;
								break;
							}
						}
						break;
					}
			}
			Rectangle rcLaius = new Rectangle(nXAlgus, 7, m_mLAIUS.TooMõõt(m_nSuum), 15);
			using (SolidBrush bLaius = new SolidBrush(Color.FromArgb(255, 255, 255)))
				g.FillRectangle(bLaius, rcLaius);
			// A gray block of width m_mPAREM sits right after the white page strip.
			Rectangle rcPlokk = new Rectangle(nXAlgus + m_mLAIUS.TooMõõt(m_nSuum), 7, m_mPAREM.TooMõõt(m_nSuum), 15);
			using (SolidBrush bPlokk = new SolidBrush(Color.FromArgb(164, 164, 164)))
				g.FillRectangle(bPlokk, rcPlokk);
			int nXLopp = nXAlgus + m_mLAIUS.TooMõõt(m_nSuum) + m_mPAREM.TooMõõt(m_nSuum);
			int nTähtsus = 0;
			// The label at the page start is skipped; each text is centred on its step and on the
			// control height, 1 px up.
			for (int x = nXAlgus; x < nXLopp; x += nSammuM) {
				if (nTähtsus != 0) {
					SizeF szTähis = g.MeasureString(nTähtsus.ToString(), fnt1);
					g.DrawString(nTähtsus.ToString(), fnt1, b1, new PointF(x - szTähis.Width / 2, ((float)szMeet.Height - szTähis.Height) / (float)2 - 1));
				}
				nTähtsus += nSammSuurus;
			}
			nTähtsus = 0;
			// Quarter and three-quarter steps get short ticks, the half a longer one, only before
			// the end of the right block.
			for (int x = nXAlgus; x < nXLopp; x += nSammuM) {
				if (x + nSammuM / 4 < nXLopp) {
					g.DrawLine(p1, new Point(x + nSammuM / 4, 12), new Point(x + nSammuM / 4, 16));
				}
				if (x + (nSammuM / 2) < nXLopp) {
					g.DrawLine(p1, new Point(x + (nSammuM / 2), 10), new Point(x + (nSammuM / 2), 18));
				}
				if (x + nSammuM - (nSammuM / 4) < nXLopp) {
					g.DrawLine(p1, new Point(x + nSammuM - (nSammuM / 4), 12), new Point(x + nSammuM - (nSammuM / 4), 16));
				}
				nTähtsus += nSammSuurus;
			}
			// Layout view only: a gray block for m_mVASAK left of the page start, numbered outward
			// from it.
			if (m_bKüljendivaade) {
				rcPlokk = new Rectangle(nXAlgus - m_mVASAK.TooMõõt(m_nSuum), 7, m_mVASAK.TooMõõt(m_nSuum), 15);
				using (SolidBrush bPlokk = new SolidBrush(Color.FromArgb(164, 164, 164)))
					g.FillRectangle(bPlokk, rcPlokk);
				nXLopp = nXAlgus - m_mVASAK.TooMõõt(m_nSuum);
				nTähtsus = 0;
				for (int x = nXAlgus; x >= nXLopp; x -= nSammuM) {
					if (nTähtsus != 0) {
						SizeF szTähis = g.MeasureString(nTähtsus.ToString(), fnt1);
						g.DrawString(nTähtsus.ToString(), fnt1, b1, new PointF(x - szTähis.Width / 2, ((float)szMeet.Height - szTähis.Height) / (float)2 - 1));
					}
					nTähtsus += nSammSuurus;
				}
				nTähtsus = 0;
				// Runs one step past the block's left edge so a partial step there still gets
				// ticks, keeping only those right of the edge.
				for (int x = nXAlgus; x >= nXLopp - nSammuM; x -= nSammuM) {
					if (x + nSammuM / 4 > nXLopp) {
						g.DrawLine(p1, new Point(x + nSammuM / 4, 12), new Point(x + nSammuM / 4, 16));
					}
					if (x + (nSammuM / 2) > nXLopp) {
						g.DrawLine(p1, new Point(x + (nSammuM / 2), 10), new Point(x + (nSammuM / 2), 18));
					}
					if (x + nSammuM - (nSammuM / 4) > nXLopp) {
						g.DrawLine(p1, new Point(x + nSammuM - (nSammuM / 4), 12), new Point(x + nSammuM - (nSammuM / 4), 16));
					}
					nTähtsus += nSammSuurus;
				}
			}
			// Each tab is an L: a 2 px stroke from y 15 to 21 and a base along y 20-21 reaching 6
			// px right.
			for (int nI = 0; nI < m_arrTAB.Count; nI++) {
				PARTAB cTAB = m_arrTAB[nI];
				int nTAB = nXAlgus + cTAB.m_mVÄÄRTUS.TooMõõt(m_nSuum);
				g.DrawLine(p1, new Point(nTAB - 1, 15), new Point(nTAB - 1, 21));
				g.DrawLine(p1, new Point(nTAB, 15), new Point(nTAB, 21));
				g.DrawLine(p1, new Point(nTAB, 20), new Point(nTAB + 6, 20));
				g.DrawLine(p1, new Point(nTAB, 21), new Point(nTAB + 6, 21));
			}
			int nVasak = m_LÕIK.m_mVasak.TooMõõt(m_nSuum);
			int nParem = m_mLAIUS.TooMõõt(m_nSuum) - m_LÕIK.m_mParem.TooMõõt(m_nSuum);
			int nTaandrida = m_LÕIK.m_mTaandrida.TooMõõt(m_nSuum);
			int nTaand1 = 0;
			int nTaand2 = 0;
			int nTaand3 = 0;
			int nPParem = 0;
			// Must match the placement in MouseDown or presses miss the drawn handles.
			if (m_LÕIK.m_TAANE == default(PARLÕIK.TAANE)) {
				nTaand1 = nVasak;
				nTaand2 = nVasak;
				nTaand3 = nVasak;
				nPParem = nParem;
			} else if (m_LÕIK.m_TAANE == PARLÕIK.TAANE.LÕIGUTAANE) {
				nTaand1 = nVasak;
				nTaand2 = nVasak + nTaandrida;
				nTaand3 = nVasak + nTaandrida;
				nPParem = nParem;
			} else {
				nTaand1 = nVasak + nTaandrida;
				nTaand2 = nVasak;
				nTaand3 = nVasak;
				nPParem = nParem;
			}
			nTaand1 += nXAlgus;
			nTaand2 += nXAlgus;
			nTaand3 += nXAlgus;
			nPParem += nXAlgus;
			// Top handle points down with its tip at y 13; the lower and right handles point up
			// with the tip at y 15.
			Point[] aptNupp1 = new Point[] { new Point(nTaand1 - 5, 4), new Point(nTaand1 + 5, 4),
				new Point(nTaand1 + 5, 8), new Point(nTaand1, 13), new Point(nTaand1 - 5, 8), new Point(nTaand1 - 5, 4)};
			GraphicsPath cGP1 = new GraphicsPath();
			cGP1.AddLines(aptNupp1);
			g.FillPath(b3, cGP1);
			g.DrawLines(p2, aptNupp1);
			Point[] aptNupp2 = new Point[] { new Point(nTaand2 - 5, 24), new Point(nTaand2 + 5, 24),
				new Point(nTaand2 + 5, 20), new Point(nTaand2, 15), new Point(nTaand2 - 5, 20), new Point(nTaand2 - 5, 24)};
			GraphicsPath cGP2 = new GraphicsPath();
			cGP2.AddLines(aptNupp2);
			g.FillPath(b3, cGP2);
			g.DrawLines(p2, aptNupp2);
			// The box is filled from the closed outline but stroked with the open one, leaving out
			// the top edge that meets the lower handle's base.
			Point[] aptNupp3 = new Point[] { new Point(nTaand3 + 5, 25), new Point(nTaand3 + 5, 31),
				new Point(nTaand3 - 5, 31), new Point(nTaand3- 5, 25)};
			Point[] aptNupp4 = new Point[] { new Point(nTaand3 - 5, 25), new Point(nTaand3 + 5, 25),
				new Point(nTaand3 + 5, 31), new Point(nTaand3 - 5, 31), new Point(nTaand3 - 5, 25)};
			GraphicsPath cGP3 = new GraphicsPath();
			cGP3.AddLines(aptNupp4);
			g.FillPath(b3, cGP3);
			g.DrawLines(p2, aptNupp3);
			Point[] aptNupp5 = new Point[] { new Point(nPParem - 5, 24), new Point(nPParem + 5, 24),
				new Point(nPParem + 5, 20), new Point(nPParem, 15), new Point(nPParem - 5, 20), new Point(nPParem - 5, 24)};
			GraphicsPath cGP4 = new GraphicsPath();
			cGP4.AddLines(aptNupp5);
			g.FillPath(b3, cGP4);
			g.DrawLines(p2, aptNupp5);
			fnt1.Dispose();
			p1.Dispose();
			p2.Dispose();
			b1.Dispose();
			b3.Dispose();
		}

		/// <summary>
		/// Fixed 32 px, enough for the box drawn down to y 31.
		/// </summary>
		public int TooKõrgus()
		{
			return 32;
		}
	}
}
