using UnityEngine;

public class RiverCrabSwitch : MonoBehaviour {
	
	public GameObject originalObject;
	public GameObject riverCrabObject;
	
	void Start(){
		if (Profile.isRiverCrab){
			originalObject.SetActive(false);
			riverCrabObject.SetActive(true);
		}else{
			originalObject.SetActive(true);
			riverCrabObject.SetActive(false);
		}
	}
	
	
	public T GetObjectComponent<T>(string path = "")where T:Component{
		
		Transform t = null;
		if (Profile.isRiverCrab){
			t = riverCrabObject.transform;
		}else{
			t = originalObject.transform;	
		}
		
		if (path.Equals(string.Empty)){
			return  t.GetComponent<T>();	
		}else{
			string[] paths = path.Split("/".ToCharArray());	
			Transform tr = GetTransform(t,paths,0);
			if (tr != null){
				return tr.GetComponent<T>();
			}else{
				return null;	
			}
		}
	}
	
	
	public static Transform GetTransform(Transform root,string[] path,int index){
		if (index < path.Length){
			if (index == path.Length- 1){
				
				return root.FindChild(path[index]);
			}else{
#if UNITY_EDITOR
				Debug.Log("---" + path[index]);
#endif
				Transform trr = root.FindChild(path[index]);
				if (trr != null){
					return GetTransform(trr,path,index + 1);	
				}else{
					return null;	
				}
			}
		}else{
			return null;	
		}
	}	
}
