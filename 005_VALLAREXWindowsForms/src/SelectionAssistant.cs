/*
 * A drop-down list helper. SelectionAssistant owns a borderless ListForm that holds one ListBox,
 * and it exposes that list's items, selection and data binding as its own properties. When
 * selected, it shows the form beside itself on screen. ListForm reports double-clicks and its own
 * selection as ItemSelected, and forwards key presses and key downs from the list.
 * SelectionAssistant hides the form when an item is picked or the form deactivates, then re-raises
 * those events to its own subscribers.
 */
namespace VALLAREX.Windows.Forms {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	
	public class SelectionAssistant : Assistant {
		/// <summary>
		/// Created once in the constructor and reused; every list property below reads or writes
		/// its _list directly.
		/// </summary>
		private ListForm _dropDownListForm;
		private object _item;
		private object _value;

		public Font DropDownListFont {
			get {
				return _dropDownListForm.Font;
			}
		}

		public new event EventHandler ItemSelected;
		public event KeyPressEventHandler SendKeyPress;
		public event KeyEventHandler SendKeyDown;

		public SelectionAssistant() 
			: base() {

			_dropDownListForm = new ListForm();
			_dropDownListForm.StartPosition = FormStartPosition.Manual;
			// Losing activation closes the drop-down, so clicking elsewhere dismisses it without a
			// pick.
			_dropDownListForm.Deactivated += new EventHandler(OnDeactivated);
			_dropDownListForm.ItemSelected += new EventHandler(OnItemSelected);
			_dropDownListForm.SendKeyPress += new KeyPressEventHandler(OnKeyPress);
			_dropDownListForm.SendKeyDown += new KeyEventHandler(OnKeyDown);
		}

		public Size FormSize {
			get {
				return _dropDownListForm.Size;
			}
			set {
				_dropDownListForm.Size = value;
			}
		}

		public int FormWidth {
			get {
				return _dropDownListForm.Width;
			}
			set {
				_dropDownListForm.Width = value;
				// Left is computed from the width in Locate, so the form is repositioned as soon
				// as the width changes.
				Locate();
			}
		}

		public int FormHeight {
			get {
				return _dropDownListForm.Height;
			}
			set {
				_dropDownListForm.Height = value;
			}
		}

        public System.Collections.IList Items
        {
            get
            {
                return _dropDownListForm._list.Items;
            }
        }
        
		public object SelectedItem {
			get {
				return _dropDownListForm._list.SelectedItem;
			}
			set {
				_dropDownListForm._list.SelectedItem = value;
			}
		}

		public object SelectedValue {
			get {
				return _dropDownListForm._list.SelectedValue;
			}
			set {
				_dropDownListForm._list.SelectedValue = value;
			}
		}

		public int SelectedIndex {
			get {
				return _dropDownListForm._list.SelectedIndex;
			}
			set {
				_dropDownListForm._list.SelectedIndex = value;
			}
		}

		public object DataSource {
			get {
				return _dropDownListForm._list.DataSource;
			}
			set {
				_dropDownListForm._list.DataSource = value;
			}
		}

		public string DisplayMember {
			get {
				return _dropDownListForm._list.DisplayMember;
			}
			set {
				_dropDownListForm._list.DisplayMember = value;
			}
		}

		public string ValueMember {
			get {
				return _dropDownListForm._list.ValueMember;
			}
			set {
				_dropDownListForm._list.ValueMember = value;
			}
		}

		public bool Sorted {
			get {
				return _dropDownListForm._list.Sorted;
			}
			set {
				_dropDownListForm._list.Sorted = value;
			}
		}

		/// <summary>
		/// Locate runs before the form is made visible, so it opens at the control's current screen
		/// position.
		/// </summary>
		protected override void OnSelected(bool pSelected) {
			if (pSelected) {
				Locate();
			}

			_dropDownListForm.Visible = pSelected;
		}

		public bool DropDownVisible {
			get {
				return _dropDownListForm.Visible;
			}
			set {
				Locate();
				_dropDownListForm.Visible = value;
			}
		}

		/// <summary>
		/// Also clears the inherited _selected flag, so the assistant's selected state matches the
		/// hidden list.
		/// </summary>
		private void OnDeactivated(object pSender, EventArgs pArgs) {
			_dropDownListForm.Visible = false;
			_selected = false;
		}

