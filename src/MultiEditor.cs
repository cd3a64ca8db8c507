/*
 * Exposes one float, valu1; its Start and Update do nothing.
 */
using UnityEngine;

public class MultiEditor: MonoBehaviour{
	
	public float valu1;
	
	void Start(){
		
	}
	
	void Update(){
		
	}
}
