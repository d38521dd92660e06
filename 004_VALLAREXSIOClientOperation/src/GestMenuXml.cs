/*
 * Drives an XML-described menu control on a layout by forwarding menu operations to the layout's
 * SispacXmlRender. Each public method decodes a layout instance name, and usually a control
 * instance name, from fixed slots of the parameter array. It then fetches the layout from
 * SispacLayoutManager, looks the control up in the layout's ControlsHashtable, gets the render
 * from RenderFactory and calls the matching render method. Two of the methods accept two message
 * shapes, chosen by array length: a packed byte block or separate string fields. ExecuteCommand
 * itself does no work.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Xml.XPath;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Render;


namespace VALLAREX.SIO.Client.Operation
{
	[Serializable]	
	public class GestMenuXml : Operation
	{
		protected static int _numSezioni = 0;
		protected static int _currPanel = 1;
		protected static int _currVoce = 0;
		protected static Panel _container = null;

		/// <summary>
		/// Slot indexes inside the parameter array. They differ per message, so several constants
		/// share a value: PARAM_IMAGE and PARAM_NUM_VOCE are both 7, and PARAM_SEZIONE and
		/// PARAM_TITOLO are both 6.
		/// </summary>
		protected const int PARAM_LAYOUT = 4;
		protected const int PARAM_CONTROL = 5;
		protected const int PARAM_SEZIONE = 6;
		protected const int PARAM_IMAGE = 7;
		
		//// DEFINISCO-VOCE
		protected const int PARAM_NUM_VOCE = 7;
		protected const int PARAM_DESCR_VOCE = 8;
		protected const int PARAM_ENABLED = 9;
		
		//// SET-TIT-MENU
		protected const int PARAM_STATUS = 3;
		protected const int PARAM_TITOLO = 6;
		protected const int PARAM_TABELLA = 7;

		/// <summary>
		/// The operation result that is returned to the runtime anytime an operation is completed
		/// </summary>
		protected IOperationResult _result;
		
		public GestMenuXml()
		{
		}

		/////////////////////////////////////
		/// Metodo base
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			// Returns an empty result; the menu work is done by the named methods below.
			return new OperationResult();
		}
			
		/// <summary>
		/// Svuota il controllo menu
		/// </summary>
		public IOperationResult SvuotaMenu(IOperationMessage pMessage)
		{
			Array lParameter = (Array)pMessage.GetParameter("pParameter").Value;
			
			String lLayoutIstance = Utils.BAToString((byte[])lParameter.GetValue(PARAM_LAYOUT));
			String lControlIstance = Utils.BAToString((byte[])lParameter.GetValue(PARAM_CONTROL));

			SispacXmlLayout lLayout = (SispacXmlLayout) SispacLayoutManager.GetLayout(lLayoutIstance);

			//// prende il control dall'hashtable di tutti i controllers del layout.
			Hashtable lHashtable = lLayout.ControlsHashtable;
			// The Hashtable indexer yields null when no control is registered under that name, and
			// that null is what the render then receives.
			Control lControl = (Control)lHashtable[ lControlIstance ];

			// The render is stored in the inherited _render field and cast to SispacXmlRender, so
			// the layout must map to that render type or the cast throws InvalidCastException.
			_render = RenderFactory.GetRender( lLayout );

			((SispacXmlRender)_render).SvuotaMenu( lLayout, lControl );

			return new OperationResult();
		}

		/// <summary>
		/// Carica le sezioni nel controllo menu
		/// </summary>
		public IOperationResult CaricaSezioni(IOperationMessage pMessage)
		{
			Array lParameter = (Array)pMessage.GetParameter("pParameter").Value;
			
			String lLayoutIstance = Utils.BAToString((byte[])lParameter.GetValue(PARAM_LAYOUT));
			String lControlIstance = Utils.BAToString((byte[])lParameter.GetValue(PARAM_CONTROL));

			SispacXmlLayout lLayout = (SispacXmlLayout) SispacLayoutManager.GetLayout(lLayoutIstance);

			//// liste prese dall'hashtable di tutti i controllers del layout.
			Hashtable lHashtable = lLayout.ControlsHashtable;
			Control lControl = (Control)lHashtable[ lControlIstance ];

			_render = RenderFactory.GetRender( lLayout );

			// A length of 7 plus whatever TestSioEndCall adds selects the packed form, where slot
			// 6 is handed over as raw bytes. Any other length is read as a separate section name
			// (slot 6) and image (slot 7). For example, if TestSioEndCall yields 0, a 7-element
			// array takes the packed branch.
			if( lParameter.Length == 7 + Utils.TestSioEndCall( lParameter ) )
			{
				byte[]  lFxPad = (byte[]) lParameter.GetValue( PARAM_SEZIONE );

				((SispacXmlRender)_render).CaricaSezioni( lLayout, lControl, lFxPad );
			}
			else
			{
				String lSezione = Utils.BAToString((byte[])lParameter.GetValue(PARAM_SEZIONE));
				String lImage   = Utils.BAToString((byte[])lParameter.GetValue(PARAM_IMAGE));

				((SispacXmlRender)_render).CaricaSezioni( lLayout, lControl, lSezione, lImage );
			}

			return new OperationResult();
		}

		/// <summary>
		/// Carica le voci di una sezione nel controllo menu
		/// </summary>
		public IOperationResult CaricaVoci(IOperationMessage pMessage)
		{
			Array lParameter = (Array)pMessage.GetParameter("pParameter").Value;
			
			String lLayoutIstance  = Utils.BAToString((byte[])lParameter.GetValue(PARAM_LAYOUT));
			String lControlIstance = Utils.BAToString((byte[])lParameter.GetValue(PARAM_CONTROL));
			String lNumVoce        = Utils.BAToString((byte[])lParameter.GetValue(PARAM_NUM_VOCE));
			String lDescVoce       = Utils.BAToString((byte[])lParameter.GetValue(PARAM_DESCR_VOCE));
			// The event name comes from slot 6, the same slot the other messages use for the
			// section.
			String lEvento         = Utils.BAToString((byte[])lParameter.GetValue(PARAM_SEZIONE));
			String lAbilitato      = Utils.BAToString((byte[])lParameter.GetValue(PARAM_ENABLED));

			SispacXmlLayout lLayout = (SispacXmlLayout) SispacLayoutManager.GetLayout(lLayoutIstance);

			//// liste prese dall'hashtable di tutti i controllers del layout.
			Hashtable lHashtable = lLayout.ControlsHashtable;
			Control lControl = (Control)lHashtable[ lControlIstance ];

			_render = RenderFactory.GetRender( lLayout );

			((SispacXmlRender)_render).CaricaVociSezioni( lLayout, lControl, lEvento, lNumVoce, lDescVoce, lAbilitato );

			return new OperationResult();
		}

		/// <summary>
		/// Carica un sottomenu nel controllo menu
		/// </summary>
		public IOperationResult CaricaSottomenu(IOperationMessage pMessage)
		{
			Array lParameter = (Array)pMessage.GetParameter("pParameter").Value;

			String lVocePadre      = String.Empty;
			String lLayoutIstance  = String.Empty;
			String lControlIstance = String.Empty;
			String lTabellaPadre   = String.Empty;
			String lTabella        = String.Empty;
			byte[] lFxFad          = null;
			
			// The packed form carries the layout, the control and raw bytes in slots 4 to 6. The
			// other form also carries the parent item in slot 3 and the parent and child table
			// names in slots 6 and 7.
			if( lParameter.Length == 7 + Utils.TestSioEndCall( lParameter ) )
			{
				lLayoutIstance = Utils.BAToString((byte[])lParameter.GetValue(4));
				lControlIstance = Utils.BAToString((byte[])lParameter.GetValue(5));
				lFxFad = (byte[]) lParameter.GetValue(6);
			}
			else
			{
				lVocePadre     = Utils.BAToString((byte[])lParameter.GetValue(3));
				lLayoutIstance = Utils.BAToString((byte[])lParameter.GetValue(4));
				lControlIstance  = Utils.BAToString((byte[])lParameter.GetValue(5));
				lTabellaPadre  = Utils.BAToString((byte[])lParameter.GetValue(6));
				lTabella       = Utils.BAToString((byte[])lParameter.GetValue(7));
			}
			
			SispacXmlLayout lLayout = (SispacXmlLayout) SispacLayoutManager.GetLayout(lLayoutIstance);

			_render = RenderFactory.GetRender(lLayout);

			// The length test is repeated so the render overload matches the form decoded above.
			// Unlike in the other methods, the control is passed by instance name and is not
			// looked up.
			if( lParameter.Length == 7 + Utils.TestSioEndCall( lParameter ) )
			{
				((SispacXmlRender)_render).CaricaSottomenu(lLayout, lControlIstance, lFxFad);
			}
			else
			{
				((SispacXmlRender)_render).CaricaSottomenu(lLayout, lControlIstance, lVocePadre, lTabellaPadre, lTabella);
			}


			return new OperationResult();
		}
	}
}
