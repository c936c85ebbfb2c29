/*
 * Reports deaths and door crossings to the GameController: dropping below y -100 or touching an
 * object named Brick or Roof sets gotDied, and touching TheDoor while isRecording sets gotAcross.
 */
using UnityEngine;

[System.Serializable]
public class CollisionEventSender : MonoBehaviour {

	public GameObject theGameController;

	public bool isRecording=true;

	// Use this for initialization
	public virtual void Start () {

	}

	public bool positionLock;

	// Update is called once per frame
	public virtual void Update () {
		if(!positionLock){
		if(transform.position.y<-100)(theGameController.GetComponent(typeof(GameController))as GameController).gotDied=true;
		positionLock=true;
}
		if(transform.position.y>-100)positionLock=false;
	}

	public virtual void OnTriggerEnter(Collider other){

		if(other.name=="Brick"||other.name=="Roof")(theGameController.GetComponent(typeof(GameController))as GameController).gotDied=true;


		// Any trigger contact clears isRecording, so only the first contact after it is re-armed
		// can count as a crossing; PersonHistoryRecord re-arms it on every recording frame.
		if(isRecording){

			if(other.name=="TheDoor")(theGameController.GetComponent(typeof(GameController))as GameController).gotAcross=true;
			isRecording=false;
		
		}

	}
}
