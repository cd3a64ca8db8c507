/*
 * Finds a scene object by name and sends it a named method call with one string argument, then
 * ends the task with success or failure. Both names must be non-empty; an object that cannot be
 * found is logged and ends in failure.
 */
using UnityEngine;

namespace ParadoxNotion.Design
{
	[Category("✫ Blackboard")]
	[Description("Load a blackboard float variable")]
	public class CallMethod : ActionTask {
		public BBString objectName = new BBString() { blackboardOnly = false };
		public BBString objectMethod = new BBString () { blackboardOnly = false };
		public BBString methodParameter = new BBString () { blackboardOnly = false };

		protected override string info
		{
			get { return "call " + objectName.value + "." + objectMethod.value + ":" + methodParameter.value; }
		}

		protected override void OnExecute() {
			// Only the method name is trimmed before the empty check, so an object name made only
			// of spaces passes here and reaches the lookup.
			if (!objectName.value.Equals(string.Empty) && !objectMethod.value.Trim().Equals(string.Empty))
            {
				GameObject go = GameObject.Find (objectName.value);
				if (go != null) {
					// SendMessage calls the method on every MonoBehaviour of that object.
					go.SendMessage(objectMethod.value, methodParameter.value);
					EndAction(true);
				} else {
					Debug.LogError(objectName.value + " not found");
					EndAction(false);
				}
            }
			else
            {
				Debug.LogError("Method error");
				EndAction(false);
			}
		}
	}
}
