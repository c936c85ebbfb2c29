/*
 * Records the player's motion and replays it. In state 1 each frame appends the clock, body
 * position, body yaw and eye pitch to growable arrays; after the switch, every frame copies them
 * into typed arrays for the replay. In state 2 the clock is matched to the recorded times and the
 * body and eye take that sample; reaching the last sample reports a crossing and rewinds. State 0
 * restores the start pose, clears the recording and switches to recording.
 */
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class PersonHistoryRecord : MonoBehaviour {
	public Transform thePerson;

	public Transform theEye;
	public GameObject theCamera;
	public GameObject theTimeController;
	public GameObject theGameController;
	public GameObject theCollision;
	public Array theTime=new Array();
	public Array thePersonPosition=new Array();
	public Array thePersonRotationY=new Array();
	public Array theEyeRotationX=new Array();

	public float[] theTime2;
	public Vector3[] thePersonPosition2;
	public float[] thePersonRotationY2;
	public float[] theEyeRotationX2;

	//playingState
	
	//1
	//recording data
	
	//2
	//playing back history data
	
	public int playingState;

	public int timePoint;
	public float theTimer;



	public Vector3 startPersonPosition;
	public float startPersonRotationY;
	public float startEyeRotationX;

	// Use this for initialization
	public virtual void Start () {
		playingState=1;
		startPersonPosition=thePerson.position;
		startPersonRotationY=thePerson.eulerAngles.y;
		startEyeRotationX=theEye.eulerAngles.x;
		
	}
	
	// Update is called once per frame
	public virtual void Update () {


		// theTimer runs in every state; TimeController.StartTime sets it to the sequence's first
		// time.
		theTimer+=Time.deltaTime;
		switch (playingState)
		{
		case 0:
			//玩家不在执行动作
			//不被记录
			BackToStart();

			playingState=1;
			break;
	
		case 1 :
			(theCollision.GetComponent(typeof(CollisionEventSender))as CollisionEventSender).isRecording=true;
			theTime.Push(theTimer);
			thePersonPosition.Push(thePerson.position);
			thePersonRotationY.Push(thePerson.eulerAngles.y);
			theEyeRotationX.Push(theEye.eulerAngles.x);
			
		
			break;
		
		case 2:

			// At the last sample, gotAcross is raised and the clock and index rewind so the replay
			// starts over.
			if(timePoint==theTime.length-1){


				(theGameController.GetComponent(typeof(GameController))as GameController).gotAcross=true;
				theTimer=0;
				timePoint=0;
				
			}






			// Guards the replay: with an empty recording nothing is applied.
			if(timePoint<theTime.length){
			
				GetTheTimePoint(theTimer,timePoint);
				
				thePerson.position=thePersonPosition2[timePoint];
				
				Vector3 tempPersonAngles=thePerson.eulerAngles;
				tempPersonAngles.y=thePersonRotationY2[timePoint];
				thePerson.eulerAngles=tempPersonAngles;
				
				Vector3 tempEyeAngles=theEye.eulerAngles;
				tempEyeAngles.x=theEyeRotationX2[timePoint];
				theEye.eulerAngles=tempEyeAngles;
			
			}
			

			break;
		
		
		default:
		
			break;
		}




		// Rebuilt every frame, so a replay reads all samples recorded up to the previous frame.
		theTime2=(theTime.ToBuiltin(typeof(float))as float[]);
		thePersonPosition2=(thePersonPosition.ToBuiltin(typeof(Vector3))as Vector3[]);
		thePersonRotationY2=(thePersonRotationY.ToBuiltin(typeof(float))as float[]);
		theEyeRotationX2=(theEyeRotationX.ToBuiltin(typeof(float))as float[]);



	}


	/// <summary>
	/// Moves timePoint forward while the stored time is earlier than theNowTime, stopping at the
	/// last index; with times 0.00, 0.02, 0.04 and now 0.03 it goes from 0 to 2.
	/// </summary>
	public virtual void GetTheTimePoint(float theNowTime,int theTimePoint){
		

		if(timePoint<theTime.length-1){


				if(theTime2[theTimePoint]<theNowTime){
			
					timePoint++;
			
			
					GetTheTimePoint(theNowTime,timePoint);
			

				}

			}






		
	}








	/// <summary>
	/// Returns the body and eye to the pose saved in Start, resets the camera's MouseLook and
	/// empties the recording.
	/// </summary>
	public virtual void BackToStart(){

		thePerson.position=startPersonPosition;
		Vector3 tempStartPersonAngles=thePerson.eulerAngles;
		tempStartPersonAngles.y=startPersonRotationY;
		thePerson.eulerAngles=tempStartPersonAngles;
		
		Vector3 tempStartEyeAngles=theEye.eulerAngles;
		tempStartEyeAngles.x=startEyeRotationX;
		theEye.eulerAngles=tempStartEyeAngles;
		
		(theCamera.GetComponent(typeof(MouseLook))as MouseLook).SetXBack();
		
		
		theTime.Clear();
		thePersonPosition.Clear();
		thePersonRotationY.Clear();
		theEyeRotationX.Clear();
		
		
		
	}
	



	/// <summary>
	/// Sets the time controller clock to the recorder's, where the sequence starts, and resets the
	/// playback index so both restart together.
	/// </summary>
	public virtual void SetStyle(int theValue){

		(theTimeController.GetComponent(typeof(TimeController))as TimeController).timer=theTimer;
		timePoint=0;
		playingState=theValue;
		
	}
}
