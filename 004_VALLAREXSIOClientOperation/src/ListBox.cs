using System;
using System.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Const;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.Windows;
using System.Collections;

namespace VALLAREX.SIO.Client.Operation
{
	/// <summary>
	/// Description résumée de ListBox.
	/// </summary>
	public class ListBox : Operation
	{
		#region Protected services
		/// <summary>
		/// Parameter slots: 4 is the layout id, 5 the list box id, 6 the item data.
		/// </summary>
		protected const int PARAM_FORMATO = 4;
		protected const int PARAM_CAMPO = 5;
		protected const int PARAM_DATI = 6;

		protected System.Collections.ArrayList _listBoxSelectedItems;
		/// <summary>
		/// _selIndex is static, so one read cursor is shared by every list box and every instance.
		/// </summary>
		protected static int _selIndex;

		protected IOperationResult _result;
		#endregion

		/// <summary>
		/// Costruttore
		/// </summary>
		public ListBox()
		{
		}

		/// <summary>
		/// Pulizia ListBox
		/// </summary>
		/// <param name="pMessage">Mesaggio di operazione</param>
		/// <returns>Risultato dell'operazione</returns>
		public IOperationResult SvuotaListBox(IOperationMessage pMessage)
		{
			System.Windows.Forms.ListBox lListBox = this.GetListBox(pMessage);
			lListBox.Items.Clear();
			return new OperationResult();
		}

		/// <summary>
		/// Aggiunge un elemento alla ListBox
		/// </summary>
		/// <param name="pMessage">Messaggio di operazione</param>
		/// <returns>Risultato dell'operazione</returns>
		public IOperationResult AccodaElemListBox(IOperationMessage pMessage)
		{
			Cursor.Current = Cursors.WaitCursor;
			Array lParametri = (Array)pMessage.GetParameter("pParameter").Value;
			System.Windows.Forms.ListBox lListBox = this.GetListBox(pMessage);

			string lDatiListBox = Utils.BAToString((byte[])lParametri.GetValue(PARAM_DATI), new bool[0]);
			lListBox.Items.Add(lDatiListBox);

			// A positive number in parameter 3 selects the item just added. Empty or non-numeric
			// text selects nothing.
			string lSelect = Utils.BAToString((byte[])lParametri.GetValue(3), new bool[0]);
			int lSelVal = 0;
			if(!lSelect.Equals(""))
			{				
				try
				{
					lSelVal = Int32.Parse(lSelect);
				}
				catch
				{
					lSelVal = 0;
				}
			}
			
			if(lSelVal > 0)
			{
				lListBox.SetSelected((lListBox.Items.Count-1), true);
				lListBox.SelectedIndex = lListBox.Items.Count-1;
			}
				
			return new OperationResult();
		}

		/// <summary>
		/// Rimuove un elemento dalla ListBox
		/// </summary>
		/// <param name="pMessage">Messaggio di operazione</param>
		/// <returns>Risultato dell'operazione</returns>
		public IOperationResult CancellaElemListBox(IOperationMessage pMessage)
		{
			Array lParametri = (Array)pMessage.GetParameter("pParameter").Value;
			System.Windows.Forms.ListBox lListBox = this.GetListBox(pMessage);

			// Host indexes are 1-based, and 0 or less removes nothing.
			int lIndice = Utils.BAToInt((byte[])lParametri.GetValue(3), true)-1;
			if(lIndice >= 0)
			{
				lListBox.Items.RemoveAt(lIndice);
			}
			return new OperationResult();
		}

