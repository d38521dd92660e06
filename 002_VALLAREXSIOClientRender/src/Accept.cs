/*
 * Moves a highlight among the selectable fields of a SispacLayout drawn by a shared SispacRender,
 * driven by a direction character. Initialize stores the renderer and must run first, because
 * every other method reads the screen through it. ScrollAccept is the entry point: 'I' picks the
 * starting field through InitPos, '-', '+', '<' and '>' step through SetNewPosition, 'C' jumps to
 * the field whose selection character matches the input through IndiceCampoCarattere and
 * CarattereSelezione, and 'F' clears attributes. The selected field, its index, the filter, the
 * first function key and the invalidate rectangle are static, so this state carries over between
 * calls and is shared by all callers. Each move restores the old field's attribute, highlights the
 * new one with attribute 1 and can print a per-field message through SetMsg.
 */
namespace VALLAREX.SIO.Client.Render
{
	using System;
	using System.Drawing;
	using VALLAREX.SIO.Client.Layout;
	using VALLAREX.SIO.Client.Libraries.Utilities;

	public class Accept
	{
		#region Field

		/// <summary>
		/// Reused for each redraw; its coordinates are relative to the renderer's start row and
		/// column, and it is handed to SetInvalidateArea before each attribute change.
		/// </summary>
		protected static Rectangle _invalidateArea = new Rectangle(0, 0, 0, 0);
		/// <summary>
		/// Index in the layout of the highlighted field, set by 'I' and updated by moves and by
		/// 'C'.
		/// </summary>
		protected static int _fieldIndex      = 0;
		/// <summary>
		/// Attributo con il quale deve permettere la selezione di un nuovo campo
		/// </summary>
		public static int _filter            = 0;
		/// <summary>
		/// Stays null until an 'I' call in ScrollAccept, so the move cases and 'C' need an 'I' call
		/// first or they throw when they read its Colonna or Attributo.
		/// </summary>
		protected static SispacField    _selectedField = null;
		protected static SispacRender   _render        = null;
		/// <summary>
		/// First character of TabF of the field passed with 'I'; CarattereSelezione uses it when
		/// the group field is too short to hold a selection character.
		/// </summary>
		protected static string         _firstFunctionKey = "";
		/// <summary>
		/// Last byte passed to IndiceCampoCarattere, compared on screen by the '&lt;' branch of
		/// CarattereSelezione.
		/// </summary>
		protected static byte           _inputChar = 0;
		/// <summary>
		/// Lets SetNewPosition redirect to another direction at most once per outer call; it is
		/// cleared at the end of SetNewPosition.
		/// </summary>
		protected static bool           _recursion = false;

		#endregion

		#region Public

		/// <summary>
		/// Must be called before any other method, since all of them dereference _render.
		/// </summary>
		public static void Initialize(SispacRender pRender)
		{
			_render = pRender;
		}

