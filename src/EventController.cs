/*
 * Relays timed event signals: TimeController calls SetEventTrue with an event index, and the next
 * Update turns each raised flag into a creation request on the EventCreator, then lowers the flag.
 */
using UnityEngine;

[System.Serializable]
public class EventController : MonoBehaviour {

	public bool[] eventState;
	public GameObject theEventCreator;

	// Use this for initialization
	public virtual void Start () {
		for (int  i= 0; i < eventState.Length; i++) {

			eventState[i]=false;	
			}
	}
	
	// Update is called once per frame
	public virtual void Update () {

		// Only indices 0 to 2 become creation requests in GetLive; any other raised index is just
		// cleared.
		for(var i=0;i<eventState.Length;i++){
			if(eventState[i]){
			GetLive(i);
			eventState[i]=false;
			}
		
		}


	}


	public virtual void GetLive(int theValue){

		switch(theValue){

		case 0:

			(theEventCreator.GetComponent(typeof(EventCreator))as EventCreator).eventIfCreate[0] = true;

			break;
	
		case 1:
		
			(theEventCreator.GetComponent(typeof(EventCreator))as EventCreator).eventIfCreate[1] = true;
		
			break;
		
		case 2:
		
			(theEventCreator.GetComponent(typeof(EventCreator))as EventCreator).eventIfCreate[2] = true;
		
			break;



		}
	
	
	
	}
	
	
	
	
	public virtual void SetEventTrue(int theValue){
	
		eventState[theValue]=true;
	
	
	}
}
