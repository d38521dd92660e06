/*
 * Carries out an input prompt command along one of three paths chosen by the "pId" parameter: XML
 * layouts, the non-suspending mode "NON SOSPENSIVA", and classic layouts. Each input path reads
 * the field name, input value and key from the message and lets the render run the input through
 * ref parameters. It then packs the value and field into an ArrayList in Result, with the final
 * key in ResultCode. XML layouts of major version 2 or higher also report which control was
 * pressed and, for grids, the pressed cell. State is shared through the inherited _layout,
 * _render, _result and _displayTimer.
 */
using System.Collections;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;

namespace VALLAREX.SIO.Client.Operation
{
	public class Accept: Operation
	{
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			// SE HO IL TIMER, DEVO FERMARLO
			if (_displayTimer != null && _displayTimer.Enabled)
			{
				_displayTimer.Stop();
			}

			string fieldName;
			string inputValue = "";
			SispacField field;
			int inputKey=0;
			byte[] groupField;

			string id = (string)pMessage.GetParameter("pId").Value; // fra processMessage e accept è rimasto id come stringa non numerica
			if (Utils.IsXmlLayout(id))
			{
				IRender m = RenderFactory.GetMainRender();
				if (m is SispacMainRender)
				{
					((SispacMainRender)m).ProcessMessage(false);
				}

				// XMLLAYOUT
				_layout = (SispacXmlLayout)GetLayout(pMessage);

				// Se la versione del layout è >= 2.00 i parametri di input
				// sono diversi
				char sep = '.';
				// Only the major parts of the two versions are compared, so "2.10" and "3.00" take
				// the newer path and "1.50" takes the older one. A layout version whose first part
				// is not numeric makes int.Parse throw.
				string[] layoutVersion = ((ILayoutIdentifier)_layout).GetVersion().Split(sep);
				string[] _version = "2.00".Split(sep);
				if (int.Parse(layoutVersion[0]) >= int.Parse(_version[0]))
				{
					fieldName = (string)pMessage.GetParameter("pFieldName").Value;
					field = (SispacField)_layout.GetField(fieldName);
					inputValue =(string)pMessage.GetParameter("pInputValue").Value;
					inputKey = Utils.BAToInt((byte[])pMessage.GetParameter("pInputKey").Value, true);

					// Keeps the field as requested, because Accept receives field by ref and may
					// replace it; the returned list reports this original field.
					SispacField tmpField = field;

					string newFieldName ="";
					string newId = "";

					_render = RenderFactory.GetRender(_layout);
					((SispacXmlRender) _render).Accept((SispacXmlLayout)_layout,ref field, ref inputValue, ref inputKey, ref newFieldName, ref newId);

					ArrayList arrRet = new ArrayList();

					// When the render hands back a null value, the value received in the message
					// is returned instead.
					if (inputValue == null)
						inputValue = (string)pMessage.GetParameter("pInputValue").Value;

					// Result layout: [0] value, [1] requested field, then optionally [2] new field
					// name, [3] new id and [4] control sender, followed by grid column and row.
					arrRet.Add(inputValue);
					arrRet.Add(tmpField);

					// The control is looked up by the requested field name; a Hashtable gives null
					// for a missing key, and the "is" tests below are then false.
					Control control = (Control)((SispacXmlLayout)_layout).ControlsHashtable[fieldName];

					// Focus moved to a different field, so that field's name, id and the sending
					// control are appended.
					if (!newFieldName.Equals("")
						&& !tmpField.Nome.Equals(newFieldName))
					{
						arrRet.Add(newFieldName);
						arrRet.Add(newId);
						arrRet.Add(((SispacXmlRender)_render).GetControlSender());

					}
					else if (control is Button || control is CheckBox)
					{
						// nel caso di PRESSIONE dei Button o dei checkbox si restituiscono
						// il nome e l'id del controllo premuto
						if (!newFieldName.Equals(""))
						{
							arrRet.Add(newFieldName);
							arrRet.Add(newId);
							arrRet.Add(((SispacXmlRender)_render).GetControlSender());
						}
					}

					// For grids, slots 2 to 4 are filled with the field name, layout id and
					// control type when the render did not fill them, so column and row always sit
					// at indices 5 and 6. They are shifted to one-based, so a render column of 0
					// is returned as 1.
					if (control is DataGrid
						|| newFieldName.StartsWith("dg_"))//giro giusto per i datagrid
					{
						if (arrRet.Count < 3)
						{
							arrRet.Add(fieldName);
							arrRet.Add(((ILayoutIdentifier)_layout).GetId());
							arrRet.Add(control.GetType().Name);
						}
						arrRet.Add(((SispacXmlRender)_render).DataGridColPressed +1);
						arrRet.Add(((SispacXmlRender)_render).DataGridRowPressed +1);
					}

					_result = new OperationResult();
					_result.Result = arrRet;
					// ResultCode is the key as possibly changed by the render, not the key
					// originally received.
					_result.ResultCode = inputKey;
				}
				else
				{
					inputKey = Utils.BAToInt((byte[])pMessage.GetParameter("pInputKey").Value, true);
					fieldName = (string)pMessage.GetParameter("pFieldName").Value;
					field = (SispacField)_layout.GetField(fieldName);
					inputValue = (string)pMessage.GetParameter("pInputValue").Value;
					groupField= (byte[])pMessage.GetParameter("pGroupField").Value;

					SispacField tmpField = field;

					string newFieldName ="";
					string newId = "";

					_render = RenderFactory.GetRender(_layout);
					((SispacXmlRender) _render).Accept((SispacXmlLayout)_layout,ref field, ref inputValue, ref inputKey, ref newFieldName, ref newId);

					ArrayList arrRet = new ArrayList();

					// Se il render non restituisce un valore si usa
					// quello ricevuto in ingresso
					if (inputValue == null)
						inputValue = (string)pMessage.GetParameter("pInputValue").Value;

					arrRet.Add(inputValue);
					arrRet.Add(tmpField);

					// In the older layout path, a field change appends only the new name and id,
					// with no control sender.
					if (!newFieldName.Equals("")
						&& !tmpField.Nome.Equals(newFieldName))
					{
						// ricalcolo field
						LayoutId nextLayoutId;
						ILayoutManager lm;

						nextLayoutId = new LayoutId("SISPAC.Formati", newId,"");
						lm = LayoutManagerFactory.GetLayoutManager(nextLayoutId);
						SispacLayout sl = (SispacLayout)lm.GetLayout(nextLayoutId);
						field =(SispacField) sl.GetField(newFieldName);

						arrRet.Add(newFieldName);
						arrRet.Add(newId);
					}


					_result = new OperationResult();
					_result.Result = arrRet;
					_result.ResultCode = inputKey;
				}
				return _result;
			}

