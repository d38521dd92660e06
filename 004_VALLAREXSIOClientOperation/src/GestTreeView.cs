/*
 * Edits a tree view named by layout and control id, choosing the action from the numeric service
 * code in parameter 2: 120 modifies a node, 121 adds one, 122 removes one, 123 selects one and 124
 * expands or collapses nodes. Every handler first resolves the tree through GetTreeView from slots
 * 4 and 5, then reads its own data from slot 6 onward. Nodes are addressed by identifier strings
 * that VALLAREXTreeView.GetNode resolves. In the modify and add handlers the text "<<NULL>>" marks
 * a field to leave untouched. For an add, the identifier's text after its last '|' tells where the
 * new node goes relative to the node named by the text before it.
 */
using System;
using System.Windows.Forms;
using VALLAREX.Windows.Forms;
using System.Drawing;
using System.Collections;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;

using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Libraries.Utilities;

namespace VALLAREX.SIO.Client.Operation
{
    public class GestTreeView : Operation
    {
        #region Variabili protected
        /// <summary>
        /// Fixed parameter slots for the layout id, the control id and the first handler field; the
        /// handlers start their own reads at the same index 6 as PARAM_DATI.
        /// </summary>
        protected const int PARAM_FORMATO = 4, PARAM_CAMPO = 5, PARAM_DATI = 6;
        /// <summary>
        /// Separator inside node identifiers; AddTreeNode splits the identifier on its last
        /// occurrence into the anchor node and a position letter.
        /// </summary>
        protected const char SEP = '|';


        /// <summary>
        /// Empty result, returned when the service code matches no case.
        /// </summary>
        protected IOperationResult _result;
        protected Array _parametri;
        /// <summary>
        /// Service code parsed from parameter slot 2 on each call.
        /// </summary>
        protected int _service;
        #endregion

        #region Costruttori
        /// <summary>
		/// Costruttore di default di GestTreeView.
		/// </summary>
		public GestTreeView() : base() {}
		#endregion


        #region Bynds ai servizi
        /// <summary>
        /// Servizio per modificare un nodo
        /// </summary>
        /// <param name="pMessage"></param>
        /// <returns></returns>
        public IOperationResult ModTreeNode(IOperationMessage pMessage)
        {
            TreeView treeView = GetTreeView(pMessage);

            // Nine fields are read in fixed order from slot 6 to slot 14: node, value, text,
            // tooltip, fore colour, back colour, image key, state image key and enabled.
            int i = 6;

            Array parametri = (Array) pMessage.GetParameter("pParameter").Value;

            String node = Utils.BAToString((byte[])parametri.GetValue(i++));
            String value = Utils.BAToString((byte[])parametri.GetValue(i++));
            String text = Utils.BAToString((byte[])parametri.GetValue(i++));
            String toolTip = Utils.BAToString((byte[])parametri.GetValue(i++));
            String foreColor = Utils.BAToString((byte[])parametri.GetValue(i++));
            String backColor = Utils.BAToString((byte[])parametri.GetValue(i++));
            String imgKey = Utils.BAToString((byte[])parametri.GetValue(i++));
            String stateImgKey = Utils.BAToString((byte[])parametri.GetValue(i++));
            String enabled = Utils.BAToString((byte[])parametri.GetValue(i));

            // The cast assumes the control is a VALLAREXTreeView; another TreeView type throws
            // InvalidCastException here.
            VALLAREXTreeNode treeNode = (VALLAREXTreeNode)((VALLAREXTreeView)treeView).GetNode(node);

            // A value that is not "<<NULL>>" becomes both the node's Name and its Tag.
            if (!value.Equals("<<NULL>>"))
            {
                treeNode.Name = value;
                treeNode.Tag = value;
            }

            if (!text.Equals("<<NULL>>"))
                treeNode.Text = text;

            if (!toolTip.Equals("<<NULL>>"))
                treeNode.ToolTipText = toolTip;

            // Colour rules: "<<NULL>>" keeps the current colour, an empty string resets it to the
            // tree's colour, and anything else is tried first as a signed ARGB integer and then as
            // a colour name.
            if (!foreColor.Equals("<<NULL>>"))
            {
                if (foreColor.Equals(String.Empty))
                    treeNode.ForeColor = treeView.ForeColor;
                else
                {
                    try
                    {
                        // For example "-16777216" is 0xFF000000 and gives opaque black; text such
                        // as "Red" fails int.Parse, as does a number outside the int range, and
                        // falls through to Color.FromName.
                        treeNode.ForeColor = Color.FromArgb(int.Parse(foreColor));
                    }
                    catch
                    {
                        try
                        {
                            treeNode.ForeColor = Color.FromName(foreColor);
                        }
                        catch
                        {
                            // The rethrown message keeps the original colour text so the caller
                            // can see which value was rejected.
                            throw new Exception("Impossibile impostare il colore " + foreColor);
                        }
                    }
                }
            }
	
            // The back colour follows the same three rules as the fore colour above.
            if (!backColor.Equals("<<NULL>>"))
            {
                if (backColor.Equals(String.Empty))
                    treeNode.BackColor = treeView.BackColor;
                else
                {
                    try
                    {
                        treeNode.BackColor = Color.FromArgb(int.Parse(backColor));
                    }
                    catch
                    {
                        try
                        {
                            treeNode.BackColor = Color.FromName(backColor);
                        }
                        catch
                        {
                            throw new Exception("Impossibile impostare il colore " + backColor);
                        }
                    }
                }
            }

            // An empty key sets -1, which clears the state image; any other key is turned into an
            // image list index by GetImage.
            if (!stateImgKey.Equals("<<NULL>>"))
            {
                if (stateImgKey.Equals(String.Empty))
                    treeNode.StateImageIndex = -1;
                else
                    treeNode.StateImageIndex = ((VALLAREXTreeView)treeView).GetImage(stateImgKey);
            }

            // Only the exact text "1" enables the node; any other text except the sentinel
            // disables it.
            if (!enabled.Equals("<<NULL>>"))
                treeNode.Enabled = enabled.Equals("1");

            // Processes pending window messages so the changes are painted before the result goes
            // back.
            Application.DoEvents();
            return new OperationResult();
        }

