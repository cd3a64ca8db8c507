/*
 * Each frame, keeps one arrow view per zombie in StgZombieBornDealer.zombies and lets each view
 * compute its zombie's bearing and distance. It then stores the bearing of the nearest zombie
 * lying more than turnMinAngle off the camera's facing. That bearing decides whether the turn
 * button shows and how far TurnClick swings the camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMenuEnemyDirection : MonoBehaviour
{
	/// <summary>
	/// Views pair with zombies by index. The list only grows, and surplus views are hidden.
	/// </summary>
	List<GameMenuEnemyDirectionView> viewList=new List<GameMenuEnemyDirectionView>();
	
	public Transform centerRoot;
	public Transform sampleView;
	public GameObject turnButtonObj;
	const float turnMinAngle=80;
	const float minTurnInterval=1;
	
	float maxZombieAngle;
	
	float lastTurnTime;
	
	void Update()
	{
		if(viewList.Count<StgZombieBornDealer.zombies.Count)
		{
			for(int i=StgZombieBornDealer.zombies.Count-viewList.Count;i>0;i--)
			{
				Transform trans=Instantiate(sampleView) as Transform;
				trans.parent=transform;
				viewList.Add(trans.GetComponent<GameMenuEnemyDirectionView>());
			}
		}
		
		maxZombieAngle=0;
		float near=float.MaxValue;
		
		for(int i=0;i<viewList.Count;i++)
		{
			if(i<StgZombieBornDealer.zombies.Count)
			{
				viewList[i].SetZombie(StgZombieBornDealer.zombies[i],centerRoot);
				float angle=viewList[i].targetAngle;
				float dist=viewList[i].dist;
				// Bearings run from 0 to 360, so Min(angle,360-angle) is the turn needed in either
				// direction: a bearing of 240 gives 120, which passes the 80 limit.
				if(Mathf.Min(angle,360-angle)>turnMinAngle && dist<near)
				{
					near=dist;
					maxZombieAngle=angle;
				}
			}
			else
			{
				viewList[i].gameObject.SetActive(false);
			}
		}
		
		if(Mathf.Abs(maxZombieAngle)>=turnMinAngle && !Constants.isTutorial)
		{
			turnButtonObj.SetActive(true);
		}
		else
		{
			turnButtonObj.SetActive(false);
		}
	}
	
	public void TurnClick()
	{
		if(Time.realtimeSinceStartup-lastTurnTime<=minTurnInterval)
		{
			return;
		}
		
		lastTurnTime=Time.realtimeSinceStartup;
		
		GameObject cameraObj=GameCameraController.INSTANCE.mainCameraTrans.gameObject;
		
		TweenRotation tr=cameraObj.GetComponent<TweenRotation>();
		
		if(tr==null)
		{
			tr=cameraObj.AddComponent<TweenRotation>();
		}
		
		tr.from=cameraObj.transform.localEulerAngles;
		// Subtracting the bearing turns the camera toward the zombie: a bearing of 240 adds −240
		// degrees of yaw, plus or minus 10.
		tr.to=tr.from+new Vector3(0,-maxZombieAngle+Random.Range(-10f,10f),0);
		
		tr.ResetStart();
		tr.ResetFactor();
		tr.duration=0.5f;
		tr.method=UITweener.Method.EaseInOut;
		
		tr.Play(true);
	}
}
