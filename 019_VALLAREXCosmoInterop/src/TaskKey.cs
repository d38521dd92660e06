/*
 * Identifies a task by practice, activity and task ids plus a practice year and number string, and
 * holds plain values with no equality or checking logic.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
  [Serializable()]
  public class TaskKey
  {
    private int _praticaId;
    private int _attivitaId;
    private int _lavoroId;
    private string _annonr;

    public int PraticaId
    {
      get { return this._praticaId; }
      set { this._praticaId = value; }
    }

    public int AttivitaId
    {
      get { return this._attivitaId; }
      set { this._attivitaId = value; }
    }

    public int LavoroId
    {
      get { return this._lavoroId; }
      set { this._lavoroId = value; }
    }

    public string AnnoNr
    {
      get { return this._annonr; }
      set { this._annonr = value; }
    }
  }
}
