using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PDF_Builder.element;
using PDF_Builder.valem;

namespace PDF_Builder.element
{
	//Клас для електронної формули
	[Serializable]
	public class ELVALEM : ELEMENT
	{
		public Size m_cOrginaalSuurus;
		public List<VELEMENT> m_arrELEMENT1;
		private List<INDEKSELEMENT> m_arrINDEKSELEMENT;
		private int m_nTasand;
		public bool m_bMurraRead; //Дріб на кілька рядків
		public int m_nSuum; //Розмір елементу формули
		private int m_nBaasJoon; //Відстань від верху до базової лінії тексту
		private class REAALAD
		{
			public int m_n1;
			public int m_n2;

			public REAALAD()
			{
			}
		}
		private Size m_cElementSuurus;

		//Конструктор за замовчуванням
		public ELVALEM()
		{
			m_bMurraRead = true;
			m_nSuum = 100;

			//Задати список з вказівниками елементів формули
			m_arrINDEKSELEMENT = new List<INDEKSELEMENT>();

			//Задати список електронних елементів
			m_arrELEMENT1 = new List<VELEMENT>();

			//Задати оригінальний розмір елементу
			m_cOrginaalSuurus = new Size();
		}

		//Конструктор з розміром елементу
		public ELVALEM(int nSuum)
		{
			m_bMurraRead = true;
			m_nSuum = nSuum;

			//Задати список з вказівниками елементів формули
			m_arrINDEKSELEMENT = new List<INDEKSELEMENT>();

			//Задати список електронних елементів
			m_arrELEMENT1 = new List<VELEMENT>();

			//Додати електронний символ в список
			VELENTER cVELENTER = new VELENTER();
			cVELENTER.ArvutaSuurus(m_nSuum, false);
			m_arrELEMENT1.Add(cVELENTER);

			//Задати оригінальний розмір елементу формули
			m_cOrginaalSuurus = new Size(300, 100);
		}

		//Змінити розмір елементу
		public void ArvutaSuurus(int nSuum)
		{
			m_cSuurus = new Size(m_cOrginaalSuurus.Width * nSuum / 100, m_cOrginaalSuurus.Height * nSuum / 100);
			m_cSuurus100 = new Size(m_cOrginaalSuurus.Width, m_cOrginaalSuurus.Height);
			m_fTõus = 0;
		}

		//Намалювати формулу
		public void Joonista(Point ptNihe, Graphics g, int nReaKõrgus, bool bValitud, int nSuum, bool bPDF)
		{
			//Задати позиційовочне зміщення від боку гортання
			Point ptPos = new Point(m_ptPositsioon.X + ptNihe.X, m_ptPositsioon.Y + ptNihe.Y);
			ptPos.Y += nReaKõrgus - m_cSuurus.Height;
			if (bPDF)
			{
				//Для копіювання в створений PDF файл дісталась позиція 0;0
				ptPos = new Point(0, 0);
			}

			//Задати координати
			Rectangle rFormula = new Rectangle(ptPos, m_cSuurus);

			//Встановити вікно виводу графіки
			g.SetClip(rFormula);

			//Залити реальну область формули
			g.FillRectangle(SystemBrushes.Control, rFormula);

			//Пройтися по всіх елементах формули
			for (int i = 0; i < m_arrINDEKSELEMENT.Count; i++)
			{
				//Дістати ссилку на вказівник
				INDEKSELEMENT cIndeksELEMENT = m_arrINDEKSELEMENT[i];

				//Малювати електронний елемент
				if (cIndeksELEMENT.m_Element.GetType() == typeof(VELMÄRK))
				{
					//Електронний символ
					(cIndeksELEMENT.m_Element as VELMÄRK).Joonista(g, false, nSuum, ptPos);
				}
				else if (cIndeksELEMENT.m_Element.GetType() == typeof(VelMURD))
				{
					//Дріб
					(cIndeksELEMENT.m_Element as VelMURD).Joonista(g, nSuum, ptPos);
				}
				else if (cIndeksELEMENT.m_Element.GetType() == typeof(VelJUUR))
				{
					//Корінь
					(cIndeksELEMENT.m_Element as VelJUUR).Joonista(g, nSuum, ptPos);
				}
				else if (cIndeksELEMENT.m_Element.GetType() == typeof(VelRUUTJUUR))
				{
					//Квадратний корінь
					(cIndeksELEMENT.m_Element as VelRUUTJUUR).Joonista(g, nSuum, ptPos);
				}
				else if (cIndeksELEMENT.m_Element.GetType() == typeof(VelSULG))
				{
					//Дужки
					(cIndeksELEMENT.m_Element as VelSULG).Joonista(g, nSuum, ptPos);
				}
				else if (cIndeksELEMENT.m_Element.GetType() == typeof(VELTEHTEMÄRK))
				{
					//Складний символ
					(cIndeksELEMENT.m_Element as VELTEHTEMÄRK).Joonista(g, false, nSuum, ptPos);
				}
			}

			//Вибрана формула?
			if (bValitud)
			{
				//Малювати виділення
				Rectangle r = new Rectangle(ptPos, m_cSuurus);
				g.FillRectangle(new SolidBrush(Color.FromArgb(0x64, 0, 0, 0xc8)), r);
			}

			//Геть вікно виводу графіки
			g.ResetClip();
		}

