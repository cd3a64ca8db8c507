using UnityEngine;

/// <summary>
/// A dust or fog cloud that can be started and stopped.
/// </summary>
public class MeshFogControl : MonoBehaviour
{
	public ParticleSystem fog;

	public void SetRun(bool run)
	{
		fog.enableEmission = run;
	}
}
