/*
 * A form that shows a folder tree on the left and the file names of the selected folder on the
 * right. The tree is rooted at a base directory, which is ROOT_DIR by default or a path passed to
 * the constructor. If that directory exists, the constructor builds the tree recursively under a
 * single root node labelled ROOT_NODE; otherwise it shows a warning and leaves the tree empty.
 * Selecting a node turns its FullPath back into a disk path by stripping the root label and
 * prefixing _filter, then lists that folder's files. Double-clicking a listed file opens it
 * through Process.Start, using the same path mapping.
 */
#region using directives

using System;
using System.Resources;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

#endregion

namespace VALLAREX.Windows.Forms
{
	/// <summary>
	/// Form che implementa una classica tree view
	/// </summary>
	public class WinExplorer : System.Windows.Forms.Form
	{
		#region Constants
		public const string ROOT_DIR = "arc\\documenti\\office";
		protected const string ROOT_NODE = "Documenti office";
		protected const int ROOT_IMAGE_IDX = 0;
		protected const int FOLDER_CLOSE_IMAGE_IDX = 1;
		protected const int FOLDER_IMAGE_IDX = 2;
		#endregion

		#region Private data members
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The base directory on disk. In tree paths it is represented by the ROOT_NODE label.
		/// </summary>
		protected string _filter;
		#endregion

		#region Public constructors
		public WinExplorer()
		{
			// ROOT_DIR is a relative path, so Directory.Exists resolves it against the process's
			// current directory.
			_filter = WinExplorer.ROOT_DIR;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			StartPosition = FormStartPosition.CenterScreen;
			if (Directory.Exists(WinExplorer.ROOT_DIR))
			{
				this.PopulateTreeView();
			}
			else
			{
				MessageBox.Show(this, 
								"Attenzione non esiste la cartella dei documenti storicizzati", 
								"Attenzione", 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning);
			}
		}

		public WinExplorer(string pFilter)
		{
			_filter = pFilter;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			StartPosition = FormStartPosition.CenterScreen;
			if (Directory.Exists(_filter))
			{
				this.PopulateTreeView();
			}
			else
			{
				MessageBox.Show(this, 
								"Non esistono documenti storicizzati", 
								"Attenzione", 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning);
			}
		}
		#endregion
		
