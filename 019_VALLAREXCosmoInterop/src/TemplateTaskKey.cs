/*
 * Identifies a task within a template by template, activity and task ids. It also carries two
 * subject references as strings, one for the customer and one named by the IISubjectTypeAndCode
 * property. It stores values only: there is no equality, parsing or validation, so any pairing of
 * type and code inside those strings is left to the code that builds and reads them.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
  [Serializable()]
  public class TemplateTaskKey
  {
    private int _templateId;
    private int _activityId;
    private int _taskId;
    private string _customerSubjectTypeAndCode;
    private string _iiSubjectTypeAndCode;

    public int TemplateId
    {
      get { return this._templateId; }
      set { this._templateId = value; }
    }

    public int ActivityId
    {
      get { return this._activityId; }
      set { this._activityId = value; }
    }
    public int TaskId
    {
      get { return this._taskId; }
      set { this._taskId = value; }
    }

    public string CustomerSubjectTypeAndCode
    {
      get { return this._customerSubjectTypeAndCode; }
      set { this._customerSubjectTypeAndCode = value; }
    }
    public string IISubjectTypeAndCode
    {
      get { return this._iiSubjectTypeAndCode; }
      set { this._iiSubjectTypeAndCode = value; }
    }
  }
}
