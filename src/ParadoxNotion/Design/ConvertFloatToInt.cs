/*
 * Copies a blackboard float into a blackboard int variable, then ends the task successfully.
 */
using UnityEngine;

namespace ParadoxNotion.Design
{
	[Description("Set a blackboard float variable")]
	[Category("✫ Blackboard")]
	public class ConvertFloatToInt : ActionTask {
		public BBInt valueA = new BBInt() { blackboardOnly = true };
		public BBFloat valueB = new BBFloat () { blackboardOnly = false };

		protected override string info
		{
			get { return "Convert " + valueB + " to " + valueA ;}
		}

		protected override void OnExecute() {
			// The cast truncates toward zero: 2.9 becomes 2 and -2.9 becomes -2.
			valueA.value = (int)valueB.value;
			EndAction(true);
		}
	}
}