		//Розтягти елементи рядка за тим, що виступає за інші
		private void JoondaSuurenda(int nTasand, int nSuum, bool bArvutaSuurus)
		{
			//Заданий розмір формули
			bool bAntud = false;

			//Програти всі електронні елементи айється рівень
			for (int i = 0; i < m_arrELEMENT1.Count; i++)
			{
				VELEMENT cVELEMENT = m_arrELEMENT1[i];
				if (bArvutaSuurus && cVELEMENT.GetType() == typeof(VELENTER))
				{
					//Електронний символ
					(cVELEMENT as VELENTER).ArvutaSuurus(nSuum, (m_arrELEMENT1.Count != 1));
				}
				else if (bArvutaSuurus && cVELEMENT.GetType() == typeof(VELMÄRK))
				{
					//Електронний символ
					(cVELEMENT as VELMÄRK).ArvutaSuurus(nSuum);
				}
				else if (bArvutaSuurus && cVELEMENT.GetType() == typeof(VELTEHTEMÄRK))
				{
					//Складна фігура
					(cVELEMENT as VELTEHTEMÄRK).ArvutaSuurus(nSuum);
				}
				else if (cVELEMENT.GetType() == typeof(VelASTE))
				{
					//Ступінь
					(cVELEMENT as VelASTE).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
				}
				else if (cVELEMENT.GetType() == typeof(VelJUUR))
				{
					//Корінь
					(cVELEMENT as VelJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
				}
				else if (cVELEMENT.GetType() == typeof(VelMURD))
				{
					//Дріб
					(cVELEMENT as VelMURD).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
				}
				else if (cVELEMENT.GetType() == typeof(VelRUUTJUUR))
				{
					//Корінь квадратний
					(cVELEMENT as VelRUUTJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
				}
				else if (cVELEMENT.GetType() == typeof(VelSULG))
				{
					//Дужки
					(cVELEMENT as VelSULG).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
				}
			}

			//Задати формулу
			int nFormulaLaius = 0;
			int nFormulaKõrgus = 0;

			//Утворювати формулу із кількох рядків?
			if (m_bMurraRead)
			{
				//Задати перелік рядків
				List<REAALAD> arrREAD = new List<REAALAD>();

				//Задати змінні
				int nRea1 = 0;
				int nRealaius = 0;
				Point ptMarginaal = new Point(4, 4);

				//Пройтися по всіх електронних елементах
				for (int i = 0; i < m_arrELEMENT1.Count; i++)
				{
					//Взяти вказівник рядка
					VELEMENT cVELEMENT = m_arrELEMENT1[i];

					//Рядки на рівні?
					if (cVELEMENT.m_nTasand == nTasand)
					{
						if (cVELEMENT.GetType() == typeof(VELENTER))
						{
							//Перевизначити розміри
							(cVELEMENT as VELENTER).ArvutaSuurus(nSuum, (m_arrELEMENT1.Count != 1));
						}

						//Відділити рядки між собою і записати у перелік
						if (i > nRea1 && nRealaius + cVELEMENT.m_cSuurus.Width + 2 * ptMarginaal.X > m_cSuurus.Width)
						{
							REAALAD r = new REAALAD();
							r.m_n1 = nRea1;
							r.m_n2 = i - 1;
							arrREAD.Add(r);
							nRea1 = i;
							nRealaius = 0;
						}

						//Підрахувати довжину рядка
						nRealaius += cVELEMENT.m_cSuurus.Width;
					}
				}

				//Записати у перелік рядків
				REAALAD r1 = new REAALAD();
				r1.m_n1 = nRea1;
				r1.m_n2 = m_arrELEMENT1.Count - 1;
				arrREAD.Add(r1);

				//Задати змінні
				int nY = 0;

				//Пройтися по рядках
				for (int i = 0; i < arrREAD.Count; i++)
				{
					//Дістати рядок
					REAALAD cREA = arrREAD[i];
					int nReaLaius1 = 0;
					int nMaksBaasJoon = 0;
					int nMaksKõrgus1 = 0;

					//Пройтися по елементах рядка
					for (int j = cREA.m_n1; j <= cREA.m_n2; j++)
					{
						//Дістати ссилку на елемент
						VELEMENT cVELEMENT = m_arrELEMENT1[j];

						//Рядки на рівні?
						if (cVELEMENT.m_nTasand == nTasand)
						{
							if (cVELEMENT.GetType() == typeof(VELENTER))
							{
								//Перевизначити розміри
								(cVELEMENT as VELENTER).ArvutaSuurus(nSuum, (m_arrELEMENT1.Count != 1));
							}

							//Підрахунки
							nReaLaius1 += cVELEMENT.m_cSuurus.Width;

							//Баповий елемент головніший за інших?
							if (nMaksBaasJoon < cVELEMENT.m_nBaasJoon)
							{
								nMaksBaasJoon = cVELEMENT.m_nBaasJoon;
							}

							//Елемент нижче бапового нижче за памлять?
							if (nMaksKõrgus1 < cVELEMENT.m_cSuurus.Height - cVELEMENT.m_nBaasJoon)
							{
								nMaksKõrgus1 = cVELEMENT.m_cSuurus.Height - cVELEMENT.m_nBaasJoon;
							}

							//Задати властивість
							bAntud = true;
						}
					}

					//Визначити висоту рядку
					int nReaKõrgus = nMaksBaasJoon + nMaksKõrgus1;

					//Задати відкориговану позицію x елементу
					int nX = 0;

					//Розташувати звревши елементи рядка
					for (int j = cREA.m_n1; j <= cREA.m_n2; j++)
					{
						//Дістати ссилку на елемент
						VELEMENT cVELEMENT = m_arrELEMENT1[j];

						//Рядки на рівні?
						if (cVELEMENT.m_nTasand == nTasand)
						{
							//Задати координати елементу
							cVELEMENT.m_ptPos = new Point(nX, nY + (nMaksBaasJoon - cVELEMENT.m_nBaasJoon));

							//Перевести позицію x на кінець успішного символу
							nX += cVELEMENT.m_cSuurus.Width;
						}
					}

					//Уточнити ширину фомули
					if (nFormulaLaius < nReaLaius1)
					{
						nFormulaLaius = nReaLaius1;
					}

					//Перевести позицію y на кінець успішного символу
					nY += nReaKõrgus + 6 * m_nSuum / 100;
				}

				//Запам'ятати висоту формули
				nFormulaKõrgus = nY;
			}
			else
			{
				//Максимальні величини
				int nReaLaius1 = 0;
				int nMaksBaasJoon = 0;
				int nMaksKõrgus1 = 0;

				//Пройтися по електронних елементах
				for (int i = 0; i < m_arrELEMENT1.Count; i++)
				{
					//Взяти вказівник рядка
					VELEMENT cVELEMENT = m_arrELEMENT1[i];

					//Рядки на рівні?
					if (cVELEMENT.m_nTasand == nTasand)
					{
						if (cVELEMENT.GetType() == typeof(VELENTER))
						{
							//Перевизначити розміри
							(cVELEMENT as VELENTER).ArvutaSuurus(nSuum, (m_arrELEMENT1.Count != 1));
						}

						//Підрахунки
						nReaLaius1 += cVELEMENT.m_cSuurus.Width;

						//Баповий елемент головніший за інших?
						if (nMaksBaasJoon < cVELEMENT.m_nBaasJoon)
						{
							nMaksBaasJoon = cVELEMENT.m_nBaasJoon;
						}

						//Елемент нижче бапового нижче за памлять?
						if (nMaksKõrgus1 < cVELEMENT.m_cSuurus.Height - cVELEMENT.m_nBaasJoon)
						{
							nMaksKõrgus1 = cVELEMENT.m_cSuurus.Height - cVELEMENT.m_nBaasJoon;
						}

						//Задати властивість
						bAntud = true;
					}
				}

				//Задати відкоригоану позицію x елементу
				int nX = 0;

				//Пройтися по елементах рядка
				for (int i = 0; i < m_arrELEMENT1.Count; i++)
				{
					//Дістати ссилку на елемент
					VELEMENT cVELEMENT = m_arrELEMENT1[i];

					//Рядки на рівні?
					if (cVELEMENT.m_nTasand == nTasand)
					{
						//Задати координати елементу
						cVELEMENT.m_ptPos = new Point(nX, nMaksBaasJoon - cVELEMENT.m_nBaasJoon);

						//Перевести позицію x на кінець успішного символу
						nX += cVELEMENT.m_cSuurus.Width;
					}
				}

				nFormulaLaius = nReaLaius1;
				nFormulaKõrgus = nMaksBaasJoon + nMaksKõrgus1;
			}

			//Вказаний розмір?
			if (bAntud)
			{
				m_cElementSuurus = new Size(nFormulaLaius, nFormulaKõrgus);
				m_nBaasJoon = nFormulaKõrgus / 2;
			}
		}

		//Знайти максимальний рівень електронної формули
		private void ArvutaMaksTasand(ref int nTasand)
		{
			//Пройтись по загалу
			m_nTasand = 0;
			for (int i = 0; i < m_arrELEMENT1.Count; i++)
			{
				VELEMENT cVELEMENT = m_arrELEMENT1[i];
				cVELEMENT.m_nTasand = m_nTasand + 1;
				if (nTasand < cVELEMENT.m_nTasand)
				{
					//Запам'ятати значення
					nTasand = cVELEMENT.m_nTasand;
				}

				//Вставлений елемент?
				if (cVELEMENT.GetType() == typeof(VelASTE))
				{
					//Ступінь
					(cVELEMENT as VelASTE).ArvutaMaksTasand(ref nTasand);
				}
				else if (cVELEMENT.GetType() == typeof(VelJUUR))
				{
					//Корінь
					(cVELEMENT as VelJUUR).ArvutaMaksTasand(ref nTasand);
				}
				else if (cVELEMENT.GetType() == typeof(VelMURD))
				{
					//Дріб
					(cVELEMENT as VelMURD).ArvutaMaksTasand(ref nTasand);
				}
				else if (cVELEMENT.GetType() == typeof(VelRUUTJUUR))
				{
					//Корінь квадратний
					(cVELEMENT as VelRUUTJUUR).ArvutaMaksTasand(ref nTasand);
				}
				else if (cVELEMENT.GetType() == typeof(VelSULG))
				{
					//Дужки
					(cVELEMENT as VelSULG).ArvutaMaksTasand(ref nTasand);
				}
			}
		}

		//Індексувати елементи
		private void IndekseeriReastaElemendid(ref List<INDEKSELEMENT> arrINDEKSELEMENT, Point ptNihe)
		{
			//Пройтися по циклі елементів
			for (int i = 0; i < m_arrELEMENT1.Count; i++)
			{
				//Дістати елемент
				VELEMENT cVELEMENT = m_arrELEMENT1[i];

				//Зміщення електронного елементу
				cVELEMENT.m_ptPos.Offset(ptNihe);

				//Записати у перелік
				INDEKSELEMENT iREAELEMENT = new INDEKSELEMENT();
				iREAELEMENT.m_Element = cVELEMENT;
				iREAELEMENT.m_rElement = new Rectangle(cVELEMENT.m_ptPos, cVELEMENT.m_cSuurus);
				arrINDEKSELEMENT.Add(iREAELEMENT);

				//Вставлений елемент?
				if (cVELEMENT.GetType() == typeof(VelASTE))
				{
					//Ступінь
					(cVELEMENT as VelASTE).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
				}
				else if (cVELEMENT.GetType() == typeof(VelJUUR))
				{
					//Корінь
					(cVELEMENT as VelJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
				}
				else if (cVELEMENT.GetType() == typeof(VelMURD))
				{
					//Дріб
					(cVELEMENT as VelMURD).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
				}
				else if (cVELEMENT.GetType() == typeof(VelRUUTJUUR))
				{
					//Корінь квадратний
					(cVELEMENT as VelRUUTJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
				}
				else if (cVELEMENT.GetType() == typeof(VelSULG))
				{
					//Дужки
					(cVELEMENT as VelSULG).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
				}
			}
		}

		//Вирівняти усі спільні росміри і позиціонувати елементи
		public void ValmistaEtteValem()
		{
			//Очистити перелік
			m_arrINDEKSELEMENT.Clear();

			//Знайти максимальний рівень електронної формули
			int nTasand = 0;
			ArvutaMaksTasand(ref nTasand);

			//Спочатку задати розміри усьому рівню
			for (int i = nTasand; i >= 0; i--)
			{
				JoondaSuurenda(i, m_nSuum, true);
			}

			//Індексувати елементи
			Point ptNihe = new Point(4, 4);
			IndekseeriReastaElemendid(ref m_arrINDEKSELEMENT, ptNihe);
		}

		//Зробити копію елемента
		public List<VELEMENT> TeeKoopia()
		{
			//Сформувати перелік перетворених елементів
			List<VELEMENT> arrELEMENT1 = new List<VELEMENT>();

			//Пройтись по списку і сформувати перелік
			for (int i = 0; i < m_arrELEMENT1.Count; i++)
			{
				VELEMENT cKOPIAELEMENT = m_arrELEMENT1[i];
				if (cKOPIAELEMENT.GetType() == typeof(VELENTER))
				{
					//Електронний елемент
					VELENTER cVELENTER = new VELENTER();
					cVELENTER.m_KIRI = cKOPIAELEMENT.m_KIRI.Klooni();
					arrELEMENT1.Add(cVELENTER);
				}
				else if (cKOPIAELEMENT.GetType() == typeof(VELMÄRK))
				{
					//Електронний символ
					VELMÄRK cVELMÄRK = new VELMÄRK();
					cVELMÄRK.m_KIRI = cKOPIAELEMENT.m_KIRI.Klooni();
					cVELMÄRK.m_sMärk = (cKOPIAELEMENT as VELMÄRK).m_sMärk;
					arrELEMENT1.Add(cVELMÄRK);
				}
				else if (cKOPIAELEMENT.GetType() == typeof(VELTEHTEMÄRK))
				{
					//Складна фігура
					VELTEHTEMÄRK cVELTEHTEMÄRK = new VELTEHTEMÄRK();
					cVELTEHTEMÄRK.m_KIRI = cKOPIAELEMENT.m_KIRI.Klooni();
					cVELTEHTEMÄRK.m_Tüüp = (cKOPIAELEMENT as VELTEHTEMÄRK).m_Tüüp;
					arrELEMENT1.Add(cVELTEHTEMÄRK);
				}
				else if (cKOPIAELEMENT.GetType() == typeof(VelASTE))
				{
					//Ступінь
					(cKOPIAELEMENT as VelASTE).TeeKoopia(ref arrELEMENT1);
				}
				else if (cKOPIAELEMENT.GetType() == typeof(VelJUUR))
				{
					//Корінь
					(cKOPIAELEMENT as VelJUUR).TeeKoopia(ref arrELEMENT1);
				}
				else if (cKOPIAELEMENT.GetType() == typeof(VelMURD))
				{
					//Дріб
					(cKOPIAELEMENT as VelMURD).TeeKoopia(ref arrELEMENT1);
				}
				else if (cKOPIAELEMENT.GetType() == typeof(VelRUUTJUUR))
				{
					//Корінь квадратний
					(cKOPIAELEMENT as VelRUUTJUUR).TeeKoopia(ref arrELEMENT1);
				}
				else if (cKOPIAELEMENT.GetType() == typeof(VelSULG))
				{
					//Дужки
					(cKOPIAELEMENT as VelSULG).TeeKoopia(ref arrELEMENT1);
				}
			}

			//Повернути пєреєлік перетворених елементів
			return arrELEMENT1;
		}

		//Повернути текст сліду електронного елементу
		public string TooSalvestus()
		{
			//Зробити пєредачу в строку частин слду електронного елементу
			string s = "[";
			for (int i = 0; i < m_arrELEMENT1.Count; i++)
			{
				//Дістати елемент
				VELEMENT cVELEMENT = m_arrELEMENT1[i];

				//Вберти ключ визанчення кирилиці і номеру
				s += cVELEMENT.m_KIRI.TooSalvestus();

				//Обробити відповідний вид сліда
				if (cVELEMENT.GetType() == typeof(VELENTER))
				{
					s += "<#VENTER>";
				}
				else if (cVELEMENT.GetType() == typeof(VELMÄRK))
				{
					s += "<#VMARK " + (int)(cVELEMENT as VELMÄRK).m_sMärk + ">";
				}
				else if (cVELEMENT.GetType() == typeof(VELTEHTEMÄRK))
				{
					s += "<#VCHARACTER " + (int)(cVELEMENT as VELTEHTEMÄRK).m_Tüüp + ">";
				}
				else if (cVELEMENT.GetType() == typeof(VelASTE))
				{
					string strVELEMENT = (cVELEMENT as VelASTE).TooSalvestus();
					strVELEMENT = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strVELEMENT));
					s += "<#VDEGREE " + strVELEMENT + ">";
				}
				else if (cVELEMENT.GetType() == typeof(VelJUUR))
				{
					string strVELEMENT = (cVELEMENT as VelJUUR).TooSalvestus();
					strVELEMENT = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strVELEMENT));
					s += "<#VROOT " + strVELEMENT + ">";
				}
				else if (cVELEMENT.GetType() == typeof(VelMURD))
				{
					string strVELEMENT = (cVELEMENT as VelMURD).TooSalvestus();
					strVELEMENT = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strVELEMENT));
					s += "<#VFRACTURE " + strVELEMENT + ">";
				}
				else if (cVELEMENT.GetType() == typeof(VelRUUTJUUR))
				{
					string strVELEMENT = (cVELEMENT as VelRUUTJUUR).TooSalvestus();
					strVELEMENT = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strVELEMENT));
					s += "<#VSQUARE " + strVELEMENT + ">";
				}
				else if (cVELEMENT.GetType() == typeof(VelSULG))
				{
					string strVELEMENT = (cVELEMENT as VelSULG).TooSalvestus();
					strVELEMENT = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strVELEMENT));
					s += "<#VBRACKET " + (int)(cVELEMENT as VelSULG).m_TUUP + " " + strVELEMENT + ">";
				}
			}
			s += "]";

			//Повернути сформовані сліди електронного елемента
			return s;
		}

		//Видобути елемент з тексту і створити елемент
		public void AvaSõnest(string strBoks)
		{
			//Задати змінні
			int n1 = 0;
			int n2 = 0;
			int nSügavus = 0;

			//Цикл
			while (true)
			{
				//Уточнення, чи довжина текста ненульова
				if (strBoks.Length == 0)
				{
					break;
				}

				//Пройтись по усіх символах тексту
				for (int i = 0; i < strBoks.Length; i++)
				{
					//Дістати знак
					char cMärk = strBoks[i];

					//Слідкувати за сестемкою [ ... ]
					if (cMärk == '[')
					{
						//Уточнення, чи визначений верхній рівень програвання
						if (nSügavus == 0)
						{
							//Визначеити координату верхнього рівня програвання
							n1 = i;
						}

						//Нарощувати програвання
						nSügavus++;
					}
					else if (cMärk == ']')
					{
						//Приостановити програвання
						nSügavus--;

						//Уточнення, чи є верхній рівень програвання
						if (nSügavus == 0)
						{
							//Визначеити координату нижнього рівня програвання
							n2 = i;

							//Перевести у текст певний сегмент
							string strElement = strBoks.Substring(n1 + 1, n2 - (n1 + 1));

							//Відкоригувати текст
							strBoks = strBoks.Substring(0, n1) + strBoks.Substring(n2 + 1);

							//Видобути символ з сегменту
							LisaSõnest1(strElement);
						}
					}
				}
			}

			//Вирівняти усі спільні роэміри і позиціонувати елементи
			ValmistaEtteValem();
		}

		//Видобути елемент з тексту і створити елемент
		private void LisaSõnest1(string strSisu)
		{
			//Задати змінні
			VKIRI cVKIRI = null;

			//Цикл
			while (true)
			{
				//Уточнення, чи довжина сегменту ненульова
				if (strSisu.Length == 0)
				{
					break;
				}

				//Уточнення, чи це відкриваючий символ
				if (strSisu[0] == '<')
				{
					//Перевести у текст певний сегмент
					int nINDEX = strSisu.IndexOf('>', 0);

					//Уточнення, чи немає закриваючого символу кута
					if (nINDEX == -1)
					{
						//Вийти із циклу
						return;
					}

					//Видобути з сегменту слід
					string strMärksõna = strSisu.Substring(1, nINDEX - 1);
					if (strMärksõna.Contains("#VFONT"))
					{
						//Це слід символу
						string[] arrSisu = strMärksõna.Split(new char[] { ' ' });

						//Створити елемент і задати властивості
						VKIRI cUusKiri = new VKIRI();

						//Задати кирилицю
						byte[] arrBaidid = System.Convert.FromBase64String(arrSisu[1]);
						string strKirjatüüp = System.Text.Encoding.UTF8.GetString(arrBaidid);
						cUusKiri.m_strKirjatüüp = strKirjatüüp;
						cUusKiri.m_nSuurus = Convert.ToInt32(arrSisu[2]);
						cUusKiri.m_bPaks = (arrSisu[3] == "1");
						cUusKiri.m_bKaldkiri = (arrSisu[4] == "1");
						cUusKiri.m_bAllaJoonitud = (arrSisu[5] == "1");
						cUusKiri.m_bLäbiJoonitud = (arrSisu[6] == "1");
						cUusKiri.m_nKirjavärv = Convert.ToInt32(arrSisu[7]);

						//Визначити кирилицю формули
						cVKIRI = cUusKiri;
					}
					else if (strMärksõna.Contains("#VENTER"))
					{
						//Це слід символу переходу
						VELENTER cVELENTER = new VELENTER();
						cVELENTER.m_KIRI = cVKIRI.Klooni();
						m_arrELEMENT1.Add(cVELENTER);
					}
					else if (strMärksõna.Contains("#VMARK"))
					{
						//Це слід символу
						string[] arrSisu = strMärksõna.Split(new char[] { ' ' });
						VELMÄRK cVELMÄRK = new VELMÄRK();
						cVELMÄRK.m_sMärk = (char)Convert.ToInt32(arrSisu[1]);
						cVELMÄRK.m_KIRI = cVKIRI.Klooni();
						m_arrELEMENT1.Add(cVELMÄRK);
					}
					else if (strMärksõna.Contains("#VCHARACTER"))
					{
						//Це слід символу-фігури
						string[] arrSisu = strMärksõna.Split(new char[] { ' ' });

						//Задати форму
						VELTEHTEMÄRK cVELTEHTEMÄRK = new VELTEHTEMÄRK();
						cVELTEHTEMÄRK.m_Tüüp = (VELTEHTEMÄRK.TÜÜP)Enum.Parse(typeof(VELTEHTEMÄRK.TÜÜP), arrSisu[1]);
						cVELTEHTEMÄRK.m_KIRI = cVKIRI.Klooni();
						m_arrELEMENT1.Add(cVELTEHTEMÄRK);
					}
					else if (strMärksõna.Contains("#VDEGREE"))
					{
						//Це слід ступені
						string[] arrSisu = strMärksõna.Split(new char[] { ' ' });

						//Декодувати текст
						byte[] arrBaidid = System.Convert.FromBase64String(arrSisu[1]);
						string strTekst = System.Text.Encoding.UTF8.GetString(arrBaidid);

						//Задати ступінь
						VelASTE cVelASTE = new VelASTE();
						cVelASTE.AvaSõnest(strTekst);
						cVelASTE.m_KIRI = cVKIRI.Klooni();
						m_arrELEMENT1.Add(cVelASTE);
					}
					else if (strMärksõna.Contains("#VROOT"))
					{
						//Це слід кореня
						string[] arrSisu = strMärksõna.Split(new char[] { ' ' });

						//Декодувати текст
						byte[] arrBaidid = System.Convert.FromBase64String(arrSisu[1]);
						string strTekst = System.Text.Encoding.UTF8.GetString(arrBaidid);

						//Задати корінь
						VelJUUR cVelJUUR = new VelJUUR();
						cVelJUUR.AvaSõnest(strTekst);
						cVelJUUR.m_KIRI = cVKIRI.Klooni();
						m_arrELEMENT1.Add(cVelJUUR);
					}
					else if (strMärksõna.Contains("#VFRACTURE"))
					{
						//Це слід дробу
						string[] arrSisu = strMärksõna.Split(new char[] { ' ' });

						//Декодувати текст
						byte[] arrBaidid = System.Convert.FromBase64String(arrSisu[1]);
						string strTekst = System.Text.Encoding.UTF8.GetString(arrBaidid);

						//Задати дріб
						VelMURD cVelMURD = new VelMURD();
						cVelMURD.AvaSõnest(strTekst);
						cVelMURD.m_KIRI = cVKIRI.Klooni();
						m_arrELEMENT1.Add(cVelMURD);
					}
					else if (strMärksõna.Contains("#VSQUARE"))
					{
						//Це слід кореня квадратного
						string[] arrSisu = strMärksõna.Split(new char[] { ' ' });

						//Декодувати текст
						byte[] arrBaidid = System.Convert.FromBase64String(arrSisu[1]);
						string strTekst = System.Text.Encoding.UTF8.GetString(arrBaidid);

						//Задати корінь квадратний
						VelRUUTJUUR cVelRUUTJUUR = new VelRUUTJUUR();
						cVelRUUTJUUR.AvaSõnest(strTekst);
						cVelRUUTJUUR.m_KIRI = cVKIRI.Klooni();
						m_arrELEMENT1.Add(cVelRUUTJUUR);
					}
					else if (strMärksõna.Contains("#VBRACKET"))
					{
						//Це слід дужок
						string[] arrSisu = strMärksõna.Split(new char[] { ' ' });

						//Задати тип дужок
						VelSULG cVelSULG = new VelSULG();
						cVelSULG.m_TUUP = (VelSULG.SÄTE)Enum.Parse(typeof(VelSULG.SÄTE), arrSisu[1]);

						//Декодувати текст
						byte[] arrBaidid = System.Convert.FromBase64String(arrSisu[2]);
						string strTekst = System.Text.Encoding.UTF8.GetString(arrBaidid);

						cVelSULG.AvaSõnest(strTekst);
						cVelSULG.m_KIRI = cVKIRI.Klooni();
						m_arrELEMENT1.Add(cVelSULG);
					}

					//Відкоригувати сігмент
					strSisu = strSisu.Substring(nINDEX + 1);
				}
			}
		}
	}
}
