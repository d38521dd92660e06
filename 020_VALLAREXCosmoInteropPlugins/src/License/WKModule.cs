/*
 * Serializable record of nine public fields; QuantitaField and LivelloField hold integers and the
 * other seven hold strings.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop.Plugins.License
{
    [Serializable()]
    public class WKModule
    {
        public string ModuloField;
        public string DescrizioneField;
        public string ModuloquantitaField;
        public string ArgomentoquantitativoField;
        public int QuantitaField;
        public string DataattivazioneField;
        public string DatadisattivazioneField;
        public string SistemainformativoField;
        public int LivelloField;
    }
}
