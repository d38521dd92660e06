using System;
using System.Collections.Generic;

namespace VALLAREX.Cosmo.Interop
{
    // Data objects named by IStudioServices and declared nowhere else. The studio server that
    // fills them is not part of the suite, so they carry only the members the suite's own code
    // reads.

    #region Scaglione-RigoScaglione

    [Serializable]
    public class Scaglione
    {
    }

    [Serializable]
    public class ScaglioniQry
    {
    }

    [Serializable]
    public class RigoScaglione
    {
    }

    [Serializable]
    public class RigoScaglioneQry
    {
    }

    [Serializable]
    public class RigoPersonalizzazioneScaglioneOperatore
    {
    }

    [Serializable]
    public class RigoPersonalizzazioneScaglioneOperatoreQry
    {
    }

    [Serializable]
    public class RigoPersonalizzazioneScaglioneCliente
    {
    }

    [Serializable]
    public class RigoPersonalizzazioneScaglioneClienteQry
    {
    }

    #endregion

    [Serializable]
    public class HPItemObject
    {
    }

    [Serializable]
    public class HPItemObjectQry
    {
    }

    [Serializable]
    public class CustomerStudioQry
    {
    }

    [Serializable]
    public class StructureCloseParams
    {
    }

    /// <summary>
    /// Customer of each practice, as PracticeXCustomerGet returns it; read by
    /// ManagePracticeXCustomer.CustomerGet.
    /// </summary>
    [Serializable]
    public class PracticeXCustomer
    {
        private Dictionary<int, string> _customerPractice = new Dictionary<int, string>();

        public ICollection<int> CustomerPracticeKeys
        {
            get { return _customerPractice.Keys; }
        }

        public string CustomerPracticeGet(int practiceId)
        {
            return _customerPractice[practiceId];
        }
    }
}
