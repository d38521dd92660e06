/*
 * Changes field definitions in loaded layouts, choosing between two forms by the number of
 * parameters. With 7 parameters plus the end-call adjustment, one field named by slots 4 and 5 is
 * updated from a fixed-width info string in slot 6. That update covers length, decimals, closing,
 * type, kind, sign, the TabF string and a display attribute, and the attribute also recolors the
 * field's control. With 8 parameters, slots 4 to 7 hold '#'-separated lists, and each entry
 * replaces one character of a field's TabF. ModifyTabF returns an empty result.
 */
using System;
using System.Data;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Render;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Operation;

namespace VALLAREX.SIO.Client.Operation {
	/// <summary>
	/// Descrizione di riepilogo per FieldProperties.
	/// </summary>
	public class FieldProperties : Operation {
		#region Costanti
		protected const int NUM_PAR_PROPRIETA_TEXTBOX = 7;
		protected const int NUM_PAR_MODIFICA_TASTI_FUNZ = 8;		

		/// <summary>
		/// Layout of the info string: length at 0 to 2, then one character each for decimals,
		/// closing, type, kind and sign at 3 to 7, TabF at 8 to 42, and the attribute at 43, so the
		/// string needs at least 44 characters.
		/// </summary>
		protected const int MAXLEN_POS		= 0;
		protected const int MAXLEN_DIM		= 3;
		protected const int DECIMALI_POS		= 3;
		protected const int DECIMALI_DIM		= 1;
		protected const int CHIUSURA_POS		= 4;
		protected const int CHIUSURA_DIM		= 1;
		protected const int TIPO_POS			= 5;
		protected const int TIPO_DIM			= 1;
		protected const int SPECIE_POS		= 6;
		protected const int SPECIE_DIM		= 1;
		protected const int SEGNO_POS			= 7;
		protected const int SEGNO_DIM		= 1;
		protected const int TABF_POS			= 8;
		protected const int TABF_DIM			= 35;
		protected const int ATTRIBUTO_POS	= 43;
		protected const int ATTRIBUTO_DIM	= 1;
		#endregion

		#region Variabili protette
		protected IOperationResult _result;
		#endregion

		public FieldProperties() { }

		#region Metodi ereditati dalla classe astratta Operation
		public override IOperationResult ExecuteCommand(IOperationMessage pMessage) {
			Array par = (Array) pMessage.GetParameter("pParameter").Value;

			String project = Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(4));
			String controlName = Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(5));
			
			if (par.Length == NUM_PAR_PROPRIETA_TEXTBOX + Client.Libraries.Utilities.Utils.TestSioEndCall(par)) {
				// Carica Layout
				SispacXmlLayout	layout = (SispacXmlLayout) SispacLayoutManager.GetLayout(project);
				SispacField	field = (SispacField) layout.GetField(controlName);
			
				System.Windows.Forms.Control control = (System.Windows.Forms.Control)layout.ControlsHashtable[controlName];

				bool [] toString = new bool[1] {false};
				
				String info	= Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(6), toString);
				String maxlen_str = info.Substring(MAXLEN_POS, MAXLEN_DIM).Trim();
				String decimali_str = info.Substring(DECIMALI_POS, DECIMALI_DIM).Trim();
				String chiusura_str = info.Substring(CHIUSURA_POS, CHIUSURA_DIM).Trim();
				String tipo_str = info.Substring(TIPO_POS, TIPO_DIM).Trim();
				String specie_str 	= info.Substring(SPECIE_POS, SPECIE_DIM).Trim();
				String segno_str = info.Substring(SEGNO_POS, SEGNO_DIM).Trim();
				String tabf_str = info.Substring(TABF_POS, TABF_DIM).Trim();
				String attributo_str = info.Substring(ATTRIBUTO_POS, ATTRIBUTO_DIM).Trim();

				// An empty or zero length keeps the current one; int.Parse throws on text that is
				// not a number.
				if (!maxlen_str.Equals("") && (int.Parse(maxlen_str) > 0)) {
					field.Len = int.Parse(maxlen_str);
				}

				// For the one-digit values, "9" or blank means keep the current value.
				if (!decimali_str.Equals("") && !decimali_str.Equals("9")) {
					field.Decimali = int.Parse(decimali_str);
				}

