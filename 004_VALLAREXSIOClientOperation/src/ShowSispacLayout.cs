/*
 * Paints a SispacLayout into the render's window image and offers screen-clearing helpers.
 * ExecuteCommand resolves the layout and render from the message and computes the window position
 * of the current scroll block. It then copies the layout's video image for the remaining
 * repetitions and re-applies the attribute of each accept field. EraseScreen and RefreshScreen use
 * the held _render, and EraseLayout uses the held _layout; both are set by a constructor or an
 * earlier ExecuteCommand.
 */
using System;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Summary description for Show.
	/// </summary>
	[Serializable]
	public class ShowSispacLayout : ShowLayout
	{
		public ShowSispacLayout()
		{
		}
		/// <summary>
		/// These constructors preset the render and layout for callers that use the erase and
		/// refresh helpers without ExecuteCommand; ExecuteCommand replaces both.
		/// </summary>
		public ShowSispacLayout(IRender pRender)
		{
			this._render = pRender;
		}
		public ShowSispacLayout(IRender pRender, ILayout pLayout)
		{
			this._render = pRender;
			this._layout = pLayout;
		}

		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			_project = (String) pMessage.GetParameter("pProject").Value;

			_layout = GetLayout(pMessage);
			_render = RenderFactory.GetRender(_layout);

			String lRestart = (String) pMessage.GetParameter("pRefresh").Value;

			byte[] lVideoImage = ((SispacLayout)this._layout).VideoImage;
			// The row offset is relative to the render's origin and moves down one block of Numlin
			// rows per scroll step. Startlin 5, StartRow 1, ContaScroll 2 and Numlin 3 give 4 + 6
			// = 10.
			int lStartRow = ((SispacLayout)this._layout).Startlin - ((SispacRender)this._render).StartRow + ((SispacLayout)this._layout).ContaScroll*((SispacLayout)this._layout).Numlin; //Inizializzazione dello scorrimento di iterazione
			int lStartCol = ((SispacLayout)this._layout).Startcol - ((SispacRender)this._render).StartCol;
			int lNumRow = ((SispacLayout)this._layout).Numlin;
			int lNumCol = ((SispacLayout)this._layout).Numcol;
			// Counts the repetitions not yet scrolled past. Ripetizioni 5 with ContaScroll 2 draws
			// three blocks, and nothing is drawn when the count is zero or below.
			int lIteraz = ((SispacLayout)this._layout).Ripetizioni - ((SispacLayout)this._layout).ContaScroll;

			if (lIteraz > 0)
			{
				((SispacRender)this._render).GetWinImage().WinUpdate(lVideoImage, lStartRow, lStartCol, lNumRow, lNumCol, lIteraz);

				UpdateVideoImageWithFields(lStartRow, lStartCol);
			}

			_result = new OperationResult();
				
			return _result;
		}


		/// <summary>
		///  re-Inizializza i campi presenti sul layout
		/// </summary>
		private void UpdateVideoImageWithFields(int pStartRow, int pStartCol)
		{
			SispacField Field;
			/// al suo ingresso il byte di attributo presente nella video image
			/// è 0 perchè video image è inizializzata così
			byte lfieldAtt;
 
			////	prima riposiziono i campi
			for( int idx = 0; idx < ((SispacLayout)this._layout).Numcampi; idx++ )
			{
				Field = (SispacField) ((SispacLayout)this._layout).GetField( idx );
				if (Field.IsAcceptField())
				{
					lfieldAtt = (byte) Field.Attributo;
					((SispacRender)this._render).UpdateFieldAttribute((SispacLayout)this._layout, Field, lfieldAtt);
				}
			}			
		}

		public IOperationResult EraseScreen()
		{
			WinImage win = ((SispacRender)this._render).GetWinImage();

			// A full 24 by 80 screen at two bytes per cell is 3840 bytes, and each cell is a space
			// (32) followed by a zero byte.
			int size = 80*24*2;
			byte[] BLANKS = new byte[size];
			
			for (int i=0; i<size; i++)
				if (i % 2 == 0)
					BLANKS[i] = 32;
				else
					BLANKS[i] = 0;

			win.WinUpdate( BLANKS, 0, 0, 24, 80, 1);		// metodo della win per aggiornare la finestra SIO

			_result = new OperationResult();
				
			return _result;
		}

		public IOperationResult RefreshScreen()
		{
			((SispacRender)this._render).RefreshScreen();

			_result = new OperationResult();
				
			return _result;
		}

		
		/// <summary>
		/// Erases the part of the screen that contain this layout
		/// </summary>
		public IOperationResult EraseLayout()
		{
			SispacLayout lSispLayout = this._layout as SispacLayout;
			_render = RenderFactory.GetRender(lSispLayout);
			WinImage win = ((SispacRender)this._render).GetWinImage();

			// Covers only the layout's area: Numlin 3, Numcol 40 and Ripetizioni 2 give 480 bytes.
			// These are drawn at the layout's origin without the scroll offset.
			int lSize = lSispLayout.Numlin * lSispLayout.Numcol * lSispLayout.Ripetizioni * 2;
			byte[] lBlankVideoImage = new byte[lSize];
			
			for (int i = 0; i < lSize; i++)
				if (i % 2 == 0)
					lBlankVideoImage[i] = 32;
				else
					lBlankVideoImage[i] = 0;

			win.WinUpdate( lBlankVideoImage, 
				lSispLayout.Startlin - ((SispacRender)this._render).StartRow, lSispLayout.Startcol - ((SispacRender)this._render).StartCol, 
				lSispLayout.Numlin  , lSispLayout.Numcol, 
				lSispLayout.Ripetizioni );

			_result = new OperationResult();
				
			return _result;
		}
	}
}
