namespace VALLAREX.Conversions {
    partial class frmMain {
        private System.ComponentModel.Container components;
    }
}
