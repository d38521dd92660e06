/*
 * TreeView whose nodes must all be VALLAREXTreeNode instances, because the expand and draw
 * handlers cast every node to that type. Expansion of disabled nodes is cancelled. With the
 * image-path constructor, the control also owner-draws node text using each node's own font and
 * colours, and loads state images from that folder on demand. Helper methods find nodes by name or
 * by 1-based position and build fonts from pipe-separated descriptors.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace VALLAREX.Windows.Forms
{
	public class VALLAREXTreeView: TreeView,IWKIControl
	{
		public const char SEP='|';
		protected string _imgPath= string.Empty;
		protected string _layoutContainer = "";
		protected string _clickedNodeRetValue;

		public string GetLayoutContainer()
		{
			return _layoutContainer;
		}

		public string ClickedNodeRetValue
		{
			get { return _clickedNodeRetValue; }
			set { _clickedNodeRetValue = value; }
		}

		public void SetLayoutContainer(string pValue)
		{
			_layoutContainer = pValue;
		}

		#region costruttori
		public VALLAREXTreeView()
		{
			// Elementi per abilitare/disabilitare rami
			BeforeExpand += new TreeViewCancelEventHandler(VALLAREXTreeView_BeforeExpand);
		}

		/// <summary>
		/// Only this constructor turns on owner drawing; the parameterless one keeps standard
		/// drawing and an empty image folder.
		/// </summary>
		public VALLAREXTreeView(string pImgPath)
		{
			_imgPath = pImgPath;

			// Elementi per abilitare/disabilitare rami
			BeforeExpand += new TreeViewCancelEventHandler(VALLAREXTreeView_BeforeExpand);
			this.DrawMode = TreeViewDrawMode.OwnerDrawText;
			DrawNode += new DrawTreeNodeEventHandler(VALLAREXTreeView_OnDrawNode);
		}
		#endregion

		#region metodi eventi
		private void VALLAREXTreeView_OnDrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			TreeView tree = e.Node.TreeView;
			VALLAREXTreeNode node = (VALLAREXTreeNode)e.Node;
			Font font = node.NodeFont != null ? node.NodeFont : tree.Font;
			Rectangle bounds = e.Bounds;
			Graphics g = e.Graphics;
			// This function is required when we are just displaying the string.

			
			if (!tree.Enabled)
			{
				// A disabled tree draws every node in grey text on the tree background, ignoring
				// both selection and node colours.
				e.DrawDefault = false;
				SolidBrush b = new SolidBrush(tree.BackColor);
				g.FillRectangle(b, bounds);
				TextRenderer.DrawText(g, node.Text, font, bounds, SystemColors.GrayText);
				b.Dispose();
				return;
			}
			if ((e.State & TreeNodeStates.Selected) != 0)
			{
				e.DrawDefault = false;
				g.FillRectangle(SystemBrushes.Highlight, bounds);
				TextRenderer.DrawText(g, node.Text, font, bounds, SystemColors.HighlightText);

			}
			else if ((e.State & TreeNodeStates.Selected) == 0)
			{
				e.DrawDefault = false;
				SolidBrush b = new SolidBrush(node.BackColor);
				g.FillRectangle(b, bounds);
				TextRenderer.DrawText(g, node.Text, font, bounds, node.ForeColor);
				b.Dispose();
			}
			else
			{
				e.DrawDefault = true;
			}
		}

		private void VALLAREXTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			// vietato esplodere? 
			if(!((VALLAREXTreeNode)e.Node).Enabled)
				e.Cancel = true;
		}
		#endregion 

		/// <summary>
		/// ritorna un treenode dall'Id che è diviso dal separatore
		/// </summary>
		/// <param name="pKey">chiave del tree view es "1"+SEP+"2"</param> 
		/// <returns></returns>
		public TreeNode GetNode(string pKey) 
		{
			// Find searches all levels by node Name, so pKey must equal the Name of the wanted
			// node; when names repeat, the first match wins.
			TreeNode[] myTreeNode = Nodes.Find(pKey,true);
			try
			{
				return myTreeNode[0];
			}
			catch
			{
				// An empty result makes index 0 throw, and that error is replaced by an exception
				// that names the missing key.
				throw new Exception							// 08/2012 aggiunto messaggio extra per capire cosa non trova
				  ("Impossibile trovare il nodo "+pKey);	
			}
		}

		/// <summary>
		/// ritorna un treenode dal Il suo indice relativo
		/// </summary>
		/// <param name="pKey">indice es. "1"+SEP+"2"</param> 
		/// <returns></returns>
		public TreeNode GetNodeByPos(string pKey)
		{
			// Each segment is a 1-based position at the next depth down: "2|3" gives the third
			// child of the second root node. Non-numeric segments throw FormatException, and zero
			// or too-large positions throw ArgumentOutOfRangeException.
			string[] keys = pKey.Split(SEP);			
			// primo nodo
			TreeNode myTreeNode = Nodes[int.Parse(keys[0])-1];
			for(int i=1;i<keys.Length;i++)
			{
				myTreeNode = myTreeNode.Nodes[int.Parse(keys[i])-1];
			}
			return myTreeNode;
		}


		public int GetImage(string pImage)
		{
			int ret=-1;
			if(!pImage.Equals(string.Empty))
			{
				// For "a|icon.png" only "icon.png" is used as both key and file name; a value with
				// no separator is used whole, and any extra segments are ignored.
				string[] imgsplit = pImage.Split(SEP);
				string img=pImage;
				if(imgsplit.Length >1)
				{
					img = imgsplit[1];
				}
				// StateImageList must already be assigned. The first request loads the file from
				// _imgPath and caches it under its name, so its index is the last one; later
				// requests reuse the cached entry.
				if(StateImageList.Images.ContainsKey(img))
				{
					ret = this.StateImageList.Images.IndexOfKey(img);
				}
				else
				{
					this.StateImageList.Images.Add(img, Image.FromFile(System.IO.Path.Combine(_imgPath, img)));
					ret = StateImageList.Images.Count - 1;
				}
			}
			return ret;
		}

		protected Font GetFont(string pFont)
		{
			Font ret=null;
			char sep = Convert.ToChar(SEP);
			if(!pFont.Equals(string.Empty))
			{
				// Expects at least four segments: family, size, bold and italic. For example,
				// "Arial|9|true|true" yields 9-point Arial bold italic. The size is parsed with
				// the current culture, and an empty string yields null.
				string[] font = pFont.Split(sep);
				FontStyle fstyle=FontStyle.Regular;
				if(bool.Parse(font[2])==true) fstyle=FontStyle.Bold;
				if(bool.Parse(font[3])==true) 
				{
					FontStyle temp=FontStyle.Italic;
					fstyle=fstyle | temp;
				}
					
				ret = new Font(font[0],float.Parse(font[1]),fstyle);
			}
			return ret;
		}
	}
}
