/*
 * Non-nullable decimal mapper that also records where its value came from and exposes a settable
 * handler for changes of that source.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
  public interface IDecimalAmountMapper:IDecimalNOTNullableNumberMapper
  {
    CalcValueSourceEnum ValueSource { get; set; }

    // il valore e/o la visualizzazione in caso di readonly cambiano in funzione di essendo esse esattamente come il corrsrispondente attributo
    // in un controllo grafico come standard .NET. Possono essere agganciati gli eventi dai consumer degli oggetti
    EventHandler ValueSourceChanged { get; set; }

  }
}
