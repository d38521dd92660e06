/*
 * Records in a flags value whether a master-data subject is used as an invoice issuer, a customer
 * or both, with generic and role-specific accessors over the same bits.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class MasterDataExUsage : MasterDataEx
    {
        private IstancedAsEnum _instancedAs;
        /// <summary>
        /// Indicatore di controllo
        /// </summary>
        public IstancedAsEnum InstancedAs
        {
            set { _instancedAs = value; }
            get { return _instancedAs; }
        }

        /// <summary>
        /// Bit flags: invoiceissuer and customer combine to 3, and none (0) is the value the field
        /// starts with.
        /// </summary>
        [FlagsAttribute]
        public enum IstancedAsEnum
        {
            none = 0,
            invoiceissuer = 1,
            customer = 2
        }

        /// <summary>
        /// Sets or clears only pItem's bits and leaves the others alone; for example, from
        /// invoiceissuer (1), setting customer gives 3, and then clearing invoiceissuer gives 2.
        /// </summary>
        public void SetInstancedAs(IstancedAsEnum pItem, bool pValue)
        {
            if (pValue)
            {
                _instancedAs |= pItem;
            }
            else
            {
                _instancedAs &= ~pItem;
            }
        }

        public bool GetInstancedAs(IstancedAsEnum pItem)
        {
            // True only when all of pItem's bits are set, so passing none always returns true and
            // a combined 3 needs both roles.
            return (_instancedAs & pItem) == pItem;
        }

        /// <summary>
        /// Same bit operations as SetInstancedAs and GetInstancedAs, fixed to customer;
        /// IsInvoiceIssuer below does the same for invoiceissuer.
        /// </summary>
        public bool IsCustomer
        {
            set
            {
                if (value)
                {
                    _instancedAs |= IstancedAsEnum.customer;
                }
                else
                {
                    _instancedAs &= ~IstancedAsEnum.customer;
                }
            }
            get
            {
                return (_instancedAs & IstancedAsEnum.customer) == IstancedAsEnum.customer;
            }
        }
        public bool IsInvoiceIssuer
        {
            set
            {
                if (value)
                {
                    _instancedAs |= IstancedAsEnum.invoiceissuer;
                }
                else
                {
                    _instancedAs &= ~IstancedAsEnum.invoiceissuer;
                }
            }
            get
            {
                return (_instancedAs & IstancedAsEnum.invoiceissuer) == IstancedAsEnum.invoiceissuer;
            }
        }
    }
}