        /// <summary>
        /// Selects the node whose identifier is in slot 6, making it the tree's SelectedNode.
        /// </summary>
        public IOperationResult SelTreeNode(IOperationMessage pMessage)
        {
            TreeView treeView = GetTreeView(pMessage);

            Array parametri = (Array)pMessage.GetParameter("pParameter").Value;

            String node = Utils.BAToString((byte[])parametri.GetValue(6));
                
            VALLAREXTreeNode treeNode = (VALLAREXTreeNode)((VALLAREXTreeView)treeView).GetNode(node);
		
            treeView.SelectedNode = treeNode;

            return new OperationResult();
        }

        /// <summary>
        /// Removes the node whose identifier is in slot 6, using the Remove method of the tree's
        /// top-level node collection.
        /// </summary>
        public IOperationResult DelTreeNode(IOperationMessage pMessage)
        {
            TreeView treeView = GetTreeView(pMessage);

            Array parametri = (Array)pMessage.GetParameter("pParameter").Value;

            String node = Utils.BAToString((byte[])parametri.GetValue(6));
  
            VALLAREXTreeNode treeNode = (VALLAREXTreeNode)((VALLAREXTreeView)treeView).GetNode(node);

            treeView.Nodes.Remove(treeNode);

            return new OperationResult();
        }

        /// <summary>
        /// Slot 3 holds the action code, "0000" to collapse and "0001" to expand; any other code
        /// changes nothing.
        /// </summary>
        public IOperationResult GesTreeNode(IOperationMessage pMessage)
        {
            TreeView treeView = GetTreeView(pMessage);

            Array parametri = (Array)pMessage.GetParameter("pParameter").Value;

            String func         = Utils.BAToString((byte[])parametri.GetValue(3));
            String nodes        = Utils.BAToString((byte[])parametri.GetValue(6));

            // An empty or "<<NULL>>" node list applies the action to the whole tree.
            if (nodes.Equals(String.Empty) || nodes.Equals("<<NULL>>"))
            {
                //Comprimo/Espando tutti i nodi
                if (func.Equals("0000"))
                    treeView.CollapseAll();
                else if (func.Equals("0001"))
                    treeView.ExpandAll();
            }
            else
            {
                //Comprimo/Espando i nodi passati come parametri
                string[] aLista = nodes.Split(new Char[] { '#' });
                // The list is '#'-separated; for example "A|B#A|C" expands or collapses the two
                // nodes A|B and A|C in turn, each found through GetNode.
                foreach (string s in aLista)
                {
                    if (func.Equals("0000"))
                        ((VALLAREXTreeView)treeView).GetNode(s).Collapse();
                    else if (func.Equals("0001"))
                        ((VALLAREXTreeView)treeView).GetNode(s).Expand();
                }
            }

            // Lets the expand or collapse state be painted before returning.
            Application.DoEvents();
            return new OperationResult();
        }