		/// <summary>
		/// Metodo che serve per interrogare le righe selezionate nella ListBox
		/// </summary>
		/// <param name="pMessage">Messaggio di operazione</param>
		/// <returns>Risultato dell'operazione</returns>
		public IOperationResult LeggiSelElemListBox(IOperationMessage pMessage)
		{
			Array lParametri = (Array)pMessage.GetParameter("pParameter").Value;
			System.Windows.Forms.ListBox lListBox = this.GetListBox(pMessage);
					
			// Each call returns the next selected item as a 1-based index, or 0 when none remain.
			// Example: with rows 2 and 5 selected, calls return 3, then 6, and the cursor wraps.
			if(lListBox.SelectedIndices.Count > 0 && _selIndex < lListBox.SelectedIndices.Count)
			{
				lParametri.SetValue(Utils.IntToBA(lListBox.SelectedIndices[_selIndex] + 1, 4), 3);				
				_selIndex++;
			}
			else
			{
				lParametri.SetValue(Utils.IntToBA(0, 4), 3);
			}
						
			// Once the last selected item is returned, the cursor goes back to the first.
			if(_selIndex >= lListBox.SelectedIndices.Count)
			{
				_selIndex = 0;
			}
			return new OperationResult();
		}

		/// <summary>
		/// Muove o rappresenta un elemento della ListBox
		/// </summary>
		/// <param name="pMessage">Messaggio di operazione</param>
		/// <returns>Risultato dell'operazione</returns>
		public IOperationResult ScambiaElemListBox(IOperationMessage pMessage)
		{
			Array lParametri = (Array)pMessage.GetParameter("pParameter").Value;
			System.Windows.Forms.ListBox lListBox = this.GetListBox(pMessage);
					
			// Function 0 moves the item up and function 1 moves it down. At either end of the list
			// nothing moves.
			int lFunzione = Utils.BAToInt((byte[])lParametri.GetValue(3), true);
			int lIndice = Utils.BAToInt((byte[])lParametri.GetValue(6), true)-1;
			
			if(lIndice >= 0)
			{
				// The item is kept as its string, so the swapped entry becomes a string.
				object lTempObject = lListBox.Items[lIndice].ToString();
				if(lFunzione == 0)
				{	
					if(lIndice>=1)
					{	
						lListBox.Items[lIndice] = lListBox.Items[lIndice-1];
						lListBox.Items[lIndice-1] = lTempObject;
				
						lListBox.SetSelected((lIndice-1), true);
					}
				}
				else if(lFunzione == 1)
				{	
					if(lIndice < lListBox.Items.Count - 1)
					{	
						lListBox.Items[lIndice] = lListBox.Items[lIndice+1];
						lListBox.Items[lIndice+1] = lTempObject;
				
						lListBox.SetSelected((lIndice+1), true);
					}
				}
			}
			return new OperationResult();
		}
			
		/// <summary>
		/// Returns the ListBox (if exists) reference into Layout.
		/// </summary>
		/// <param name="pMessage">Input message</param>
		/// <returns>ListBox reference</returns>
		protected System.Windows.Forms.ListBox GetListBox(IOperationMessage pMessage)
		{
			Array lParametri = (Array)pMessage.GetParameter("pParameter").Value;

			string lLayoutId = Utils.BAToString((byte[])lParametri.GetValue(PARAM_FORMATO), new bool[0]);
			string lListBoxId = Utils.BAToString((byte[])lParametri.GetValue(PARAM_CAMPO), new bool[0]);

			//Recupero il layout da cui devo aggiungere un elemento nella listbox
			//Prelevo lista controlli e accedo al controllo listbox
			SispacXmlLayout lSispacXmlLayout = (SispacXmlLayout)SispacLayoutManager.GetLayout(lLayoutId);
			Hashtable lControlli = lSispacXmlLayout.ControlsHashtable;
			System.Windows.Forms.ListBox lListBox = (System.Windows.Forms.ListBox)lControlli[lListBoxId];
			return lListBox;
		}
		/// <summary>
		/// Generic method to execute an operation
		/// </summary>
		/// <param name="pMessage">Operation message</param>
		/// <returns>Operation result</returns>
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
		{
			// This returns an empty result. List box work goes through the named methods above.
			_result = new OperationResult();

			return _result;
		}
	}
}
