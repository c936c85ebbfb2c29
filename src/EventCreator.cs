/*
 * Spawns event objects and keeps starting data for the floors. Each frame, every raised flag among
 * the first three eventIfCreate entries instantiates the matching prefab at the matching position,
 * stores it in createdEvents at theCNumber and lowers the flag. Clear destroys the stored objects
 * and resets the counter; Start copies six floor objects and their position and rotation into the
 * parallel arrays.
 */
using UnityEngine;

[System.Serializable]
public class EventCreator : MonoBehaviour {

	//创造事件的预制体物体
	public GameObject[] eventPrefab;

	//创造出来的事件物体

	public GameObject[] createdEvents;


	
	//判断是否需要创建事件
	public bool[] eventIfCreate;


	//事件要创造的地方

	public Transform[] thePositions;


	// 这只是地板


	public GameObject[] firstFlour;

	///
	///这是真正的地板便于处理
	///

	
	public GameObject[] flours;


	public GameObject[] createdFlours;



	public Vector3[] floursPosition;
	public Quaternion[] floursRotation;

	

	// Use this for initialization
	public virtual void Start () {

	//加载地板

		for (var i=0;i<6;i++){

			createdFlours[i]=firstFlour[i];
			
			floursPosition[i]= firstFlour[i].transform.position;
			floursRotation[i]=firstFlour[i].transform.rotation;
		}

	
	}



	public int theCNumber;
	// Update is called once per frame
	public virtual void Update () {

		//EventOne
		if(eventIfCreate[0]){

			createdEvents[theCNumber]=(Instantiate(eventPrefab[0],thePositions[0].position,Quaternion.identity)as GameObject);

			theCNumber++;
			eventIfCreate[0]=false;


		}

		//EventTwo
		if(eventIfCreate[1]){
			
			createdEvents[theCNumber]=(Instantiate(eventPrefab[1],thePositions[1].position,Quaternion.identity)as GameObject);
			
			theCNumber++;
			eventIfCreate[1]=false;
			
			
		}

		//EventThree
		if(eventIfCreate[2]){
			
			createdEvents[theCNumber]=(Instantiate(eventPrefab[2],thePositions[2].position,Quaternion.identity)as GameObject);
			
			theCNumber++;
			eventIfCreate[2]=false;
			
			
		}

		

	}




	public virtual void Clear (){


			theCNumber=0;
			// Clear walks slots 0 to 9 and skips empty ones; theCNumber doubles as the loop index
			// and is set back to 0 afterwards, so new events fill from the first slot again.
			for(;theCNumber<10;theCNumber++){

		
			if(createdEvents[theCNumber])Destroy(createdEvents[theCNumber]);


			}

			theCNumber=0;

	}
}
