/*
 * Carries the criteria for searching anagraphic records: code, name and fiscal-code filters,
 * trademark, operator, page size and the page to show. Every setter that has a flag raises it on
 * every assignment, even when the value is the same. DimPage and TipoAnagrafica normalise their
 * input. ExtraParams and StudioId have no flag and are not copied by Clone.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Class for criterions of searching of anagrafics
	/// </summary>
	[Serializable]
	public class CFindAnag : ICloneable
	{
		/// <summary>
		/// Serializzable bag of anything
		/// </summary>
		private object _extraParams;
		public object ExtraParams
		{
			get
			{
				return this._extraParams;
			}
			set
			{
				_extraParams = value;
			}
		}
		/// <summary>
		/// Stores pExtraParam only when the bag is still null, then returns whatever the bag holds.
		/// The first value to reach an empty bag is kept: calling with A and then B returns A both
		/// times.
		/// </summary>
		public object GetExtraParamsSafe(object pExtraParam)
		{
			if (this._extraParams == null)
			{
				this._extraParams = pExtraParam;
			}
			return this._extraParams;
		}

		private string _StudioId;
		public string StudioId
		{
			get{return this._StudioId;}
			set{this._StudioId= value;}
		}

		private string _trademark;
		private bool _trademarkChanged;
		public string Trademark
		{
			// No equality check here: assigning the current value again still raises the flag.
			set {_trademark = value; _trademarkChanged =true; }
			get { return _trademark; }
		}

		private string _operatore;
		private bool _operatoreChanged;
		public string Operatore
		{
			set {_operatore = value; _operatoreChanged =true; }
			get { return _operatore; }
		}

		private int _dimpage;
		private bool _dimpageChanged;
		public int DimPage
		{
			// Zero or negative sizes are forced to 1. For example, -5 or 0 stores 1, while 20
			// stores 20; the flag is raised either way.
			set {if (value<=0) _dimpage = 1; else _dimpage = value; _dimpageChanged =true; }
			get { return _dimpage; }
		}


		private string _findcod;
		private bool _findcodChanged;
		public string CodSearch
		{
			set {_findcod = value; _findcodChanged =true; }
			get { return _findcod; }
		}


		private string _finddenom;
		private bool _finddenomChanged;
		public string DenomSearch
		{
			set {_finddenom = value;_finddenomChanged =true; }
			get { return _finddenom; }
		}


		private string _findcodfis;
		private bool _findcodfisChanged;
		public string CodFisSearch
		{
			set {_findcodfis = value; _findcodfisChanged =true;}
			get { return _findcodfis; }
		}

		private string _tipoanagrafica;
		private bool _tipoanagraficaChanged;
		/// <summary>
		/// Cliente(1) o Fornitore (2)
		/// </summary>
		public string TipoAnagrafica
		{
			set 
			{
				// Anything other than exactly "1" or "2", null and " 1" included, is stored as
				// "1".
				if (value != "1" && value != "2")
					_tipoanagrafica = "1"; 
				else _tipoanagrafica = value;

				_tipoanagraficaChanged = true;
			}
			get { return _tipoanagrafica; }
		}


		/// <summary>
		/// codici della pagina visualizzata
		/// </summary>
		public enum ViewPageEnum
		{
			first,
			last,
			prev,
			next
		}
		private ViewPageEnum _viewpage ;
		private bool _viewpageChanged;
		public ViewPageEnum ViewPage
		{
			set {_viewpage = value;  _viewpageChanged =true;}
			get { return _viewpage; }
		}


		/// <summary>
		/// Resets only the flags; all values, including StudioId and ExtraParams, are kept.
		/// </summary>
		public void Reset()
		{
			_trademarkChanged=false;
			_operatoreChanged=false;
			_dimpageChanged=false;
			_findcodChanged=false;
			_finddenomChanged=false;
			_findcodfisChanged=false;
			_tipoanagraficaChanged=false;
			_viewpageChanged=false;
		}
		/// <summary>
		/// Copies through the setters, so every flag on the copy is true and the normalising rules
		/// apply again. A never-set source with DimPage 0 and TipoAnagrafica null yields a copy
		/// with 1 and "1". StudioId and ExtraParams stay at their defaults in the copy.
		/// </summary>
		public object Clone()
		{
			CFindAnag temp = new CFindAnag();
			temp.Trademark = this._trademark;
			temp.Operatore = this._operatore;
			temp.DimPage = this._dimpage;
			temp.CodSearch = this._findcod;
			temp.DenomSearch = this._finddenom;
			temp.CodFisSearch = this._findcodfis;
			temp.TipoAnagrafica = this._tipoanagrafica;
			temp.ViewPage = this._viewpage;
			return temp;
		}


	}
}
