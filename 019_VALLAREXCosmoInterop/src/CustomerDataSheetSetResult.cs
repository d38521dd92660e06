/*
 * Gathers per-input results of a data sheet set update in an ArrayList, tagged with the update
 * action given at construction. Add appends to that list, and InputResultList exposes the same
 * instance.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Collections;

    [Serializable]
    public class CustomerDataSheetSetResult
    {
        // Fields
        private ArrayList _inputResList = new ArrayList();
	    /// <summary>
	    /// Set by the constructor and changeable through UpdateAction.
	    /// </summary>
	    private UpdateActionEnum _updateAction;

        // Methods
        public CustomerDataSheetSetResult(UpdateActionEnum updateAction)
        {
            this._updateAction = updateAction;
        }

        public void Add(CustomerDataSheetSetResultInput resInp)
        {
            // Appends with no duplicate check; ArrayList also accepts null.
            this._inputResList.Add(resInp);
        }

        // Properties
        public ArrayList InputResultList
        {
            get
            {
                // Returns the live list, so changes made through it also change this result.
                return this._inputResList;
            }
        }

        public UpdateActionEnum UpdateAction
        {
            get
            {
                return this._updateAction;
            }
            set
            {
                this._updateAction = value;
            }
        }
    }
}
