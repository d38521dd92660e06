using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace VALLAREX.SIO.Client.Libraries.Windows.Forms
{
	/// <summary>
	/// Pannello dei preferiti: cartelle e collegamenti (file, cartelle o programmi) letti da e
	/// scritti in un file XML (&lt;preferiti&gt;&lt;cartella nome&gt;&lt;link nome percorso/&gt;).
	/// Il doppio clic su un collegamento lo apre.
	/// </summary>
	public class SIOPreferiti : Panel
	{
		public delegate void CommandHandler();
		/// <summary>Chiusura chiesta dall'utente con il pulsante del titolo.</summary>
		public event CommandHandler Close;

		private const string ROOT = "preferiti", FOLDER = "cartella", LINK = "link", NAME = "nome", PATH = "percorso";
		private TreeView _tree = new TreeView();

		public SIOPreferiti(string pFileName)
		{
			Panel title = new Panel();
			title.Dock = DockStyle.Top;
			title.Height = 24;
			Label caption = new Label();
			caption.Text = "Preferiti";
			caption.Dock = DockStyle.Fill;
			caption.TextAlign = ContentAlignment.MiddleLeft;
			caption.Font = new Font(Font, FontStyle.Bold);
			Button close = new Button();
			close.Text = "X";
			close.Dock = DockStyle.Right;
			close.Width = 24;
			close.FlatStyle = FlatStyle.Flat;
			close.Click += new EventHandler(Close_Click);
			title.Controls.Add(caption);
			title.Controls.Add(close);

			FlowLayoutPanel commands = new FlowLayoutPanel();
			commands.Dock = DockStyle.Bottom;
			commands.Height = 32;
			commands.Controls.Add(CommandButton("Nuova cartella", new EventHandler(NewFolder_Click)));
			commands.Controls.Add(CommandButton("Aggiungi", new EventHandler(AddLink_Click)));
			commands.Controls.Add(CommandButton("Elimina", new EventHandler(Delete_Click)));

			_tree.Dock = DockStyle.Fill;
			_tree.LabelEdit = true;
			_tree.HideSelection = false;
			_tree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(Tree_NodeMouseDoubleClick);
			Controls.Add(_tree);
			Controls.Add(commands);
			Controls.Add(title);
			LeggiXml(pFileName);
		}

		private Button CommandButton(string pText, EventHandler pClick)
		{
			Button b = new Button();
			b.Text = pText;
			b.AutoSize = true;
			b.Click += pClick;
			return b;
		}

		public void InputFocus()
		{
			_tree.Focus();
		}

		/// <summary>Il file assente dà un pannello vuoto; un file illeggibile fa fallire la creazione.</summary>
		private void LeggiXml(string pFileName)
		{
			if (pFileName == null || pFileName.Trim().Length == 0)
				throw new ArgumentException("File dei preferiti non definito");
			if (!File.Exists(pFileName))
				return;
			XmlDocument doc = new XmlDocument();
			doc.Load(pFileName);
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
				if (node is XmlElement)
					_tree.Nodes.Add(ReadNode((XmlElement)node));
			_tree.ExpandAll();
		}

		private TreeNode ReadNode(XmlElement pElement)
		{
			TreeNode node = new TreeNode(pElement.GetAttribute(NAME));
			if (pElement.Name == LINK)
				node.Tag = pElement.GetAttribute(PATH);
			foreach (XmlNode child in pElement.ChildNodes)
				if (child is XmlElement)
					node.Nodes.Add(ReadNode((XmlElement)child));
			return node;
		}

		/// <summary>Salva cartelle e collegamenti nel file.</summary>
		public void ScriviXml(string pFileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
			XmlElement root = doc.CreateElement(ROOT);
			doc.AppendChild(root);
			foreach (TreeNode node in _tree.Nodes)
				root.AppendChild(WriteNode(doc, node));
			doc.Save(pFileName);
		}

		private XmlElement WriteNode(XmlDocument pDoc, TreeNode pNode)
		{
			XmlElement element = pDoc.CreateElement(pNode.Tag == null ? FOLDER : LINK);
			element.SetAttribute(NAME, pNode.Text);
			if (pNode.Tag != null)
				element.SetAttribute(PATH, (string)pNode.Tag);
			foreach (TreeNode child in pNode.Nodes)
				element.AppendChild(WriteNode(pDoc, child));
			return element;
		}

		/// <summary>La cartella in cui aggiungere: quella selezionata o quella del collegamento selezionato.</summary>
		private TreeNodeCollection TargetNodes()
		{
			TreeNode selected = _tree.SelectedNode;
			if (selected == null)
				return _tree.Nodes;
			if (selected.Tag == null)
				return selected.Nodes;
			return selected.Parent == null ? _tree.Nodes : selected.Parent.Nodes;
		}

		private void NewFolder_Click(object sender, EventArgs e)
		{
			TreeNode node = new TreeNode("Nuova cartella");
			TargetNodes().Add(node);
			_tree.SelectedNode = node;
			node.BeginEdit();
		}

		private void AddLink_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				TreeNode node = new TreeNode(Path.GetFileNameWithoutExtension(dialog.FileName));
				node.Tag = dialog.FileName;
				TargetNodes().Add(node);
				_tree.SelectedNode = node;
			}
		}

		private void Delete_Click(object sender, EventArgs e)
		{
			if (_tree.SelectedNode != null)
				_tree.SelectedNode.Remove();
		}

		private void Tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Node.Tag == null)
				return;
			try
			{
				Process.Start((string)e.Node.Tag);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Preferiti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void Close_Click(object sender, EventArgs e)
		{
			if (Close != null)
				Close();
		}
	}
}
