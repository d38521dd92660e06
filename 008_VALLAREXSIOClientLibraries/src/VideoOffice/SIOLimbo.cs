using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using VALLAREX.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	/// <summary>Posizione di un codice nel menu: Item è il menu (da 0), SubItem la voce (da 1); 0/0 se assente.</summary>
	public class LimboSearchTagResult
	{
		public int Item;
		public int SubItem;
	}
}

namespace VALLAREX.SIO.Client.Libraries.VideoOffice
{
	public delegate void SIOLimboHandler(SIOLimboEventArgs pArgs);
	public delegate void CommandHandler(MenuBarItem pItem);

	/// <summary>Scelta fatta nella limbo: valore (codice a due caratteri o comando) e tipo di tasto.</summary>
	public class SIOLimboEventArgs : EventArgs
	{
		public string Value;
		public SIOLimbo.LimboKeys Key;

		public SIOLimboEventArgs(string pValue, SIOLimbo.LimboKeys pKey)
		{
			Value = pValue;
			Key = pKey;
		}
	}

	/// <summary>
	/// Menu "limbo" dei programmi, costruito dal file XML che SIOConverter ricava dal file limbo:
	/// un menu per gruppo, una voce per programma con il suo codice (Tag), e i pulsanti dei
	/// programmi che ne hanno uno. Posizione e dimensione sono in caratteri.
	/// </summary>
	public class SIOLimbo : Panel
	{
		public enum LimboKeys { LimboCommand, LimboSearch, LimboUpAndDown, LimboPoliceCommand, LimboCorrispettivoAccontoCommand, ExitMenu }

		/// <summary>La barra del menu; LimboKeyDown dice che l'ultima azione è venuta dalla tastiera.</summary>
		public class LimboMenuBar : MenuBar
		{
			public bool LimboKeyDown = false;
		}

		public event SIOLimboHandler Selected;
		public event KeyPressEventHandler KeyPressed;
		public event CommandHandler Highlighted;

		private const int WM_KEYDOWN = 0x100;
		private LimboMenuBar _menu = new LimboMenuBar();
		private FlowLayoutPanel _buttons = new FlowLayoutPanel();
		private Point _locationInChar = new Point(1, 1);
		private Size _sizeInChar = new Size(80, 20);
		private bool _enableUpDown = false;

		public SIOLimbo()
		{
			_menu.Dock = DockStyle.Top;
			_buttons.Dock = DockStyle.Fill;
			Controls.Add(_buttons);
			Controls.Add(_menu);
			Visible = false;
			_menu.KeyPress += new KeyPressEventHandler(Limbo_KeyPress);
			this.KeyPress += new KeyPressEventHandler(Limbo_KeyPress);
		}

		public LimboMenuBar LimboMenu
		{
			get { return _menu; }
		}

		public Point LocationInChar
		{
			get { return _locationInChar; }
		}

		public Size SizeInChar
		{
			get { return _sizeInChar; }
		}

		/// <summary>Abilita lo scorrimento pagina su/giù (PU/PD).</summary>
		public bool EnbleUpDown
		{
			get { return _enableUpDown; }
			set { _enableUpDown = value; }
		}

		/// <summary>Carica il menu dal file XML della limbo.</summary>
		public void Initialize(string pLimboPathname, ImageList pImages)
		{
			_menu.Items.Clear();
			_buttons.Controls.Clear();
			XmlDocument doc = new XmlDocument();
			doc.Load(pLimboPathname);
			XmlElement limbo = doc.DocumentElement;
			_locationInChar = new Point(IntAttr(limbo, "left", 1), IntAttr(limbo, "top", 1));
			_sizeInChar = new Size(IntAttr(limbo, "width", 80), IntAttr(limbo, "height", 20));
			SortedList buttons = new SortedList();
			foreach (XmlNode menuNode in limbo.ChildNodes)
			{
				XmlElement menu = menuNode as XmlElement;
				if (menu == null)
					continue;
				MenuBarItem menuItem = new MenuBarItem(menu.GetAttribute("text"));
				menuItem.Tag = menu.GetAttribute("result");
				_menu.Items.Add(menuItem);
				AddItems(menu, menuItem, buttons);
			}
			foreach (DictionaryEntry entry in buttons)
				_buttons.Controls.Add((Control)entry.Value);
		}

		private void AddItems(XmlElement pParent, MenuBarItem pParentItem, SortedList pButtons)
		{
			foreach (XmlNode node in pParent.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element == null)
					continue;
				MenuBarItem item = new MenuBarItem(element.GetAttribute("text"));
				item.Tag = element.GetAttribute("result");
				item.Enabled = element.GetAttribute("enabled") != false.ToString();
				item.Visible = element.GetAttribute("visible") != false.ToString();
				item.Click += new EventHandler(Item_Click);
				item.MouseEnter += new EventHandler(Item_Highlighted);
				pParentItem.DropDownItems.Add(item);
				int index;
				if (element.HasAttribute("button") && int.TryParse(element.GetAttribute("index"), out index) && !pButtons.ContainsKey(index))
				{
					Button button = new Button();
					button.Text = element.GetAttribute("text");
					button.Tag = element.GetAttribute("button");
					button.AutoSize = true;
					button.Enabled = item.Enabled;
					button.Click += new EventHandler(Button_Click);
					pButtons.Add(index, button);
				}
				AddItems(element, item, pButtons);
			}
		}

		private static int IntAttr(XmlElement pElement, string pName, int pDefault)
		{
			int value;
			return int.TryParse(pElement.GetAttribute(pName), out value) ? value : pDefault;
		}

