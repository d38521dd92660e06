/*
 * Requests that a set of tasks be marked or unmarked, according to Action; the task list is filled
 * by the caller.
 */
using System;
using System.Collections;

namespace VALLAREX.Cosmo.Interop
{
  [Serializable()]
  public class TaskRelevantUpdate
  {
    /// <summary>
    /// Until Action is set, the request is a reset.
    /// </summary>
    private TaskRelevantUpdate.ActionEnum _action = ActionEnum.resetnotrelevant;
    private ArrayList _taskList = new ArrayList();

    public ActionEnum Action
    {
      get { return this._action; }
      set { this._action = value; }
    }

    /// <summary>
    /// The list exists from construction and cannot be replaced, only filled.
    /// </summary>
    public ArrayList TaskList
    {
      get { return this._taskList; }
    }

    public enum ActionEnum
    {
      setnorrelevant,
      resetnotrelevant
    }
  }
}