		/// <summary>
		/// Scrolling sui campi di selezione
		/// </summary>
		/// <param name="pLayout"></param>
		/// <param name="pField"></param>
		/// <param name="direzione"></param>
		/// <param name="pSIOKeyCode"></param>
		/// <param name="pInputValue"></param>
		/// <param name="pGroupField"></param>
		/// <returns></returns>
		public static int ScrollAccept(SispacLayout pLayout, SispacField pField, char direzione, byte[] pSIOKeyCode, string pInputValue, byte[] pGroupField)
		{
			int output = 0;
			// The first byte of the key code is the attribute filter: 0 turns filtering off (-1),
			// any other value is converted by SispacToSioAttribute.
			int _attrSp = Utils.BAToInt(Utils.BASub(pSIOKeyCode, 0, 1), true);

			if (_attrSp == 0)
			{
				_filter = -1;
			}
			else
			{
				_filter = pField.SispacToSioAttribute(_attrSp, false);
			}

			switch (direzione)
			{
				case '-':
				case '+':
				case '<':
				case '>':

					// X is layout start column minus renderer start column plus field column, e.g.
					// Startcol 5, GetStartCol 2, Colonna 10 gives X 13; the height is always one
					// row.
					_invalidateArea.X = pLayout.Startcol - _render.GetStartCol() + _selectedField.Colonna;
					_invalidateArea.Y = pLayout.Startlin - _render.GetStartRow() + _selectedField.Riga;
					_invalidateArea.Width = _selectedField.Len;
					_invalidateArea.Height = 1;

					_render.SetInvalidateArea(_invalidateArea);
					// The old field gets its own attribute back before the index changes, so only
					// one field shows attribute 1.
					_render.UpdateFieldAttribute(pLayout, _selectedField, Convert.ToByte(_selectedField.Attributo));
					// SetNewPosition returns the current index when it finds no candidate, so the
					// same field can be highlighted again in place.
					_fieldIndex = SetNewPosition(pLayout, _selectedField, _fieldIndex, direzione, pSIOKeyCode);
					_selectedField = (SispacField)pLayout.GetField(_fieldIndex);

					_invalidateArea.X = pLayout.Startcol - _render.GetStartCol() + _selectedField.Colonna;
					_invalidateArea.Y = pLayout.Startlin - _render.GetStartRow() + _selectedField.Riga;
					_invalidateArea.Width = _selectedField.Len;
					_invalidateArea.Height = 1;

					_render.SetInvalidateArea(_invalidateArea);
					// The message is written before the new field is highlighted and the screen
					// refreshed.
					SetMsg(pLayout, _selectedField, 1, _fieldIndex, pSIOKeyCode, pGroupField);
					_render.UpdateFieldAttribute(pLayout, _selectedField, (byte)1);
					_render.Refresh();

					output = _fieldIndex; 
					
					break;
				case 'C':


					#region X

					pInputValue = pInputValue.ToUpper();

					// Only the first byte of the uppercased input is used as the selection
					// character.
					byte _carattere = Utils.StringToBA(pInputValue)[0];

					// A value of -1 means no selectable field shows that character, and it is
					// returned unchanged.
					if ((output= IndiceCampoCarattere(pLayout, _carattere, pGroupField)) != -1)
					{
                        SispacField _spIndex = (SispacField)pLayout.GetField(output);

                        // With no filter any match is accepted; otherwise the field's Attributo
                        // must equal the filter, so a filter of 0 rejects every match.
                        if ((_filter > 0 && _spIndex.Attributo == _filter) ||
                             _filter == -1)
                        {

                            // Unlike the move cases, the old field is restored and refreshed
                            // before the new index is stored.
                            _render.UpdateFieldAttribute(pLayout, _selectedField, Convert.ToByte(_selectedField.Attributo));

                            _invalidateArea.X = pLayout.Startcol - _render.GetStartCol() + _selectedField.Colonna;
                            _invalidateArea.Y = pLayout.Startlin - _render.GetStartRow() + _selectedField.Riga;
                            _invalidateArea.Width = _selectedField.Len;
                            _invalidateArea.Height = 1;

                            _render.SetInvalidateArea(_invalidateArea);
                            _render.Refresh();

                            _fieldIndex = output;
                            _selectedField = (SispacField)pLayout.GetField(output);

                            _invalidateArea.X = pLayout.Startcol - _render.GetStartCol() + _selectedField.Colonna;
                            _invalidateArea.Y = pLayout.Startlin - _render.GetStartRow() + _selectedField.Riga;
                            _invalidateArea.Width = _selectedField.Len;
                            _invalidateArea.Height = 1;

                            _render.SetInvalidateArea(_invalidateArea);
                            SetMsg(pLayout, _selectedField, 1, _fieldIndex, pSIOKeyCode, pGroupField);
                            _render.UpdateFieldAttribute(pLayout, _selectedField, (byte)1);
                            _render.Refresh();

                        }
                        else
                        {
                            // A match rejected by the filter returns -1 and leaves the selection
                            // unchanged.
                            output = -1;
                        }
					}

					#endregion

					break;
				case 'I':

					#region Ini

					// Throws ArgumentOutOfRangeException when TabF is empty.
					_firstFunctionKey = pField.TabF.Substring(0, 1);

					_fieldIndex = InitPos(pLayout, pInputValue, _firstFunctionKey);	

					// InitPos returns -1 only when the layout has no selectable field; index 0 is
					// then used.
					if (_fieldIndex == -1)
						_fieldIndex = 0;

					_selectedField = (SispacField)pLayout.GetField(_fieldIndex);

					_invalidateArea.X = pLayout.Startcol - _render.GetStartCol() + _selectedField.Colonna;
					_invalidateArea.Y = pLayout.Startlin - _render.GetStartRow() + _selectedField.Riga;
                    // Here the width comes from VideoFieldSize, whereas the move cases use Len.
                    _invalidateArea.Width = _selectedField.VideoFieldSize();
					_invalidateArea.Height = 1;

					_render.SetInvalidateArea(_invalidateArea);
					SetMsg(pLayout, _selectedField, 1, _fieldIndex, pSIOKeyCode, pGroupField);
					_render.UpdateFieldAttribute(pLayout, _selectedField, (byte)1);
					_render.Refresh();

					output = _fieldIndex;
					break;

					#endregion

				case 'F':

					#region F

					// 'F' sets attribute 0 through UpdateFieldAttribute, refreshes, and returns 0.
					for (int i = 0; i < pLayout.Numcampi; i++)
					{
						SispacField campo = (SispacField)pLayout.GetField(i);
						_render.UpdateFieldAttribute(pLayout, _selectedField, (byte)0);
					}

					_render.Refresh();

					break;

					#endregion
			}

			// An unrecognised direction character returns 0 without touching the screen.
			return output;

		}

