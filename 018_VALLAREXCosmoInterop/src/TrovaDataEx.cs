/*
 * Holds a text, a description, an operation and a path of steps, and formats them into one display
 * string.
 */
using System;
using System.Text;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class TrovaDataEx : ICloneable
	{		
		#region Fields
		public string Testo		 = String.Empty;
		public string Descrizione	 = String.Empty;
		public IOperation Operation;
		public string[] PathSteps = null;
		
		#endregion
		
		#region Ctor
		public TrovaDataEx()
		{
		}
		#endregion
		
		#region Accessories
		public override string ToString()
		{
			StringBuilder desc = new StringBuilder();
			
			desc.Append("[");
			// A null or empty PathSteps still yields the brackets; e.g. steps {"A","B"}, Testo "T"
			// and no Operation give "[A > B] T - Nessuna operazione associata". Descrizione is not
			// shown.
			if (PathSteps != null && PathSteps.Length > 0)
			{
				for (int i = 0; i < PathSteps.Length; i++)
				{
					desc.Append(PathSteps[i]);
					if (i < PathSteps.Length - 1)
					{
						desc.Append(" > ");
					}
				}
			}
			desc.Append("] ");
			
			desc.Append (Testo);
			desc.Append (" - ");
			if (Operation != null)
			{
				desc.Append (Operation.Name);
			}
			else
			{
				desc.Append ("Nessuna operazione associata");
			}
			
			return desc.ToString();
		}

		#endregion
	
		#region ICloneable Members
		public object Clone()
		{
			TrovaDataEx clone = new TrovaDataEx();
			clone.Testo = this.Testo;
			clone.Descrizione = this.Descrizione;
			// Operation and PathSteps are reference copies, so the clone shares the same operation
			// object and the same array.
			clone.Operation = this.Operation;
			clone.PathSteps = this.PathSteps;
			return clone;
		}

		#endregion
	}
}
