/*
 * Renders layouts described in XML as WinForms controls and runs field input on them through one
 * InputXmlManager. Show places a layout's main container on the main form, in a popup form or
 * inside a host control of an outer layout, wires its control events and scales it to the
 * coordinate grid. Accept prepares one field, calls the input manager's StartInput, and turns the
 * result into the value, key code, next field and next layout handed back through its ref
 * parameters. Close removes what Show and Accept attached. Shared state is the list of open
 * layouts, a static history of scale factors keyed by layout id, and a _menu object that the
 * menu-loading methods fill and that Accept uses for the menu layout.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Xml;
using System.IO;
using System.Collections;
using Steema.TeeChart.Styles;
using VALLAREX.Windows.Forms;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Input;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.Configuration.Win32;
using VALLAREX.Windows.Win32;

namespace VALLAREX.SIO.Client.Render {
	using Layout = VALLAREX.SIO.Client.Layout.Layout;

	/// <summary>
	/// Renderer for XML layouts. Each instance keeps its own list of open layouts and one input
	/// manager. The resize history is static, so it is shared by every instance.
	/// </summary>
	public class SispacXmlRender : SispacRender {

		/// <summary>
		/// INSERT and REMOVE are passed as the last argument of Assistants to choose between adding
		/// the assistant controls to a parent and taking them off it.
		/// </summary>
		protected const bool INSERT = true;
		protected const bool REMOVE = false;
		/// <summary>
		/// Used as both the Windows code and the SIO code of the key descriptor built for a right
		/// click on the menu. Accept tests for this code next to F7 when it picks the menu item to
		/// return.
		/// </summary>
		protected const int R_CLICK = 411;
		/// <summary>
		/// Field terminator in the byte strings parsed by CaricaSezioni and CaricaSottomenu. A
		/// field is only processed when its separator is reached, so any text after the last
		/// separator is ignored.
		/// </summary>
		protected const string SEPARATORE = "#";

		#region Attributi

		/// <summary>
		/// Layouts shown by this renderer, in order of their first Show. Parent_Resize rescales
		/// each one, Refresh resets their fonts, TrovaTutti pairs nested layouts with their hosts,
		/// and Close removes the entry.
		/// </summary>
		protected ArrayList _layoutsList = new ArrayList();
		/// <summary>
		/// Names of the element tables read from the grid XML files: rows of data and per-column
		/// descriptions.
		/// </summary>
		protected string _rowsTable = "Rows";
		protected string _columnsTypeTable = "ColumnsInfo";
		/// <summary>
		/// Set by the two-argument constructor, or fetched from RenderFactory by
		/// InitializeMainContainer when it is still null. Most methods dereference it without a
		/// check.
		/// </summary>
		protected SispacMainRender _sispacMainRender;
		protected Form _form;
		protected System.Windows.Forms.Panel _panel;
		/// <summary>
		/// Container of the layout handled most recently. InitializeMainContainer, ResizeLayout,
		/// Accept and Close overwrite it, and Parent_Resize brings it to the front after rescaling.
		/// </summary>
		protected Control _container;
		protected InputXmlManager _objInputXmlManager;
		protected ILayout _layout;
		protected float _hOldSize;
		protected float _wOldSize;		
		/// <summary>
		/// Grid column and row captured from the input manager at the end of Accept. -1 means no
		/// cell has been recorded.
		/// </summary>
		protected int _dataGridColPressed = -1;
		protected int _dataGridRowPressed = -1;
		/// <summary>
		/// Ensures Parent_Resize is attached to the main form's Resize event only once per
		/// instance, however many layouts are shown.
		/// </summary>
		protected bool _resizeAdded;
		/// <summary>
		/// Pairs of layout and earlier Enabled value saved by GestXmlLayout when it disables the
		/// other layouts. They are used to restore those layouts and then cleared.
		/// </summary>
		protected ArrayList _layoutState = new ArrayList();
		/// <summary>
		/// Set once a menu label has been painted with the reverse color while the menu is loaded,
		/// so only one entry starts highlighted. Reset when loading finishes.
		/// </summary>
		protected bool _revLabel;
		protected SIOMenuXml _menu;
		/// <summary>
		/// Last mouse position seen by lbl_MouseMove. MouseMove events at the same point are
		/// ignored, so a stationary pointer does not take the selection back from the keyboard.
		/// </summary>
		protected int _mouseX;
		protected int _mouseY;
		/// <summary>
		/// Entries pairing a layout id with the width and height factors applied to it. Nested
		/// layouts copy their parent's entries, and Close removes every entry with the closed
		/// layout's id.
		/// </summary>
		protected static ArrayList _resizeHistory = new ArrayList();
        /// <summary>
        /// Panel whose name starts with pn_letfac and that is currently highlighted, plus its
        /// original color. The color is put back when focus moves to a control in another such
        /// panel.
        /// </summary>
        protected Control _lastLetFacPanel;
        protected Color _lastLetFacPanelBackColor;
		/// <summary>
		/// Set when the main form is minimized. The next non-minimized Resize clears it instead of
		/// rescaling, so restoring the window does not scale the layouts again.
		/// </summary>
		protected bool _minimized;

		#endregion

		/// <summary>
		/// Forwards to the input manager, which owns the grid cell being edited.
		/// </summary>
		public void SetCurrentCell(int pdataGridViewCol, int pdataGridViewRow) {
			this._objInputXmlManager.SetCurrentCell(pdataGridViewCol, pdataGridViewRow);
		}

		/// <summary>
		/// Column of the grid cell recorded by the last Accept on a grid field; -1 until one is
		/// recorded.
		/// </summary>
		public int DataGridColPressed {
			get{ return this._dataGridColPressed; }
		}

		public int DataGridRowPressed {
			get{ return this._dataGridRowPressed; } 
		}

		/// <summary>
		/// Leaves every field at its default, including a null input manager, so members that use
		/// the input manager cannot be called on this instance.
		/// </summary>
		public SispacXmlRender() {}

		/// <summary>
		/// The input font is one point smaller than the rendering font (see
		/// GetActualRenderingFont). The main container is built or reused immediately. For a form
		/// container this runs before _sispacMainRender is known, so InitializeMainContainer
		/// fetches the main render itself.
		/// </summary>
		public SispacXmlRender(ILayout pLayout) {
			this._layout = pLayout;
			this._objInputXmlManager = new InputXmlManager();
			this._objInputXmlManager.InputFont = this.GetActualRenderingFont();
			this.InitializeMainContainer(pLayout);
		}

		/// <summary>
		/// The chained constructor runs first. Any failure here, such as pMainRender not being a
		/// SispacMainRender, is swallowed and leaves _sispacMainRender null, while the container
		/// stays initialized.
		/// </summary>
		public SispacXmlRender(IRender pMainRender, ILayout pLayout)
			: this(pLayout) {
			try{
				this._sispacMainRender = (SispacMainRender) pMainRender;
				this._objInputXmlManager.MainBackColor = this._sispacMainRender._mainForm.BackColor;
				this._sispacMainRender.SIOToolBarDisable();
				this._hOldSize = 490;
				this._wOldSize = 700;
			} catch {
				this._sispacMainRender = null;
			}
		}

		#region Metodi Render

		/// <summary>
		/// Screen-image and video members of the base render do nothing or return null in this
		/// renderer.
		/// </summary>
		public override WinImage GetWinImage() {
			return null;
		}

		public override void Start() {}
		
		public override Stream ReadVideo() {
			return null;
		}

		public override void WriteVideo(Stream pStream) {}

		public override void End() {}

		#endregion

		/// <summary>
		/// Tears down a shown layout. While the container is alive, events and assistants are
		/// removed first, then the container is closed or detached according to its kind, its
		/// children are disposed, and its resize history is dropped. If the container is already
		/// disposed but is a form, only the owner link, the list entry and the history are cleared.
		/// A null container makes the call a no-op.
		/// </summary>
		public override void Close(ILayout pLayout) {
			
			this._container = ((SispacXmlLayout) pLayout).MainContainer;

			if(this._container != null) {
				if(!this._container.IsDisposed) {
				
					// The wait cursor is put back to the default at the end of this branch.
					Cursor.Current = Cursors.WaitCursor;

					// Events are unwired while the controls are still reachable through the
					// layout's table. The assistants are then taken off every parent of a field
					// control.
					this.RemoveEvents(pLayout);
					this.Assistants(pLayout, REMOVE);

					// For a popup, the closing handler attached by AddEvents is removed before
					// Close is called. The main render's PopupForm reference is then cleared.
					if(this._container is PopupForm) {
						
						this._objInputXmlManager.RemoveFormClosing((Form) this._container);

						Form owner = this._sispacMainRender._mainForm.FindForm();
						if (owner != null && owner != null) {
							owner.RemoveOwnedForm((Form) this._container);
						}

						if(!((Form) this._container).IsDisposed) {
							((Form) this._container).Close();
						}

						this._sispacMainRender.PopupForm = null;

					} else if(this._container is Form) {
						// A plain form is closed without first removing its closing handler.
						Form owner2 = this._sispacMainRender._mainForm.FindForm();
						if (owner2 != null && owner2 != null) {
							owner2.RemoveOwnedForm((Form) this._container);
						}
						((Form) this._container).Close();
						this._sispacMainRender.PopupForm = null;
					} else if(this._container is System.Windows.Forms.Panel) {

						// E' un panel interno	
						if(pLayout != null && ((SispacXmlLayout) pLayout).ExternalContainer != null) {

							SispacXmlLayout layout = (SispacXmlLayout) ((SispacXmlLayout) pLayout).ExternalContainer;
							Control control = (Control) layout.ControlsHashtable[((SispacXmlLayout) pLayout).ExternalControl];

							// Controllo se è un quadro
							if(control.Parent is SIOQuadriPanel) {

								if(this._layoutsList.Contains(pLayout)) {

									// Se sono nel caso di un panel interno ad un panel interno
									// Devo rimuovere anche il quadro
									int index = control.Parent.Controls.IndexOf(control);
									control.Parent.SuspendLayout();
									Control quadro = control.Parent.Controls[index - 1];
									control.Parent.Controls.Remove(quadro);
									control.Parent.ResumeLayout();
								}

							} else {
								// Controllo se il panel è stato distrutto
								Control parent = this._container.Parent;
								if(this._container.Parent != null) {
									parent.Controls.Remove(this._container);
								}
							}
						} else {
							// A top-level panel was added to the main form by ResizeLayout on
							// first display, so it is removed from there.
							this._sispacMainRender._mainForm.Controls.Remove(this._container);
						}
					}

					// Pending window messages are processed before the child controls are disposed
					// by RemoveObjects.
					Application.DoEvents();
					
					this._layoutsList.Remove(pLayout);
					this.RemoveObjects(this._container);
					this._container = null;
					
					string history;
					string pId = ((Layout) ((SispacXmlLayout) pLayout)).GetId();
					// Removes every history entry of this layout. After RemoveAt, the i-- keeps
					// the index on the element that moved into the freed slot. For example, [A, B,
					// B, C] with id B checks index 1 twice and ends as [A, C].
					for (int i = 0; i < _resizeHistory.Count; i++ ) {
						history = ((ResizeObj) _resizeHistory[i]).LayoutId;
						if (history.Equals(pId)) {
							_resizeHistory.RemoveAt(i);
							i--;
						}
					}

					this._sispacMainRender.XmlHidden = true;

					try{
						System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess();
						
						// Passing -1 for both sizes is the Win32 request to trim the process
						// working set. Any failure is ignored.
						Kernel32.SetProcessWorkingSetSize(thisProc.Handle, -1, -1);
                    
						thisProc = null;

					}catch{}

					pLayout = null;
					Cursor.Current = Cursors.Default;
				} else if(this._container is Form) {
					Form owner3 = this._sispacMainRender._mainForm.FindForm();
					if (owner3 != null && owner3 != null) {
						owner3.RemoveOwnedForm((Form) this._container);
					}
					this._layoutsList.Remove(pLayout);
					string history;
					string pId = ((Layout) ((SispacXmlLayout) pLayout)).GetId();
					for (int i = 0; i < _resizeHistory.Count; i++ ) {
						history = ((ResizeObj) _resizeHistory[i]).LayoutId;
						if (history.Equals(pId)) {
							_resizeHistory.RemoveAt(i);
							i--;
						}
					}
					this._sispacMainRender.PopupForm = null;
				}
			}
		}

		/// <summary>
		/// Removes children from last to first. Nested controls are emptied recursively and then
		/// disposed. Assistants are removed without being disposed, because Assistants takes them
		/// from the input manager and adds them again. When a DataGridView is reached, it is
		/// removed undisposed and this level returns, leaving the earlier siblings in place; the
		/// caller then removes and disposes the parent as usual.
		/// </summary>
		protected void RemoveObjects(Control pContainer) {

			while(pContainer.Controls.Count > 0) {
				Control c = pContainer.Controls[pContainer.Controls.Count - 1];
				if(c is DataGridView) {
					pContainer.Controls.Remove(c);
					return;
				} else if(c is Assistant) {
					pContainer.Controls.Remove(c);
				} else {
					if(c.Controls.Count > 0) {
						this.RemoveObjects(c);
					}
					pContainer.Controls.Remove(c);
					c.Dispose();
					c = null;
				}
			}
		}

		/// <summary>
		/// Displays a layout. A nested layout is first put into its host control in the outer
		/// layout. The container is then initialized and, on first Show, registered, wired and
		/// scaled. A form is centered and shown, and the main form's layout is suspended for the
		/// whole operation.
		/// </summary>
		public override void Show(ILayout pLayout) {

			bool alreadyResized = false;

			// Message pumping is skipped only for the menu layout when SoldeBexLight is set.
			if (!((ILayoutIdentifier) pLayout).GetId().Equals(SIOParameter.FRM_MENUXML) || !SIOParameter.SoldeBexLight) {
				Application.DoEvents();         
			}

			if (this._sispacMainRender.MainForm is Form) {
				((SIOForm) this._sispacMainRender.MainForm).SuspendLayout();
			} else {
				((SIOPanel) this._sispacMainRender.MainForm).SuspendLayout();
			}

			// Nested layout: the host control is looked up by name in the outer layout's
			// ControlsHashtable. A missing host throws.
			if(((SispacXmlLayout) pLayout).ExternalContainer != null) {

				SispacXmlLayout layout = (SispacXmlLayout) ((SispacXmlLayout) pLayout).ExternalContainer;
				Control control = (Control) layout.ControlsHashtable[((SispacXmlLayout) pLayout).ExternalControl];

				if(control == null) {
					throw new Exception("Attenzione: oggetto contenitore " + ((SispacXmlLayout) pLayout).ExternalControl + "inesistente" );
				}

				// On the first display of a nested layout, scaling happens before its children are
				// moved, while they still sit in MainContainer. alreadyResized then stops a second
				// call below.
				if (!this._layoutsList.Contains(pLayout)) {
					this.ResizeLayout(pLayout, true);
					alreadyResized = true;
				}

				// Quadri host. Each child taken from position 0 is inserted at index + i, so the
				// children keep their order ahead of the host. For example, with the host at 3 and
				// two children, they land at 3 and 4 and the host moves to 5. The host's height is
				// then set to 0.
				if(control.Parent is SIOQuadriPanel) {
                
					// Ricavo l'indice dell'oggetto rappresentato dal panel
					int index = control.Parent.Controls.IndexOf(control);
					Control controlRemoved; 

					// Ricavo il numero di controlli da aggiungere
					int totControls = ((SispacXmlLayout) pLayout).MainContainer.Controls.Count;

					// Blocco la visualizzazione dei controlli della pagina
					// mentre sono nella loro forma non completa
					control.Parent.SuspendLayout();

					for(int i = 0; i < totControls; i++) {
						// Essengo aggiunti ogni volta che uno viene aggiunto si posizionano
						// nel controls in cima quindi vado sempre a recuperare l'elemento che
						// si trova nell'indice dello 0
						controlRemoved = ((SispacXmlLayout) pLayout).MainContainer.Controls[0];
						// Aggiungo il control al panel
						control.Parent.Controls.Add(controlRemoved);
						// Sposto l'index del padre 
						control.Parent.Controls.SetChildIndex(controlRemoved, index + i);
						controlRemoved.Visible = true;
					}

					// Rendo invisibile l'indicatore di indice
					control.Height = 0;

					control.Parent.ResumeLayout();
				} else {
					// Ordinary host: the whole container becomes a child of the host control.
					control.Controls.Add(((SispacXmlLayout) pLayout).MainContainer);
				}

				// Inside a TabPage the container takes the outer container's back color.
				if (((SispacXmlLayout) pLayout).MainContainer.Parent is TabPage) {
					((SispacXmlLayout) pLayout).MainContainer.BackColor = layout.MainContainer.BackColor;
				}

				((SispacXmlLayout) pLayout).MainContainer.Visible = true;
				((SispacXmlLayout) pLayout).MainContainer.BringToFront();
			}
	
			// Rebuilds the container if it was disposed, and configures it as an owned window when
			// it is a form.
			this.InitializeMainContainer(pLayout);
	
			// The coordinate manager inherited from the base render is borrowed from the main
			// render the first time it is needed.
			if(this._objCoordinateManager == null) {
				this._objCoordinateManager = this._sispacMainRender.ObjCoordinateManager;
			}

			// First Show: register, attach events and scale. Showing again a stored top-level
			// layout scales it again. A stored nested layout is not rescaled.
			if(!this._layoutsList.Contains(pLayout)) {
				_layoutsList.Add(pLayout);
				this.AddEvents(pLayout);
				if (!alreadyResized) {
					this.ResizeLayout(pLayout, true);
				}
			} else {
				// Questo è il caso di un controllo memorizzato, e riaperto
				if(((SispacXmlLayout) pLayout).ExternalContainer == null) {
					if (!alreadyResized) {
						this.ResizeLayout(pLayout, true);
					}
				}
			}
			((SispacXmlLayout) pLayout).MainContainer.BringToFront();
			// Forms are centered on the maximized window size. For example, 1024x738 with a
			// 700x490 form gives top 124 and left 162.
			if(((SispacXmlLayout) pLayout).MainContainer is Form ) {
				int top, left;
				Size headerSize = SystemInformation.PrimaryMonitorMaximizedWindowSize;
				top = (headerSize.Height - ((SispacXmlLayout) pLayout).MainContainer.Height)/2;
				left = (SystemInformation.PrimaryMonitorMaximizedWindowSize.Width - ((SispacXmlLayout) pLayout).MainContainer.Width)/2;
				((SispacXmlLayout) pLayout).MainContainer.Top = top;
				((SispacXmlLayout) pLayout).MainContainer.Left = left;
				((Form) ((SispacXmlLayout) pLayout).MainContainer).Show();
			}
			 
			if (this._sispacMainRender.MainForm is Form) {
				((SIOForm) this._sispacMainRender.MainForm).ResumeLayout();
			} else {
				((SIOPanel) this._sispacMainRender.MainForm).ResumeLayout();
			}
			Application.DoEvents();

			if (this._sispacMainRender != null) {
				this._sispacMainRender.UpdateMainStateBar();
			}
		}

		/// <summary>
		/// A null layout is ignored. A null or empty field name shows or hides the whole container
		/// and sets XmlHidden. Otherwise the named control is changed, and an unknown name raises
		/// an exception that is wrapped with the layout id and field name.
		/// </summary>
		public void Visible(ILayout pLayout, string pFieldName, bool pVisible) {
			if(pLayout != null) {
				try {
					if(pFieldName == null)
						pFieldName = String.Empty;
					if(pFieldName.Equals(string.Empty)) {
						((SispacXmlLayout) pLayout).MainContainer.Visible = pVisible;
						this._sispacMainRender.XmlHidden = true;
					} else {
						Control control = (Control) ((SispacXmlLayout) pLayout).ControlsHashtable[pFieldName];
						if(control != null) {
							control.Visible = pVisible;
						} else {
							throw new Exception();
						}
					}
				} catch(Exception ex) {
					throw new Exception("Errore display " + ((ILayoutIdentifier) pLayout).GetId() + " " + pFieldName + "\n", ex);
				}
			}
		}

		/// <summary>
		/// Base-render input members are no-ops here; XML layouts go through the Accept overload
		/// that takes a SispacXmlLayout.
		/// </summary>
		public override void Write(IField pField) {}

		public override void Accept(SispacLayout pLayout, SispacField pInputField, ref string pInputValue, ref int pSIOKeyCode, byte[] pGroupField) {}

		/// <summary>
		/// Input is stopped only for keys that the input manager reports as stopping.
		/// </summary>
		public void ToolbarClick(SIOKeyDescriptor pKey) {
			if(this._objInputXmlManager.ISKeyStopping(pKey)) {
				this._objInputXmlManager.StopInput();
			}
		}

		/// <summary>
		/// Runs one input step on a field. Outputs go back through the ref parameters: the final
		/// value, the SIO key code and, when the input manager moved elsewhere, the new field and
		/// layout. Line-24 messages that are known become message boxes and return early. Otherwise
		/// the control is prepared, focused and highlighted, StartInput supplies the key descriptor
		/// that ended input, and a changed value sets TestVariazione.
		/// </summary>
		public void Accept(SispacXmlLayout pLayout, 
			ref SispacField pInputField, 
			ref string pInputValue, 
			ref int pSIOKeyCode, 
			ref string pNewField, 
			ref string pNewLayout) {

			// Cleared for list boxes, combo boxes, radio buttons, DataGrids and buttons before
			// StartInput is called.
			bool showKeyboard = true;
			// Holds the part of an over-long input beyond the field length. It is appended back to
			// the result only for check boxes.
			string pValoreInput = "";
			// The value before input, later compared in COBOL format with the value after input to
			// detect a change.
			string valoreRit = pInputValue;
			this._hOldSize = this._sispacMainRender._mainForm.Height;
			this._wOldSize = this._sispacMainRender._mainForm.Width;
	
			if (SIOParameter.SoldeBexLight) {						
				IRender render = RenderFactory.GetMainRender( );
				if (render != null)  {
					((SispacMainRender)render).UpdateStatusBar();
				}
			}	

			// Se viene aperto dalla embedded (possibile quando si visualizzano i rek nel SISUItemz)
			// rimetto abilitata la popup altrimenti non chiude
			if(pLayout.MainContainer is PopupForm) {
				if (!pLayout.MainContainer.Enabled) {
					pLayout.MainContainer.Enabled = true;
					this._sispacMainRender.PopupForm = (Form)pLayout.MainContainer;
				}		
			} else if (pLayout.MainContainer.FindForm() is PopupForm) {
				if (!pLayout.MainContainer.FindForm().Enabled) {
					pLayout.MainContainer.FindForm().Enabled = true;
					this._sispacMainRender.PopupForm = pLayout.MainContainer.FindForm();
				}		
			}
	

			// Line-24 messages exist only outside SoldeBexLight. The message row is Riga +
			// Startlin + 1; for example, Riga 20 and Startlin 3 give 24, the only row whose known
			// texts are intercepted.
			if (!SIOParameter.SoldeBexLight) {				
				string msgRow = Utils.BAToString(SIOEndCall.Messaggio);
				int msgRowPosition = pInputField.Riga + pLayout.Startlin + 1;
				if(msgRowPosition == 24) {
					// Informational messages are shown in a box. The field then returns at once
					// with an empty value and Enter as key, without StartInput.
					switch(msgRow.TrimStart(' ')) {
						case "CODICE PRENOTATO DA ALTRO TERMINALE ":
						case "CALCOLO INESEGUIBILE!!":
						case "NON ESISTONO RECORDS DA STAMPARE":
							this._sispacMainRender.DisplayLinea24Msg("");
							MessageBox.Show(msgRow.TrimStart(' '), "Informazioni", MessageBoxButtons.OK, MessageBoxIcon.Information);
							pSIOKeyCode = SIOMainToolbar.FindKeyDescriptor((int) Keys.Enter, false, false, false)._sioCode;
							pInputValue = "";
							this._sispacMainRender.EmptyKeyboardBuffer();
							// Devo forzare la ridraw se no mi resta il messaggio sulla linea24
							this._sispacMainRender.ResetInvalidateArea();
							return;
						// Confirmation prompts drop their last seven characters and gain " ?". For
						// example, "CONFERMA DATI (S/N):" becomes "CONFERMA DATI ?". No answers
						// "N", any other result answers "S", and Enter is returned as the key.
						case "CONFERMA CARICAMENTO (S/N):":
						case "CONFERMA VARIAZIONE (S/N):":
						case "CONFERMA CANCELLAZIONE (S/N):":
						case "CONFERMA USCITA SENZA REGISTRAZIONE (S/N):":
						case "CONFERMA IMPOSTAZIONI (S/N):":
						case "CONFERMA UTILIZZO CREDITO (S/N):":		
						case "CONFERMA DATI (S/N):":
							this._sispacMainRender.DisplayLinea24Msg("");
							msgRow = msgRow.TrimStart(' ');
							msgRow = msgRow.Substring(0, msgRow.TrimStart(' ').Length - 7) + " ?";

							if(MessageBox.Show(msgRow, "Scelta", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
								pInputValue = "N";
							} else {
								pInputValue = "S";
							}
					
							pSIOKeyCode = SIOMainToolbar.FindKeyDescriptor((int) Keys.Enter, false, false, false)._sioCode;
							this._sispacMainRender.EmptyKeyboardBuffer();
							// Devo forzare la ridraw se no mi resta il messaggio sulla linea24
							this._sispacMainRender.ResetInvalidateArea();
							return;
						default:
							this._sispacMainRender.DisplayLinea24Msg(msgRow);
							break;
					}
				} else {
					this._sispacMainRender.DisplayLinea24Msg(msgRow);
				}
			} 
			
			
			// The field's control comes from the layout table by field name. Later steps assume it
			// exists and has a parent.
			Control control =  (Control) pLayout.ControlsHashtable[pInputField.Nome];
			
			// Se il controllo è un datagridview non mi preoccupo della lunghezza
			if (!(control is VALLAREXDataGridView)) {
				// For non-grid, non-combo controls, a value longer than Len is cut at Len, and the
				// character at position Len is skipped. For example, Len 5 and "ABCDE#XY" give
				// "ABCDE" with overflow "XY".
				if(pInputValue.Length > pInputField.Len && !(control is ComboBox)) {
					pValoreInput = pInputValue.Substring(pInputField.Len + 1);
					pInputValue = pInputValue.Substring(0, pInputField.Len);
					valoreRit = pInputValue;
				}
			}

			// Combo values are item positions. Empty or non-numeric input counts as 0, and "03"
			// becomes "3" for the change test.
			if(control is ComboBox) {
				if(pInputValue.Equals(String.Empty)) {
					pInputValue = "0";
				}

				int posCombo = 0;
				try{
					posCombo = Int32.Parse(pInputValue);
				}catch{
					posCombo = 0;
				}

				valoreRit = posCombo.ToString();
			}
			
			this._objInputXmlManager._inputField = pInputField;
			this._sispacMainRender.SetInputField(pInputField);

			// A text box's current text replaces the incoming value. A check box reports
			// CheckRetValue or UncheckRetValue, falling back to "S" or "N" when these are null or
			// empty.
			if(control is VALLAREXTextBox) {
				this._objInputXmlManager.SetTextBox((VALLAREXTextBox) control);
				pInputValue = ((VALLAREXTextBox) control).Text;
				valoreRit = pInputValue;
			} else if(control is VALLAREXCheckBox) {
				this._objInputXmlManager.SetCheckBox((VALLAREXCheckBox) control);
				if(((CheckBox) control).Checked) {
					if (((VALLAREXCheckBox) control).CheckRetValue != null && ((VALLAREXCheckBox) control).CheckRetValue != "") {
						valoreRit = ((VALLAREXCheckBox) control).CheckRetValue;
					} else {
						valoreRit = "S";
					}
				} else {
					if (((VALLAREXCheckBox) control).UncheckRetValue != null && ((VALLAREXCheckBox) control).UncheckRetValue != "") {
						valoreRit = ((VALLAREXCheckBox) control).UncheckRetValue;
					} else {
						valoreRit = "N";
					}
				}
			} else if(control is VALLAREXListBox) {
				this._objInputXmlManager.SetListBox((ListBox) control);
				showKeyboard = false;
			} else if(control is VALLAREXComboBox) {
				this._objInputXmlManager.NewField = pInputField.Nome;
				this._objInputXmlManager.SetComboBox((ComboBox) control);
				showKeyboard = false;
			} else if(control is VALLAREXRadioButton) {
				this._objInputXmlManager.SetRadioButton((RadioButton) control);
				showKeyboard = false;
			} else if(control is VALLAREXDataGrid) {
				this._objInputXmlManager.SetDataGrid((DataGrid) control, pSIOKeyCode);
				showKeyboard = false;
			} else if(control is VALLAREXDataGridView) {
				this._objInputXmlManager.SetDataGridView((VALLAREXDataGridView) control, pSIOKeyCode);
			} else if(control is Button) {
				this._objInputXmlManager.SetButton((Button) control);
				showKeyboard = false;
			}
	
			// Selects every TabPage that contains the control, from inner to outer. The tab click
			// handler is detached around each programmatic SelectedTab change, so the change is
			// not handled as a user tab click.
			Control parent = control.Parent;
	
			while(parent != null) {
				if(parent is TabPage) {
					Control tabControl = parent.Parent;
					this._objInputXmlManager.RemoveTabControlClick((TabControl) tabControl);
					((TabControl) tabControl).SelectedTab = (TabPage) parent;
					this._objInputXmlManager.TabControlClick((TabControl) tabControl);
				}
				parent = parent.Parent;
			}

			// Adds the five assistant controls to the field's parent, unless they are already
			// there or the field is a read-only text box.
			this.Assistants(pLayout, control, INSERT);

			SispacField currentField = null;

			// For grids, the SispacField of the current column comes from the grid's Fields list.
			// Any failure leaves it null. Other controls are located by the input manager instead.
			if(control is VALLAREXDataGridView) {
				try{
					currentField = (SispacField) (((VALLAREXDataGridView) control).Fields[this._objInputXmlManager.DataGridViewCol]);
				}catch{}
			} else {
				// Caso ho usato uno scan
				this._objInputXmlManager.LocateInputObject(control);
			}

			String fieldName = pInputField.Nome;
			this._objInputXmlManager.NewField = pInputField.Nome;

			// ColumnField is set only for grids with a known column field. The toolbar below is
			// drawn against that column field.
			if(control is VALLAREXDataGridView) {
				if(currentField != null) {
					this._objInputXmlManager._inputField = currentField;
					this._objInputXmlManager.ColumnField = currentField;
				} else  {
					this._objInputXmlManager._inputField = pInputField;
					this._objInputXmlManager.ColumnField = null;
				}
			} else {
				this._objInputXmlManager._inputField = pInputField;
				this._objInputXmlManager.ColumnField = null;
			}

			this.SIOToolBarDraw();

			// After the toolbar is drawn, the input field of a grid is set back to the layout
			// field.
			if(control is VALLAREXDataGridView) {
				this._objInputXmlManager._inputField = pInputField;
			} 

			// Ripuntamento del cursore
			if(Cursor.Current != Cursors.Default) {
				Cursor.Current = Cursors.Default;
			}
	
			// Se è il menu devo sincronizzare la lista con quella del programma
			if (((Layout) pLayout).GetId().Equals(SIOParameter.FRM_MENUXML) && pInputField.Nome.Equals("tb_sel")) {

				// First time on the menu field: hook menu events and ReturnFocus, enable
				// scrolling, and reduce the section bar to MenuXmlNumButtons buttons. For example,
				// 8 visible and a setting of 5 call ShowFewerButtons three times; a negative
				// setting or one not below the total changes nothing. SvuotaMenu re-arms this
				// step.
				if (SispacRender._firstTimeMenu) {
					this.Connect();

					SIOParameter.MenuXmlSectionBar.ReturnFocus += new SIOutlookbar.CommandHandler(MenuXmlSectionBar_ReturnFocus);

					SIOutlookbar sb = (SIOutlookbar) pLayout.ControlsHashtable["mn_leftmenu"];
					sb.EnableAutoScroll();
					
					if(_menu != null) {
						int totFile = SIOParameter.MenuXmlSectionBar.NumVisibleItem;

						if (SIOParameter.MenuXmlNumButtons >= 0 && SIOParameter.MenuXmlNumButtons < totFile) {
							for (int i = 0; i < totFile - SIOParameter.MenuXmlNumButtons; i++) {
								SIOParameter.MenuXmlSectionBar.ShowFewerButtons();
							}
						} 

						_menu.SetTextboxObject((TextBox) this._objInputXmlManager.GetTextBoxObject());
					}
					SispacRender._firstTimeMenu = false;
				}

				// With no right-hand selection pending and no previous item, the first item is
				// selected. A pending SelRight flag is consumed instead, and the submenu is shown
				// on top.
				if(this._menu.Main != null) {

					if(!_menu.SelRight) {
						if(_menu.Main.PrecVoce == 0) {
							_menu.Main.SelNextPos(SIOMenuPanel.Direction.NEXT, true);
						}
					} else {
						_menu.SelRight = false;
					}
					this._menu.Main.Visible = true;
					this._menu.Main.BringToFront();
				}
			}

			
			this._container = pLayout.MainContainer;

			// Hidden containers are made visible before input, except for the menu field. For a
			// nested layout, every outer layout up the ExternalContainer chain is shown too.
			if(!((Layout) pLayout).GetId().Equals(SIOParameter.FRM_MENUXML) || !pInputField.Nome.Equals("tb_sel")) {
				if(!this._container.Visible) {

					if(pLayout.ExternalContainer != null) {

						SispacXmlLayout layout = null;

						for(SispacXmlLayout pl = (SispacXmlLayout) pLayout.ExternalContainer;  pl != null; 
							pl = (SispacXmlLayout) pl.ExternalContainer) {
							layout = pl;
							layout.MainContainer.Visible = true;
						}

						layout.MainContainer.Visible = true;
						this._container.Visible = true;
						
					} else {
						this._container.Visible = true;
					}
				}
			}
	
			this._container.BringToFront();
			this._container.Focus();

			// A control inside a pn_letfac panel highlights that panel and restores the one
			// highlighted before, following the same steps as CercaLettFac.
			if (control.Parent.Name.StartsWith("pn_letfac")) {
                if (this._lastLetFacPanel == null) {
                    this._lastLetFacPanel = control.Parent;
                    this._lastLetFacPanelBackColor = control.Parent.BackColor;
                    if (SIOParameter.Framework.Equals("8894")) {
                        control.Parent.BackColor = Color.FromArgb(104, 154, 230);
                    } else {
                        control.Parent.BackColor = SIOParameter.SIOLabelReverseBackColor;
                        if (this._lastLetFacPanel.TabIndex > 0) {
                            CercaGruppo(this._lastLetFacPanel.TabIndex, pLayout, this._lastLetFacPanel, SIOParameter.SIOLabelReverseBackColor);
                        }
                    }
                } else {
                    if (control.Parent != this._lastLetFacPanel) {
                        this._lastLetFacPanel.BackColor = this._lastLetFacPanelBackColor;
                        if (this._lastLetFacPanel.TabIndex > 0) {
                            CercaGruppo(this._lastLetFacPanel.TabIndex, pLayout, this._lastLetFacPanel, this._lastLetFacPanelBackColor);
                        }
                        this._lastLetFacPanel = control.Parent;
                        this._lastLetFacPanelBackColor = control.Parent.BackColor;
                        if (SIOParameter.Framework.Equals("8894")) {
                            control.Parent.BackColor = Color.FromArgb(104, 154, 230);
                        } else {
                            control.Parent.BackColor = SIOParameter.SIOLabelReverseBackColor;
                            if (this._lastLetFacPanel.TabIndex > 0) {
                                CercaGruppo(this._lastLetFacPanel.TabIndex, pLayout, this._lastLetFacPanel, SIOParameter.SIOLabelReverseBackColor);
                            }
                        }
                    }
                }
            }

			// The input manager runs the input and returns the key descriptor that ended it, which
			// may be null. pInputValue is updated through the ref parameter.
			SIOKeyDescriptor keyDescriptor = this._objInputXmlManager.StartInput(ref pInputValue, false, showKeyboard, pSIOKeyCode);

			// MEMORIZZO LE VARIAZIONI SOLO SE I VALORI SONO DIVERSI 
			// Ho l'ultimo valore ma non sono in grado di confrontarlo
			// con quello presente dato che può arrivare in display
			this._sispacMainRender.HidePreferiti(false);

			// Both the old and the new value are converted to the field's stored format before
			// comparing, so layout differences such as padding do not count. A difference sets the
			// global TestVariazione; buttons never do, and nothing here clears it.
			if(!(control is Button)) {
							
				string valoreFinEBC = "";
			
				if (pInputField.IsNumComp3()) {
					valoreFinEBC = Utils.BAToComp3(SIOConversion.AcceptToDisplayFormat(pInputField, Utils.StringToBA(pInputValue, true)));
					valoreRit = Utils.BAToComp3(SIOConversion.AcceptToDisplayFormat(pInputField, Utils.StringToBA(valoreRit, true)));
				} else {
					valoreFinEBC = Utils.BAToString(SIOConversion.AcceptToCobolFormat(pInputField, Utils.StringToBA(pInputValue)), new bool[0]);
					valoreRit =  Utils.BAToString(SIOConversion.AcceptToCobolFormat(pInputField, Utils.StringToBA(valoreRit)), new bool[0]);
				}
		
				if(!valoreRit.Equals(valoreFinEBC)) {
					SIOParameter.TestVariazione = true;
				}
			}

			// Gestione Menu Xml
			if (((Layout) pLayout).GetId().Equals(SIOParameter.FRM_MENUXML) && pInputField.Nome.Equals("tb_sel")) {
				
				// Menu keys. F7 or a right click returns the current item, else the previous one,
				// else empty. Enter, Right or Tab with empty input opens the current, previous or
				// first item; typed input opens that number and is cleared when ScendiLivello
				// refuses it, with parse errors ignored. Escape or Left goes up one level.
				if (keyDescriptor._winCode == (int) Keys.F7 || keyDescriptor._winCode == R_CLICK) {
					if(this._menu.Main != null) {
						if(this._menu.Main.CurrVoce > 0) {
							pInputValue = this._menu.Main.CurrVoce.ToString();
						} else if (this._menu.Main.PrecVoce > 0) {
							pInputValue = this._menu.Main.PrecVoce.ToString();
						} else {
							pInputValue = String.Empty;
						}
					} else {
						pInputValue = String.Empty;
					}
				} else if (keyDescriptor._winCode == (int) Keys.Enter || keyDescriptor._winCode == (int) Keys.Right || keyDescriptor._winCode == (int) Keys.Tab) {
					// With no submenu object, only Enter reaches ScendiLivello, with item 0.
					if (pInputValue.Equals(String.Empty)) {
						if(this._menu.Main != null) {
							if(this._menu.Main.CurrVoce > 0) {
								pInputValue = this._menu.Main.CurrVoce.ToString();
							} else if (this._menu.Main.PrecVoce > 0) {
								pInputValue = this._menu.Main.PrecVoce.ToString();
							} else {
								pInputValue = "1";
							}
							this._menu.ScendiLivello(Int32.Parse(pInputValue), keyDescriptor._winCode);
						} else {
							  if (keyDescriptor._winCode == (int) Keys.Enter) this._menu.ScendiLivello(0, keyDescriptor._winCode);
						}
					} else {
						try {
							if(!this._menu.ScendiLivello(Int32.Parse(pInputValue), keyDescriptor._winCode)) {
								pInputValue = String.Empty;
							}
						}catch{}
					}
				} else if (keyDescriptor._winCode == (int) Keys.Escape || keyDescriptor._winCode == (int) Keys.Left) {
					this._menu.SaliLivello();
				}
			}

			// Once a menu has been loaded, an empty result from a non-empty text box falls back to
			// the box's text.
			if(this._menu != null && control is TextBox) {
				if(!((TextBox)control).Text.Equals(string.Empty)) {
					if(pInputValue == null || pInputValue.Equals(string.Empty)) {
						pInputValue = ((TextBox)control).Text;
					}
				}
			}

		
			// The result is written back into a text box. Grids record the pressed cell, a grid
			// view also reports its current field, and a check box gets its overflow text
			// appended.
			if(control is TextBox) {
				((TextBox) control).Text = pInputValue;
			} else if(control is DataGrid) {
				this._dataGridColPressed = this._objInputXmlManager.DataGridColPressed;
				this._dataGridRowPressed = this._objInputXmlManager.DataGridRowPressed;
			} else if(control is VALLAREXDataGridView) {
				// Failures while reading the pressed cell reset both coordinates to -1.
				try{
					this._dataGridColPressed = this._objInputXmlManager.DataGridColPressed;
					this._dataGridRowPressed = this._objInputXmlManager.DataGridRowPressed;
				}catch{
					this._dataGridColPressed = -1;
					this._dataGridRowPressed = -1;
				}

				pNewField = this._objInputXmlManager.NewField;

				((VALLAREXDataGridView) control).CurrentCell = ((VALLAREXDataGridView) control).FirstDisplayedCell;
			} else if(control is CheckBox) {
				pInputValue += pValoreInput;
			}
	
			// When the input manager ended on a different field, that field and layout are
			// returned, together with grid coordinates if both are non-negative. Buttons and check
			// boxes return the field even when it is unchanged.
			if (this._objInputXmlManager.NewField != "") {
				if (!this._objInputXmlManager.NewField.Equals(fieldName)) {
					pNewField = this._objInputXmlManager.NewField;
					pNewLayout = this._objInputXmlManager.NewLayout;

					if(this._objInputXmlManager.DataGridColPressed > -1 && this._objInputXmlManager.DataGridRowPressed > -1) {
						this._dataGridColPressed = this._objInputXmlManager.DataGridColPressed;
						this._dataGridRowPressed = this._objInputXmlManager.DataGridRowPressed;
					}
				} else if(control is Button || control is CheckBox) {
					if(!this._objInputXmlManager.NewField.Equals("")) {
						pNewField = this._objInputXmlManager.NewField;
						pNewLayout = this._objInputXmlManager.NewLayout;
					}
				}
			}

	
			// A null descriptor leaves the incoming key code unchanged.
			if(keyDescriptor != null) {
				pSIOKeyCode = keyDescriptor._sioCode;
			}

			this._objInputXmlManager.ComboValues(null);
		}

		/// <summary>
		/// Highlights the pn_letfac panel holding pInput and restores the previous one. When
		/// Framework is "8894", a fixed color is used and grouped panels are not painted. Otherwise
		/// panels sharing the parent and a positive TabIndex are painted too, through CercaGruppo.
		/// Inputs without such a parent are ignored.
		/// </summary>
		protected void CercaLettFac(SispacXmlLayout pLayout, Control pInput) {

			if (pInput.Parent != null && pInput.Parent.Name.StartsWith("pn_letfac")) {
				if (this._lastLetFacPanel == null) {
					this._lastLetFacPanel = pInput.Parent;
					this._lastLetFacPanelBackColor = pInput.Parent.BackColor;
					if (SIOParameter.Framework.Equals("8894")) {
						pInput.Parent.BackColor = Color.FromArgb(104, 154, 230);
					} else {
						pInput.Parent.BackColor = SIOParameter.SIOLabelReverseBackColor;
						if (this._lastLetFacPanel.TabIndex > 0) {
							CercaGruppo(this._lastLetFacPanel.TabIndex, pLayout, this._lastLetFacPanel, SIOParameter.SIOLabelReverseBackColor);
						}
					}
				} else {
					if (pInput.Parent != this._lastLetFacPanel) {
						this._lastLetFacPanel.BackColor = this._lastLetFacPanelBackColor;
						if (this._lastLetFacPanel.TabIndex > 0) {
							CercaGruppo(this._lastLetFacPanel.TabIndex, pLayout, this._lastLetFacPanel, this._lastLetFacPanelBackColor);
						}
						this._lastLetFacPanel = pInput.Parent;
						this._lastLetFacPanelBackColor = pInput.Parent.BackColor;
						if (SIOParameter.Framework.Equals("8894")) {
							pInput.Parent.BackColor = Color.FromArgb(104, 154, 230);
						} else {
							pInput.Parent.BackColor = SIOParameter.SIOLabelReverseBackColor;
							if (this._lastLetFacPanel.TabIndex > 0) {
								CercaGruppo(this._lastLetFacPanel.TabIndex, pLayout, this._lastLetFacPanel, SIOParameter.SIOLabelReverseBackColor);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Both forwarders pump messages right after changing the tab control's click wiring.
		/// </summary>
		public void AddTabControlClick(TabControl pTabControl) {
			this._objInputXmlManager.TabControlClick(pTabControl);
			Application.DoEvents();
		}

		public void RemoveTabControlClick(TabControl pTabControl) {
			this._objInputXmlManager.RemoveTabControlClick(pTabControl);
			Application.DoEvents();
		}

		/// <summary>
		/// Recolors the calendar, field and selection assistants; the calc and rich assistants are
		/// left as they are.
		/// </summary>
		public void ChangeAssistantColor(Color pColor) {
			this._objInputXmlManager.GetCalendarAssistantObject().BackColor = pColor;
			this._objInputXmlManager.GetFieldAssistantObject().BackColor = pColor;
			this._objInputXmlManager.GetSelectionAssistantObject().BackColor = pColor;
		}

		public override void EraseScreen() {}

		public override void RefreshScreen() {}

		public override void EraseLayout(ILayout pLayput) {}

		public override Rectangle GetInvalidateArea() {
			return new Rectangle(0,0,0,0);
		}

		public override void SetInvalidateArea(Rectangle pInvalidateArea) {}

		/// <summary>
		/// -1 row and column tell callers that this renderer has no character-grid origin.
		/// </summary>
		public override int GetStartRow() {
			return -1;
		}

		public override int GetStartCol() {
			return -1;
		}

		#region Metodi Privati

		/// <summary>
		/// Returns a new font one point smaller than SIOParameter.ActualRenderingFont, with the
		/// same family name and default style. For example, 9 pt becomes 8 pt.
		/// </summary>
		protected override Font GetActualRenderingFont() {
			Font actualRenderingFont = SIOParameter.ActualRenderingFont;
			
			float pntSize = actualRenderingFont.Size -1;
			Font pntFont = new Font(actualRenderingFont.Name, pntSize);
			return pntFont;

		}

		/// <summary>
		/// Copies a value from the program into the field's control, according to the control type.
		/// A field with no control, or an unknown control type, is ignored.
		/// </summary>
		public override void PrintField(ILayout pLayout, IField pField, byte[] pValue) {
	
			Control control = (Control) ((SispacXmlLayout) pLayout).ControlsHashtable[((SispacField) pField).Nome];
			// The text is assigned only when it differs from what is shown.
			if(control is VALLAREXTextBox) {

				string val = Utils.BAToString(pValue, new bool[0]);
				if(!control.Text.Equals(val))
				{
					control.Text = val;
				}

			} else if(control is VALLAREXCheckBox) {
				
				// Only the first character counts. It checks or unchecks the box when it equals
				// CheckRetValue or UncheckRetValue. With a null CheckRetValue, "S" checks the box
				// and anything else unchecks it.
				string val = Utils.BAToString(pValue, new bool[0]);
				
				if(val.Length > 1) {
					val = val.Substring(0, 1);
				}

				if(val.Equals(((VALLAREXCheckBox) control).CheckRetValue)) {
					((VALLAREXCheckBox) control).Checked = true;
				} else if (val.Equals(((VALLAREXCheckBox) control).UncheckRetValue)) {
					((VALLAREXCheckBox) control).Checked = false;
				}

				if(((VALLAREXCheckBox)control).CheckRetValue == null) {

					if(((VALLAREXCheckBox)control).CheckRetValue == null && val.Equals("S")) {
						((VALLAREXCheckBox) control).Checked = true;
					} else if(((VALLAREXCheckBox)control).UncheckRetValue == null && val.Equals("N")) {
						((VALLAREXCheckBox) control).Checked = false;
					} else {
						((VALLAREXCheckBox) control).Checked = false;
					}

				}


			} else if(control is VALLAREXRadioButton) {

				string val = Utils.BAToString(pValue, new bool[0]);

				if(val.Length > 1) {
					val = val.Substring(0, 1);
				}
				
				// "S" checks and "N" unchecks. Any other value leaves the button as it is.
				if(val.Equals("S")) {
					
					((RadioButton) control).Checked = true;
				} else if(val.Equals("N")) {
					((RadioButton) control).Checked = false;
				}
				
			} else if(control is VALLAREXComboBox) {
	
				// At most the first four bytes are converted. A value n > 0 selects item n - 1, so
				// 3 selects Items[2]. Zero, negative or unconvertible values clear the selection
				// and the text.
				int elem = -1;
		
				int maxLen = 4;
				byte[] max4Len = new byte[maxLen];
		
				if(pValue.Length > maxLen){
					for(int i = 0; i < maxLen; i++){
						max4Len[i] = pValue[i];
					}
					pValue = max4Len;
				}
		
				try {
					elem = Utils.BAToInt(pValue, true);
				}catch{
					elem = -1;
				}
	
				if(elem > 0) {
					elem--;
					control.Text = (string) ((ComboBox) control).Items[elem];
					((ComboBox) control).SelectedIndex = elem;
				} else {
					((ComboBox) control).SelectedIndex = -1;
					control.Text = "";
				}

				// For layout tssges01.xml only, the combo is widened to its widest item measured
				// in Verdana one point below the rendering font. It is moved left by the growth so
				// the right edge stays put. For example, width 120 and widest 150 give width 150
				// and Left reduced by 30.
				if (((ILayoutIdentifier) pLayout).GetId().Equals("tssges01.xml")) {
					
					int maxWidth = 0;
					Graphics gr = this._container.CreateGraphics();
					Font f = this.GetActualRenderingFont();
					Font actualFont = new Font("Verdana", f.Size - 1);
					
					string currentValue = string.Empty;

					for (int i = 0; i < ((ComboBox) control).Items.Count; i++) {
						currentValue = ((ComboBox) control).Items[i].ToString();
						SizeF fontSize = gr.MeasureString(currentValue, actualFont);
						maxWidth = System.Math.Max(maxWidth, (int) fontSize.Width);
					}

					if (control.Width < maxWidth) {
						int larghezzaAttuale = control.Width;
						int nuovaLarghezza = maxWidth;
						control.Width = nuovaLarghezza;
						control.Left = control.Left - (nuovaLarghezza - larghezzaAttuale);
					}
				}

			} else if(control is Label || control is Button || control is LinkLabel) {

				// Labels, buttons and link labels get the value cut to the field length. TrimEnd
				// with an empty array removes trailing white space.
				string val = Utils.BAToString(pValue, new bool[0]);
				
				if(val.Length > ((SispacField) pField).Len) {
					val = val.Substring(0, ((SispacField) pField).Len);
					val = val.TrimEnd(new char[0]);
				}

				if(!control.Text.Equals(val)) {
					control.Text = val;
				}

				// A fl_titolo label inside a form named formModale or pn_kdkatweb moves its text
				// to the form caption and is hidden.
				if(control.Name.Equals("fl_titolo")) {
					Form f = control.FindForm();
					if (f != null) {
						if (f.Name.Equals("formModale") || f.Name.Equals("pn_kdkatweb")) {
							f.Text = val;
							control.Visible = false;
						}
					}
				}

			} else if (control is TabPage) {
				// A value starting with "#@#" carries "image#text". For example, "#@#2#Dati" sets
				// ImageIndex 2 and Text "Dati". A non-numeric index is ignored, and a missing text
				// part leaves the text unchanged. Other values become the tab text directly.
				string val = Utils.BAToString(pValue, new bool[0]);
				string headerImgCmd = "#@#";

				if (val.StartsWith(headerImgCmd)) {
					val = val.Substring(headerImgCmd.Length);
					string[] fields = val.Split(new char[]{'#'});
					try {
						((TabPage) control).ImageIndex = Int32.Parse(fields[0]);
					} catch {}
					if (fields.Length > 1) {
						((TabPage) control).Text = fields[1];
					}
				} else {
					((TabPage) control).Text = val;
				}
			}
		}

		private void Parent_Move(object sender, EventArgs e) {
		}

		/// <summary>
		/// Rescales every open layout when the main form is resized, but not while it is minimized,
		/// nor on the first resize after it is restored. The handler is detached during the loop,
		/// so resizes raised while scaling do not call back into it. Nested layouts return at once
		/// from ResizeLayout, because it is called with pFirstDisplay false.
		/// </summary>
		private void Parent_Resize(object sender, EventArgs e) {
			if (_layoutsList.Count > 0) {
				if (this._sispacMainRender._mainForm.WindowState != System.Windows.Forms.FormWindowState.Minimized) {                    
					if (this._minimized) {
						this._minimized = false;	
					} else {
						this._sispacMainRender._mainForm.Resize -= new EventHandler(Parent_Resize);
						this._sispacMainRender._mainForm.Resize -= new EventHandler(Parent_Resize);
						((Control) sender).SuspendLayout();
						ILayout layout;
						for (int i = 0; i < this._layoutsList.Count; i++ ) {
							layout = (ILayout) this._layoutsList[i];
							this.ResizeLayout(layout, false);			
						}
						this._container.BringToFront();
						this._container.Focus();
						this.ReFocus();
						((Control) sender).ResumeLayout();
						this._sispacMainRender._mainForm.Resize += new EventHandler(Parent_Resize);
					}
					if (this._sispacMainRender._mainForm is Form) {
						SIOParameter.Store();
					}
				} else if (this._sispacMainRender._mainForm.WindowState == System.Windows.Forms.FormWindowState.Minimized) {
					this._minimized = true;
				}
			}
		}

		/// <summary>
		/// Builds the container from the layout when it is missing or disposed. A form is given
		/// manual placement, no taskbar entry, no minimize or maximize box, the main form as owner
		/// and icon source, and a disabled close button when it is a PopupForm that asks for one.
		/// It is then registered as the main render's PopupForm.
		/// </summary>
		protected void InitializeMainContainer(ILayout pLayout) {

			if(((SispacXmlLayout) pLayout).MainContainer == null || ((SispacXmlLayout) pLayout).MainContainer.IsDisposed) {
				this._layout = pLayout;
				((SispacXmlLayout) pLayout).MainContainer = ((SispacXmlLayout) pLayout).GetGenericElements();
			}
	
			this._container = ((SispacXmlLayout) pLayout).MainContainer;
	
			if(this._container is Form) {

				((Form) this._container).StartPosition = FormStartPosition.Manual;
				((Form) this._container).ShowInTaskbar = false;
	
				((Form) this._container).MaximizeBox = false;
				((Form) this._container).MinimizeBox = false;
	
				// Without a main render, one is obtained from RenderFactory through a SispacLayout
				// named "SispacRender" in the same project.
				if(this._sispacMainRender == null) {
					SispacLayout layout = new SispacLayout(((ILayoutIdentifier) pLayout).GetProject(), "SispacRender", String.Empty, null);
					this._sispacMainRender = (SispacMainRender) RenderFactory.GetRender(layout);
					this._objInputXmlManager.MainBackColor = this._sispacMainRender._mainForm.BackColor;
					this._hOldSize = 490;
					this._wOldSize = 700;
				}
		
				((Form) this._container).BackColor = SIOParameter.Color2;
	
				Form caller = null;
	
				try{
					caller = this._sispacMainRender.MainForm.FindForm();
				}catch{
					caller = null;
				}

				if(caller != null && caller != null) {
					((Form) this._container).Owner = caller;
					((Form) this._container).Icon = caller.Icon;
				}

				if(this._container is PopupForm && !((PopupForm) this._container).EnableCloseButton) {
					User32.EnableCloseButton(((Form) this._container).Handle.ToInt32(), false);
				}

				// Si occupa occuparmi del focus quando aperta dalla embedded
				this._sispacMainRender.PopupForm = (Form) this._container;
			}
		}
	
		/// <summary>
		/// Wires the input manager to each control in the layout table, by type. Every TextBox,
		/// ComboBox, CheckBox and ListBox in the table must be the VALLAREX subclass with a
		/// matching field, or the casts throw. The first matching type check wins, so the order of
		/// the checks matters.
		/// </summary>
		protected void AddEvents(ILayout pLayout) {

			if(this._container is Form) {
				this._objInputXmlManager.FormClosing((Form) this._container);
			}
	
			SispacXmlLayout layout = (SispacXmlLayout) pLayout;
			
			// The main form's Resize is hooked once per renderer, not once per layout.
			if (!_resizeAdded) {
				this._sispacMainRender._mainForm.Resize += new EventHandler(this.Parent_Resize);
				this._resizeAdded = true;
			}

			Hashtable hashTable = layout.ControlsHashtable;
			Control control;
			foreach (DictionaryEntry o in hashTable) {
				control = (Control) o.Value;
				if(control is Button) {
					this._objInputXmlManager.ButtonClick((Button) control);
				} else if(control is TextBox) {
					SispacField pField = (SispacField) ((Layout) layout).GetField(control.Name);
					this._objInputXmlManager.InitializeVALLAREXTextBox(pField, (VALLAREXTextBox) control);
				} else if(control is ComboBox) {
					SispacField pField = (SispacField) ((Layout) layout).GetField(control.Name);
					this._objInputXmlManager.InitializeVALLAREXComboBox(pField, (VALLAREXComboBox) control);
				} else if(control is TabControl) {
					this._objInputXmlManager.TabControlClick((TabControl) control);
				} else if(control is RadioButton) {
					this._objInputXmlManager.RadioButtonClick((RadioButton) control);
					//esegue il click on passare il focus, cosi simula radiobutton con bgcolor transparente
					((RadioButton) control).CheckedChanged += new EventHandler(this._objInputXmlManager.RadioButton_CheckedChanged);
				} else if(control is System.Windows.Forms.CheckBox) {
					SispacField pField = (SispacField) ((Layout) layout).GetField(control.Name);
					this._objInputXmlManager.InitializeVALLAREXCheckBox(pField, (VALLAREXCheckBox) control);
				} else if(control is ListBox) {
					SispacField pField = (SispacField) ((Layout) layout).GetField(control.Name);
					this._objInputXmlManager.InitializeVALLAREXListBox(pField, (VALLAREXListBox) control);
				} else if (control is DataGrid) {
					this._objInputXmlManager.DataGridClick((DataGrid) control);
				} else if (control is VALLAREXDataGridView) {
					this._objInputXmlManager.DataGridViewClick((VALLAREXDataGridView) control);
				} else if(control is LinkLabel) {
					this._objInputXmlManager.LinkLabelClick((LinkLabel) control);
				} else if(control is Panel && control.Name.StartsWith("pn_letfac")) {
					// Panels whose name starts with pn_letfac, and the labels directly inside
					// them, move input to the panel's first field when clicked (see
					// current_Click).
					control.Click += new EventHandler(this.current_Click);
					foreach(Control c in control.Controls) {
						if(c is Label) {
							c.Click += new EventHandler(this.current_Click);
						}
					}
				}
			}
		}

		public void TabControlClick(TabControl pTabControl) {
			this._objInputXmlManager.TabControlClick(pTabControl);
		}

		/// <summary>
		/// Mirrors AddEvents and detaches the same handlers. A DataGrid in the table must be a
		/// VALLAREXDataGrid, since its resize handler is removed through that type.
		/// </summary>
		protected void RemoveEvents(ILayout pLayout) {
	
			SispacXmlLayout layout = (SispacXmlLayout) pLayout;
			
			Hashtable hashTable = layout.ControlsHashtable;
			Control control;
			foreach (DictionaryEntry o in hashTable) {
				control = (Control) o.Value;
				if(control is Button) {
					this._objInputXmlManager.RemoveButtonEvents((Button) control);
				} else if(control is TextBox) {
					this._objInputXmlManager.RemoveEventsVALLAREXTextBox((VALLAREXTextBox) control);
				} else if(control is ComboBox) {
					this._objInputXmlManager.RemoveEventsVALLAREXComboBox((VALLAREXComboBox) control);
				} else if(control is TabControl) {
					this._objInputXmlManager.RemoveTabControlClick((TabControl) control);
				} else if(control is RadioButton) {
					this._objInputXmlManager.RemoveEventsRadioButton((RadioButton) control);
				} else if(control is System.Windows.Forms.CheckBox) {
					this._objInputXmlManager.RemoveEventsVALLAREXCheckBox((VALLAREXCheckBox) control);
				} else if(control is LinkLabel) {
					this._objInputXmlManager.RemoveEventsLinkLabel((LinkLabel) control);
				} else if(control is ListBox) {
					this._objInputXmlManager.RemoveEventsVALLAREXListBox((VALLAREXListBox) control);
				} else if(control is DataGrid) {
					this._objInputXmlManager.RemoveEventsDataGrid((DataGrid) control);
					((DataGrid) control).Resize -= new EventHandler(((VALLAREXDataGrid) control).datagridResize);
				} else if(control is VALLAREXDataGridView) {
					this._objInputXmlManager.RemoveEventsDataGridView((VALLAREXDataGridView) control);
				} else if(control is Panel && control.Name.StartsWith("pn_letfac") ) {
					control.Click -= new EventHandler(this.current_Click);
					foreach(Control c in control.Controls) {
						if(c is Label) {
							c.Click -= new EventHandler(this.current_Click);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Clicking a pn_letfac panel or one of its labels moves input to the panel's text box,
		/// combo box, check box, radio button or DataGrid with the lowest TabIndex. Nothing happens
		/// if input is already inside that panel, or if that control is disabled or has a true
		/// ReadOnly property. Otherwise the next field and layout are set and input stops as if
		/// Enter had been pressed.
		/// </summary>
		private void current_Click(object sender, EventArgs e) {
			Control first = null;
			Control pParent = ((Control) sender);

			if(!(pParent is Panel)) {
				pParent = pParent.Parent;
			}

			if(this._objInputXmlManager.InputObject.Parent == pParent ) {
				return;
			}

			foreach (Control c in pParent.Controls) {
				if(		c is TextBox 
					||	c is ComboBox || c is CheckBox 
					||  c is RadioButton || c is DataGrid) {
					if(first == null) {
						first = c;
					} else {
						if(c.TabIndex < first.TabIndex) {
							first = c;
						}
					}
				}
			}

			if (first != null) {
				if(!first.Enabled) {
					return;
				}
				// ReadOnly is read by reflection, so any control exposing a bool ReadOnly property
				// is honored.
				System.Reflection.PropertyInfo info = first.GetType().GetProperty("ReadOnly");
				if(info != null && (bool)info.GetValue(first, null)) {
					return;
				}
				this._objInputXmlManager.NewField = first.Name;				
				this._objInputXmlManager.NewLayout = ((IWKIControl)first).GetLayoutContainer();
				this._objInputXmlManager.InputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor((int) Keys.Enter, false, false, false);
				this._objInputXmlManager.StopInput();
			}
		}

		public override void ComboValues(ArrayList pValues) {
			this._objInputXmlManager.ComboValues(pValues);
		}

		/// <summary>
		/// With no field, only the removal pass runs; an insert request does nothing.
		/// </summary>
		protected void Assistants(ILayout pLayout, bool pInsert) {
			this.Assistants(pLayout, null, pInsert);
		}

		/// <summary>
		/// With a field, the five assistants are added to the field's parent, in its back color and
		/// rendering style, and handed back to the input manager, or they are removed from that
		/// parent. Presence of the field assistant decides both cases. Without a field, they are
		/// removed from the parent of every control in the layout.
		/// </summary>
		protected void Assistants(ILayout pLayout, Control pInputField, bool pInsert) {
			SispacXmlLayout layout = (SispacXmlLayout) pLayout;

			Control pParent;
			
			if(pInputField != null) {
				pParent = pInputField.Parent;

				// Se l'input field è un textbox readonly non mostro assistenti
				if(pInputField is VALLAREXTextBox && ((VALLAREXTextBox) pInputField).ReadOnly) {
					// Read-only text boxes get no assistants, and none are removed for them
					// either.
					return;
				}

				if(pParent != null) {
					if(pInsert && !pParent.Controls.Contains(this._objInputXmlManager.GetFieldAssistantObject())) {
						VALLAREX.Windows.Forms.Assistant assistant = this._objInputXmlManager.GetFieldAssistantObject();
						assistant.BackColor = pParent.BackColor;
						assistant.Style = SIOParameter.SIORenderingStyle;
						pParent.Controls.Add(assistant);

						if(pInputField != null) {
							if(pInputField.Parent == pParent) {
								this._objInputXmlManager.SetFieldAssistantObject((CommandAssistant) assistant);
							}
						}

						assistant = this._objInputXmlManager.GetCalendarAssistantObject();
						assistant.BackColor = pParent.BackColor;
						assistant.Style = SIOParameter.SIORenderingStyle;
						pParent.Controls.Add(assistant);

						if(pInputField != null) {
							if(pInputField.Parent == pParent) {
								this._objInputXmlManager.SetCalendarAssistantObject((CalendarAssistant) assistant);
							}
						}

						assistant = this._objInputXmlManager.GetSelectionAssistantObject();
						assistant.BackColor = pParent.BackColor;
						assistant.Style = SIOParameter.SIORenderingStyle;
						pParent.Controls.Add(assistant);

						if(pInputField != null) {
							if(pInputField.Parent == pParent) {
								this._objInputXmlManager.SetSelectionAssistantObject((SelectionAssistant) assistant);
							}
						}

						assistant = this._objInputXmlManager.GetCalcAssistantObject();
						assistant.BackColor = pParent.BackColor;
						assistant.Style = SIOParameter.SIORenderingStyle;
						pParent.Controls.Add(assistant);

						if(pInputField != null) {
							if(pInputField.Parent == pParent) {
								this._objInputXmlManager.SetCalcAssistantObject((CommandAssistant) assistant);
							}
						}

						assistant = this._objInputXmlManager.GetRichAssistantObject();
						assistant.BackColor = pParent.BackColor;
						assistant.Style = SIOParameter.SIORenderingStyle;
						pParent.Controls.Add(assistant);

						if(pInputField != null) {
							if(pInputField.Parent == pParent) {
								this._objInputXmlManager.SetRichAssistantObject((CommandAssistant) assistant);
							}
						}
					
					}
					else if(!pInsert && pParent.Controls.Contains(this._objInputXmlManager.GetFieldAssistantObject()))	 {
						pParent.Controls.Remove(this._objInputXmlManager.GetFieldAssistantObject());
						pParent.Controls.Remove(this._objInputXmlManager.GetCalendarAssistantObject());
						pParent.Controls.Remove(this._objInputXmlManager.GetSelectionAssistantObject());
						pParent.Controls.Remove(this._objInputXmlManager.GetCalcAssistantObject());
						pParent.Controls.Remove(this._objInputXmlManager.GetRichAssistantObject());
					}
				}
			} else {
				Hashtable hashTable = layout.ControlsHashtable;

				Control control;

				foreach (DictionaryEntry o in hashTable) {
					control = (Control) o.Value;
					pParent = control.Parent;
					
					if(pParent != null) {
						if(!pInsert && pParent.Controls.Contains(this._objInputXmlManager.GetFieldAssistantObject())) {
							pParent.Controls.Remove(this._objInputXmlManager.GetFieldAssistantObject());
							pParent.Controls.Remove(this._objInputXmlManager.GetCalendarAssistantObject());
							pParent.Controls.Remove(this._objInputXmlManager.GetSelectionAssistantObject());
							pParent.Controls.Remove(this._objInputXmlManager.GetCalcAssistantObject());
							pParent.Controls.Remove(this._objInputXmlManager.GetRichAssistantObject());
						}
					}
				}
			}
		}

		/// <summary>
		/// Enables toolbar buttons from the current field's function table. Every item except the
		/// last two is first disabled. An item mapped to an SIO key is enabled when the field's
		/// TabF entry for it differs from action code 0, and unmodified F7, F8, F9 and FunzFree04
		/// take their tooltips from FunzFree1 to FunzFree4. Unmapped items follow configuration
		/// flags by position. With no input field, everything stays disabled.
		/// </summary>
		protected void SIOToolBarDraw() {

			InputMainManager objInputManager = (InputMainManager) this._objInputXmlManager;
			for (int i = 0; i < this._sispacMainRender.MainToolBar.ToolItems.Count - 2; i++) {
				this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = false;
	
				if(objInputManager._inputField != null) {					
					// Toolbar item i corresponds to key descriptor i + 1, and its SIO index is
					// one-based into TabF.
					SIOKeyDescriptor keyDescriptor = SIOMainToolbar.FindKeyDescriptor(i+1);
					if(keyDescriptor._sioIndex >= 0) {
						if(
							objInputManager._inputField.TabF[keyDescriptor._sioIndex - 1] !=
							SIOMainToolbar.GetSIOKeyActionCode(0)) {

							this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = true;
							if (keyDescriptor._winCode == (int) Keys.F7 && !keyDescriptor._reqShift && !keyDescriptor._reqAlt && !keyDescriptor._reqControl)
							{
								keyDescriptor._keyDescription = Utils.BAToString(SIOEndCall.FunzFree1);
								SIOMainToolbar.UpdateKeyDescriptor(keyDescriptor);
								this._sispacMainRender.MainToolBar.ToolItems[i].ToolTip = Utils.BAToString(SIOEndCall.FunzFree1);
							} else if (keyDescriptor._winCode == (int) Keys.F8 && !keyDescriptor._reqShift && !keyDescriptor._reqAlt && !keyDescriptor._reqControl) {
								keyDescriptor._keyDescription = Utils.BAToString(SIOEndCall.FunzFree2);
								SIOMainToolbar.UpdateKeyDescriptor(keyDescriptor);
								this._sispacMainRender.MainToolBar.ToolItems[i].ToolTip = Utils.BAToString(SIOEndCall.FunzFree2);
							} else if (keyDescriptor._winCode == (int) Keys.F9 && !keyDescriptor._reqShift && !keyDescriptor._reqAlt && !keyDescriptor._reqControl) {
								keyDescriptor._keyDescription = Utils.BAToString(SIOEndCall.FunzFree3);
								SIOMainToolbar.UpdateKeyDescriptor(keyDescriptor);
								this._sispacMainRender.MainToolBar.ToolItems[i].ToolTip = Utils.BAToString(SIOEndCall.FunzFree3);
							} else if (keyDescriptor._winCode == SIOMainToolbar.GetFunzFree04()._winCode && !keyDescriptor._reqShift && !keyDescriptor._reqAlt && !keyDescriptor._reqControl) {
								keyDescriptor._keyDescription = Utils.BAToString(SIOEndCall.FunzFree4);
								SIOMainToolbar.UpdateKeyDescriptor(keyDescriptor);
								this._sispacMainRender.MainToolBar.ToolItems[i].ToolTip = Utils.BAToString(SIOEndCall.FunzFree4);
							}
						}

					} else {
						// Unmapped positions: 24 follows Concentratore, 27 Preferiti, 23 Mail, 15
						// MyHomePage and 31 AnnoFiscale. 17 is always off. 12 needs a trademark or
						// an operator, and 14 needs the guide to be open. Any other position is
						// on.
						if(i == 24) {
							this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = SIOParameter.Concentratore;
						} else if(i == 27) {
							if(SIOParameter.Preferiti) {
								this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = true;
							} else {
								this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = false;
							}
						} else if(i == 17) {
							this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = false;
						} else if(i == 23) {
							this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = SIOParameter.Mail;
						} else if(i == 15) {
							this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = SIOParameter.MyHomePage;
						} else if(i == 31) {
							this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = SIOParameter.AnnoFiscale;
						} else if(i == 12) {
							if(SIOParameter.ClientTrademark.Equals(string.Empty) && SIOParameter.ClientOperatore.Equals(string.Empty)) {
								this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = false;							
							} else {
								this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = true;
							}
						} else if(i == 14) {
							if(SIOParameter.StatoGuidaOperativa == SIOParameter.GuideState.OPENED) {
								this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = true;
							} else {
								this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = false;
							}
						} else {
							this._sispacMainRender.MainToolBar.ToolItems[i].Enabled = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Scales a layout's container. Nested layouts are scaled only on first display, from their
		/// parent's factors and history. Top-level layouts are scaled by the ratio between the size
		/// from the coordinate manager and the current size, and that ratio is recorded in the
		/// history. The final width and height are stored so a later call can start from them.
		/// </summary>
		public void ResizeLayout(ILayout pLayout, bool pFirstDisplay) {
			this._container = ((SispacXmlLayout) pLayout).MainContainer;
			ResizeObj resObj;

			if(((SispacXmlLayout) pLayout).ExternalContainer != null) {
			
				// Nested layouts are never rescaled after their first display; they follow their
				// host.
				if (!pFirstDisplay) {
					return;
				}
				SispacXmlLayout currentLayout = (SispacXmlLayout) pLayout;
				SispacXmlLayout parentLayout = (SispacXmlLayout) ((SispacXmlLayout) pLayout).ExternalContainer;
				Control control = ((SispacXmlLayout) pLayout).MainContainer;
				string font = this._container.Font.Name;
				Font actualFont = GetActualRenderingFont();
				float pntSize = actualFont.Size;
				int pxSize = actualFont.Height;
				Font newFont = new Font(font, pntSize);
				this._container.Font = newFont;

				// A factor of 0 means the nested layout has never been scaled. Each history entry
				// of the parent is replayed on it and recorded under this layout's id. The
				// container is grown to at least the parent's size minus 2 pixels, and it inherits
				// the parent's factors.
				if (currentLayout.WScaleFactor == 0) {
					if (pFirstDisplay && _resizeHistory.Count > 0) {
						for (int i = 0; i < _resizeHistory.Count; i++) {
							if (((ResizeObj) _resizeHistory[i]).LayoutId.Equals(((Layout) parentLayout).GetId())) {
								float resW = ((ResizeObj) _resizeHistory[i]).WScale;
								float resH = ((ResizeObj) _resizeHistory[i]).HScale;
								control.Scale(resW, resH);
								resObj = new ResizeObj(((Layout) currentLayout).GetId(), resW, resH);
								_resizeHistory.Add(resObj);
								if (((Layout) currentLayout).GetProject().Equals("SISPAC.Formati.Dinamici")) {
									Control container = currentLayout.MainContainer;
									if (resW != 0) {
										ResizeMinMaxSize(container, resW);
									}
								}
							}
						}
					}
					float scalew = parentLayout.WScaleFactor;
					float scaleh = parentLayout.HScaleFactor;
					if (control.Width < parentLayout.MainContainer.Width - 2) {
						control.Width = parentLayout.MainContainer.Width - 2;
					}
					if (control.Height < parentLayout.MainContainer.Height - 2) {
						control.Height = parentLayout.MainContainer.Height - 2;
					}
					currentLayout.WScaleFactor = scalew;
					currentLayout.HScaleFactor = scaleh;
					
				}else{
					// Both factors at 1: only the parent's history entries are replayed.
					if((((SispacXmlLayout) pLayout).WScaleFactor == 1) && (parentLayout.WScaleFactor == 1)){							
						int hisCount = _resizeHistory.Count;							
						for(int i=0; i < hisCount; i++){									
							resObj = ((ResizeObj) _resizeHistory[i]);				
							if(resObj != null){
								if(resObj.LayoutId.Equals(((Layout) parentLayout).GetId())){
									float resw = resObj.WScale;
									float resh = resObj.HScale;
									control.Scale(resw, resh);
									ResizeObj newResObj = new ResizeObj(((Layout) pLayout).GetId(), resw, resh);
									_resizeHistory.Add(newResObj);
								}
							}
						}
					}else{
						// A parent factor other than 1 that differs from this layout's is applied
						// once and recorded.
						if(
						((SispacXmlLayout) pLayout).WScaleFactor != parentLayout.WScaleFactor && 
						parentLayout.WScaleFactor != 1){
							
							float scalew = parentLayout.WScaleFactor;
							float scaleh = parentLayout.HScaleFactor;
							currentLayout.WScaleFactor = scalew;
							currentLayout.HScaleFactor = scaleh;
							resObj = new ResizeObj(((Layout) pLayout).GetId(), scalew, scaleh);
							_resizeHistory.Add(resObj);
							control.Scale(scalew, scaleh);
							if (((Layout) pLayout).GetProject().Equals("SISPAC.Formati.Dinamici")) {
								Control container = currentLayout.MainContainer;
								if (scalew != 0) {
									ResizeMinMaxSize(container, scalew);
								}
							}
						}
					}
				}
				return;
			}
	
			// Start line and column are zero-based in the layout and one-based for the coordinate
			// manager.
			int startline = ((SispacLayout) (SispacXmlLayout) pLayout).Startlin + 1;
			int startcol = ((SispacLayout) (SispacXmlLayout) pLayout).Startcol + 1;
			int numcol = ((SispacLayout) (SispacXmlLayout) pLayout).Numcol;
			int numrow = ((SispacLayout) (SispacXmlLayout) pLayout).Numlin;
		
			int top = this._objCoordinateManager.RcTop(startline);
			int left = this._objCoordinateManager.RcLeft(startcol);
			int width = this._objCoordinateManager.RcWidth(numcol, startcol);
			int height = this._objCoordinateManager.RcHeight(numrow, startline);
	
			// Forms also need room for the caption bar and border, beyond the grid rows.
			if(this._container is Form) {
				height += SystemInformation.CaptionHeight;
				height += SystemInformation.BorderSize.Height;
			}
	
			float newWidth = width;
			float oldWidth = this._container.Width;
			float newHeight = height;
			float oldHeight = this._container.Height;
			bool forceResize = false;

			// On a rescale of a Fill-docked container, the size recorded by the last call is taken
			// as the old size, because the docked size already follows the window. The container
			// is set to that size and then docked again.
			if(this._container.Dock == DockStyle.Fill && !pFirstDisplay && ((SispacXmlLayout) pLayout).CurrentWidth > 0) {					
				this._container.Dock = DockStyle.None;
				forceResize = true;
				oldWidth = ((SispacXmlLayout) pLayout).CurrentWidth;
				this._container.Width = (int) oldWidth;
				oldHeight = ((SispacXmlLayout) pLayout).CurrentHeight;
				this._container.Height = (int) oldHeight;
			}
	
			if(forceResize) {
				this._container.Dock = DockStyle.Fill;
			}
			
			float wScaleFactor = 1;
			float hScaleFactor = 1;
			
			// The factor is new size over old size. For example, old width 700 and new width 875
			// give 1.25.
			if(SIOParameter.ActualRenderingType == SIOParameter.RenderingType.SIOFONT) {
				wScaleFactor = ((float) (newWidth/oldWidth));
				hScaleFactor = ((float) (newHeight/oldHeight));
			} else {
				wScaleFactor = ((float) (newWidth/oldWidth));
				hScaleFactor = ((float) (newHeight/oldHeight));
			}
	
			((SispacXmlLayout) pLayout).WScaleFactor = wScaleFactor;
			((SispacXmlLayout) pLayout).HScaleFactor = hScaleFactor;
			
			if(this._container is Form) {
				string font = this._container.Font.Name;
				Font actualFont = this.GetActualRenderingFont();
				float pntSize = actualFont.Size;
				int pxSize = actualFont.Height;
				Font newFont = new Font(font, pntSize);
				this._container.Font = newFont;

				// Dovrebbe essere un metodo ma per evitare problemi così va bene lo stesso
				if(wScaleFactor == 0) {
					// A zero factor is replaced by 1, because scaling by zero collapses the
					// container.
					wScaleFactor = 1;
				}
				if(hScaleFactor == 0) {
					hScaleFactor = 1;
				}

				((Form) this._container).Scale(wScaleFactor, hScaleFactor);
				SispacXmlLayout layout = (SispacXmlLayout) pLayout;
				// Only real changes are recorded. TrovaTutti then gives the same factors to nested
				// layouts that are still at 1.
				if (wScaleFactor != 1 || hScaleFactor != 1) {
					resObj = new ResizeObj(((Layout) layout).GetId(), wScaleFactor, hScaleFactor);
					_resizeHistory.Add(resObj);
					TrovaTutti(wScaleFactor, hScaleFactor);
				}
				if(((ILayoutIdentifier) pLayout).GetProject().Equals("SISPAC.Formati.Dinamici")) {
					Control container = layout.MainContainer;
					if (wScaleFactor != 0) {
						ResizeMinMaxSize(container, wScaleFactor);
					}
				}
			} else if(this._container is System.Windows.Forms.Panel) {

				// A panel already on the main form is not scaled again on a first display.
				if(!this._sispacMainRender._mainForm.Controls.Contains(this._container) || !pFirstDisplay) {
					string font = this._container.Font.Name;
					Font actualFont = this.GetActualRenderingFont();
					float pntSize = actualFont.Size;
					int pxSize = actualFont.Height;
					Font newFont = new Font(font, pntSize);
					this._container.Font = newFont;
					// Dovrebbe essere un metodo ma per evitare problemi così va bene lo stesso
					if(wScaleFactor == 0) {
						wScaleFactor = 1;
					}
					if(hScaleFactor == 0) {
						hScaleFactor = 1;
					}
					if (((ILayoutIdentifier) pLayout).GetProject().Equals("SISPAC.Formati.Dinamici") 
						&& ((SispacXmlLayout) pLayout).MainContainer is SIOQuadriPanel 
						&& !pFirstDisplay) {
						wScaleFactor -= 0.016F;
					}
					// The panel is placed at the computed top, and its left is clamped to 0.
					this._container.Scale(wScaleFactor, hScaleFactor);
					this._container.Top = top;
					this._container.Left = System.Math.Max(0, left);
					if (((ILayoutIdentifier) pLayout).GetProject().Equals("SISPAC.Formati.Dinamici") 
						&& !pFirstDisplay 
						&& ((SispacXmlLayout) pLayout).MainContainer is SIOQuadriPanel) {
						// Caso provenga da un quadro
						int quadroWidth = this._objCoordinateManager.RcWidth(1);
						int offsetCorrettivo = 2;
						((SispacXmlLayout) pLayout).MainContainer.Left = ((SispacXmlLayout) pLayout).MainContainer.Left 
							+ quadroWidth/2 + offsetCorrettivo;
						((SispacXmlLayout) pLayout).MainContainer.Top = ((SispacXmlLayout) pLayout).MainContainer.Top + offsetCorrettivo;
						((SispacXmlLayout) pLayout).MainContainer.Height = ((SispacXmlLayout) pLayout).MainContainer.Height 
							- (offsetCorrettivo*2) - 1; // 1 e la riga del bordo
					}
					SispacXmlLayout layout = (SispacXmlLayout) pLayout;
					if (wScaleFactor != 1 || hScaleFactor != 1) {
						resObj = new ResizeObj(((Layout) layout).GetId(), wScaleFactor, hScaleFactor);
						_resizeHistory.Add(resObj);
						TrovaTutti(wScaleFactor, hScaleFactor);
					}
					if(((ILayoutIdentifier) pLayout).GetProject().Equals("SISPAC.Formati.Dinamici") || ((ILayoutIdentifier) pLayout).GetId().Equals(SIOParameter.FRM_MENUXML)) {
						Control container = layout.MainContainer;
						if (wScaleFactor != 0) {
							ResizeMinMaxSize(container, wScaleFactor);
						}
					}
					// On first display a SIOQuadriPanel moves right by half a grid column plus 2,
					// narrows by a column plus 4, moves down 2 and loses 5 in height. For example,
					// a column of 10 gives Left +7 and Width -14.
					if (((SispacXmlLayout) pLayout).MainContainer is SIOQuadriPanel) {
						// Caso provenga da un quadro
						if (pFirstDisplay) {
							int quadroWidth = this._objCoordinateManager.RcWidth(1);
							int offsetCorrettivo = 2;
							((SispacXmlLayout) pLayout).MainContainer.Left = ((SispacXmlLayout) pLayout).MainContainer.Left 
								+ quadroWidth/2 + offsetCorrettivo;
							((SispacXmlLayout) pLayout).MainContainer.Width = ((SispacXmlLayout) pLayout).MainContainer.Width 
								- quadroWidth - ( offsetCorrettivo*2);
							((SispacXmlLayout) pLayout).MainContainer.Top = ((SispacXmlLayout) pLayout).MainContainer.Top 
								+ offsetCorrettivo;
							((SispacXmlLayout) pLayout).MainContainer.Height = ((SispacXmlLayout) pLayout).MainContainer.Height 
								- (offsetCorrettivo*2) - 1; // 1 e la riga del bordo
							((SIOQuadriPanel) ((SispacXmlLayout) pLayout).MainContainer).BorderColor = Color.FromArgb(165, 172, 178);
						}
					}
						
					// Only first display adds the panel to the main form; Close removes it again.
					if (pFirstDisplay) {
						this._sispacMainRender._mainForm.Controls.Add(this._container);
					}
				}
			}
	
			((SispacXmlLayout) pLayout).CurrentWidth = this._container.Width;
			((SispacXmlLayout) pLayout).CurrentHeight = this._container.Height;
		}

		/// <summary>
		/// Applico il fattore di scale al layout corrente anche a quelli interni
		/// </summary>
		protected void TrovaTutti(float pWScaleFactor, float pHScaleFactor) {
			// Only factors and history entries change here; no control is scaled. Each pair of
			// listed layouts is checked, so every nested layout whose host has the outer layout's
			// id and whose factors are still 1 picks up the new factors.
			ResizeObj resObj;
			foreach (SispacXmlLayout pLayout in _layoutsList) {
				foreach (SispacXmlLayout pLayoutInterno in this._layoutsList) {
					if (pLayoutInterno.ExternalContainer!=null && ((ILayoutIdentifier)pLayoutInterno.ExternalContainer).GetId().Equals(((Layout)pLayout).GetId())) {
						if (pLayoutInterno.WScaleFactor == 1 && pLayoutInterno.HScaleFactor == 1) {
							pLayoutInterno.WScaleFactor = pWScaleFactor;
							pLayoutInterno.HScaleFactor = pHScaleFactor;
							resObj = new ResizeObj(((Layout)pLayoutInterno).GetId(), pWScaleFactor, pHScaleFactor);
							_resizeHistory.Add(resObj);
						}
					}
				}
			}
		}

		/// <summary>
		/// Scales the minimum and maximum widths of labels and panels, recursing into every child.
		/// A height of 0 in the new sizes leaves height unconstrained, and a width of 0 is left
		/// untouched. Scaled maximum widths lose 3 pixels: 200 with a factor of 1.5 becomes 297.
		/// </summary>
		protected void ResizeMinMaxSize(Control pContainer, float pScaleFactor) {
			int value;
			foreach (Control current in pContainer.Controls) {
				if (current is Label) {
					value = current.MaximumSize.Width;
					if (value > 0) {
						value = (int)(value * pScaleFactor);
						current.MaximumSize = new Size(value - 3, 0);
					}
					value = current.MinimumSize.Width;
					if (value > 0) {
						value = (int)(value * pScaleFactor);
						current.MinimumSize = new Size(value, 0);
					}
				} else if (current is Panel) {
					// A panel's scaled minimum width is capped at its parent's width.
					value = current.MinimumSize.Width;
					if (value > 0) {
						value = (int)(value * pScaleFactor);
						if (value > current.Parent.Width) {
							current.MinimumSize = new Size(current.Parent.Width, 0);
						} else {
							current.MinimumSize = new Size(value, 0);
						}
					}
					value = current.MaximumSize.Width;
					if (value > 0) {
						value = (int)(value * pScaleFactor);
						current.MaximumSize = new Size(value - 3, 0);
					}
				} 
				if (current.Controls.Count > 0) {
					ResizeMinMaxSize(current, pScaleFactor);
				}
			}
		}

		#endregion

		public string GetControlSender() {
			return this._objInputXmlManager.Sender;		
		}

		#region ELEMENTI DI GESTIONE PRESENTAZIONE MAPPE

		/// <summary>
		/// Binds a DataGrid to DIR_TEMP_CLI_GRAF\datagrid\&lt;id&gt;.xml, using the Rows table as
		/// data source and ColumnsInfo for column setup. The grid's resize handler attached here is
		/// detached by RemoveEvents.
		/// </summary>
		public void InitializeDataGrid(ILayout pLayout, string pDataGridId) {
			SispacXmlLayout layout = (SispacXmlLayout) pLayout;
			Hashtable hashTable = layout.ControlsHashtable;
			VALLAREXDataGrid grid = (VALLAREXDataGrid) hashTable[pDataGridId];

			DataSet dataSet = null;
			string tempDirPath = Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");
			string filePath = tempDirPath + @"\datagrid\" + pDataGridId + ".xml";
			dataSet = grid.XmlFileConnect(filePath);

			float size = 10;
			grid.SetColumns(dataSet, _rowsTable, _columnsTypeTable, size);
				
			grid.DataSource = dataSet.Tables[_rowsTable]; 
			grid.Resize += new EventHandler(grid.datagridResize);
		}

		/// <summary>
		/// Variant reading DIR_TEMP_CLI_GRAF\&lt;id&gt;.xml directly, with the grid reset first and
		/// automatic column sizing off. The DataSet is disposed once the table is bound.
		/// </summary>
		public void InitializeDataGridNew(ILayout pLayout, string pDataGridId) {
			SispacXmlLayout layout = (SispacXmlLayout) pLayout;
			Hashtable hashTable = layout.ControlsHashtable;
			VALLAREXDataGrid grid = (VALLAREXDataGrid) hashTable[pDataGridId];

			grid.Reset();
			string tempDirPath = Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF") + @"\";
			string datagridFilePath = tempDirPath + pDataGridId + ".xml";
			DataSet dataSet = grid.XmlFileConnect(datagridFilePath);

			float size = 1;
			grid.AutoResizeColumns = false;
			grid.SetColumns(dataSet, _rowsTable, _columnsTypeTable, size);
			grid.DataSource = dataSet.Tables[_rowsTable];

			dataSet.Dispose();
		}


		/// <summary>
		/// Rebuilds a DataGridView from DIR_TEMP_CLI_GRAF\&lt;id&gt;.xml in four steps. ColumnsInfo
		/// elements define the columns and their SispacFields, and Rows elements fill the cells
		/// after conversion to display format. Assistant icons are then added per column from the
		/// F2 and F6 entries of the field's function table and its date type. Finally, RowsInfo
		/// elements set row and cell colors and images.
		/// </summary>
		public void InitializeDataGridView(ILayout pLayout, string pDataGridId) {
			SispacXmlLayout layout = (SispacXmlLayout) pLayout;
			Hashtable hashTable = layout.ControlsHashtable;
			VALLAREXDataGridView grid = (VALLAREXDataGridView) hashTable[pDataGridId];

			SispacField field;
			string type, titolo, value, width, frozen, isreadonly;

			string tempDirPath = Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF") + @"\";
			string datagridFilePath = tempDirPath + pDataGridId + ".xml";
			
			XmlDataDocument xmlDoc = new XmlDataDocument();
			xmlDoc.DataSet.ReadXml(datagridFilePath);
			field = null;

			titolo = string.Empty;
			value = string.Empty;
			width = string.Empty;
			frozen = "false";
			isreadonly = "false";
			type = string.Empty;

			// Impostazione del font
			string fontName = ((SispacXmlLayout) pLayout).MainContainer.Font.Name;

			// A GridFontSize of 0 picks the size from the working area. With a ratio below 1.5,
			// widths up to 1024 get 7.9 and larger widths get 11; wider screens get 6 and 8. For
			// example, 1280x984 gives a ratio of 1.30 and 11 pt, while 1920x1040 gives 1.85 and 8
			// pt.
			if(SIOParameter.GridFontSize == 0) {	
				Rectangle scr = Screen.PrimaryScreen.WorkingArea;
				int wid = scr.Width;
				Rectangle scr1 = Screen.PrimaryScreen.WorkingArea;
				int hgt = scr1.Height;
				float screen = (float)wid/(float)hgt;

				if (screen < 1.5) {
                    Rectangle scr2 = Screen.PrimaryScreen.WorkingArea;
                    if (scr2.Width <= 1024) {
                        ((Control) grid).Font = new Font(fontName, (float)7.9);
                    } else {
                        ((Control) grid).Font = new Font(fontName, (float)11);
                    }
					
				} else {
                    Rectangle scr3 = Screen.PrimaryScreen.WorkingArea;
                    if (scr3.Width <= 1024) {
                        ((Control) grid).Font = new Font(fontName, (float)6);
                    } else {
                        ((Control) grid).Font = new Font(fontName, (float)8);
                    }
				}
			} else {
				((Control) grid).Font = new Font(fontName, SIOParameter.GridFontSize);
			}

			if(grid.Rows.Count > 0) {
				grid.Rows.Clear();
			}

			if(grid.Columns.Count > 0) {
				grid.Columns.Clear();
			}

			XmlNodeList columnsInfo = xmlDoc.GetElementsByTagName(_columnsTypeTable);
			
			if(columnsInfo != null && columnsInfo.Count > 0 && grid.Columns.Count > 0) {
				grid.Columns.Clear();
				grid.Fields.Clear();
			} else if(columnsInfo == null || columnsInfo.Count == 0) {
				if(grid.Columns.Count == 0) {
					throw new Exception(grid.Name + " Colonne non inizializzate");
				}
			}

			// Fields runs parallel to Columns: entry k holds the SispacField of column k, or null
			// when the column had no sispacProperty.
			grid.Fields = new ArrayList(columnsInfo.Count);

			bool isNumeric = false;

			// The column values are read from the child elements by name. Each number in
			// sispacProperty is parsed on its own, and a bad one leaves that attribute unset.
			foreach(XmlNode node in columnsInfo) {
				foreach(XmlNode child in node.ChildNodes) {
					switch(child.Name) {
						case "name":
							value = child.InnerText;
							break;
						case "tipo":
							type = child.InnerText;
							break;
						case "titolo":
							titolo = child.InnerText;
							break;
						case "dimensione":
							width = child.InnerText;
							break;
						case "frozen":
							frozen = child.InnerText;
							break;
						case "readonly":
							isreadonly = child.InnerText;
							break;
						case "sispacProperty":
							field = new SispacField();
							foreach(XmlNode subchild in child.ChildNodes) {
								try {
									switch(subchild.Name) {
										case "maxLenght":
											field.Len = Int32.Parse(subchild.InnerText);
											break;
										case "decimali":
											field.Decimali = Int32.Parse(subchild.InnerText);
											break;
										case "chiusura":
											field.Chiusura = Int32.Parse(subchild.InnerText);
											break;
										case "tipo":
											field.Tipo = Int32.Parse(subchild.InnerText);
											break;
										case "specie":
											field.Specie = Int32.Parse(subchild.InnerText);
											break;
										case "segno":
											field.Segno = Int32.Parse(subchild.InnerText);
											break;
										case "tabF":
											field.TabF = subchild.InnerText;
											break;
										case "attributo":
											field.Attributo = Int32.Parse(subchild.InnerText);
											break;
									}
								} catch {}
							}
						break;
					}
				}

				if(field == null) {
					isNumeric = false;
				} else {
					isNumeric = field.IsNum();
				}

				// After AddColumn, the field is inserted at the index of the new last column,
				// which keeps Fields aligned with Columns.
				grid.AddColumn(type, width, value, titolo, frozen, isreadonly, isNumeric);

				grid.Fields.Insert(grid.Columns.Count - 1, field);

				width = string.Empty;
				value = string.Empty;
				titolo = string.Empty;
				frozen = string.Empty;
				isreadonly = string.Empty;
				field = null;
			}

			
			XmlNodeList rows = xmlDoc.GetElementsByTagName(_rowsTable);
			if(rows.Count > 0) {
				// All rows are created at once. Every child element of a row must match an
				// existing column name, because the cell and its field are looked up by that name.
				grid.Rows.Add(rows.Count);
			}
			int rowIndex = 0;

			foreach(XmlNode row in rows) {

				foreach(XmlNode col in row.ChildNodes) {
					String colName = col.Name;
					try {
						value = col.InnerText.Trim();
					} catch {
						value = string.Empty;
					}

					field = (SispacField) (grid.Fields[grid.Columns[colName].Index]);
					// Values of columns with a field are converted from COBOL to display format;
					// other values are stored trimmed.
					if(field != null ) {
						byte[] conValue = SIOConversion.CobolToDisplayFormat(field, Utils.StringToBA(value));
						value = Utils.BAToString(conValue);
					}

					grid.Rows[rowIndex].Cells[colName].Value = value;
				}
				rowIndex++;
			}
					
			for(int i = 0; i < grid.Columns.Count; i++) {
				field = (SispacField) (grid.Fields[grid.Columns[i].Index]);
		
				if(field != null) {
					if(field.TabF[SIOMainToolbar.FindKeyDescriptor((int) Keys.F2, false, false, false)._sioIndex - 1] !=
						SIOMainToolbar.GetSIOKeyActionCode(0)) {
                        // Each handler is removed before it is added, so running the setup again
                        // does not subscribe a cell twice.
                        for (int j = 0; j < grid.Rows.Count; j++) {
                            ((VALLAREXTextBoxCell)grid.Rows[j].Cells[i]).AddImage(_objInputXmlManager.GetHelpImage(),
                VALLAREXTextBoxCell.TipoAssistente.ERROR);

                            ((VALLAREXTextBoxCell)grid.Rows[j].Cells[i]).AttivaAssistente -= new VALLAREXTextBoxCell.AttivaAssistenteEventHandler(this._objInputXmlManager.GestisciAttivazioneAssistente);
                            ((VALLAREXTextBoxCell)grid.Rows[j].Cells[i]).AttivaAssistente += new VALLAREXTextBoxCell.AttivaAssistenteEventHandler(this._objInputXmlManager.GestisciAttivazioneAssistente);
                        } 
					}

					if(field.TabF[SIOMainToolbar.FindKeyDescriptor((int) Keys.F6, false, false, false)._sioIndex - 1] !=
						SIOMainToolbar.GetSIOKeyActionCode(0)) {
                        for (int j = 0; j < grid.Rows.Count; j++) {
                            ((VALLAREXTextBoxCell)grid.Rows[j].Cells[i]).AddImage(_objInputXmlManager.GetCalcImage(),
                VALLAREXTextBoxCell.TipoAssistente.CALC);

                            ((VALLAREXTextBoxCell)grid.Rows[j].Cells[i]).AttivaAssistente -= new VALLAREXTextBoxCell.AttivaAssistenteEventHandler(this._objInputXmlManager.GestisciAttivazioneAssistente);
                            ((VALLAREXTextBoxCell)grid.Rows[j].Cells[i]).AttivaAssistente += new VALLAREXTextBoxCell.AttivaAssistenteEventHandler(this._objInputXmlManager.GestisciAttivazioneAssistente);
                        } 
					}
			
					if(field.IsNumData()) {
                        for (int j = 0; j < grid.Rows.Count; j++) {
                            ((VALLAREXTextBoxCell)grid.Rows[j].Cells[i]).AddImage(_objInputXmlManager.GetCalendarImage(),
                VALLAREXTextBoxCell.TipoAssistente.DATE);

                            ((VALLAREXTextBoxCell)grid.Rows[j].Cells[i]).AttivaAssistente -= new VALLAREXTextBoxCell.AttivaAssistenteEventHandler(this._objInputXmlManager.GestisciAttivazioneAssistente);
                            ((VALLAREXTextBoxCell)grid.Rows[j].Cells[i]).AttivaAssistente += new VALLAREXTextBoxCell.AttivaAssistenteEventHandler(this._objInputXmlManager.GestisciAttivazioneAssistente);
                        } 
					}
				} 				
			}

			// Imposto i colori
			columnsInfo = xmlDoc.GetElementsByTagName("RowsInfo");
			int rowNum = -1;
			int cellNum = -1;
			Image img = null;

			// Values are applied as they are read, so rownum must come before the colors in a node
			// and cellnum before the cell settings. Otherwise -1 is passed. Both numbers are
			// one-based in the file.
			foreach(XmlNode node in columnsInfo) {
				rowNum = -1;
				cellNum = -1;
				foreach(XmlNode child in node.ChildNodes) {
					switch(child.Name) {
						case "rownum":
							rowNum = Int32.Parse(child.InnerText) - 1;
							break;
						case "backcolor":
							Color bcolor = Color.FromName(child.InnerText);
							grid.SetRowBackGround(rowNum, bcolor);
							break;
						case "forecolor":
							Color fcolor = Color.FromName(child.InnerText);
							grid.SetRowForeGround(rowNum, fcolor);
							break;
						case "cell":
							cellNum = -1;
							foreach(XmlNode subchild in child.ChildNodes) {
								switch(subchild.Name) {
									case "cellnum":
										cellNum = Int32.Parse(subchild.InnerText) - 1;
										break;
									case "backcolor":
										Color sbcolor = Color.FromName(subchild.InnerText);
										grid.SetCellBackGround(rowNum, cellNum, sbcolor);
										break;
									case "forecolor":
										Color sfcolor = Color.FromName(subchild.InnerText);
										grid.SetCellForeGround(rowNum, cellNum, sfcolor);
										break;
									case "image":
										// Images are loaded from PathImg; a missing file is
										// skipped.
										string imgpath = SIOParameter.PathImg;
										imgpath += @"\"+ subchild.InnerText;
										if(File.Exists(imgpath)) {
											img = Image.FromFile(imgpath);
											grid.SetCellImage(rowNum, cellNum, img);
										}
										break;
								}
							}
							break;
					}
				}
			}					
			xmlDoc = null;
		}

		/// <summary>
		/// Fills a TeeChart control. pColTitle[0] is the chart title, and every later column title
		/// names one series. pValues[i,j] is the value of series i at category pRowTitle[j]. For
		/// example, titles ["Totale","A","B"] with three row titles give two series of three
		/// points. pType picks the series style, from "01" to "07".
		/// </summary>
		public void InitializeChart(ILayout pLayout, string pChartId, string pType, bool p3D, ArrayList pColTitle, ArrayList pRowTitle, int[,] pValues) {
			SispacXmlLayout layout = (SispacXmlLayout) pLayout;
			Hashtable hashTable = layout.ControlsHashtable;
			VALLAREXChart chart = (VALLAREXChart) hashTable[pChartId];
			// Zoom and panning are disabled, and the old series are cleared before new ones are
			// added.
			chart.Zoom.Allow = false;
			chart.Panning.Allow = Steema.TeeChart.ScrollModes.None;
			chart.Text = "";

			chart.Series.Clear();

			for(int i = 0; i < pColTitle.Count - 1; i++) {
				switch(pType) {
					case "01": //LINE
						chart.Series.Add(new Steema.TeeChart.Styles.Line());
						break;
					
					case "02": //POINTS
						chart.Series.Add(new Steema.TeeChart.Styles.Points());
						break;

					case "03": //AREA
						chart.Series.Add(new Steema.TeeChart.Styles.Area());
						break;

					case "04": //FAST LINE
						chart.Series.Add(new Steema.TeeChart.Styles.FastLine());
						break;

					case "05": //BAR
						chart.Series.Add(new Steema.TeeChart.Styles.Bar());
						break;

					case "06": //HORIZONTAL BAR
						chart.Series.Add(new Steema.TeeChart.Styles.HorizBar());
						break;

					case "07": //PIE
						chart.Series.Add(new Steema.TeeChart.Styles.Pie());
						break;

					default:
						break;
				}
				chart.Series[i].Clear();
			}

			for(int i = 0; i < pColTitle.Count - 1; i++) {
				for(int j = 0; j < pRowTitle.Count; j++) {
					chart.Series[i].Add((double) pValues[i,j], (string) pRowTitle[j]);
					chart.Series[i].Marks.Series.Title = (string) pRowTitle[j];
				}
				// Marks show point values, and each series ends up titled with its column title.
				chart.Series[i].Marks.Style = Steema.TeeChart.Styles.MarksStyles.Value;
				chart.Series[i].Marks.Series.Title = (string) pColTitle[i+1];
			}
			
			if(p3D) {
				if(chart.Series[0] is Steema.TeeChart.Styles.Bar) {
					// In 3D, bar series are offset by 10 percent more from the last to the first.
					// With three series, the last gets 0, the middle 10 and the first 20, and
					// MultiBar is None.
					int cont = 0;
					int index;
					for(index = chart.Series.Count - 1; index >= 0; index--, cont++) {
						var serie = (Steema.TeeChart.Styles.Bar) chart.Series[index];
						serie.OffsetPercent = 10 * cont;
					    serie.MultiBar = Steema.TeeChart.Styles.MultiBars.None;
					}
				} else if(chart.Series[0] is Steema.TeeChart.Styles.HorizBar) {
				    foreach(Steema.TeeChart.Styles.HorizBar serie in chart.Series) {
				        serie.MultiBar = Steema.TeeChart.Styles.MultiBars.None;
					}
				} else if(chart.Series[0] is Steema.TeeChart.Styles.Pie) {
				    // A 3D pie is drawn with fixed aspect settings: no perspective, rotation 360,
				    // depth 20 percent, elevation 300 and non-orthogonal.
				    chart.Aspect.Perspective = 0;
				    chart.Aspect.Rotation = 360;
				    chart.Aspect.Chart3DPercent = 20;
				    chart.Aspect.Elevation = 300;
				    chart.Aspect.Orthogonal = false;
				}

				chart.Aspect.View3D = true;
			} else {

				// In 2D, bar series are drawn side by side.
				if(chart.Series[0] is Steema.TeeChart.Styles.Bar) {
					foreach(Steema.TeeChart.Styles.Bar serie in chart.Series) {
					    serie.MultiBar = Steema.TeeChart.Styles.MultiBars.Side;
					}
				} else if(chart.Series[0] is Steema.TeeChart.Styles.HorizBar) {
					foreach(Steema.TeeChart.Styles.HorizBar serie in chart.Series) {
					    serie.MultiBar = Steema.TeeChart.Styles.MultiBars.Side;
					}
				}

				chart.Aspect.View3D = false;
			}
			chart.Text = (string) pColTitle[0];
		}

        /// <summary>
        /// For the bt_storDoc button, reads tb_codana and the rb_pf or rb_pg choice from layout
        /// abdsw000.xml. These are combined as a prefix of 1 or 2 followed by the code, to name a
        /// folder under arc\documenti\office. The folder is browsed when it exists, otherwise a
        /// warning is shown, and input focus is restored.
        /// </summary>
        private void DemoButton_Click(object sender, System.EventArgs e) {
			if(((Button) sender).Name.Equals("bt_storDoc")) {

				string codice = "";
				string preffisso = "";

				foreach (SispacXmlLayout pLayout in _layoutsList) {
					if(((Layout)pLayout).GetId().Equals("abdsw000.xml")) {
						Control container = pLayout.MainContainer;

						foreach (Control current in container.Controls) {
							if(current is TextBox && current.Name.Equals("tb_codana")) {
								codice = current.Text;
							}
							if(current is RadioButton && current.Name.Equals("rb_pf") && ((RadioButton) current).Checked) {
								preffisso = "1";
							}
							if(current is RadioButton && current.Name.Equals("rb_pg") && ((RadioButton) current).Checked) {
								preffisso = "2";
							}
						}
					}
				}

				string dir = SIOParameter.PathApplicativo + @"\arc\documenti\office\" + preffisso + codice;
		
				if(Directory.Exists(dir)) {
					WinExplorer explorer = new WinExplorer(preffisso + codice);
					explorer.ShowDialog(this._sispacMainRender._mainForm.Owner);
				} else {
					MessageBox.Show("Non esistono documenti storicizzati", "Attenzione", MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				this.ReFocus();
			}
		} 
		#endregion

		/// <summary>
		/// Applies the current rendering font size to every open layout's container, keeping each
		/// container's font family. The input font then follows the last container's family.
		/// </summary>
		public override void Refresh() {
			ILayout layout;
			float sizeF = 0;
			Control container = null;
			Control initial = null;
			Font actualFont = this.GetActualRenderingFont();
			
			for(int i = 0; i < _layoutsList.Count; i++) {
				layout = (ILayout) _layoutsList[i];
				container = ((SispacXmlLayout) layout).MainContainer;
				int index;
				// GetChildIndex throws when the container is not a direct child of the main form;
				// that case is treated as index -1.
				try{
					index = this._sispacMainRender._mainForm.Controls.GetChildIndex(container);	
				}catch{
					index = -1;
				}

				sizeF = actualFont.Size;
				if(index > -1) {
					initial = this._sispacMainRender._mainForm.Controls[index];
					container.Font = new Font(container.Font.FontFamily, sizeF);
					initial.Font = new Font(container.Font.FontFamily, sizeF);

				} else {
					container.Font = new Font(container.Font.FontFamily, sizeF);
				}
			}

			if(_layoutsList.Count > 0) {
				this._objInputXmlManager.InputFont = new Font(container.Font.FontFamily, sizeF);
			}
		}

		public void ReFocus() {
			this._objInputXmlManager.InputFocus();
		}

		/// <summary>
		/// Depth-first search for pChild in a control tree, returning its parent. It returns null
		/// when the child is not found.
		/// </summary>
		protected Control ParentFinder(System.Windows.Forms.Control.ControlCollection pCollection, Control pChild) {
			
			Control parent = null;
			Control current = null;
			for (int i = 0; i < pCollection.Count; i++) {
				current = pCollection[i];
				if (current == pChild) {
					parent = current.Parent;
					break;
				}
				if (current.Controls.Count > 0) {					
					parent = ParentFinder(current.Controls, pChild);
					if (parent != null) {
						return parent;
					}
				}
			}

			return parent;
		}

		#region Gestione Menu Standard

		/// <summary>
		/// Empties the left menu labels, the text box link and the menu contents. It re-arms the
		/// first-time setup that Accept performs on the menu field.
		/// </summary>
		public void SvuotaMenu(SispacXmlLayout pLayout, Control pMenu) {
			if (this._menu != null) {
				this._menu.MenuLeftObj.RemoveRange(0, this._menu.MenuLeftObj.Count);
				this._menu.ResetTextboxObject();
				this._menu.Clear();
				SispacRender._firstTimeMenu = true;
				this._revLabel = false;
			}
		}

		/// <summary>
		/// Adds one section button named and titled pElemMenu, with an image loaded from PathImg.
		/// </summary>
		public void CaricaSezioni(SispacXmlLayout pLayout, Control pMenu, string pElemMenu, string pImage) {
			string path = SIOParameter.PathImg;
			pImage = path + "\\" + pImage;
			MyButton buttonItem = new MyButton();
			buttonItem.Name = pElemMenu;
			buttonItem.Text = pElemMenu;
			buttonItem.Border = true;
			buttonItem.Image = System.Drawing.Image.FromFile(pImage);

			buttonItem.Click += new System.EventHandler(this.buttonItem_Click);
			((SIOutlookbar) pMenu).AddButton(buttonItem);
		}

		/// <summary>
		/// Parses the left menu from '#'-terminated fields. "T" starts a section: the next field is
		/// its name, and every further field before another marker is loaded as its image. "V"
		/// starts an entry of three fields: type, description and an enabled flag ("N" disables
		/// it). For example, "T#S1#s1.png#V#01#Clienti#S#" makes section S1 with label "01 -
		/// Clienti". Each entry needs a section before it.
		/// </summary>
		public void CaricaSezioni(SispacXmlLayout pLayout, Control pMenu, byte[] pElemMenu) {
			string path = SIOParameter.PathImg;
			MyButton buttonItem = null;
			Label l = null;
			MyPanel panel = null;
			string value = string.Empty;
			string campo = string.Empty;
			string SEZIONE = "T";
			string ENTRY = "V";
			bool isSection = false;
			bool isEntry = false;
			string tipo = string.Empty;
			string descrVoce = string.Empty;
			string enabled = string.Empty;
			int count =0;

			for (int i = 0; i < pElemMenu.Length; i++) {

				value = ((char) pElemMenu[i]).ToString();

				// Each byte is taken as one character, so only single-byte text reads correctly.
				if (value.Equals(SEPARATORE)) {
					if (campo.Equals(SEZIONE)) {
						isSection = true;
						isEntry = false;
						if(buttonItem != null) {
							((SIOutlookbar) pMenu).AddButton(buttonItem);
						}
						// A section button is added to the bar only when the next section starts,
						// or after the loop for the last one.
						buttonItem = new MyButton();
						buttonItem.Border = true;
						buttonItem.Click += new System.EventHandler(this.buttonItem_Click);
						count = 0;
					} else if (campo.Equals(ENTRY)) {
						isSection = false;
						isEntry = true;
						count = 0;
					} else {
						if (isSection) {
							if (count == 0) {
								buttonItem.Name = campo;
								buttonItem.Text = campo;
								count++;
							} else {
								buttonItem.Image = System.Drawing.Image.FromFile(path + "\\" + campo);
							}
						}

						if (isEntry) {
							if (count == 0) {
								tipo = campo;
								count++;
							} else if (count == 1) {
								descrVoce = campo;
								count++;
							} else if (count == 2) {
								// The third entry field completes the label. Labels are stacked
								// under the previous one in the section panel and are as wide as
								// the menu.
								enabled = campo;
								panel = buttonItem.Panel;
								l = new System.Windows.Forms.Label();
								l.Text = tipo + " - " + descrVoce;
								l.Name = tipo;
								l.BackColor = System.Drawing.Color.Transparent;
								l.ForeColor = SIOParameter.SIOLabelHighlightForeColor;
								l.AutoSize = false;
								l.TextAlign = ContentAlignment.MiddleLeft;
								l.Width = pMenu.Width;
								l.MouseEnter += new System.EventHandler(this.lbl_MouseEnter);
								l.MouseMove += new MouseEventHandler(this.lbl_MouseMove);
								l.MouseLeave += new System.EventHandler(this.lbl_MouseLeave);
								l.Click += new System.EventHandler(this.lbl_Click);
								if(enabled.Equals("N")) {
									l.Enabled = false;
								}

								if (panel.Controls.Count != 0) {
									l.Top = panel.Controls[panel.Controls.Count - 1].Top + panel.Controls[panel.Controls.Count - 1].Height;
								}

								panel.Controls.Add(l);
								// The first enabled label of a new or empty menu starts
								// highlighted. _revLabel prevents any later label from also being
								// highlighted.
								if (this._menu == null) {
									this._menu = new SIOMenuXml();
									if (l.Enabled) {
										l.BackColor = SIOParameter.SIOLabelReverseBackColor;
										this._revLabel = true;
									}
								} else {
									if(this._menu.MenuLeftObj.Count == 0 && l.Enabled) {
										l.BackColor = SIOParameter.SIOLabelReverseBackColor;
										this._revLabel = true;
									}
								}
                        

								this._menu.MenuLeftObj.Add(l);
								if (l.Enabled && !this._revLabel) {
									l.BackColor = SIOParameter.SIOLabelReverseBackColor;
									this._menu.FindSel(l.Name);
									this._revLabel = true;
								}
							}
						}
					}
					campo = string.Empty;
				} else {
					campo += value;
				}
			}
			if(buttonItem != null) {
				((SIOutlookbar) pMenu).AddButton(buttonItem);
				// When a label was highlighted, its section button is selected through
				// _menu_ExplodeSelection, except under SoldeBexLight.
				if(this._revLabel) {
					if(!SIOParameter.SoldeBexLight) {
						this._menu_ExplodeSelection();          
					}
					this._revLabel = false;
				}
			}
		}

		/// <summary>
		/// Clicking a section moves the highlight to that section's first label. If a submenu is
		/// open, it is cleared and input ends with the Home key.
		/// </summary>
		private void buttonItem_Click(object sender, EventArgs e) {

			MyButton pButton = (MyButton) sender;
			MyPanel pPanel = pButton.Panel;
			Label l = (Label) pPanel.Controls[0];

			if (this._menu != null) {
				((Label) this._menu.MenuLeftObj[this._menu.MenuLeftPointer]).BackColor = Color.Transparent;

				if(this._menu.FindSel(l.Name)) {
					l.BackColor = SIOParameter.SIOLabelReverseBackColor;
				}
			}

			if(this._menu != null && this._menu.Main != null) {
				this._menu.Clear();
				this._objInputXmlManager.InputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor((int) Keys.Home, false, false, false);
				this._objInputXmlManager.StopInput();

			}
		}

		private void MenuXmlSectionBar_ReturnFocus() {
			this._objInputXmlManager.InputFocus();
		}
		
		/// <summary>
		/// Adds one entry label to the section named pSezione. The first label of a new or empty
		/// menu is highlighted.
		/// </summary>
		public void CaricaVociSezioni(SispacXmlLayout pLayout, Control pMenu, string pSezione, string pNumVoce, 
			string pDescrVoce, string pEnabled) {
			MyButton button = ((SIOutlookbar) pMenu).GetButton(pSezione);
			MyPanel pPanel = button.Panel;
			System.Windows.Forms.Label l = new System.Windows.Forms.Label();
			l.Text = pNumVoce + " - " + pDescrVoce;
			l.Name = pNumVoce;
			l.BackColor = System.Drawing.Color.Transparent;
			l.ForeColor = SIOParameter.SIOLabelHighlightForeColor;
			l.AutoSize = false;
			l.TextAlign = ContentAlignment.MiddleLeft;
			l.Width = pMenu.Width;
			l.MouseEnter += new System.EventHandler(this.lbl_MouseEnter);
			l.MouseMove += new MouseEventHandler(this.lbl_MouseMove);
			l.MouseLeave += new System.EventHandler(this.lbl_MouseLeave);
			l.Click += new System.EventHandler(this.lbl_Click);
			if(pEnabled.Equals("N")) {
				l.Enabled = false;
			}

			if (pPanel.Controls.Count != 0) {
				l.Top = pPanel.Controls[pPanel.Controls.Count - 1].Top + pPanel.Controls[pPanel.Controls.Count - 1].Height;
			}

			pPanel.Controls.Add(l);
			if (this._menu == null) {
				this._menu = new SIOMenuXml();
				l.BackColor = SIOParameter.SIOLabelReverseBackColor;

			} else {
				if(this._menu.MenuLeftObj.Count == 0) {
					l.BackColor = SIOParameter.SIOLabelReverseBackColor;
				}
			}
                        

			this._menu.MenuLeftObj.Add(l);
		}

		private void lbl_MouseEnter(object sender, EventArgs e) {
			((Label) sender).Cursor = Cursors.Hand;
		}

		private void lbl_MouseLeave(object sender, EventArgs e) {
			((Label) sender).Cursor = Cursors.Default;
		}

		/// <summary>
		/// Takes the item number from the label text "number - description": for "12 - Clienti",
		/// IndexOf finds 3 and "12" is kept. It stores "#12" in SIOEndCall.Messaggio, empties the
		/// input box and ends input with Enter.
		/// </summary>
		private void lbl_Click(object sender, EventArgs e) {

			if(this._menu != null && this._menu.Main != null) {
				this._menu.Clear();
			}

			string text = ((Label) sender).Text;
			
			int index = text.IndexOf("-");
			text = text.Substring(0, index-1);
			this._menu.FindSel(text);
			((TextBox) this._objInputXmlManager.GetTextBoxObject()).Text = "";
			SIOEndCall.Messaggio = Utils.StringToBA("#"+text);
			this._objInputXmlManager.InputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor((int) Keys.Enter, false, false, false);

			this._objInputXmlManager.StopInput();
		}

		/// <summary>
		/// Moves the highlight to the label under the pointer, but only when the pointer really
		/// moved.
		/// </summary>
		private void lbl_MouseMove(object sender, MouseEventArgs e) {
			if (e.X != this._mouseX || e.Y != this._mouseY) {
				if (!sender.Equals(this._menu.MenuLeftObj[this._menu.MenuLeftPointer])) {
					((Label) this._menu.MenuLeftObj[this._menu.MenuLeftPointer]).BackColor = Color.Transparent;
					this._menu.FindSel(((Label) sender).Name);
					((Label) sender).BackColor = SIOParameter.SIOLabelReverseBackColor;
				}
				this._mouseX = e.X;
				this._mouseY = e.Y;
			}
		}

		/// <summary>
		/// Status 0 builds the top level: title, submenu control and 14 fixed-width rows, each also
		/// set on Main. Any other status adds a title row followed by the 14 rows to the existing
		/// menu. Any failure is rethrown with all parameters and whether _menu was null.
		/// </summary>
		public void CaricaSottomenu(SispacXmlLayout pLayout, string pContainer, string pStatus, string pTitle, 
			string pTable) {
			Hashtable hashTable = pLayout.ControlsHashtable;
			Control control = (Control) hashTable[pContainer];

			string numScelta = string.Empty;
			string descr = string.Empty;
			string tipo = string.Empty;

			SIOMenuRow row = null;

			try {
				if(Int32.Parse(pStatus) == 0) {
					if(this._menu == null) {
						this._menu = new SIOMenuXml();
					}
					this._menu.Titolo = pTitle;
					this._menu.Initialize(control);

					for(int i = 0; i < 14; i++) {
						row = this.ExtractDataFromTable(pTable, i);
						this._menu.AddRow(row, pStatus);
						this._menu.Main.SetRow(row);
					}
				} else {
					row = new SIOMenuRow();
					row.Descr = pTitle;
					this._menu.AddRow(row, pStatus);
					for(int i = 0; i < 14; i++) {
						row = this.ExtractDataFromTable(pTable, i);
						this._menu.AddRow(row, pStatus);
					}
				}
			} catch(Exception ex) {
				throw new Exception(
					"Parametri CaricaSottomenu\n" + 
					"pContainer " + pContainer + 
					"\npStatus " + pStatus + 
					"\npTitle " + pTitle + 
					"\npTable " + pTable + 
					"\n_menu is null " + (this._menu == null), ex);
			}
		}

		/// <summary>
		/// Reads repeated '#'-terminated triples of status, title and '@' table. Each triple is
		/// applied as in the string overload, except that the rows come from
		/// ExtractDataFromVarTable and their count follows the table.
		/// </summary>
		public void CaricaSottomenu(SispacXmlLayout pLayout, string pContainer, byte[] pTable) {

			Hashtable hashTable = pLayout.ControlsHashtable;
			Control control = (Control) hashTable[pContainer];

			SIOMenuRow row = null;
			string value = string.Empty;
			string campo = string.Empty;
			int count = 0;
			string pStatus = string.Empty;
			string pTitle = string.Empty;
			string tableValue = string.Empty;

			for (int i = 0; i < pTable.Length; i++) {

				value = ((char) pTable[i]).ToString();

				if (value.Equals(SEPARATORE)) {

					if (count == 0) {
						pStatus = campo;
						count++;
					} else if (count == 1) {
						pTitle = campo;
						count++;
					} else if (count == 2) {
						tableValue = campo;
						// Eseguo la logica
	
						ArrayList rowsList = null;
						if(Int32.Parse(pStatus) == 0) {
							if(this._menu == null) {
								this._menu = new SIOMenuXml();
							}
							this._menu.Titolo = pTitle;
							this._menu.Initialize(control);

							rowsList = ExtractDataFromVarTable(tableValue);
							for (int j =0; j<rowsList.Count; j++) {
								row = (SIOMenuRow) rowsList[j];
								this._menu.AddRow(row, pStatus);
								this._menu.Main.SetRow(row);
							}
						} else {
							row = new SIOMenuRow();
							row.Descr = pTitle;
							this._menu.AddRow(row, pStatus);
							rowsList = ExtractDataFromVarTable(tableValue);
							for(int j = 0; j < rowsList.Count; j++) {
								row = (SIOMenuRow) rowsList[j];
								this._menu.AddRow(row, pStatus);
							}
						}

						count = 0;
						pStatus = string.Empty;
						pTitle = string.Empty;
						tableValue = string.Empty;

					}
					campo = string.Empty;
				} else {
					campo += value;
				}
			}
		}
		 
		/// <summary>
		/// Reads entry pIndex from a table of 75-character records: a description of 24 characters
		/// at the record start and a type character at offset 74. For pIndex 2, the description is
		/// at 150 and the type at 224, and the number text is "3 -". Fourteen rows need at least
		/// 1050 characters.
		/// </summary>
		protected SIOMenuRow ExtractDataFromTable(string pTable, int pIndex) {
			SIOMenuRow row = null;
			string numScelta = string.Empty;
			string descr = string.Empty;
			string tipo = string.Empty;

			numScelta = (pIndex + 1) + " -";
			tipo = pTable.Substring((pIndex + 1) * 74  + pIndex, 1);
			descr = pTable.Substring(75 * pIndex, 24);
			row = new SIOMenuRow();
			row.NumScelta = numScelta;
			row.Descr = descr;
			row.Tipo = tipo;
			return row;
		}

		/// <summary>
		/// Splits on '@' into alternating description and type, numbering rows from 1. For example,
		/// "Uno@A@Due@B" gives "1 -" Uno/A and "2 -" Due/B. A trailing description without a type
		/// is dropped.
		/// </summary>
		protected ArrayList ExtractDataFromVarTable(string pTable) {
			string delimiter = "@";
			string[] singleRecs; 
			ArrayList rows = new ArrayList(14);
			SIOMenuRow row = null;
			string numScelta = string.Empty;
			string descr = string.Empty;
			string tipo = string.Empty;

			int count = 0;

			numScelta =  (count + 1) + " -";

			string valore = string.Empty;
			string val = string.Empty;
			int fieldCount = 0;

			char[] split = delimiter.ToCharArray();
			singleRecs = pTable.Split(split);
			foreach (string curString in singleRecs) {
				val = curString;

				if (fieldCount == 0) {
					descr = val;
					fieldCount++;
				} else if (fieldCount == 1) {
					tipo = val;
					row = new SIOMenuRow();
					row.NumScelta = numScelta;
					row.Descr = descr;
					row.Tipo = tipo;
					rows.Add(row);
					count++;
					numScelta = (count + 1) + " -";
					fieldCount = 0;
				}
				val = string.Empty;
			}
			return rows;
		}
		

		/// <summary>
		/// Links the menu's click, right-click, arrow and explode events to handlers that end input
		/// with a matching key.
		/// </summary>
		private void Connect() {
			this._menu.ExplodeSelection += new SIOMenuXml.CommandHandler(this._menu_ExplodeSelection);
			this._menu.SelectionClick += new SIOMenuXml.CommandHandler(this._menu_SelectionClick);
			this._menu.SelectionRightClick += new SIOMenuXml.CommandHandler(this._menu_SelectionRightClick);
			this._menu.ArrowPressed += new SIOMenuXml.ArrowHandler(this._menu_ArrowPressed);
		}

		/// <summary>
		/// A right click ends input with the R_CLICK descriptor, which Accept turns into the
		/// current item.
		/// </summary>
		private void _menu_SelectionRightClick() {
			this._objInputXmlManager.InputKeyDescriptor = new SIOKeyDescriptor(R_CLICK, R_CLICK, false, false, 
				false, 0, String.Empty,String.Empty, false , 0, null);
			this._objInputXmlManager.StopInput();
			((Control) this._objInputXmlManager.GetTextBoxObject()).BringToFront();
		}

		/// <summary>
		/// An arrow key ends input with that key's descriptor; Accept maps Left to going up and
		/// Right to going down.
		/// </summary>
		private void _menu_ArrowPressed(Keys key) {
			this._objInputXmlManager.InputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor((int) key, false, false, false);
			this._objInputXmlManager.StopInput();
		}

		/// <summary>
		/// Selects the section button that owns the highlighted label, then returns focus to the
		/// input. Labels outside a MyPanel are ignored.
		/// </summary>
		private void _menu_ExplodeSelection() {
			Label curLbl = (Label) this._menu.MenuLeftObj[this._menu.MenuLeftPointer];
			try{
				SIOParameter.MenuXmlSectionBar.DeselectAll();
				MyButton button = ((MyPanel) curLbl.Parent).ParentItem;
				button.IsSelected = true;
			}catch{}
			this.MenuXmlSectionBar_ReturnFocus();
		}


		/// <summary>
		/// A menu click ends input with Enter and brings the input box to the front.
		/// </summary>
		private void _menu_SelectionClick() {
			this._objInputXmlManager.InputKeyDescriptor = SIOMainToolbar.FindKeyDescriptor((int) Keys.Enter, false, false, false);
			this._objInputXmlManager.StopInput();
			((Control) this._objInputXmlManager.GetTextBoxObject()).BringToFront();
		}

		#endregion

		public Control GetInputObject() {
			return this._objInputXmlManager.GetTextBoxObject();
		}

		public void EmptyKeyboardBuffer() {
			this._objInputXmlManager.EmptyKeyboardBuffer();
		}

		/// <summary>
		/// With ChromeLike on, draws a red frame one pixel outside the focused text box on its
		/// parent. The drawing comes from CreateGraphics, so the parent's next repaint erases it.
		/// </summary>
		public void NotifyInputFocus() {
			if (SIOParameter.ChromeLike) {
				Control control = this._objInputXmlManager.GetTextBoxObject();
				if (control != null && control.Parent != null && control is TextBox) {
					Graphics gr = control.Parent.CreateGraphics();

					gr.DrawLine(Pens.Red, new Point(control.Left - 1, control.Top - 1), new Point(control.Right, control.Top - 1));
					gr.DrawLine(Pens.Red, new Point(control.Left - 1, control.Top - 1), new Point(control.Left - 1, control.Bottom));
					gr.DrawLine(Pens.Red, new Point(control.Left - 1, control.Bottom), new Point(control.Right, control.Bottom));
					gr.DrawLine(Pens.Red, new Point(control.Right, control.Top - 1), new Point(control.Right, control.Bottom));
				}
			}
		}
        /// <summary>
        /// Paints every panel in the layout that shares pCurrentControl's parent and has TabIndex
        /// equal to pValue, which must be positive. Here TabIndex groups panels together. Any
        /// exception stops the scan silently.
        /// </summary>
        protected void CercaGruppo(int pValue, SispacXmlLayout pLayout, Control pCurrentControl, Color pBackColor) {
            try {
                Hashtable hashTable = pLayout.ControlsHashtable;
                Control current;
                foreach(DictionaryEntry objet in hashTable) {
                    current = (Control)objet.Value;
                    if(current is Panel && current.TabIndex > 0 && current.Parent.Equals(pCurrentControl.Parent)
                        && current.TabIndex == pValue) {
                        current.BackColor =  pBackColor;
                    }
                }
            } catch {}
        }

		public SispacField GetColumnField() {
			return this._objInputXmlManager.ColumnField;
		}

		public override void InputFocus() {
			this.ReFocus();
		}

		/// <summary>
		/// Only for form or ShadowPanel containers. Disabling saves and disables every other open
		/// XML layout. Enabling restores only those that were enabled and clears the list. For
		/// example, A enabled and B disabled are saved as (A, true) and (B, false); A is re-enabled
		/// later and B stays disabled.
		/// </summary>
		protected void GestXmlLayout(ILayout pLayout, bool pEnable) {
			if(((SispacXmlLayout) pLayout).MainContainer is System.Windows.Forms.Form || ((SispacXmlLayout) pLayout).MainContainer is VALLAREX.Windows.Forms.ShadowPanel) {
				if (pEnable) {
					foreach (LayoutState state in _layoutState) {
			            if (state.Enabled)
							((SispacXmlLayout) state.Layout).MainContainer.Enabled = pEnable; 
					}
					this._layoutState.Clear();
				} else {
					foreach (ILayout layout in this._layoutsList) {
						if (Utils.IsXmlLayout(((ILayoutIdentifier) layout).GetId()) 
						&& !((ILayoutIdentifier) pLayout).GetId().Equals(((ILayoutIdentifier) layout).GetId())) {
							this._layoutState.Add(new LayoutState(layout, ((SispacXmlLayout) layout).MainContainer.Enabled)); 
						    ((SispacXmlLayout) layout).MainContainer.Enabled = pEnable;
						}
					}
				}
			}
		}

		public void ClearMenu() {
			if (this._menu != null) {
				this._menu.Clear();
			}
		}
	}
}