		/// <summary>Applica le variazioni: un programma disabilitato per la grafica non è selezionabile.</summary>
		public void Update(LimboChanges[] pChanges)
		{
			if (pChanges == null)
				return;
			foreach (LimboChanges change in pChanges)
			{
				bool enabled = change.Disabled != SIOLimboEnabled.Graphic && change.Disabled != SIOLimboEnabled.Both;
				foreach (ToolStripItem menu in _menu.Items)
					foreach (ToolStripItem item in ((ToolStripMenuItem)menu).DropDownItems)
						if (change.Id != null && change.Id.Equals(item.Tag))
							item.Enabled = enabled;
				foreach (Control button in _buttons.Controls)
					if (change.Id != null && change.Id.Equals(button.Tag))
						button.Enabled = enabled;
			}
		}

		/// <summary>Mostra sui pulsanti lo stato dei quadri (Id = posizione del pulsante, da 1).</summary>
		public void UpdateButtons(StateQuadro[] pQuadri)
		{
			if (pQuadri == null)
				return;
			foreach (StateQuadro quadro in pQuadri)
			{
				if (quadro.Id < 1 || quadro.Id > _buttons.Controls.Count)
					continue;
				Control button = _buttons.Controls[quadro.Id - 1];
				button.Font = new Font(button.Font, quadro.Memorandum != ' ' ? FontStyle.Bold : FontStyle.Regular);
				button.Text = button.Text.Split('[')[0].TrimEnd() + " [" + quadro.State + quadro.Number + "]";
			}
		}

		/// <summary>Cerca il codice (senza distinzione di maiuscole e spazi finali) fra le voci.</summary>
		public LimboSearchTagResult SearchTag(string pTag)
		{
			LimboSearchTagResult result = new LimboSearchTagResult();
			string tag = pTag == null ? string.Empty : pTag.Trim().ToUpper();
			if (tag.Length == 0)
				return result;
			for (int i = 0; i < _menu.Items.Count; i++)
			{
				ToolStripItemCollection items = ((ToolStripMenuItem)_menu.Items[i]).DropDownItems;
				for (int j = 0; j < items.Count; j++)
				{
					if (items[j].Tag != null && ((string)items[j].Tag).Trim().ToUpper() == tag && items[j].Enabled)
					{
						result.Item = i;
						result.SubItem = j + 1;
						return result;
					}
				}
			}
			return result;
		}

		/// <summary>Apre il menu pItem (da 0), evidenzia la voce pSubItem (da 1) e lo tiene aperto finché l'operatore non lo chiude.</summary>
		public void SelectedItem(int pItem, int pSubItem)
		{
			if (pItem < 0 || pItem >= _menu.Items.Count)
				return;
			ToolStripMenuItem menu = (ToolStripMenuItem)_menu.Items[pItem];
			if (!menu.DropDown.Visible)
				menu.ShowDropDown();
			if (pSubItem >= 1 && pSubItem <= menu.DropDownItems.Count)
				menu.DropDownItems[pSubItem - 1].Select();
			while (menu.DropDown.Visible)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Chiude i menu aperti. Un menu aperto tiene la tastiera finché l'operatore non lo lascia: Mono gliela
		/// lascia anche dopo HideDropDown, e le finestre modali che seguono non ricevono più tasti; l'Esc, al
		/// menu e poi alla barra, gliela toglie (un menu che non tiene la tastiera lo ignora).
		/// </summary>
		public new void Close()
		{
			foreach (ToolStripItem menu in _menu.Items)
			{
				((ToolStripMenuItem)menu).HideDropDown();
				Esc(((ToolStripMenuItem)menu).DropDown);
			}
			Esc(_menu);
		}

		private static void Esc(ToolStrip pStrip)
		{
			if (!pStrip.IsHandleCreated)
				return;
			Message escape = Message.Create(pStrip.Handle, WM_KEYDOWN, (IntPtr)Keys.Escape, IntPtr.Zero);
			pStrip.PreProcessMessage(ref escape);
		}

		/// <summary>Chiude i menu e annulla l'ultima azione da tastiera.</summary>
		public void Reset()
		{
			Close();
			_menu.LimboKeyDown = false;
		}

		/// <summary>Guida operativa: il comando GO va al programma.</summary>
		public void StartGO()
		{
			OnSelected(new SIOLimboEventArgs("GO", LimboKeys.LimboCommand));
		}

		/// <summary>Guida utente: il comando GU va al programma.</summary>
		public void StartGU()
		{
			OnSelected(new SIOLimboEventArgs("GU", LimboKeys.LimboCommand));
		}

		private void OnSelected(SIOLimboEventArgs pArgs)
		{
			if (Selected != null)
				Selected(pArgs);
		}

		private void Item_Click(object sender, EventArgs e)
		{
			ToolStripItem item = (ToolStripItem)sender;
			if (item is ToolStripMenuItem && ((ToolStripMenuItem)item).DropDownItems.Count > 0)
				return;
			_menu.LimboKeyDown = false;
			Close();
			OnSelected(new SIOLimboEventArgs((string)item.Tag, LimboKeys.ExitMenu));
		}

		private void Button_Click(object sender, EventArgs e)
		{
			OnSelected(new SIOLimboEventArgs((string)((Control)sender).Tag, LimboKeys.ExitMenu));
		}

		private void Item_Highlighted(object sender, EventArgs e)
		{
			if (Highlighted != null)
				Highlighted((MenuBarItem)sender);
		}

		private void Limbo_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (KeyPressed != null)
				KeyPressed(this, e);
		}
	}
}
