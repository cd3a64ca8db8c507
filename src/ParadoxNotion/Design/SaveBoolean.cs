/*
 * Stores the blackboard bool valueA under the key in valueB through CEncryptTool.SetObject, which
 * LoadBoolean reads back with the same key.
 */
using UnityEngine;
using ParadoxNotion;

namespace ParadoxNotion.Design
{
	[Description("Load a blackboard float variable")]
	[Category("✫ Blackboard")]
	public class SaveBoolean : ActionTask {
		public BBBool valueA = new BBBool() { blackboardOnly = true };
		public BBString valueB = new BBString () { blackboardOnly = false };

		protected override string info
		{
			get { return "Save " + valueA.dataName + " to " + valueB.value;}
		}

		protected override void OnExecute() {
			// A null or empty key skips the write, but the task still ends in success.
			if (valueB.value != null && !valueB.value.ToString().Equals(string.Empty))
            {
				// The third argument is true here, as in the Load tasks' calls.
				CEncryptTool.SetObject(valueB.value, valueA.value, true);
			}
			EndAction(true);
		}
	}
}
