using System.Collections;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Esegue il prompt dei campi per modalità a riga
	/// </summary>
	public class AcceptLight: Operation
	{
		/// <summary>
		/// Index of the line-24 message; it is only read when the parameter array is longer than
		/// this index plus the end-call parameters.
		/// </summary>
		protected static int PARAM_MESSAGGIO_24 = 9;

		// Old BATCH Parameters
		public const int PARAM_STATUS = 3;
		public const int PARAM_VALUE = 4;
		protected const int PARAM_FIELD_DATA = 5;
		protected const int PARAM_FIELD_TABF = 6;
		protected const int PARAM_FIELD_NEW_FUNZ = 7;
		protected const int PARAM_TASTI_FUNZ = 8;

		protected IOperationResult _result;

		// Variabili statiche
		protected static SispacField _field;
		/// <summary>
		/// These fields are static, so every AcceptLight instance shares them and the constructor
		/// resets them for all instances.
		/// </summary>
		protected static System.Array _parametri;
		protected static byte[] _status;
		protected static byte[] _value;
		protected static byte[] _fieldData;
		protected static byte[] _fieldTabF;
		protected static byte[] _fieldNewFunz;
		protected static byte[] _tastiFunz;
		protected static byte[] _messaggioLinea24;
		protected static byte[] _baCobolFormat;
		protected static byte[] _baDisplayFormat;
		protected static string _fieldDataStr;
		protected static string _inputValue;
		protected static int _sioKeyCode;
		protected static byte[] _codFunzFree = null;
		protected static byte[] _funzFree = null;
		protected static ArrayList _intResult = new ArrayList();

		public AcceptLight()
		{
			// Inizializza layout e campo
			_layout = new SispacLayout("SISPAC.Formati", "tmpLayout.fo", "2.00");
			((SispacLayout)_layout).Numcol = 80;
			((SispacLayout)_layout).Numlin = 24;
			((SispacLayout)_layout).Startcol = 0;
			((SispacLayout)_layout).Startlin = 0;
			// One field object is reused on every call; the layout keeps the first field it was
			// given in slot 0.
			_field = new SispacField();
			_render = (SispacMainRender)RenderFactory.GetMainRender();

			// Inizializzo OperationResult
			_result = new OperationResult();

			// Inizializzo gli oggetti statici
			_parametri = null;
			_status = null;
			_value = null;
			_fieldData = null;
			_fieldTabF = null;
			_fieldNewFunz = null;
			_tastiFunz = null;
			_messaggioLinea24 = null;
			_baCobolFormat = null;
			_baDisplayFormat = null;
			_fieldDataStr = null;
			_inputValue = null;
			_intResult = new ArrayList();
			_codFunzFree = new byte[9];
			_funzFree = new byte[31];
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			//Estrazione parametri
			_parametri = (System.Array)pMessage.GetParameter("pParameter").Value;
			// Indexes 3 to 7 must always be present; a shorter array throws before any field is
			// built.
			_status = (byte[])_parametri.GetValue(PARAM_STATUS);
			_value = (byte[])_parametri.GetValue(PARAM_VALUE);
			_fieldData = (byte[])_parametri.GetValue(PARAM_FIELD_DATA);
			_fieldTabF = (byte[])_parametri.GetValue(PARAM_FIELD_TABF);
			_fieldNewFunz = (byte[])_parametri.GetValue(PARAM_FIELD_NEW_FUNZ);
			_tastiFunz = null;
			// Uso i parametri delle SIOEndCall se ci sono 
			// (parametri del layout + numero parametri delle end call)

			if (_parametri.Length > PARAM_MESSAGGIO_24 + Utils.TestSioEndCall(_parametri))
			{
				_tastiFunz = (byte[])_parametri.GetValue(PARAM_TASTI_FUNZ);
				_messaggioLinea24 = (byte[])_parametri.GetValue(PARAM_MESSAGGIO_24);
			}

				//probably runtime parameter, not through SIOEndCall
			else if (_parametri.Length > 8 + Utils.TestSioEndCall(_parametri))
			{
				//if messaggioLinea24 is of length 78, it will be treated as messaggioLinea24
				if(((byte[])_parametri.GetValue(PARAM_MESSAGGIO_24-1)).Length == 78)
				{
					_messaggioLinea24 = (byte[])_parametri.GetValue(PARAM_MESSAGGIO_24-1);
				}
				else
				{
					_tastiFunz = (byte[])_parametri.GetValue(PARAM_TASTI_FUNZ);
				}

			}

			// Only a message seen on this or an earlier call is set, since the static field is not
			// cleared between calls.
			if (_messaggioLinea24 != null)
			{
				SIOEndCall.Messaggio = _messaggioLinea24;
			}

			//Costruzione Campo
			_fieldDataStr = Utils.BAToString(_fieldData);

			_inputValue = Utils.BAToString(_value);

			// The status bytes carry the key code that goes into the accept and comes back out of
			// it.
			_sioKeyCode = Utils.BAToInt(_status, true);

			_field.Nome = "inputField";
			int fDIdx = 0;
			// Field data is a fixed-width record: row(2), column(2), length(2), filler(2),
			// decimals, type, kind, sign, filler, closing, attribute (1 each), 16 characters in
			// all. Non-digit text throws a FormatException.
			_field.Riga = int.Parse(_fieldDataStr.Substring(fDIdx, 2));
			fDIdx += 2;
			_field.Colonna = int.Parse(_fieldDataStr.Substring(fDIdx, 2));
			fDIdx += 2;
			_field.Len = int.Parse(_fieldDataStr.Substring(fDIdx, 2));
			fDIdx += 2;
			fDIdx += 2; //Salto il campo FILLER
			_field.Decimali = int.Parse(_fieldDataStr.Substring(fDIdx, 1));
			fDIdx++;
			_field.Tipo = int.Parse(_fieldDataStr.Substring(fDIdx, 1));
			fDIdx++;
			_field.Specie = int.Parse(_fieldDataStr.Substring(fDIdx, 1));
			fDIdx++;
			_field.Segno = int.Parse(_fieldDataStr.Substring(fDIdx, 1));
			fDIdx++;
			fDIdx++; //Salto il campo FILLER
			_field.Chiusura = int.Parse(_fieldDataStr.Substring(fDIdx, 1));
			fDIdx++;
			int attrFromSispac = System.Convert.ToInt32(_fieldDataStr.Substring(fDIdx, 1));
			attrFromSispac = _field.SispacToSioAttribute(attrFromSispac, true);
			_field.Attributo = attrFromSispac;

			_field.TabF = Utils.BAToString(_fieldTabF);
			if (_fieldNewFunz != null)
			{
				_field.NuoveFunz = Utils.BAToString(_fieldNewFunz);				
			}			
			
			// Si inserisce il campo nel layout
			if (((SispacLayout)_layout).Fields[0] == null)
			{
				((SispacLayout)_layout).Fields[0] = _field;
			}

			// Refresh del layout corrente
			((SispacMainRender)_render).ProcessMessage(false);
			((SispacMainRender)_render).SetAcceptNonSospensiva(false);

			// Same test as above, so the render accepts on line 24 only when the message came in
			// its own slot.
			if (_parametri.Length > PARAM_MESSAGGIO_24 + Utils.TestSioEndCall(_parametri))
			{
				((SispacMainRender)_render).AcceptLinea24 = true;
			}
			else
			{
				((SispacMainRender)_render).AcceptLinea24 = false;
			}	
	
			//Se presenti tasti funzione per il formato
			if (_tastiFunz != null)
			{
				//in _tastiFunz si potrebbero trovare al massimo 4 diversi set di F e CF
				_funzFree = new byte[31];
				_codFunzFree = new byte[9];
				int count = 0;
				int start = 0;
				int end = 31;
				for (int i = start; i < end; i++)
				{
					_funzFree[count++] = _tastiFunz[i];
				}
				// start and end move together: block 1 keys are 0..30, codes 31..39; block 2 keys
				// 40..70, codes 71..79, and so on up to 159.
				start += 31; 
				end += 9;
				count = 0;
				for (int i = start; i < end; i++)
				{
					_codFunzFree[count++] = _tastiFunz[i];
				}

				start += 9; 
				end += 31;
				count = 0;
				SIOEndCall.FunzFree1 = _funzFree;
				SIOEndCall.CodFunzFree1 = _codFunzFree;

				// New arrays are allocated for each block so each end-call slot holds its own data
				// instead of sharing the previous buffer.
				_funzFree = new byte[31];
				_codFunzFree = new byte[9];			
				for (int i = start; i < end; i++)
				{
					_funzFree[count++] = _tastiFunz[i];
				}
				start += 31; 
				end += 9;
				count = 0;
				for (int i = start; i < end; i++)
				{
					_codFunzFree[count++] = _tastiFunz[i];
				}
				start += 9; 
				end += 31;
				count = 0;
				SIOEndCall.FunzFree2 = _funzFree;
				SIOEndCall.CodFunzFree2 = _codFunzFree;

				_funzFree = new byte[31];
				_codFunzFree = new byte[9];
				for (int i = start; i < end; i++)
				{
					_funzFree[count++] = _tastiFunz[i];
				}
				start += 31; 
				end += 9;
				count = 0;
				for (int i = start; i < end; i++)
				{
					_codFunzFree[count++] = _tastiFunz[i];
				}
				start += 9; 
				end += 31;
				count = 0;
				SIOEndCall.FunzFree3 = _funzFree;
				SIOEndCall.CodFunzFree3 = _codFunzFree;

				_funzFree = new byte[31];
				_codFunzFree = new byte[9];
				for (int i = start; i < end; i++)
				{
					_funzFree[count++] = _tastiFunz[i];
				}
				start += 31; 
				end += 9;
				count = 0;
				for (int i = start; i < end; i++)
				{
					_codFunzFree[count++] = _tastiFunz[i];
				}
				SIOEndCall.FunzFree4 = _funzFree;
				SIOEndCall.CodFunzFree4 = _codFunzFree;
				System.GC.Collect();
			}

			// Accept del campo e gestione risultati.
			((SispacRender)_render).Accept((SispacLayout)_layout, _field, ref _inputValue, ref _sioKeyCode, null);

			_intResult.Clear();
			// The key code must come first in the result, ahead of the value, or the pressed key
			// is not passed back.
			_intResult.Add(_sioKeyCode);//ci vuole, altrimenti non emette il codice del tasto premuto (serve per i controlli)

			// Input longer than the on-screen field size is cut to fit before it is converted.
			if (_inputValue.Length > _field.VideoFieldSize())
			{
				_inputValue = _inputValue.Substring(0, _field.VideoFieldSize());
			}

			//conversione dal format di accept a quello a video - converte il campo
			_baDisplayFormat = SIOConversion.AcceptToDisplayFormat(_field, Utils.StringToBA(_inputValue));
			_inputValue = Utils.BAToString(_baDisplayFormat);

			// Metto spazi fino alla dimensione del campo a video
			string sPadding = string.Empty;
			int iRestoFieldSize = _field.VideoFieldSize();

			// Invisible fields are never padded, so their value can come back shorter than the
			// field size.
			if (_inputValue.Length < iRestoFieldSize  && !_field.IsInvisible())
			{
				// Numeric kinds other than dates are padded on the left, so they stay
				// right-aligned; text and dates are padded on the right.
				if ((_field.IsNum() ||
					_field.IsNumComp3() ||
					_field.IsNumValuta() ||
					_field.IsNumCarattere()) &&
					!_field.IsNumData())
				{
					// numerico allineato a destra
					sPadding = new string(' ', iRestoFieldSize - _inputValue.Length);
					_inputValue = sPadding + _inputValue;
				}
				else
				{
					// alfanumerico e data allineati a sinistra
					sPadding = new string(' ', iRestoFieldSize - _inputValue.Length);
					_inputValue = _inputValue + sPadding;
				}
			}

			_intResult.Add(_inputValue);
			// Si restituiscono il valore e il tasto utilizzato per l'immissione
			_result.Result = _intResult;
			return _result;
		}
	}
}
