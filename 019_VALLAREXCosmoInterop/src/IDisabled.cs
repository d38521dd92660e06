using System;

namespace VALLAREX.Cosmo.Interop
{
    /// <summary>
    /// Interfaccia che deve essere supportata dalle Bipart che possono essere disabilitate
    /// </summary>
    public interface IDisabled
    {
        /// <summary>
        /// Indica se la Bipart è disabilitata
        /// </summary>
        bool Disabled { get; set; }

        /// <summary>
        /// Data da cui è disabilitata la Bipart
        /// </summary>
        Nullable<DateTime> DisabledDate { get; set; }
    }
}
