/// <summary>
/// A step of a boss's LogicRoot script. OnUpdateStart begins it, OnUpdate runs each frame after, and the
/// step ends when it calls DoFinish (often from the boss's callback).
/// </summary>
public class LogicNode
{
	public LogicRoot root;
	public bool isFinished;

	public virtual void OnCreated()
	{
	}

	public virtual void OnUpdateStart()
	{
	}

	/// <summary>
	/// ftime is the time since the step began.
	/// </summary>
	public virtual void OnUpdate(float ftime, float fdeltaTime)
	{
	}

	public void DoFinish()
	{
		isFinished = true;
	}
}
