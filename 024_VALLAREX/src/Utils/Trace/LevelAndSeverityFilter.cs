using System;
using System.Diagnostics;

namespace VALLAREX.Utils.Trace
{
  /// <summary>
  /// Permette di filtrare i messaggi da tracciare
  /// </summary>
  internal class LevelAndSeverityFilter : TraceFilter
  {
    private int m_severityLevel;
    private SourceLevels m_level;

    /// <summary>
    /// The text is expected as "Level,Number", for example "Warning,3". The level must be a
    /// SourceLevels name, and a missing comma or a non-number makes the parse throw.
    /// </summary>
    public LevelAndSeverityFilter(string levelAndSeverity)
    {
      //leggo i due parametri divisi dalla virgola
      string[] levelAndSeverityArray = levelAndSeverity.Split(new[] {','});

      m_level = (SourceLevels) Enum.Parse(typeof(SourceLevels), levelAndSeverityArray[0]);
      m_severityLevel = Int32.Parse(levelAndSeverityArray[1]);
    }

    /// <summary>
    /// An event is traced when its type shares at least one bit with the configured SourceLevels.
    /// The severity number parsed in the constructor plays no part here.
    /// </summary>
    public override bool ShouldTrace(TraceEventCache cache, String source, TraceEventType eventType, int id,
                                     String formatOrMessage, object[] args, object data1, object[] data)
    {
      
      //la logica che ho impilementato qua dentro è:
      //devo trsciare se il TraceEventType (source - in corso di esecuzione) e m_level hanno un bit comune a 1
      //sarà true SE EventType AND M_LEVEL sono entrambi != 0

      //NB. questa logica posso implementarla grazie al fatto che i valori di SourceLevels sono delle potenze del 2 

      bool traceIt = ((int)eventType & (int)m_level) != 0;
      return traceIt;
    }
  }
}
