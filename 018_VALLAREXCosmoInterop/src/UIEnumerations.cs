using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Place of report
    /// </summary>
    public enum ReportPlace
    {
        /// <summary>
        /// HomePage
        /// </summary>
        HomePage,
        /// <summary>
        /// Direzionali
        /// </summary>
        Direzionali,
        /// <summary>
        /// Personalizzati
        /// </summary>
        Personalizzati,
    }

    /// <summary>
    /// Report Scope
    /// </summary>
    [Flags]
    public enum ReportScope
    {
        /// <summary>
        /// None
        /// </summary>
        none = 0,
        /// <summary>
        /// Builtin
        /// </summary>
        builtin = 1,
        /// <summary>
        /// Shared
        /// </summary>
        shared = 2,
        /// <summary>
        /// Studio
        /// </summary>
        studio = 4,
        /// <summary>
        /// Operatore
        /// </summary>
        operatore = 8,
        /// <summary>
        /// All
        /// </summary>
        All = 15
    }

    /// <summary>
    /// Tipi di documento
    /// </summary>
    [Flags]
    public enum ScopeType
    {
        /// <summary>
        /// report
        /// </summary>
        report =0,
        /// <summary>
        /// grafici
        /// </summary>
        grafici =1
    }
}
