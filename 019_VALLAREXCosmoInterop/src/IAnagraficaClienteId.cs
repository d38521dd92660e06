/*
 * Two small identity contracts: a placeholder with a numeric Id and, extending it, a combined
 * subject type and code string.
 */
namespace VALLAREX.Cosmo.Interop
{
  public interface IAnagraficaClienteId: IAnagraficaClientePlaceHolder
  {
    string SubjectTypeAndCode {get; set;}
  }

  public interface IAnagraficaClientePlaceHolder
  {
    int Id { get; set; }
  }
}
