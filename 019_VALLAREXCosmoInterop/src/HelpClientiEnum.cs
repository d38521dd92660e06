/*
 * Lists customer help categories with explicit values from 0 to 19, so each name keeps a fixed
 * number.
 */
namespace VALLAREX.Cosmo.Interop
{
  public enum HelpClientiEnum
  {
    abi=0,
    cab=1,
    tipopagamento=2,
    categoria=3,
    localita=4,
    statoestero=5,
    titolo=6,
    tiposoggetto=7,
    indirizzo=8,
    naturagiuridica=9,
    frazione=10,
    cittadinanza=11,
    tariffa=12,
    listino=13,
    aliquota=14,
    tipoindirizzo=15,
    recapitotel=16,
    telefonocontatti=17,
    livellosconto=18,
    livelloprezzo=19,
    /// <summary>
    /// Undefined sits last, at 20.
    /// </summary>
    undefined=20
  }
}
