/*
 * Requests closing or reopening a set of tasks, with an optional closing date kept in a
 * NullableDatetime wrapper; the caller fills the task list.
 */
using System;
using System.Collections;

using VALLAREX.Utils;

namespace VALLAREX.Cosmo.Interop
{
  [Serializable()]
  public class TaskStatusUpdate
  {
    private NullableDatetime _datachiusura = new NullableDatetime();
    /// <summary>
    /// Until set, Action is closetask, because it is the enum's first value, 0.
    /// </summary>
    private TaskStatusUpdate.ActionEnum _action;
    private ArrayList _taskList = new ArrayList();

    public ActionEnum Action
    {
      get { return this._action; }
      set { this._action = value; }
    }

    public DateTime? DataChiusura
    {
      get { return this._datachiusura.Get(); }
      set { this._datachiusura.Set(value); }
    }

    public ArrayList TaskList
    {
      // The list exists from construction and cannot be replaced, only filled.
      get { return this._taskList; }
    }

    public enum ActionEnum
    {
      closetask,
      reopentask
    }
  }
}
