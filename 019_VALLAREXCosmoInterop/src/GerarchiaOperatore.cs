using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
   /// Utilizzato insieme al servizio <code>OperationIntf.getOperGerarchiaRicorsiveFullList</code> o anche
   /// <code>OperationIntf.getOperGerarchiaRicorsiveFull</code>, rappresenta una struttura su ci si possono basare delle ricerche una gerarchia di operatori avente un preciso operatore. I valori contenuti in
   /// questa struttura sono validi solo ed esclusivamente se associati con il servizio del framework <code>OperationIntf.getOperGerarchiaRicorsiveFull</code> o in
	/// casi di restituzione di "anteprima" che non comportano modifiche sui dati visualizzati. Per inviare al 
   /// framework il risultato ottenuto utilizzare l'oggetto <code>OperatoreRelazioneList</code>.
	/// </summary>
	[Serializable()]
	public class GerarchiaOperatore
	{
      /// <summary>
      /// Username dell'elemento considerto.
      /// </summary>
		public string Username
		{
         get { return _username; }
         set { _username = value; }
		}
      /// <summary>
      /// Cognome dell'elemento considerto.
      /// </summary>
		public string Cognome
		{
         get { return _cognome; }
         set { _cognome = value; }
		}
      /// <summary>
      /// Nome dell'elemento considerto.
      /// </summary>
		public string Nome
		{
         get { return _nome; }
         set { _nome = value; }
		}
#pragma warning disable 109
      /// <summary>
      /// lista degli elementi "padri" (ovvero gli operatori di livello superiore)
      /// </summary>
      new public GerarchiaOperatoreList Parent
      {
         get { return _parent; }
         set { _parent = value; }
      }
      /// <summary>
      /// lista degli elementi "figli" (ovvero gli operatori di livello inferiore)
      /// </summary>
      new public GerarchiaOperatoreList Children
      {
         get { return _children; }
         set { _children = value; }
      }
#pragma warning restore 109

      /// <summary>
		/// tipo di relazione associata all'operatore "figlio" in relazione all'operatore "padre" corrente. 
		/// Vedi le definizioni in <code>UserRelationTypeEnum</code>.
      /// </summary>
		public UserRelationTypeEnum RelType
		{
         get { return _relType; }
         set { _relType = value; }
		}
      /// <summary>
      /// Stato di relazione associata all'operatore "figlio" in relazione all'operatore "padre" corrente. 
      /// I valori ammessi sono:
      /// - OperatoreRelazioneStatus.ACTIVE
      /// - OperatoreRelazioneStatus.INACTIVE -- inattiva
      /// </summary>
		public StatusEnum Status
		{
         get { return _status; }
         set { _status = value; }
		}
		string _username;
		string _nome;
		string _cognome;
		/// <summary>
		/// Parent and Children start as empty lists, never null, so GetAsList can iterate them
		/// without a null check.
		/// </summary>
		GerarchiaOperatoreList _parent = new GerarchiaOperatoreList();
		GerarchiaOperatoreList _children = new GerarchiaOperatoreList();
		UserRelationTypeEnum _relType;
      StatusEnum _status;
		/// <summary>
		/// _visited guards the recursive walk against cycles in the graph. A node already on the
		/// current path contributes nothing, and the flag is cleared on the way out so later calls
		/// can visit it again.
		/// </summary>
		bool _visited;
      private class GerarchiaOperatoreComparer : IComparer
      {
         public int Compare(Object a, Object b)   
         {
            int returnVal = 0;
            GerarchiaOperatore g1 = (GerarchiaOperatore)a;
            GerarchiaOperatore g2 = (GerarchiaOperatore)b;
            // Surname, then first name, both compared case-insensitively through ToLower. A null
            // Cognome or Nome throws here, so sorted lists need both names set.
            returnVal = System.String.Compare(g1.Cognome.ToLower(),g2.Cognome.ToLower());
            if (returnVal == 0)
               returnVal = System.String.Compare(g1.Nome.ToLower(), g2.Nome.ToLower());
            return returnVal;
         }
      }
      /// <summary>
      /// Il criterio da adottare per ordinare la lista resituita
      /// </summary>
      public enum SortCriteriaGetListEnum
      {
         /// <summary>
         /// Non ordinata
         /// </summary>
         noorder,
         /// <summary>
         /// Ordine alfabetico di tutti gli elementi, compreso l'operatore in esame.
         /// </summary>
         alphabetical,
         /// <summary>
         /// L'operatore in esame viene "messo in testa". In tutto il resto si usa l'ordine alfabetico
         /// In questo caso vuol dire che inizialmente vediamo quelli "proprietari" per infine passare
         /// agli altri educatamente e in ordine alfabetico.
         /// </summary>
         owneralphabetical
      }
		public System.Collections.ArrayList GetAsList(bool pDirectionUp, SortCriteriaGetListEnum pSortCriteria)
		{
			// Level 0 marks the root: it is kept out of the recursive collection and inserted only
			// once, at the end.
			return GetAsList(pDirectionUp, pSortCriteria, /*level 0*/ 0);
		}

		private System.Collections.ArrayList GetAsList(bool pDirectionUp, SortCriteriaGetListEnum pSortCriteria, int pLevel)
		{
			System.Collections.ArrayList retval = new System.Collections.ArrayList();
			if (!_visited)
			{
				_visited = true;
				// Descendants add themselves. The root is added separately below so that its
				// position can depend on the sort criteria.
				if (pLevel != 0)
					retval.Add(this);
				System.Collections.ArrayList list;
				if (pDirectionUp)
					list = _parent;
				else
					list = _children;
				foreach (GerarchiaOperatore op in list)
				{
					// The results are flattened depth-first. A node reachable by two different
					// paths appears once per path, because _visited only blocks nodes on the
					// current path.
					retval.AddRange(op.GetAsList(pDirectionUp, pSortCriteria, pLevel + 1));
				}
            if (pLevel == 0) 
            {
               if ( pSortCriteria == SortCriteriaGetListEnum.owneralphabetical )  {
                  // For owneralphabetical the list is sorted first and the root prepended
                  // afterwards. For example, with root "Rossi" and children "Bianchi" and "Verdi",
                  // the result is Rossi, Bianchi, Verdi.
                  retval.Sort(new GerarchiaOperatoreComparer());
                  retval.Insert(0, this);
               } else if ( pSortCriteria == SortCriteriaGetListEnum.alphabetical )  {
                  // For alphabetical the root is inserted before sorting, so it lands in its
                  // alphabetical place among the others.
                  retval.Insert(0, this);
                  retval.Sort(new GerarchiaOperatoreComparer());
               } else {
                  retval.Insert(0, this);
               }
            }
				//
				_visited = false;
			}
			return retval;
		}
		public static System.Collections.ArrayList GetAsList(bool pDirectionUp, System.Collections.ArrayList pGerarchiaOperatori)
		{
			return GetAsList(pDirectionUp, pGerarchiaOperatori, SortCriteriaGetListEnum.noorder);
		}
		public static System.Collections.ArrayList GetAsList(bool pDirectionUp, System.Collections.ArrayList pGerarchiaOperatori, SortCriteriaGetListEnum pSortCriteria)
		{
			System.Collections.ArrayList retval = new System.Collections.ArrayList();
			// Each root is expanded independently and the results are concatenated. A person under
			// several roots appears once per root, and no cross-root sort is applied.
			foreach (GerarchiaOperatore ol in pGerarchiaOperatori)
			{
				retval.AddRange(ol.GetAsList(pDirectionUp, pSortCriteria));
			}
			return retval;
		}
	}
}
