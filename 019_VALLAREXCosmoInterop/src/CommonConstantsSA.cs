/*
 * Subject type codes, all single letters except the three-letter NOP, plus an enum of the
 * behaviors a subject type can map to. undefined is the first member of that enum, so it is the
 * value of any default-initialized field.
 */
namespace VALLAREX.Cosmo.Interop
{
  public static class CommonConstantsSA
  {
    public const string SUBJECTTYPE_HOLDERPROFESSIONAL = "D";
    public const string SUBJECTTYPE_PHYSPESR = "P";
    public const string SUBJECTTYPE_ESTERO = "E";
    public const string SUBJECTTYPE_COLLABORATORE = "C";
    public const string SUBJECTTYPE_ASSOCIAZIONE = "A";
    public const string SUBJECTTYPE_SOCIETA = "S";
    public const string SUBJECTTYPE_PRIVATO = "R";
    public const string SUBJECTTYPE_NOTPHYSPESR = "NOP";

    public enum SubjectTypeBehaviorEnum
    {
      undefined
      , physicalPerson
      , privato
      , societa
      , estero
      , associazione
      , dittaIndividuale
      , collaboratore
    }
  }
}