		/// <summary>
		/// Posizionamento iniziale
		/// </summary>
		/// <param name="pLayout"></param>
		/// <param name="pInputValue"></param>
		/// <param name="pFunctionKey"></param>
		/// <returns></returns>
		public static int InitPos(SispacLayout pLayout, string pInputValue, string pFunctionKey)
		{
			// Returns the first selectable field matching the input, otherwise the first
			// selectable field, otherwise -1.
			int output = -1;

			// Empty input skips the search and goes straight to the fallback.
			if (!pInputValue.Equals(""))
			{
				// With '<' only the first character takes part, e.g. "AB" becomes "A".
				if (pFunctionKey.Equals("<") && pInputValue.Length > 1)
				{
					pInputValue = pInputValue.Substring(0, 1);
				}

				// For '+' and '-' a field matches when its trimmed on-screen text, read through
				// ReadField, starts with this trimmed input.
				string _sTemp = pInputValue.Trim();
				output = -1;

				for (int i = 0; i < pLayout.Numcampi; i++)
				{
					SispacField campo = (SispacField)pLayout.GetField(i);

					if (campo.IsSelezioneAccpocor())
					{
						#region +,-

						// Keys other than '+', '-' and '<' match nothing here, so they always get
						// the fallback.
						if (pFunctionKey.Equals("+") || pFunctionKey.Equals("-"))
						{
							byte[] _data = _render.ReadField(pLayout, campo);
							string _sData = Utils.BAToString(_data);
							string _sTemp1 = _sData.Trim();

							if (_sTemp1.StartsWith(_sTemp))
							{
								output = i;
								break;
							}
						}

						#endregion
						
						#region <

						else if (pFunctionKey.Equals("<"))
						{
							int _riga = pLayout.Startlin + campo.Riga - _render.StartRow;
							// The column starts one to the left because the inner loop increments
							// before reading; with Len 3 it checks the characters at field offsets
							// 0 and 1.
							int _colo = pLayout.Startcol + campo.Colonna - _render.StartCol - 1;
							
							string _s;

							// Once a field has matched, later fields are skipped, so the first
							// match wins.
							if (output == -1)
								for (int j = 1; j < campo.Len; j++)
								{
									_s = Convert.ToString(Convert.ToChar(_render.GetWinImage().GetCharAt(_riga, _colo = _colo + 1)));

									if (_s.Equals(_sTemp.Trim()))
									{
										output = i;
										break;
									}
								}
						}

						#endregion

					}
				}
			}

			if (output == -1)
			{
				// Fallback: the lowest-index field for which IsSelezioneAccpocor is true.
				for (int i = 0; i < pLayout.Numcampi; i++)
				{
					SispacField campo = (SispacField)pLayout.GetField(i);

					if (campo.IsSelezioneAccpocor())
					{
						return i;
					}
				}
			}

			return output;
		}

