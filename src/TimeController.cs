/*
 * Runs the clock of the chosen time sequence and fires timed events. StartTime picks one of three
 * series and starts the clock at its first entry; each Update then signals EventController for
 * every event time passed since the last frame and jumps the clock across the gaps in the series.
 */
using UnityEngine;

[System.Serializable]
public class TimeController : MonoBehaviour {

	public GameObject theEventController;

	public GameObject thePersonController;

	//重构的时间点
	//所有可能用到的时间表
	public float[] timeSeries1;

	public float[] timeSeries2;
	
	public float[] timeSeries3;

	public float[] choosenTimeSeries;



	private bool ifStarted;
	private int timePoint;

	//事件触发的时间点
	public float[] eventPointTime;
	public int nowEventPoint;

	private float lastTimer;

	public float timer;




	// Use this for initialization
	public virtual void Start () {

	}
	
	// Update is called once per frame
	public virtual void Update () {



		timer+=Time.deltaTime;

		if(ifStarted){
			

			nowEventPoint=0;
			
			for(;nowEventPoint<eventPointTime.Length;nowEventPoint++){
				
				// Only event times strictly between the previous and current clock fire, so each
				// fires once per pass.
				if(eventPointTime[nowEventPoint]>lastTimer&&eventPointTime[nowEventPoint]<timer)(theEventController.GetComponent(typeof(EventController))as EventController).SetEventTrue(nowEventPoint);
				
			}



			// Entries pair into played spans: with [0,5,8,12] the clock runs 0 to 5, jumps to 8,
			// runs to 12, then stops; lastTimer takes the jumped value, so events between 5 and 8
			// never fire.
			if(timer>choosenTimeSeries[timePoint+1]){	
			
				timePoint++;
			
				if(timePoint==choosenTimeSeries.Length-1){
			
					ifStarted=false;
				
				}
			
				else{
				
					timer=choosenTimeSeries[timePoint+1];
					timePoint++;
				}
			
			
			}



			lastTimer=timer;



			
		}




	}


	public virtual void StartTime(int theValue){

	
	
		switch(theValue){
			
		case 0:
			
			choosenTimeSeries=timeSeries1;
			
			break;
			
		case 1:
			
			choosenTimeSeries=timeSeries2;
			break;
			
			
			
		case 2:
			
			choosenTimeSeries=timeSeries3;
			
			break;
			
			
			
		}
		



		timePoint=0;
		timer=choosenTimeSeries[timePoint];
		(thePersonController.GetComponent(typeof(PersonHistoryRecord))as PersonHistoryRecord).theTimer=choosenTimeSeries[timePoint];
		ifStarted=true;
		
	}
}
