/*
 * Holds the settings for one update run: its source, a timestamp and four flags. The constructor
 * derives all four flags from pOptimized, so an optimized run sets UseBag and skips the three
 * operator-data queries, and a non-optimized run does the reverse. UpdateTimeTestParams only
 * passes its arguments through.
 */
using System;


namespace VALLAREX.Cosmo.Interop
{
  /// <summary>
  /// Parametri per la chiamata per cui avviene l'aggiornamento.
  /// </summary>
      [Serializable]
    public class UpdateTimeReadParams
    {

      #region ValoriECostruttori

      /// <summary>
      /// Imposta la sorgente dell'aggiornamento
      /// </summary>
      /// <param name="source">sorgente</param>
      public UpdateTimeReadParams(UpdateTimeReadParams.SourceEnum source, bool pOptimized)
      {
          // Field initializers run before the constructor body, so the values set here always
          // replace the initial values of _timestamp and the three query flags.
          _timestamp = System.DateTime.Now;
          _source = source;
          QryMovGetOperatorData = !pOptimized;
          QryDraftGetOperatorData = !pOptimized;
          QryStrutturaOperatorData = !pOptimized;
          UseBag = pOptimized;
      }
      #endregion

      #region Nested class

      public enum SourceEnum { undefined, movement, billing, test, trasfmov, practice, activity, check, recalc }

      #endregion

      #region Public Properties

      private SourceEnum _source;
      public SourceEnum Source { get { return _source; } }
      public bool UseBag;



      public bool QryMovGetOperatorData = true;
      public bool QryDraftGetOperatorData = true;
      public bool QryStrutturaOperatorData = true;
      private DateTime _timestamp = System.DateTime.Now;
      public DateTime Timestamp
      {
          get { return _timestamp; }
          set { _timestamp = value; }
      }
      #endregion Public Properties
    }

    /// <summary>
    /// Parametri per la Update test.
    /// </summary>
    [Serializable]
    public class UpdateTimeTestParams : UpdateTimeReadParams
    {
        /// <summary>
        /// Adds no members, so it behaves exactly like its base and differs only in type.
        /// </summary>
        public UpdateTimeTestParams(UpdateTimeReadParams.SourceEnum source, bool pOptimized)
            : base(source, pOptimized)
        { }

    }

}