		/// <summary>
		/// Imposta il messaggio di selezione
		/// </summary>
		/// <param name="pLayput"></param>
		/// <param name="pField"></param>
		/// <param name="pAttribute"></param>
		/// <param name="pPosition"></param>
		/// <param name="pSIOKeyCode"></param>
		/// <param name="pGroupField"></param>
		public static void SetMsg(SispacLayout pLayput, SispacField pField, int pAttribute, int pPosition, byte[] pSIOKeyCode, byte[] pGroupField)
		{
			// The second byte of the key code decides display: only the value 1 shows a message.
			int _show = Utils.BAToInt(Utils.BASub(pSIOKeyCode, 1, 1), true);

			if (_show == 1)
			{
				string _messaggio = "";

				// Each position owns an 80-byte slot after 81 leading bytes, e.g. position 2 gives
				// offset 241, from which 78 bytes are read.
				int _offset = 81 + 80 * pPosition;

				// If the group field ends before the offset, the message stays empty, so the row
				// is only cleared.
				if (pGroupField.Length > _offset)
				{
					byte[] _msgByte = Utils.BASub(pGroupField, _offset, 78);
                    _messaggio = Utils.BAToString(_msgByte);
				}

                // The row is first blanked with 79 spaces so a shorter message leaves no leftover
                // text.
                _render.GetWinImage().SetCharsAt(23, 1, new string(' ',79), 0);
                _render.GetWinImage().SetCharsAt(23, 1, _messaggio, 0);

				// Only the message row is redrawn; the full 80 by 24 area is restored afterwards
				// so later redraws cover the whole window.
				_render.SetInvalidateArea(new Rectangle(0, 23, 78, 1));
				_render.Show(null);
				_render.SetInvalidateArea(new Rectangle(0, 0, 80, 24));
			}
		}

