/*
 * Flags outcomes combine bitwise, e.g. HashMismatch plus DateMismatch gives 0x0C; OK means none.
 */
using System;

namespace VALLAREX.Utils
{
  [Flags]
  public enum CompareOutcome
  {
    OK = 0,
    TargetDoesNotExists = 0x01,
    MultipleMatch = 0x02,
    HashMismatch = 0x04,
    DateMismatch = 0x08,
    VersionMismatch = 0x10,
    ErrorParsingManifestEntry = 0x20
  }
       
}
