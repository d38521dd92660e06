using System;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Turns text marked with list, class and item tokens into indented lines; the static helpers
	/// build that marked text.
	/// </summary>
	public class ToStringFormatter
	{
		public const string LIST_ITEM_L = "["; 
		public const string LIST_ITEM_R = "]";
		/// <summary>
		/// Doubled braces keep single braces that appear in values from being taken as level
		/// markers.
		/// </summary>
		public const string LIST_BEGIN = "{{"; 
		public const string LIST_END = "}}";
		public const string ITEM = " -";
		public const string ITEM_VALUE = ": ";
		public const string CLASS_BEGIN = "<<";
		public const string CLASS_END = ">>";

		private class LevelMarker // Classe di supporto: memorizza la posizione del segnaposto di livello
		{
			public enum typeEnum{begin, end}

			public typeEnum MarkerType;
			public int position;
			public int positionNext;
			
			private LevelMarker(typeEnum type, int pos, string marker)
			{
				position = pos;
				positionNext = pos + marker.Length;
				MarkerType = type;
			}
			
			public static LevelMarker CreateBegin(int pos)
			{
				return new LevelMarker(typeEnum.begin, pos, LIST_BEGIN);
			}
			
			public static LevelMarker CreateEnd(int pos)
			{
				return new LevelMarker(typeEnum.end, pos, LIST_END);
			}
		}

		private class ItemMarker // Classe di supporto: memorizza la posizione del segnaposto item
		{
			public int mkPosition;
			public int mkPositionNext;
			public int valuePosition;
			public int valuePositionNext;
			public int itemEndPosition;
			
			private ItemMarker(int pos, string marker, int valuePos, string valueMarker, int endPos)
			{
				mkPosition = pos;
				mkPositionNext = pos + marker.Length;
				valuePosition = valuePos;
				// A missing value marker (-1) is stored as is instead of being shifted by the
				// marker length.
				valuePositionNext = valuePos > 0 ? valuePos + valueMarker.Length : valuePos;
				itemEndPosition = endPos;
			}
			
			public static ItemMarker Create(int pos, int valuePos, int endPos)
			{
				return new ItemMarker(pos, ITEM, valuePos, ITEM_VALUE, endPos);
			}
		}


		private string _replaceItem;
		private bool _itemOnNewLine;
		/// <summary>
		/// Nesting depth; each level adds two spaces in tabs().
		/// </summary>
		private int _level = 0; // Livello di tabulazione del testo
		/// <summary>
		/// Output accumulates across calls, so one instance should format one text only.
		/// </summary>
		private StringBuilder _text = new StringBuilder();

		public ToStringFormatter(bool itemOnNewLine, string replaceItem)
		{
			_itemOnNewLine = itemOnNewLine;
			_replaceItem = replaceItem;
		}

		/// <summary>
		/// Returns whichever of the list begin or end tokens comes first. A token at index 0 counts
		/// as found.
		/// </summary>
		private LevelMarker GetNextLMK(string textToFormat) // Ritorna il primo segnaposto di livello significativo (nel caso di più livelli)
		{
			LevelMarker markerFound = null;

			int median = textToFormat.IndexOf(LIST_BEGIN);
			int maxima = textToFormat.IndexOf(LIST_END);

			if(median >= 0 && maxima >= 0)
			{
				if(median < maxima)
				{
					markerFound = LevelMarker.CreateBegin(median);
				}
				else
				{
					markerFound = LevelMarker.CreateEnd(maxima);
				}
			}
			else if(median >= 0)
			{
				markerFound = LevelMarker.CreateBegin(median);
			}
			else if(maxima >= 0)
			{
				markerFound = LevelMarker.CreateEnd(maxima);
			}

			return markerFound;
		}

		/// <summary>
		/// Same search as GetNextLMK but for the class tokens; the begin/end markers record the
		/// list token lengths, and these happen to match the class tokens, both two characters.
		/// </summary>
		private LevelMarker GetNextClassMK(string textToFormat) // Ritorna il primo segnaposto di classe significativo (nel caso di più livelli)
		{
			LevelMarker markerFound = null;

			int min = textToFormat.IndexOf(CLASS_BEGIN);
			int max = textToFormat.IndexOf(CLASS_END);

			if(min >= 0 && max >= 0)
			{
				if(min < max)
				{
					markerFound = LevelMarker.CreateBegin(min);
				}
				else
				{
					markerFound = LevelMarker.CreateEnd(max);
				}
			}
			else if(min >= 0)
			{
				markerFound = LevelMarker.CreateBegin(min);
			}
			else if(max >= 0)
			{
				markerFound = LevelMarker.CreateEnd(max);
			}

			return markerFound;
		}

		private ItemMarker GetNextItem(string textToFormat) // Ritorna il primo segnaposto item
		{
			ItemMarker markerFound = null;

			// Ricerca del merker di inizio
			int markerStart = textToFormat.IndexOf(ITEM);
			int valueStart = -1;

			// Presenza del marker di inizio, si va a ricercare il marker che indetifica la presenza del valore del campo item
			if(markerStart >= 0)
			{
				// The value marker is searched after the item marker; it may belong to a later
				// item.
				valueStart = textToFormat.IndexOf(ITEM_VALUE, markerStart + ITEM.Length); 
				int markerEnd = textToFormat.IndexOf(ITEM, markerStart + ITEM.Length);
			
				// Calcolo marker di fine. Nel caso non si trovi si prende l'intera stringa testo a partire da dove è stato trovato l'item. Non presenta valori item
				markerFound = ItemMarker.Create(markerStart, valueStart, markerEnd > 0 ? markerEnd-1 : textToFormat.Length-1);
			}

			return markerFound;
		}

		/// <summary>
		/// Recursive: consumes the earliest list or class marker, writes the text before it,
		/// adjusts the level, then recurses on the rest. Nesting depth equals recursion depth.
		/// </summary>
		public string Format(string textToFormat) // Formattazione di testo in input contenente segnaposto per liste
		{
			string newText = "";
			if (!string.IsNullOrEmpty(textToFormat))
			{
				LevelMarker lmk = GetNextLMK(textToFormat);
				LevelMarker lmkClass = GetNextClassMK(textToFormat);
				if(lmk != null || lmkClass != null)
				{
					// Si decide quale è il marker da analizzare: si prende sempre il primo marker al primo giro
					LevelMarker markerToCheck = null;
					if(lmkClass == null)
					{
						markerToCheck = lmk;
					}
					else if(lmk == null)
					{
						markerToCheck = lmkClass;
					}
					else if(lmk.position < lmkClass.position)
					{
						markerToCheck = lmk;
					}
					else
					{
						markerToCheck = lmkClass;
					}
					switch(markerToCheck.MarkerType)
					{
						case LevelMarker.typeEnum.begin:
							ItemWrite(textToFormat.Substring(0, markerToCheck.position));  // Verifica se nel testo prima dell'inizio lista vi è la presenza di uno o più campi item
							newText = textToFormat.Substring(markerToCheck.positionNext);
							// The level changes after the preceding text is written, so that text
							// keeps the outer indent.
							_level++;
							break;

						case LevelMarker.typeEnum.end:
							ItemWrite(textToFormat.Substring(0, markerToCheck.position));  // Verifica se nel testo prima della fine lista vi è la presenza di uno o più campi item
							newText = textToFormat.Substring(markerToCheck.positionNext);
							_level--;
							break;
					}
					Format(newText);
				}
				else // Format della stringa finale
				{
					ItemWrite(textToFormat); // Verifica se nel testo dell'ultimo step vi è la presenza di uno o più campi item
					newText = "";
				}
			}
			return _text.ToString();
		}

		private void ItemWrite(string textToFormat) // Scompone il testo in input divindolo in items
		{
			ItemMarker imk;
			string subText = textToFormat;
			do
			{
				imk = GetNextItem(subText);
				if(imk != null)
				{
					if(imk.mkPosition > 0) // Scrittura del testo prima dell'item
					{
						// Drops the character just before the item marker.
						WriteLog(subText.Substring(0, imk.mkPosition-1));
					}
					// newline prima della scrittura dell'item
					if(_itemOnNewLine)
					{
						_text.Append(Environment.NewLine);
					}
					string itemText = subText.Substring(imk.mkPosition, imk.itemEndPosition - imk.mkPosition + 1);
					WriteLog(itemText);
					// Continues from the item's last character, so that character is scanned again
					// in the next iteration.
					subText = subText.Substring(imk.itemEndPosition);
				}
			}while(imk != null); // Scorrimento fino a che non viene più trovato un Item in input il testo in input
		}

		private string FormatItem(string textToFormat) // Formattazione di testo in input contenente segnaposto item
		{
			string newText = "";

			if (!string.IsNullOrEmpty(textToFormat))
			{
				// Case Item
				ItemMarker imk = GetNextItem(textToFormat);
				if(imk != null)
				{
					textToFormat.Substring(0, imk.mkPosition);  // Testo prima dell'item
					newText = textToFormat.Substring(imk.mkPositionNext);
					Format(newText); // Avanzamento di un livello di profondità: nuova analisi del testo
				}
				else  // Case stringa finale: aggiunta del testo formattato 
				{
					WriteLog(textToFormat);
					newText = "";
				}
			}
			return _text.ToString();
		}

		private string tabs()
		{
			// A negative level from unbalanced end markers is clamped to no indent.
			if(_level <= 0) return string.Empty;
			
			return new string(' ', _level * 2);
		}

		/// <summary>
		/// Public, so callers can append raw text at the current indent; the item token is swapped
		/// when a replacement was given.
		/// </summary>
		public void WriteLog(string message) // Scrittura campo testo
		{
			// scrittura testo con gestione del livello
			string messageTxt = message;
			if(_replaceItem != null)
			{
				messageTxt = message.Replace(ITEM, _replaceItem);
			}
			_text.Append(tabs() + messageTxt);
		}

		public static string ListBegin(string item)
		{
			return ToStringFormatter.ListItem(item) + ToStringFormatter.LIST_BEGIN;
		}

		public static string ListEnd()
		{
			return ToStringFormatter.LIST_END;
		}
		public static string ClassEnd()
		{
			return ToStringFormatter.CLASS_END;
		}
		public static string ClassBegin(string item)
		{
			return ToStringFormatter.ListItem(item) + ToStringFormatter.CLASS_BEGIN;
		}

		public static string ListItem(string item)
		{
			return ToStringFormatter.ITEM + ListWrapper(item);
		}

		public static string ListWrapper(string item)
		{
			return ToStringFormatter.LIST_ITEM_L + item + ToStringFormatter.LIST_ITEM_R; 
		}

		/// <summary>
		/// A null value prints as the literal text "null".
		/// </summary>
		public static string Item(string item, object value)
		{
			return ToStringFormatter.ITEM + item + ToStringFormatter.ITEM_VALUE + (value != null ? value.ToString() : "null");
		}

	}
}
