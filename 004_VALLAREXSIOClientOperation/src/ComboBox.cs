/*
 * Works with combo boxes in two ways. SvuotaComboBox and AccodaElemComboBox clear or append to a
 * control found by project name in slot 4 and control name in slot 5 in a loaded layout's control
 * table. ExecuteCommand instead decodes a packed fixed-width list from slot 8 into SIOListObject
 * items and passes them to the current render. In that list, each row is comboColSize characters
 * long, and its first comboPrefix characters are the item key. A row whose key starts with the
 * given prefix continues the previous item's display text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Collections;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Operation;

namespace VALLAREX.SIO.Client.Operation {
	public class ComboBox : Operation {
		#region Variabili protette
		protected IOperationResult _result;
		#endregion

		public ComboBox() { }
		
		/// <summary>
		/// Elimina tutti gli elementi dalla ComboBox
		/// </summary>
		public IOperationResult SvuotaComboBox(IOperationMessage pMessage) {
			System.Windows.Forms.ComboBox	combo = GetCombo(pMessage);
			
			combo.Items.Clear();
			// The text is cleared as well as the items, so no stale text stays visible.
			combo.Text = "";

			return new OperationResult();
		}

		/// <summary>
		/// Aggiunge un elemento alla combobox
		/// </summary>
		public IOperationResult AccodaElemComboBox(IOperationMessage pMessage) {
			Cursor.Current = Cursors.WaitCursor ;
			Array	par		= (Array) pMessage.GetParameter("pParameter").Value;
		
			System.Windows.Forms.ComboBox	combo = GetCombo(pMessage);
			
			// The value to append is in slot 6, after the project and control name read by
			// GetCombo.
			String	valToAdd	= Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(6));
			combo.Items.Add(valToAdd);

			return new OperationResult();
		}

		protected System.Windows.Forms.ComboBox GetCombo(IOperationMessage pMessage) {
			Array	par		= (Array) pMessage.GetParameter("pParameter").Value;
			
			String				project			= Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(4));
			String				controlName		= Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(5));

			SispacXmlLayout	 layout			= (SispacXmlLayout) SispacLayoutManager.GetLayout(project);
			Hashtable		 controls		= layout.ControlsHashtable;
			// The Hashtable yields null for an unknown name, and the callers then fail on that
			// null.
			System.Windows.Forms.ComboBox control		= (System.Windows.Forms.ComboBox) controls[controlName];
	
			return control;
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage) {
			_result = new OperationResult();
			
			Array	par			= (Array) pMessage.GetParameter("pParameter").Value;
			
			Int32 combolen		= Client.Libraries.Utilities.Utils.BAToInt((byte[]) par.GetValue(4), true);
			// The number of rows is the value in slot 4 minus 2.
			combolen			-= 2;
			
			Int32 comboColSize	= Client.Libraries.Utilities.Utils.BAToInt((byte[]) par.GetValue(5), true);
			Int32 comboPrefix	= Client.Libraries.Utilities.Utils.BAToInt((byte[]) par.GetValue(6), true);
			String prefix		= Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(7));
			
			// Only the first rows × width bytes of slot 8 are copied, so slot 8 must be at least
			// that long.
			Byte[]	realValues	= new Byte[combolen * comboColSize];
			Byte[]	comboList	= (Byte[]) par.GetValue(8);

			int i;
			for (i = 0; i < realValues.Length; i++) {
				realValues[i] = comboList[i];
			}

			String				rv			=	Client.Libraries.Utilities.Utils.BAToString(realValues, false);
			String				item		=	"";
			String				displayText	=	"";
			SIOListObject		si			=	null;
			ArrayList			strng		=	new ArrayList();

			// Example with width 8 and key length 2: the row "01Apple " starts item "01" with
			// display text "01Apple ". A following row "# extra " whose key starts with prefix "#"
			// appends "extra ", giving "01Apple extra ".
			for (int j = 0; j < combolen; j++)//ciclo su numero di item
			{
				//estraggo le prime ComboPrefix+ComboCollSize lettere.
				if(rv.Length>=comboColSize)
				{
					item=rv.Substring(0,comboPrefix);
					displayText=rv.Substring(0,comboColSize);
				}
				else
				{
					// A short final row is padded with spaces to the full width before being cut.
					if(rv.Length>0) {
						int start=rv.Length;
						for(int k = 0; k < comboColSize-start;k++) {
							rv+=" ";
						}
						item=rv.Substring(0,comboPrefix);
						displayText=rv.Substring(0,comboColSize);
					}
					else
					{
						// When no text is left, the current item is stored and decoding stops; if
						// no item was ever started, null is stored.
						strng.Add(si);
						break;
					}
				}

				//li confronto con item e se uguali sono dello stesso item
				if(item.StartsWith(prefix))
				{
					// A continuation row with no item before it cannot be attached, so decoding
					// fails.
					if(si==null)
						throw new Exception("Errore nella costruzione della ComboBox");

					displayText=displayText.Substring(comboPrefix,comboColSize-comboPrefix);
					
					//Discorso che devo "SBORDARE" il nuovo testo a fine riga del testo precedente
					displayText.TrimEnd();
					// Trailing spaces of the earlier text and leading spaces of the new part are
					// removed, so the two parts join with exactly one space.
					if(si.DisplayStr.EndsWith(" ")) {
						si.DisplayStr=si.DisplayStr.TrimEnd();
					}
					if(displayText.StartsWith(" ")) {
						displayText=displayText.TrimStart();
					}

					// Concateno le parti
					displayText=si.DisplayStr+" "+displayText;
					si.DisplayStr=displayText;
				}
				else {
					// A new key closes the item being built and starts another one.
					if (si == null)
					{
						si = new SIOListObject(displayText,item);
					}
					else
					{
						strng.Add(si);
						si = new SIOListObject(displayText,item);
					}
				}

				// The text moves forward one row; when no more than one row remains, the current
				// item is stored and the loop ends.
				if(rv.Length>comboColSize) 
					rv=rv.Substring(comboColSize);
				else
				{
					strng.Add(si);
					break;
				}
			}

			// The items go to whichever render is current; without one, they are dropped.
			_render = RenderFactory.GetCurrentRender();
			if(_render != null)
			{
				((SispacRender) _render).ComboValues(strng);
			}

			return _result;
		}

	}
}
