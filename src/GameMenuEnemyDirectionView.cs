/*
 * Places one on-screen arrow pointing toward a zombie relative to the camera's facing, and fades
 * and orders it by distance. SetZombie hides the arrow and resets targetAngle and dist for dead,
 * wall-hidden or distant zombies. It also hides the arrow for zombies within minAngle of the view
 * direction. GameMenuEnemyDirection reads targetAngle and dist right after each call.
 */
using UnityEngine;

public class GameMenuEnemyDirectionView : MonoBehaviour
{
	const float maxDist=40;
	const float minDist=5;
	const float minAngle=55;
	const float maxAngle=35;
	const float extendAngle=30;
	
	public Transform rootTrans;
	public Transform scaleTrans;
	public UISprite sprite;
	
	[HideInInspector]
	public ZombieAbs currentZombie;
	[HideInInspector]
	public float targetAngle;
	float angle;
	[HideInInspector]
	public float dist=float.MaxValue;
	
	public void SetZombie(ZombieAbs zombie, Transform centerRoot)
	{
		if(zombie.hp<=0)
		{
			targetAngle=0;
			dist=float.MaxValue;
			gameObject.SetActive(false);
			return;
		}
		
		Vector3 fore=GameCameraController.INSTANCE.mainCameraTrans.forward;
		Vector3 heroPos=HeroController.INSTANCE.transform.position;
		Vector3 pos=zombie.transform.position;
		pos.y=heroPos.y;
		Vector3 dir=(pos-heroPos).normalized;
		
		dist=Vector3.Distance(heroPos,pos);
		
		Vector3 org=heroPos;
		org.y=GameCameraController.INSTANCE.mainCameraTrans.position.y;
		
		RaycastHit hit;
		// Casts from the hero at camera height against the "Scene" layer; any hit means scenery
		// lies between hero and zombie.
		if(Physics.Raycast(org,dir,out hit,dist,1<<LayerMask.NameToLayer("Scene")))
		{
			targetAngle=0;
			dist=float.MaxValue;
			gameObject.SetActive(false);
			return;
		}
		
		if(dist>=maxDist)
		{
			targetAngle=0;
			dist=float.MaxValue;
			gameObject.SetActive(false);
			return;
		}
		
		float cos=Vector3.Dot(fore,dir);
		int cross=Cross(fore,dir);
		
		// Both vectors are unit length, so acos of their dot product gives 0 to 180 degrees. Cross
		// then signs the result and negatives wrap, so 120 on the negative side becomes 240.
		targetAngle=Mathf.Acos(cos)*Mathf.Rad2Deg;
		
		if(Mathf.Abs(targetAngle)<minAngle)
		{
			currentZombie=null;
			gameObject.SetActive(false);
			return;
		}
		
		targetAngle*=cross;
		
		if(targetAngle<0)
		{
			targetAngle+=360;
		}
		
		// The same zombie eases toward its new bearing each frame, while a newly assigned zombie
		// snaps to it at once.
		if(zombie==currentZombie)
		{
			angle=Mathf.Lerp(angle,targetAngle,Time.unscaledDeltaTime*10);
		}
		else
		{
			angle=targetAngle;
		}
		
		if(float.IsNaN(angle))
		{
			angle=0;
		}
		
		transform.parent=centerRoot;
		
		scaleTrans.localPosition=new Vector3(0,0,0);
		sprite.transform.localEulerAngles=new Vector3(0,0,0);
		rootTrans.localPosition=Vector3.zero;
		rootTrans.localScale=Vector3.one;
		
		// Nearer zombies draw on top: a distance of 10 gives depth 3000.
		sprite.depth=(int)((maxDist-dist)*100);
		
		// The inverse lerp is inverted and then squared: a distance of 5 or less is fully opaque,
		// and 22.5 gives 0.25.
		float alpha=1-Mathf.InverseLerp(minDist,maxDist,dist);
		sprite.alpha=alpha*alpha;
		
		rootTrans.localEulerAngles=new Vector3(0,0,angle);
		
		currentZombie=zombie;
		
		gameObject.SetActive(true);
	}
	
	
	static int Cross(Vector3 heroForward,Vector3 zombieDir)
	{
		
		// 在2D空间内的叉积，z=x1*z2-z1*x2
		float cross=heroForward.x*zombieDir.z-heroForward.z*zombieDir.x;
		if(cross>0)
		{
			// zombie在hero的右边
			return 1;
		}
		else if(cross<0)
		{
			// zombie在hero的左边
			return -1;
		}
		else
		{
			return 0;
		}
	}
}
