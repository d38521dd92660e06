/*
 * Holds a single test-environment flag, AmbienteTest, which is false until set through its plain
 * get/set property.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Web.Services.Protocols;

namespace WSConsole
{
    class EnvironmentType
    {
        private bool _AmbienteTest = false;
        public bool AmbienteTest
        {
            get
            {
                return _AmbienteTest;
            }
            set
            {
                _AmbienteTest = value;
            }
        }

    }
}