			// Non-suspending mode: any render that is not the main render is replaced by a fresh
			// main render before the mode flag is set.
			if (id.Equals("NON SOSPENSIVA"))
			{
				_result = new OperationResult();
				if (!(_render is SispacMainRender))
					_render = null;
				if (_render == null)
				{
					_layout = new SispacLayout(_project, "SispacRender", "",(System.IO.Stream)null);
					_render = RenderFactory.GetRender(_layout);
				}
				if (_render is SispacMainRender)
				{
					((SispacMainRender) _render).ProcessMessage(true);
					((SispacMainRender) _render).SetAcceptNonSospensiva(true);
					// Se ho gia' un buffer pieno di tasti funzione in memoria, restituisco ciò che c'e'
					string test = ((SispacMainRender) _render).KeyboardBuffer();
					// Keys already buffered are returned directly as a string Result; otherwise
					// Result stays null.
					if (test != "")
						_result.Result = test; 
				}
				if (!SIOParameter.SoldeBexLight
					&& _render is SispacMainRender )
				{
					((SispacMainRender) _render).Refresh();
				}
				return _result;
			}
			// The classic path clears the non-suspending flag that an earlier "NON SOSPENSIVA"
			// call may have set.
			if (_render != null && (_render is SispacMainRender))
			{
				SispacMainRender sr = (SispacMainRender)_render;
				sr.ProcessMessage(false);
				sr.SetAcceptNonSospensiva(false);
			}

			_layout = (SispacLayout) GetLayout(pMessage);
			inputKey = Utils.BAToInt((byte[]) pMessage.GetParameter("pInputKey").Value, true);
			fieldName= (string)pMessage.GetParameter("pFieldName").Value;
			field = (SispacField) _layout.GetField(fieldName);
			inputValue= (string)pMessage.GetParameter("pInputValue").Value;
			groupField= (byte[])pMessage.GetParameter("pGroupField").Value;

			_render = RenderFactory.GetRender(_layout);

			if (!SIOParameter.SoldeBexLight && _render is SispacMainRender )
			{
				((SispacMainRender) _render).Refresh();
			}

			((SispacRender)_render).Accept
				((SispacLayout) _layout,
				field,
				ref inputValue,
				ref inputKey,
				groupField);
			//Preparazione della struttura di ritorno dell'operazione

			_result = new OperationResult();
			// The classic result has exactly two entries: the value and the same field that was
			// passed in.
			ArrayList intResult = new ArrayList();
			intResult.Add(inputValue);
			intResult.Add(field);
			_result.Result = intResult;
			_result.ResultCode = inputKey;
			return _result;
		}
	}
}
