/*
 * One named report table with its DataSet. It is IDisposable, so the owner should dispose it once
 * the data is no longer needed.
 */
using System;
using System.Data;

namespace VALLAREX.Cosmo.Interop
{
  public interface IBillingReportResultItem : IDisposable
  {
    string Name { get; }

    string Description { get; }

    DataSet Data { get; }

    int ResultCode { get; }
  }
}