		/// <summary>
		/// Places the form in screen coordinates relative to this control. Horizontally, if control
		/// right minus form width is not negative, a visible control gets the form right-aligned to
		/// its right edge and a hidden one gets it just left of its left edge; otherwise the form
		/// starts at the control's left edge. Vertically it goes below the control unless that
		/// passes the primary screen's working-area bottom, and then above. Example: Left 300,
		/// Right 320, Bottom 500 and width 100 give Left 220 and, if 600 fits, Top 500.
		/// </summary>
		internal void Locate() {
			if (_dropDownListForm != null) {
				Rectangle lRect = this.RectangleToScreen(ClientRectangle);

				if (lRect.Right - _dropDownListForm.Width >= 0) {
					if (Visible == true) {
						_dropDownListForm.Left = lRect.Right - _dropDownListForm.Width;
					}
					else {
						_dropDownListForm.Left = lRect.Right - lRect.Width - _dropDownListForm.Width;
					}
				}
				else {
					_dropDownListForm.Left = lRect.Left;
				}

				if (lRect.Bottom + _dropDownListForm.Height <= Screen.PrimaryScreen.WorkingArea.Bottom) {
					_dropDownListForm.Top = lRect.Bottom;
				}
				else {
					_dropDownListForm.Top = lRect.Top - _dropDownListForm.Height;
				}
			}
		}

		private void OnItemSelected(object sender, EventArgs e) {
			// The pick is copied into _value and _item before the form hides, then subscribers are
			// told.
			_value = _dropDownListForm._list.SelectedValue;
			_item = _dropDownListForm._list.SelectedItem;
			_dropDownListForm.Visible = false;

			if (ItemSelected != null) {
				ItemSelected(this, new EventArgs());
			}
		}

		private void OnKeyPress(object pSender, KeyPressEventArgs pArgs) {
			// This control handles the key itself first, then passes it on with the list as
			// sender.
			base.OnKeyPress(pArgs);

			if (SendKeyPress != null) {
				SendKeyPress(pSender, pArgs);
			}
		}

		private void OnKeyDown(object pSender, KeyEventArgs pArgs) {
			base.OnKeyDown(pArgs);

			if (SendKeyDown != null) {
				SendKeyDown(pSender, pArgs);
			}
		}
	}


	/// <summary>
	/// A pop-up around one ListBox; ResizeForm keeps the form 2 pixels larger than the list in each
	/// dimension.
	/// </summary>
	internal class ListForm : AssistantForm {
		internal ListBox _list;

		public new event EventHandler ItemSelected;
		public event KeyPressEventHandler SendKeyPress;
		public event KeyEventHandler SendKeyDown;

		public ListForm() 
			: base() {

			_list = new ListBox();
			_list.BorderStyle = BorderStyle.None;
			// The 1-pixel offset leaves room for the border drawn in OnPaint.
			_list.Location = new Point(1, 1);
			_list.Size = new Size(100, 100);
			_list.MultiColumn = false;
			_list.KeyPress += new KeyPressEventHandler(OnKeyPress);
			_list.KeyDown += new KeyEventHandler(OnKeyDown);
			_list.DoubleClick += new EventHandler(OnDoubleClick);
			this.Controls.Add(_list);
		}

		/// <summary>
		/// Width, Height and Size hide the form's own members and mean the list's size; setting one
		/// resizes the form to fit.
		/// </summary>
		public new int Width {
			set {
				_list.Width = value;
				ResizeForm();
			}
			get {
				return _list.Width;
			}
		}

		public new int Height {
			set {
				_list.Height = value;
				ResizeForm();
			}
			get {
				return _list.Height;
			}
		}

		public new Size Size {
			set {
				_list.Size = value;
				ResizeForm();
			}
			get {
				return _list.Size;
			}
		}

		protected override void OnKeyPress(object pSender, KeyPressEventArgs pArgs) {
			base.OnKeyPress(pSender, pArgs);

			if (SendKeyPress != null) {
				SendKeyPress(pSender, pArgs);
			}
		}

		protected new void OnKeyDown(object pSender, KeyEventArgs e) {
			base.OnKeyDown(e);

			if (SendKeyDown != null) {
				SendKeyDown(pSender, e);
			}
		}
		
		/// <summary>
		/// Resizing before the base layout keeps the form tied to the list's current size.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs pArgs) {
			ResizeForm();
			base.OnLayout(pArgs);
		}

		private void ResizeForm() {
			base.Size = new Size(_list.Width + 2, _list.Height + 2);
		}

		protected override void OnSelected(object pSender, EventArgs pArgs) {
			// Treats selection like a double-click, so ItemSelected is raised with null event
			// args.
			OnDoubleClick(pSender, null);
		}

		protected override void OnPaint(PaintEventArgs pArgs) {
			Rectangle lClientRectangle = new Rectangle(0, 0, 
				this.ClientRectangle.Width, this.ClientRectangle.Height);
			Pen lPaintPen = new Pen(Color.Black);

			try {
				// DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the
				// right and bottom edges inside the client area.
				lClientRectangle.Width -= 1;
				lClientRectangle.Height -= 1;
				pArgs.Graphics.DrawRectangle(lPaintPen, lClientRectangle);
			}
			finally {
				lPaintPen.Dispose();
			}
		}

		private void OnDoubleClick(object pSender, EventArgs pArgs) {
			if (ItemSelected != null) {
				ItemSelected(this, pArgs);
			}
		}
	}
}