				if (!chiusura_str.Equals("") && !chiusura_str.Equals("9")) {
					field.Chiusura = int.Parse(chiusura_str);
				}

				if (!tipo_str.Equals("") && !tipo_str.Equals("9")) {
					field.Tipo = int.Parse(tipo_str);
				}

				if (!specie_str.Equals("") && !specie_str.Equals("9")) {
					field.Specie = int.Parse(specie_str);
				}

				if (!segno_str.Equals("") && !segno_str.Equals("9")) {
					field.Segno = int.Parse(segno_str);
				}

				// TabF has no "9" rule, so any non-blank trimmed text replaces it.
				if (!tabf_str.Equals("")) {
					field.TabF = tabf_str;
				}

				if (!attributo_str.Equals("") && !attributo_str.Equals("9")) {
					field.Attributo = int.Parse(attributo_str);

					// Attribute 0 gives normal colors: a TextBox gets the system window
					// background, and a control on a PopupForm takes the form's background.
					if(field.Attributo == 0) {
						control.ForeColor = SIOParameter.SIOLabelNormalForeColor;
						if (control is System.Windows.Forms.TextBox) {
							control.BackColor = System.Drawing.SystemColors.Window;
						}
						else if (control.FindForm() is PopupForm) {
							control.BackColor = control.FindForm().BackColor;
						}
						else {
							control.BackColor = SIOParameter.SIOLabelNormalBackColor;
						}
					
					}
					else if(field.Attributo == 1) {
						control.ForeColor = SIOParameter.SIOLabelHighlightForeColor;
						if (control is System.Windows.Forms.TextBox) {
							control.BackColor = SIOParameter.SIOLabelHighlightBackColor;
						}
						else if (control.FindForm() is PopupForm) {
							control.BackColor = control.FindForm().BackColor;
						}
						else {
							control.BackColor = SIOParameter.SIOLabelHighlightBackColor;
						}
					}
					else if(field.Attributo == 2) {
						control.ForeColor = SIOParameter.SIOLabelReverseForeColor;
						control.BackColor = SIOParameter.SIOLabelReverseBackColor;
					}
					else {
						// Any attribute other than 0 to 2 uses normal colors but has no popup
						// case.
						control.ForeColor = SIOParameter.SIOLabelNormalForeColor;
						if (control is System.Windows.Forms.TextBox) {
							control.BackColor = System.Drawing.SystemColors.Window;
						}
						else {
							control.BackColor = SIOParameter.SIOLabelNormalBackColor;
						}
					}
				}
			}
			else if (par.Length == NUM_PAR_MODIFICA_TASTI_FUNZ + Client.Libraries.Utilities.Utils.TestSioEndCall(par)) {
				char separator = '#';
				String names = Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(6));
				String lines = Client.Libraries.Utilities.Utils.BAToString((byte[]) par.GetValue(7));
				// The four lists are read in parallel by index, so the other three need at least
				// as many entries as the project list.
				String[] name = project.Split(separator);
				String[] id_array = controlName.Split(separator);
				String[] positions = names.Split(separator);
				String[] lines_array = lines.Split(separator);
				int pos = -1;

				for(int i = 0; i < name.Length; i++) {
					// Carica Layout
					SispacXmlLayout	layout = (SispacXmlLayout) SispacLayoutManager.GetLayout(name[i]);
					SispacField	field = (SispacField) layout.GetField(id_array[i]);

					// Positions are 1-based; an entry that is not a number gives -1 and leaves the
					// field unchanged. For example, position "3", character "X" and TabF "ABCDE"
					// give "ABXDE".
					try {pos = int.Parse(positions[i]) - 1;}
					catch {pos = -1;}

					// Position 1 (index 0) replaces only the first character, keeping the rest of
					// TabF.
					if (pos == 0) field.TabF =lines_array[i] + field.TabF.Substring(1);
					if(pos > 0) field.TabF = field.TabF.Substring(0,pos)+ lines_array[i] + field.TabF.Substring(pos+1);
				}
			}
			
			return new OperationResult();
		}

		public IOperationResult ModifyTabF(IOperationMessage pMessage) {
			return new OperationResult();
		}

		#endregion
	}
}
