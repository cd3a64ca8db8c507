using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A boss's script: its nodes run one after another, over and over, on the boss in bossInstance, until
/// Finish (the boss's death) stops it.
/// </summary>
public class LogicRoot : MonoBehaviour
{
	public static ZombieAbs bossInstance;

	public List<LogicNode> nodes = new List<LogicNode>();

	int current = -1;
	float nodeTime;
	bool isFinished;

	void Start()
	{
		foreach (LogicNode node in nodes)
		{
			node.root = this;
			node.OnCreated();
		}
	}

	void Update()
	{
		if (isFinished || nodes.Count == 0 || bossInstance == null) return;
		if (current < 0 || nodes[current].isFinished)
		{
			current = (current + 1) % nodes.Count;
			nodeTime = 0;
			nodes[current].isFinished = false;
			nodes[current].OnUpdateStart();
			return;
		}
		nodeTime += Time.deltaTime;
		nodes[current].OnUpdate(nodeTime, Time.deltaTime);
	}

	public void Finish()
	{
		isFinished = true;
	}
}