		#region Protected methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Private methods
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WinExplorer));
			this.treeView = new System.Windows.Forms.TreeView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.listView = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// treeView
			// 
			this.treeView.ImageList = this.imageList;
			this.treeView.Location = new System.Drawing.Point(8, 16);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(288, 528);
			this.treeView.TabIndex = 0;
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			//
			// listView
			// 
			this.listView.Location = new System.Drawing.Point(312, 16);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(464, 528);
			this.listView.TabIndex = 1;
			this.listView.View = View.Details;
			this.listView.MouseDown += new MouseEventHandler(this.listView_MouseDown);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 562);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.treeView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WinExplorer";
			this.ResumeLayout(false);
		}

		protected void PopulateTreeView()
		{
			// Every node's FullPath begins with this label. PopulateListView and
			// listView_MouseDown depend on that to rebuild disk paths.
			TreeNode rootNode = new TreeNode(WinExplorer.ROOT_NODE, ROOT_IMAGE_IDX, ROOT_IMAGE_IDX);
			treeView.Nodes.Add(rootNode);            
            TreeNodeCollection nodes = rootNode.Nodes;
            this.PopulateFolders(_filter, nodes);
        }

        protected void PopulateFolders(string pCurrentFolder, TreeNodeCollection pTreeNodeCollection)
        {
			TreeNode node;
			TreeNodeCollection newCollection;
			string[] dirs = Directory.GetDirectories(pCurrentFolder);
			for (int i = 0; i < dirs.Length; i++)
			{                
				string name = Path.GetFileName(dirs[i]);
				// Only folders directly under the base directory take this branch. It also
				// refreshes the list with the root node's files.
				if (pCurrentFolder.Equals(_filter))
				{
					node = new TreeNode(name, WinExplorer.FOLDER_CLOSE_IMAGE_IDX, WinExplorer.FOLDER_IMAGE_IDX);
					pTreeNodeCollection.Add(node);
					this.PopulateListView(treeView.Nodes[0]);
					string[] dirs2 = Directory.GetDirectories(pCurrentFolder);
					if (dirs2.Length > 0)
					{
						newCollection = node.Nodes;
						// DoEvents lets the form handle pending messages while a deep tree is
						// still loading.
						Application.DoEvents();
						// Child paths are built by joining the current folder and the child name
						// with a backslash, and then recursing.
						PopulateFolders(pCurrentFolder + "\\" + name, newCollection);
					}
				}
				else
				{
					node = new TreeNode(name, WinExplorer.FOLDER_CLOSE_IMAGE_IDX, WinExplorer.FOLDER_IMAGE_IDX);
					pTreeNodeCollection.Add(node);
					string[] dirs2 = Directory.GetDirectories(pCurrentFolder);
					if (dirs2.Length > 0)
					{
						newCollection = node.Nodes;
						Application.DoEvents();
						PopulateFolders(pCurrentFolder + "\\" + name, newCollection);
					}
				}
			}			
		}

		protected void PopulateListView(TreeNode pNode)
		{
			this.InitListControl();
			string myFolder = pNode.FullPath;
			// The root node maps straight to the base directory.
			if (myFolder.Equals(WinExplorer.ROOT_NODE))
			{
				myFolder = this._filter;
				string[] myFolderList = Directory.GetFiles(myFolder);
				foreach (String obj in myFolderList)
				{
					string lastFolder = Path.GetFileName(obj.ToString());
					this.listView.Items.Add(lastFolder);
				}
			}
			else
			{
				// ROOT_NODE is 16 characters long, so skipping 17 also drops the backslash
				// separator. For example, "Documenti office\Lettere" becomes "Lettere" and then
				// _filter + "\Lettere".
				myFolder = myFolder.Substring(WinExplorer.ROOT_NODE.Length + 1);
				myFolder = this._filter + "\\" + myFolder;
				string[] myFolderList = Directory.GetFiles(myFolder);
				foreach (String file in myFolderList)
				{
					string lastFolder = Path.GetFileName(file.ToString());
					this.listView.Items.Add(lastFolder);
				}
			}
			Application.DoEvents();
		}
		#endregion

		#region Eventhandlers
		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.PopulateListView(e.Node);
		}

		protected void InitListControl()
		{
			// Clear removes the columns as well as the items, so the single column has to be added
			// again on every refresh.
			this.listView.Clear();
			Application.DoEvents();
			// The column is sized to the control width minus 4.
			this.listView.Columns.Add("Nome documento", this.listView.Width - 4, HorizontalAlignment.Left);
		}

		private void listView_MouseDown(object sender, MouseEventArgs e)
		{
			// A double click is recognised inside MouseDown by checking Clicks == 2 for the left
			// button.
			if (e.Button == MouseButtons.Left && e.Clicks == 2)
			{
				// A double click on empty space selects nothing and is ignored.
				if (((ListView) sender).SelectedIndices.Count == 0)
				{
					return;
				}
				int i = ((ListView) sender).SelectedIndices[0];
				string file = this.listView.Items[i].Text;
				// The listed files belong to the selected tree node, so that node's path locates
				// the file.
				string myFolder = this.treeView.SelectedNode.FullPath;
				if (myFolder.Equals(WinExplorer.ROOT_NODE))
				{
					myFolder = this._filter;
				}
				else
				{
					myFolder = myFolder.Substring(WinExplorer.ROOT_NODE.Length + 1);
					myFolder = this._filter + "\\" + myFolder;
				}
				// A trailing backslash is ensured so the file name can be appended directly.
				if (!myFolder.EndsWith("\\"))
				{
					myFolder += "\\";
				}
				if (myFolder.StartsWith(WinExplorer.ROOT_NODE))
				{
					myFolder = myFolder.Substring(WinExplorer.ROOT_NODE.Length + 1);
				}
				// The full file path is handed to Process.Start.
				Process.Start(myFolder + file);
			}
		} 
		#endregion
	}
}
