using UnityEngine;

[System.Serializable]
public class MusicPlayController : MonoBehaviour {
	public Transform thePerson;

	public float distance;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {


		// Distance is recomputed every frame from the player to this object.
		distance = Vector3.Distance(thePerson.position,transform.position);
			
	
	}
}
