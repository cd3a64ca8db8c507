/*
 * Reads a float stored under the key in valueB through CEncryptTool.GetFloat and writes it into
 * the blackboard variable valueA.
 */
using UnityEngine;

namespace ParadoxNotion.Design
{
	[Description("Load a blackboard float variable")]
	[Category("✫ Blackboard")]
	public class LoadFloat : ActionTask {
		public BBFloat valueA = new BBFloat() { blackboardOnly = true };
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
				// 0f is passed as the fallback value.
				valueA.value = CEncryptTool.GetFloat(valueB.value, 0f, true);
			}
			EndAction(true);
		}
	}
}