		/// <summary>
		/// Imposta la nuova posizione dopo la selezione
		/// </summary>
		/// <param name="pLayput"></param>
		/// <param name="pField"></param>
		/// <param name="pCurrPosition"></param>
		/// <param name="pDirection"></param>
		/// <param name="pStatus"></param>
		/// <returns></returns>
		public static int SetNewPosition(SispacLayout pLayput, SispacField pField, int pCurrPosition, char pDirection, byte[] pStatus)
		{

			// The filter is recomputed here without ScrollAccept's zero check; any value of 0 or
			// below accepts every candidate.
			int d = Utils.BAToInt(Utils.BASub(pStatus, 0, 1), true);
			_filter = pField.SispacToSioAttribute(d, false);

			// Walks indices cyclically from the current one, for at most Numcampi steps. It stops
			// at the first field that is selectable, has a Nome not starting with ".", shows
			// non-blank text and passes the filter, and that also meets the direction's position
			// test: '-' and '+' keep Colonna and need a smaller or larger Riga, '<' and '>' keep
			// Riga and need a smaller or larger Colonna, '/' and '\\' need only an earlier or
			// later Riga.
			int newPosition = pCurrPosition;
			SispacField tmpField = pLayput.GetField(newPosition) as SispacField;
			int currLine = tmpField.Riga;
			int currRow = tmpField.Colonna;

			int _p = -1;
			int _p1 = -1;

			for (int i = 0; i < pLayput.Numcampi; i++)
			{
				switch (pDirection)
				{
					case '-':

						#region -

						// After wrapping to the last index, currLine 99 lets any field in the same
						// column with Riga below 99 qualify.
						if (newPosition == 0)
						{
							newPosition = pLayput.Numcampi - 1;
							currLine = 99;
						}
						else
							newPosition--;

						// Getting back to the start means a full cycle found nothing: '-' retries
						// as '<', '+' as '>', '<' as '/' and '>' as '\\', at most once per outer
						// call.
						if (newPosition != pCurrPosition)
						{
							tmpField = pLayput.GetField(newPosition) as SispacField;

							// A field whose screen text is all spaces is skipped.
							string _s = Utils.BAToString(_render.GetWinImage().GetCharsAt(pLayput.Startlin - _render.GetStartRow() + tmpField.Riga, 
								pLayput.Startcol - _render.GetStartCol() + tmpField.Colonna,
								tmpField.VideoFieldSize())).Trim();

							if (tmpField.IsSelezioneAccpocor() &&
								tmpField.Colonna == currRow &&
								tmpField.Riga < currLine &&
								!tmpField.Nome.StartsWith(".") &&
								_s.Length != 0
								)


							{
								if (_filter <= 0)
								{
									_p = newPosition;
								}
								else if (_filter > 0 && tmpField.Attributo == _filter)
								{
									_p = newPosition;
								}
							}
						}
						else if (!_recursion)
						{
							_recursion = true;
							return SetNewPosition(pLayput, pField, pCurrPosition, '<', pStatus);
						}

						break;

					#endregion

					case '+':

						#region +

						// After wrapping to index 0, currLine -1 lets any field in the same column
						// qualify, so a field above can be chosen.
						if (newPosition == pLayput.Numcampi - 1)
						{
							newPosition = 0;
							currLine = -1;
						}
						else
							newPosition++;

						if (newPosition != pCurrPosition)
						{
							tmpField = pLayput.GetField(newPosition) as SispacField;

							string _s = Utils.BAToString(_render.GetWinImage().GetCharsAt(pLayput.Startlin - _render.GetStartRow() + tmpField.Riga, 
								pLayput.Startcol - _render.GetStartCol() + tmpField.Colonna,
								tmpField.VideoFieldSize())).TrimEnd(' ');
							if (tmpField.IsSelezioneAccpocor() &&
								tmpField.Colonna == currRow &&
								tmpField.Riga > currLine &&
								!tmpField.Nome.StartsWith(".") && 
								_s.Length != 0
								)
							{
								if (_filter <= 0)
								{
									_p = newPosition;
								}
								else if (_filter > 0 && tmpField.Attributo == _filter)
								{
									_p = newPosition;
								}
							}
						}
						else if (!_recursion)
						{
							_recursion = true;
							return SetNewPosition(pLayput, pField, pCurrPosition, '>', pStatus);
						}

						break;

					#endregion

					case '<':

						#region <

						if (newPosition == 0)
						{
							newPosition = pLayput.Numcampi - 1;
							// Wrapping sets currRow 99 so fields on the same row with Colonna
							// below 99 qualify.
							currRow = 99;
						}
						else
							newPosition--;

						if (newPosition != pCurrPosition)
						{
							tmpField = pLayput.GetField(newPosition) as SispacField;

							string _s = Utils.BAToString(_render.GetWinImage().GetCharsAt(pLayput.Startlin - _render.GetStartRow() + tmpField.Riga, 
								pLayput.Startcol - _render.GetStartCol() + tmpField.Colonna,
                                tmpField.VideoFieldSize())).TrimEnd(' ');
							if (tmpField.IsSelezioneAccpocor() &&
								tmpField.Riga == currLine &&
								tmpField.Colonna < currRow &&
								!tmpField.Nome.StartsWith(".") && 
								_s.Length != 0
								)
							{
								if (_filter <= 0)
								{
									_p = newPosition;
								}
								else if (_filter > 0 && tmpField.Attributo == _filter)
								{
									_p = newPosition;
								}
							}
						}
						else if (!_recursion)
						{
							_recursion = true;
							return SetNewPosition(pLayput, pField, pCurrPosition, '/', pStatus);
						}

						break;

					#endregion

					case '>':

						#region >

						if (newPosition == pLayput.Numcampi - 1)
						{
							newPosition = 0;
							// Wrapping sets currRow -1 so any field on the same row qualifies.
							currRow = -1;
						}
						else
							newPosition++;

						if (newPosition != pCurrPosition)
						{
							tmpField = pLayput.GetField(newPosition) as SispacField;

							string _s = Utils.BAToString(_render.GetWinImage().GetCharsAt(pLayput.Startlin - _render.GetStartRow() + tmpField.Riga, 
								pLayput.Startcol - _render.GetStartCol() + tmpField.Colonna,
                                tmpField.VideoFieldSize())).TrimEnd(' ');
							if (tmpField.IsSelezioneAccpocor() &&
								tmpField.Riga == currLine &&
								tmpField.Colonna > currRow &&
								!tmpField.Nome.StartsWith(".") && 
								_s.Length != 0
								)
							{
								if (_filter <= 0)
								{
									_p = newPosition;
								}
								else if (_filter > 0 && tmpField.Attributo == _filter)
								{
									_p = newPosition;
								}
							}
						}
						else if (!_recursion)
						{
							_recursion = true;
							return SetNewPosition(pLayput, pField, pCurrPosition, '\\', pStatus);
						}

						break;

					#endregion

					// '\\' and '/' have no column test; if no other field qualifies, they end by
					// choosing the starting index.
					case '\\':

						#region \

						if (newPosition == pLayput.Numcampi - 1)
						{
							newPosition = 0;
							currLine = -1;
						}
						else
							newPosition++;

						if (newPosition != pCurrPosition)
						{
							tmpField = pLayput.GetField(newPosition) as SispacField;

							string _s = Utils.BAToString(_render.GetWinImage().GetCharsAt(pLayput.Startlin - _render.GetStartRow() + tmpField.Riga, 
								pLayput.Startcol - _render.GetStartCol() + tmpField.Colonna,
                                tmpField.VideoFieldSize())).TrimEnd(' ');
							if (tmpField.IsSelezioneAccpocor() &&
								tmpField.Riga > currLine &&
								!tmpField.Nome.StartsWith(".") && 
								_s.Length != 0
								)
							{
								if (_filter <= 0)
								{
									_p = newPosition;
								}
								else if (_filter > 0 && tmpField.Attributo == _filter)
								{
									_p = newPosition;
								}
							}
						}
						else
						{
							_p = newPosition;
						}

						break;

					#endregion

					case '/':

						#region /

						if (newPosition == 0)
						{
							newPosition = pLayput.Numcampi - 1;
							currLine = 99;
						}
						else
							newPosition--;

						if (newPosition != pCurrPosition)
						{
							tmpField = pLayput.GetField(newPosition) as SispacField;

							string _s = Utils.BAToString(_render.GetWinImage().GetCharsAt(pLayput.Startlin - _render.GetStartRow() + tmpField.Riga, 
								pLayput.Startcol - _render.GetStartCol() + tmpField.Colonna,
                                tmpField.VideoFieldSize())).TrimEnd(' ');
							if (tmpField.IsSelezioneAccpocor() &&
								tmpField.Riga < currLine &&
								!tmpField.Nome.StartsWith(".") && 
								_s.Length != 0
								)
							{
								if (_filter <= 0)
								{
									_p = newPosition;
								}
								else if (_filter > 0 && tmpField.Attributo == _filter)
								{
									_p = newPosition;
								}
							}
						}
						else
						{
							_p = newPosition;
						}

						break;

						#endregion

				}

				if (((SispacField)pLayput.Fields[newPosition]).IsSelezioneAccpocor())
				{
					if (_p1 == -1)
						_p1 = newPosition;
				}

				// Stops scanning at the first candidate found.
				if (_p != -1)
					break;
			}

			// No candidate leaves the position unchanged.
			if (_p == -1)
				_p = pCurrPosition;

			_recursion = false;

			return _p;
		}

