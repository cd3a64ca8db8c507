// Stand-in of NodeCanvas (ParadoxNotion): ActionTask, an action that a behaviour graph runs.
namespace ParadoxNotion
{
	public enum Status
	{
		Failure,
		Success,
		Running,
	}

	public abstract class ActionTask
	{
		public Status status { get; private set; }

		/// <summary>
		/// What the task does, as the graph editor lists it.
		/// </summary>
		protected virtual string info
		{
			get { return GetType().Name; }
		}

		/// <summary>
		/// Runs the task as its graph node does: OnExecute once; the task is Running until it calls EndAction.
		/// </summary>
		public Status Execute()
		{
			status = Status.Running;
			OnExecute();
			return status;
		}

		protected virtual void OnExecute()
		{
		}

		protected void EndAction(bool success)
		{
			status = success ? Status.Success : Status.Failure;
		}
	}
}
