using System;
using UnityEngine;

/// <summary>
/// An NPC of a stage: its type and behaviour (NPCTypes, NPCBehaviours), the settings string its target
/// reads (ZombieTarget.behaviour), where it stands and the points it goes to.
/// </summary>
[Serializable]
public class StgNPC
{
	public int type;
	public int behaviour;
	public string config = string.Empty;
	public Vector3 position = Vector3.zero;
	public Vector3 targetPos = Vector3.zero;
	public Vector3 targetPos2 = Vector3.zero;
}
