// Stand-in of NodeCanvas (ParadoxNotion): blackboard variables (a task parameter, a fixed value or a blackboard entry named dataName).
namespace ParadoxNotion
{
	public abstract class BBVariable
	{
		public bool blackboardOnly;
		public string dataName;
	}

	public class BBBool : BBVariable
	{
		public bool value;
	}

	public class BBInt : BBVariable
	{
		public int value;
	}

	public class BBFloat : BBVariable
	{
		public float value;
	}

	public class BBString : BBVariable
	{
		public string value;
	}
}
