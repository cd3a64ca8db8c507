/*
 * Reads an int stored under the key in valueB through CEncryptTool.GetInt and writes it into the
 * blackboard variable valueA.
 */
using UnityEngine;

namespace ParadoxNotion.Design
{
	[Category("✫ Blackboard")]
	[Description("Load a blackboard float variable")]
	public class LoadInt : ActionTask {
		public BBInt valueA = new BBInt() { blackboardOnly = true };
		public BBString valueB = new BBString () { blackboardOnly = false };

		protected override string info
		{
			get { return valueA.dataName + "=load " + valueB.value;}
		}

		protected override void OnExecute() {
            // Logs on every execution, whether or not a key is set.
            Debug.Log("Load!!!!");
            // A null or empty key skips the read and leaves valueA unchanged; the task still
            // succeeds.
            if (valueB.value != null && !valueB.value.ToString().Equals(string.Empty))
            {
				valueA.value = CEncryptTool.GetInt(valueB.value, 0, true);
			}
			EndAction(true);
		}
	}
}