        /// <summary>
        /// Reads the same nine fields, in the same slots, as ModTreeNode, then builds a
        /// VALLAREXTreeNode and attaches it at the place the node identifier describes.
        /// </summary>
        public IOperationResult AddTreeNode(IOperationMessage pMessage)
        {
            TreeView treeView = GetTreeView(pMessage);

            int i = 6;

            Array parametri = (Array)pMessage.GetParameter("pParameter").Value;

            String node = Utils.BAToString((byte[])parametri.GetValue(i++));
            String value = Utils.BAToString((byte[])parametri.GetValue(i++));
            String text = Utils.BAToString((byte[])parametri.GetValue(i++));
            String toolTip = Utils.BAToString((byte[])parametri.GetValue(i++));
            String foreColor = Utils.BAToString((byte[])parametri.GetValue(i++));
            String backColor = Utils.BAToString((byte[])parametri.GetValue(i++));
            String imgKey = Utils.BAToString((byte[])parametri.GetValue(i++));
            String stateImgKey = Utils.BAToString((byte[])parametri.GetValue(i++));
            String enabled = Utils.BAToString((byte[])parametri.GetValue(i));

            //Dichiaro nodo da aggiungere
            VALLAREXTreeNode newTreeNode = new VALLAREXTreeNode();

            // Name and Tag both take the value field, as in ModTreeNode.
            newTreeNode.Name = value;
            newTreeNode.Tag = value;
            newTreeNode.Text = text;

            if (!toolTip.Equals("<<NULL>>"))
                newTreeNode.ToolTipText = toolTip;

            // Unlike ModTreeNode there is no empty-string reset here: empty text fails int.Parse
            // and is passed to Color.FromName.
            if (!foreColor.Equals("<<NULL>>"))
            {
                try
                {
                    newTreeNode.ForeColor = Color.FromArgb(int.Parse(foreColor));
                }
                catch
                {
                    try
                    {
                        newTreeNode.ForeColor = Color.FromName(foreColor);
                    }
                    catch
                    {
                        throw new Exception("Impossibile impostare il colore " + foreColor);
                    }
                }                      
            }

            if (!backColor.Equals("<<NULL>>"))
            {
                try
                {
                    newTreeNode.BackColor = Color.FromArgb(int.Parse(backColor));
                }
                catch
                {
                    try
                    {
                        newTreeNode.BackColor = Color.FromName(backColor);
                    }
                    catch
                    {
                        throw new Exception("Impossibile impostare il colore " + backColor);
                    }
                }
            }

            // The state image key is turned into an image list index by the tree's GetImage.
            if (!stateImgKey.Equals("<<NULL>>"))
                newTreeNode.StateImageIndex = ((VALLAREXTreeView)treeView).GetImage(stateImgKey);

            if (!enabled.Equals("<<NULL>>"))
                newTreeNode.Enabled = enabled.Equals("1");

            //Cerca il nodo padre (nei parametri del messaggio li devo prendere dalla fine della stringa)
            //<<NULL>>|<<NULL>>|<<NULL>>|9DF541039EF7768E86DE84B9499129FAD234785DF9B5FE964E68B386FB0E7A5B|
            string nodePadre = String.Empty; 
            
            // The anchor identifier is everything before the last '|'. For "A|B|F" the anchor is
            // "A|B" and the letter is "F"; for an identifier with no '|' or with '|' only at
            // position 0, the anchor stays empty and the node is added at root level.
            if (node.LastIndexOf(SEP) > 0)
                nodePadre = node.Substring(0, node.LastIndexOf(SEP));
            
            //Se non ho un padre lo aggiungo alla lista principale
            //altrimenti lo aggiungo i nodi del nodo padre
            if (nodePadre.Equals(String.Empty))
                treeView.Nodes.Add(newTreeNode);
            else
            {
                //Trovo il nodo padre.
                VALLAREXTreeNode treeNode = (VALLAREXTreeNode)((VALLAREXTreeView)treeView).GetNode(nodePadre);

                //Trovo la tipologia del nuovo nodo P = fratello precedente, D = Fratello successivo, F = Figlio
                //<<NULL>>|<<NULL>>|<<NULL>>|9DF541039EF7768E86DE84B9499129FAD234785DF9B5FE964E68B386FB0E7A5B|F
                string tipologiaNodo = node.Substring(node.LastIndexOf(SEP) + 1);

                // Position of the anchor node among its siblings, at root level or under its
                // parent.
                int indexPosition = 0;

                // Letters are upper-cased first, so "p", "d" and "f" work too. "P" inserts at the
                // anchor's own index, so an anchor at index 2 moves to 3 and the new node takes 2.
                if (tipologiaNodo.ToUpper().Equals("P"))
                {
                    //Fratello precedente della radice
                    if (treeNode.Parent == null)
                    {
                        // A root-level anchor has no Parent, so its sibling list is the tree's own
                        // Nodes collection.
                        indexPosition = treeView.Nodes.IndexOf(treeNode);
                        treeView.Nodes.Insert(indexPosition, newTreeNode);
                    }
                    //Fratello precedente
                    else
                    {
                        indexPosition = treeNode.Parent.Nodes.IndexOf(treeNode);
                        treeNode.Parent.Nodes.Insert(indexPosition, newTreeNode);
                    }
                }
                else if (tipologiaNodo.ToUpper().Equals("D"))
                {
                    //Fratello successivo della radice
                    if (treeNode.Parent == null)
                    {
                        // "D" places the node right after the anchor. With 3 siblings and the
                        // anchor at index 2, 2 + 1 >= 3, so the node is appended with Add;
                        // otherwise it is inserted at index + 1.
                        indexPosition = treeView.Nodes.IndexOf(treeNode);

                        //Inserisco il nodo come ultimo della lista
                        if (indexPosition + 1 >= treeView.Nodes.Count)
                            treeView.Nodes.Add(newTreeNode);
                        else
                            treeView.Nodes.Insert(indexPosition + 1, newTreeNode);
                    }
                    //Fratello successivo
                    else
                    {
                        // Same after-anchor rule, applied to the anchor's parent's children.
                        indexPosition = treeNode.Parent.Nodes.IndexOf(treeNode);
                        //Inserisco il nodo come ultimo della lista
                        if (indexPosition+ 1 >= treeNode.Parent.Nodes.Count)
                            treeNode.Parent.Nodes.Add(newTreeNode);
                        else
                            treeNode.Parent.Nodes.Insert(indexPosition + 1, newTreeNode);
                    }
                }
                else if (tipologiaNodo.ToUpper().Equals("F"))
                {
                    //Figlio
                    treeNode.Nodes.Add(newTreeNode);
                }
            }

            // Placement is decided only by the position letter; the new node's own value plays no
            // part in where it goes.
            return new OperationResult();
        }

