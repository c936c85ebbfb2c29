using UnityEngine;

[System.Serializable]
public class PositionCircle : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Objects beyond 55 on z are shifted back by 23.24, and those below -55 forward, keeping
		// them within a looping band.
		if(transform.position.z>55){
			Vector3 tempPosition=transform.position;
			tempPosition.z-=23.24f;
			transform.position=tempPosition;
		}

		if(transform.position.z<-55){
			Vector3 tempPosition=transform.position;
			tempPosition.z+=23.24f;
			transform.position=tempPosition;
		}
	}
}
