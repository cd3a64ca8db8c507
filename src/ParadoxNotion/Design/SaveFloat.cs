/*
 * Stores the blackboard float valueA under the key in valueB through CEncryptTool.SetObject, which
 * LoadFloat reads back with the same key.
 */
using UnityEngine;
using ParadoxNotion;

namespace ParadoxNotion.Design
{
	[Category("✫ Blackboard")]
	[Description("Load a blackboard float variable")]
	public class SaveFloat : ActionTask {
		public BBFloat valueA = new BBFloat() { blackboardOnly = true };
		public BBString valueB = new BBString () { blackboardOnly = false };

		protected override string info
		{
			get { return "Save " + valueA.dataName + " to " + valueB.value;}
		}

		protected override void OnExecute() {
			// A null or empty key skips the write, but the task still ends in success.
			if (valueB.value != null && !valueB.value.ToString().Equals(string.Empty))
            {
                string tmp = CEncryptTool.EncodeObject(valueA.value);
				// The third argument is true, matching the flag LoadFloat passes to GetFloat.
				CEncryptTool.SetObject(valueB.value, valueA.value, true);
			}
			EndAction(true);
		}
	}
}