        #endregion

        /// <summary>
        /// Restituisce il TreeView in base alle parametri di richiesta.
        /// </summary>
        /// <param name="pMessage"></param>
        /// <returns></returns>
        protected TreeView GetTreeView(IOperationMessage pMessage)
        {
            // Shared lookup: the layout comes from slot 4 and the control from slot 5 of the
            // layout's ControlsHashtable.
            Array parametri = (Array) pMessage.GetParameter("pParameter").Value;

            String layoutId = Utils.BAToString((byte[])parametri.GetValue(PARAM_FORMATO));
            String controlId = Utils.BAToString((byte[])parametri.GetValue(PARAM_CAMPO));

            SispacXmlLayout lyt     = (SispacXmlLayout)SispacLayoutManager.GetLayout(layoutId);
            Hashtable container     = lyt.ControlsHashtable;
            // A control id not in the hashtable gives null, and the handlers then fail at their
            // first use of the tree; a control that is not a TreeView throws InvalidCastException
            // here.
            TreeView treeView       = (TreeView)container[controlId];

            return treeView;
        }

        /// <summary>
        /// Implementazione del metodo astratto ExecuteCommand
        /// per i parametri che arrivano da cdr da postscript.
        /// </summary>
        /// <param name="pMessage">Messaggio passato a cdr da cix da xdbc.</param>
        /// <returns>IOperationResult</returns>
        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            //INIZIALIZZO
			
            _result     	= new OperationResult();
			
            _parametri      = (Array)pMessage.GetParameter("pParameter").Value;
            // Non-numeric text in slot 2 makes int.Parse throw out of ExecuteCommand before any
            // handler runs.
            _service        = int.Parse(Utils.BAToString((byte[])_parametri.GetValue(2)));

            // Each handler returns its own result; only an unmatched code reaches the default
            // _result below.
            switch (_service)
            {
                case 120:
                    return ModTreeNode(pMessage);
                case 121:
                    return AddTreeNode(pMessage);
                case 122:
                    return DelTreeNode(pMessage);
                case 123:
                    return SelTreeNode(pMessage);
                case 124:
                    return GesTreeNode(pMessage);
            }
            return _result;
        }
    }
}
