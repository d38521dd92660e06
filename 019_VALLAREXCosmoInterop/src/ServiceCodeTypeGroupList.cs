/*
 * The typed indexer casts each element to TipoPrestazioneList, so storing any other type makes the
 * getter throw InvalidCastException.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
    [Serializable]
    public class ServiceCodeTypeGroupList : ArrayList
    {
        public new TipoPrestazioneList this[int index]
        {
            get
            {
                return (TipoPrestazioneList)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

    }
}
