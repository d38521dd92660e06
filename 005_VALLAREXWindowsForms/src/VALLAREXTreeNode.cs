/*
 * TreeNode that can be greyed out and blocked from expanding while staying visible. Disabling
 * saves the current colours in the pre-disabled fields, paints the text Gainsboro in italics and
 * collapses any children. Enabling restores the saved colours, or the owning TreeView's colours
 * when none were saved, and switches back to a regular font. VALLAREXTreeView reads Enabled to
 * cancel expansion and reads the node's colours and font when it owner-draws the node.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// estensione di TreeNode in grado di attivare/disabilitare un nodo lasciandolo visibile ma non selezionabile
	/// </summary>

	#region VALLAREXTreeNode
	public class VALLAREXTreeNode: TreeNode 
	{
		public const string NODE_ENABLED = "1";

		protected bool	_enabled=true;
		protected Color _preDisabledForeColor = Color.Empty;
		protected Color _preDisabledBackColor = Color.Empty;

		public VALLAREXTreeNode() : base()
		{
			_enabled = true;
		}

		public VALLAREXTreeNode(string pText) : base(pText)
		{
			_enabled = true;
		}

		public bool Enabled
		{
			get { 	return _enabled; }
			set
			{
				if(value == _enabled)
					return;

				// _enabled changes before any colour is assigned. While disabling, the ForeColor
				// and BackColor setters below therefore leave the saved colours alone; while
				// enabling, they write the restored colour back into them.
				_enabled = value;
				if(_enabled)
				{
					if(_preDisabledForeColor.IsEmpty)
					{
						if (this.TreeView != null)
						{
							ForeColor = this.TreeView.ForeColor;
						}
					}
					else
					{
						ForeColor = _preDisabledForeColor;
					}
					if(_preDisabledBackColor.IsEmpty)
					{
						if (this.TreeView != null)
						{
							BackColor = this.TreeView.BackColor;
						}
					}
					else
					{
						BackColor = _preDisabledBackColor;
					}

					// visualizza nodo font regular
					if(NodeFont == null)		// osx e win non fanno la stessa cosa quando si crea un nuovo TreeNode
                    {
						// A node not yet added to a tree keeps a null NodeFont here; otherwise the
						// tree font's family and size are reused with a regular style.
						if (this.TreeView != null)
						{
							NodeFont = new Font(this.TreeView.Font.FontFamily, this.TreeView.Font.Size, FontStyle.Regular);
						}
					}
					else
					{
						// Rebuilding the font with only the Regular style drops any bold the node
						// font had.
						NodeFont = new Font(NodeFont.FontFamily, NodeFont.Size, FontStyle.Regular);
					}
				}
				else
				{
					// disabilita nodo
					_preDisabledForeColor = ForeColor;
					_preDisabledBackColor = BackColor;

					ForeColor = Color.Gainsboro;

					if (this.TreeView != null)
					{
						BackColor = this.TreeView.BackColor;
					}

					// visualizza nodo font italic
					if (NodeFont == null)			// osx e win non fanno la stessa cosa quando si crea un nuovo TreeNode
                    {
						if (this.TreeView != null)
						{
							NodeFont = new Font(this.TreeView.Font.FontFamily, this.TreeView.Font.Size, FontStyle.Italic);
						}
                    }
					else
					{
						NodeFont = new Font(NodeFont.FontFamily, NodeFont.Size, FontStyle.Italic);
					}

					// Collapsing hides the children, and VALLAREXTreeView's BeforeExpand handler
					// stops the disabled node from being reopened.
					if(Nodes.Count > 0)
					{
						Collapse();
					}
				}
			}
		}

		public Color PreDisabledForeColor
		{
			get { return _preDisabledForeColor; }
			set { _preDisabledForeColor = value; }
		}

		public Color PreDisabledBackColor
		{
			get { return _preDisabledBackColor; }
			set { _preDisabledBackColor = value; }
		}

		new public Color ForeColor
		{
			get { return base.ForeColor; }
			set 
			{
				// se sto cambiando questa proprietà mentre il nodo è stato abilitato
				// al colore stabilito ma tengo conto di questa proprietà come normale
				// colore ForeColor (vedi set Enabled)
				base.ForeColor = value;
				// These setters hide the base ones rather than override them, so assignments made
				// through a plain TreeNode reference skip this bookkeeping.
				if(_enabled)
					_preDisabledForeColor = value;
			}
		}
		new public Color BackColor
		{
			get { return base.BackColor; }
			set 
			{
				// se sto cambiando questa proprietà mentre il nodo è stato abilitato
				// al colore stabilito ma tengo conto di questa proprietà come normale
				// colore BackColor (vedi set Enabled)
				base.BackColor = value;
				if(_enabled)
					_preDisabledBackColor = value;
			}
		}

	}
	#endregion 
}
