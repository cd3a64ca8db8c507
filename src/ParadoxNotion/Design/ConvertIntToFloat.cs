/*
 * Copies a blackboard int into a blackboard float variable, then ends the task successfully.
 */
using UnityEngine;

namespace ParadoxNotion.Design
{
	[Category("✫ Blackboard")]
	[Description("Set a blackboard float variable")]
	public class ConvertIntToFloat : ActionTask {
		public BBFloat valueA = new BBFloat() { blackboardOnly = true };
		public BBInt valueB = new BBInt () { blackboardOnly = false };

		protected override string info
		{
			get { return "Convert " + valueB + " to " + valueA ;}
		}

		protected override void OnExecute() {
			// Implicit widening conversion; ints beyond 2^24 in magnitude may not be exactly
			// representable as float.
			valueA.value = valueB.value;
			EndAction(true);
		}
	}
}