		/// <summary>
		/// RItorna l'indice di un campo dato un carattere di selezione
		/// </summary>
		/// <param name="pLayout"></param>
		/// <param name="pCar"></param>
		/// <param name="pGroupField"></param>
		/// <returns></returns>
		public static int IndiceCampoCarattere(SispacLayout pLayout, byte pCar, byte[] pGroupField)
		{
			byte _carSel;
			// Every field is scanned with no early exit, so the last matching field wins; -1 means
			// none.
			int _indx = -1;
			int _count = 0;
			int _zz = -1;
            _inputChar = pCar;

			for (int i = 0; i < pLayout.Numcampi; i++)
			{
				SispacField _spField = (SispacField)pLayout.GetField(i);

				if (_spField.IsSelezioneAccpocor())
				{
					_carSel = CarattereSelezione(pLayout, _spField, pGroupField, _count);

					// A space (32) never counts as a match.
					if (_carSel != 32 && _carSel == pCar)
					{
						_indx = i;
					}
				}

				// _count advances for every field, selectable or not, so the index passed to
				// CarattereSelezione always equals i.
				_count++;
			}

			return _indx;
		}

		/// <summary>
		/// Ritorna il carattere di selezione dato il campo ed il group field
		/// </summary>
		/// <param name="pLayout"></param>
		/// <param name="pField"></param>
		/// <param name="pGroupField"></param>
		/// <param name="pIndexAccField"></param>
		/// <returns></returns>
		public static byte CarattereSelezione(SispacLayout pLayout, SispacField pField, byte[] pGroupField, int pIndexAccField)
		{
			int _riga, _colo, _offset;
			byte _carSel, _c = 32;

			if (pField.IsSelezioneAccpocor())
			{
				// The selection byte is the last byte of the field's 80-byte slot, e.g. index 2
				// gives 81 + 160 + 79 = 320.
				_offset = 81 + ((80 * pIndexAccField) + 79);

				// The check uses > because the read is at _offset, so the group field must hold
				// at least _offset + 1 bytes.
				if (pGroupField.Length > _offset)
				{
					_carSel = pGroupField[_offset];

					_riga = pLayout.Startlin - _render.GetStartRow() + pField.Riga;
					_colo = pLayout.Startcol - _render.GetStartCol() + pField.Colonna;

					// Scans the field's Len screen characters; if none equals the group-field
					// byte, _c ends as the last character read, or 32 when Len is 0.
					for (int i = 0; i < pField.Len; i++)
					{
						_c =_render.GetWinImage().GetCharAt(_riga, _colo);

						if (_c == _carSel)
						{
							break;
						}

						_colo++;
					}
				}
                else
                {
                    // When the group field is too short, '+' and '-' return the first non-space
                    // character on screen, '<' returns the stored input byte if it appears in the
                    // field, and any other key yields 32.
                    if (_firstFunctionKey == "+" || _firstFunctionKey == "-")
                    {
                        _riga = pLayout.Startlin - _render.GetStartRow() + pField.Riga;
                        _colo = pLayout.Startcol - _render.GetStartCol() + pField.Colonna;

                        for (int i = 0; i < pField.VideoFieldSize(); i++)
                        {
                            _c = _render.GetWinImage().GetCharAt(_riga, _colo++);

                            if (_c != 32)
                                return _c;
                        }
                    }
                    else if (_firstFunctionKey == "<")
                    {
                        _riga = pLayout.Startlin - _render.GetStartRow() + pField.Riga;
                        _colo = pLayout.Startcol - _render.GetStartCol() + pField.Colonna;

                        for (int i = 0; i < pField.VideoFieldSize(); i++)
                        {
                            _c = _render.GetWinImage().GetCharAt(_riga, _colo++);

                            if (_c == _inputChar)
                                return _c;

                            _c = 32;
                        }
                    }
                }
			}

			// Fields that are not selectable always give 32.
			return _c;
		}
		#endregion
	}
}
