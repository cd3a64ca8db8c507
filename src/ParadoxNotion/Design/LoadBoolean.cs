/*
 * Reads a bool stored under the key in valueB through CEncryptTool.GetBool and writes it into the
 * blackboard variable valueA.
 */
using UnityEngine;

namespace ParadoxNotion.Design
{
	[Category("✫ Blackboard")]
	[Description("Load a blackboard float variable")]
	public class LoadBoolean : ActionTask {
		public BBBool valueA = new BBBool() { blackboardOnly = true };
		public BBString valueB = new BBString () { blackboardOnly = false };

		protected override string info
		{
			get { return valueA.dataName + "=load " + valueB.value;}
		}

		protected override void OnExecute() {
			// A null or empty key skips the read and leaves valueA unchanged, but the task still
			// ends in success.
			if (valueB.value != null && !valueB.value.ToString().Equals(string.Empty))
            {
				// false is passed as the fallback value.
				valueA.value = CEncryptTool.GetBool(valueB.value, false, true);
			}
			EndAction(true);
		}
	}
}
