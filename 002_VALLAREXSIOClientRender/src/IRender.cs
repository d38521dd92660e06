using System.IO;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.Client.Render
{
    /// <summary>
    /// Interfaz genérica de <i>render</i>.
    /// </summary>
    /// <seealso cref="RenderFactory"/>
    public interface IRender
    {
        #region Propiedades

        /// <summary>
        /// Control gestionado por el <i>render</i>.
        /// </summary>
        ISIOControl MainForm
        {
            // The control this render draws into; callers use it to reach the form behind the
            // output.
            get;
        }

        /// <summary>
        /// Id del render
        /// </summary>
        string Identifier
        {
            // Identifies the render instance; the factory itself selects renders by layout id, not
            // by this value.
            get;
        }
        #endregion

        #region Métodos públicos

        /// <summary>
        /// Suspende el diseño de formularios hasta que se llame a
        /// <see cref="ResumeLayout"/>.
        /// </summary>
        void SuspendLayout();

        /// <summary>
        /// Reanuda el diseño de formularios suspendido con
        /// <see cref="SuspendLayout"/>.
        /// </summary>
        void ResumeLayout();

        /// <summary>
        /// Cierra el <i>render</i>.
        /// </summary>
        /// <param name="pLayout">Descripción del formato de salida.</param>
        void Close(ILayout pLayout);

        /// <summary>
        /// Método invocado para avisar al generador de salidas que
        /// se va a empezar a escribir.
        /// </summary>
        void Start();

        /// <summary>
        /// Método invocado para avisar al generador de salidas que
        /// se ha acabado de escribir.
        /// </summary>
        void End();

        /// <summary>
        /// Visualiza, si es preciso, la salida.
        /// </summary>
        /// <param name="pLayout">Descripción del formato de entrada.</param>
        void Show(ILayout pLayout);

        /// <summary>
        /// Escribe el campo <paramref name="pField"/>.
        /// </summary>
        /// <param name="pField">Campo a escribir.</param>
        void Write(IField pField);

        /// <summary>
        /// Lee de la interfaz gráfica de <i>Sispac </i> el valor de los campos de vídeo.
        /// </summary>
        /// <returns>Valores de los campos de vídeo.</returns>
        Stream ReadVideo();

        /// <summary>
        /// Escribe un campo de vídeo del <i>render</i>.
        /// </summary>
        /// <param name="pVideo">Valores de los campos de vídeo.</param>
        void WriteVideo(Stream pVideo);

        /// <summary>
        /// Escribe el campo <paramref name="pField"/> al <i>render</i>.
        /// </summary>
        /// <param name="pLayout">Descripción del formato de salida.</param>
        /// <param name="pField">Campo a imprimir.</param>
        /// <param name="pValue">Código a imprimir.</param>
        void PrintField(ILayout pLayout, IField pField, byte[] pValue);

        /// <summary>
        /// Pone el foco en el primer campo del render
        /// </summary>
        void InputFocus();

        #endregion
    }
}
