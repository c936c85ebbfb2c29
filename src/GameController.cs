using UnityEngine;

[System.Serializable]
public class GameController : MonoBehaviour {
	
	public GameObject theTimeController;

	public GameObject thePersonController;

	public GameObject thePerson;


	public bool[] timeChooserState;

	public int timeChooser;


	public bool gotAcross;
	public bool gotDied;

	public GameObject theEventCreator;

	public int thePlayState;


	public float scoreTimer;



	// Use this for initialization
	public virtual void Start () {
		//TheScore
		scoreTimer=0;

		
		//PlayState
		//0
		//指挂啦，重来
		
		//2
		//指赢啦，通关啦，一段结束
		//1
		//指玩家行为阶段,在这里获取玩家之前历史行为进行提取，当时间走完一段后进入2
		thePlayState=1;
		
		
		//TimeChooserState
		for (var i=0;i<timeChooserState.Length;i++){
			
			timeChooserState[i]=false;
			
			
			
			}
		
		
		//TimeChooser
		//0
		//1
		//2
		//可供选择的三个时间序列
		timeChooser=0;
		
		// Starts the first time sequence and puts the recorder into recording mode.
		SetTimeChooser(timeChooser);
		//play//1
		SetTheStyle(1);
	
	}



	// Update is called once per frame
	public virtual void Update () {

		switch(thePlayState){

		case 1:
			scoreTimer+=Time.deltaTime;

			// A crossing passes the current sequence; the recording is then replayed in the next
			// one, to see whether those moves avoid harm there too.
			if(gotAcross){
				timeChooserState[timeChooser]=true;
				(theEventCreator.GetComponent(typeof(EventCreator))as EventCreator).Clear();

				if(timeChooserState[0]&&timeChooserState[1]&&timeChooserState[2])thePlayState=2;
				else{
					timeChooser=(timeChooser+1)%3;
					SetTimeChooser(timeChooser);
					//replay//2
					SetTheStyle(2);
				}
			}

			// A death fails the recording that earned the passes.
			if(gotDied){
				thePlayState=0;
				for (var i=0;i<timeChooserState.Length;i++)timeChooserState[i]=false;
			}
			break;

		case 0:
			// Restarts the current sequence: player, eye and recording back at the start.
			if(Input.anyKey){
				(theEventCreator.GetComponent(typeof(EventCreator))as EventCreator).Clear();
				SetTimeChooser(timeChooser);
				//reset//0
				SetTheStyle(0);
				thePlayState=1;
			}
			break;

		case 2:
			if(Input.anyKey)Application.LoadLevel(Application.loadedLevel);
			break;
		}

		// A flag raised while not playing changes nothing.
		gotAcross=false;
		gotDied=false;
	}



	public virtual void SetTimeChooser(int theValue){

		(theTimeController.GetComponent(typeof(TimeController))as TimeController).StartTime(theValue);
	
	
	
	}



	
	
	/// <summary>
	/// Switching mode also rewinds the playback index to the start of the recording.
	/// </summary>
	public virtual void SetTheStyle(int theValue){
		(thePersonController.GetComponent(typeof(PersonHistoryRecord))as PersonHistoryRecord).SetStyle(theValue);	
		(thePersonController.GetComponent(typeof(PersonHistoryRecord))as PersonHistoryRecord).timePoint=0;
	}
}
