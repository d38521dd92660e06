/*
 * Reads the command line and keeps the input path, the output path and the optional PDF type, demo
 * and Chinese flags in static fields, then opens the main window.
 */
using System;
using System.Windows.Forms;

namespace Generapdf
{
    static class Program
    {
        const int MIN_NUMBER_OF_ARGUMENTS = 2;

        public static string _PathFileInput;
        public static string _PathFileOutput;
        public static string _TipoPDF = "C";
        public static string _Demo = "N";
        public static string _Cinese= "N";


        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            // The input and output paths are required; with fewer arguments a usage message is
            // shown and the program exits.
            if (args.Length < MIN_NUMBER_OF_ARGUMENTS)
            {
                System.Windows.Forms.MessageBox.Show("Errore numero di parametri \n es: generapdf pathfileinput pathfileoutput");
                return;
            }

            _PathFileInput = args[0];
            _PathFileOutput = args[1];

            // Arguments three to five override the defaults C, N and N in that order, and a
            // missing argument keeps its default.
            if (args.Length >= 3)
            {
                _TipoPDF = args[2];
            }

            if (args.Length >= 4)
            {
                _Demo = args[3];
            }

            if (args.Length >= 5)
            {
                _Cinese = args[4];
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new FrmMain());

        }
    }
}
