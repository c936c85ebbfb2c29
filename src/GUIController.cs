/*
 * Draws every on-screen text through a status machine: a title that fades in, then fades out once
 * a key is pressed, the in-game labels, an Escape pause menu and an end screen. Update recomputes
 * font sizes and anchor points from the screen size every frame, advances the status and fades
 * alpha; OnGUI only draws the labels for the current status. During play it reads GameController
 * and PersonHistoryRecord each frame to choose what to show.
 */
using UnityEngine;

[System.Serializable]
public class GUIController : MonoBehaviour {
	public GUIStyle firstStyle;
	public GUIStyle secondStyle;
	public GUIStyle leftStyle;
	public GUIStyle rightStyle;
	public GUIStyle centerStyle;

	public GameObject theGameController;
	public GameObject thePersonController;

	private Rect firstHeadPosition;
	private Rect secondHeadPosition;
	private Rect leftBottomPosition;
	private Rect rightBottomPosition;
	private Rect leftHeadPosition;
	private Rect rightHeadPosition;
	private Rect restartPosition;
	private Rect quitPosition;
	private Rect centerTipsPosition;

	

	public string firstHead="First Head";

	public string secondHead="Second Head";

	public string leftBottom="Left Bottom";

	public string rightBottom="Right Bottom";


	public string restartGame="Restart(R)";
	public string quitGame="Quit(Q)";
	public string menuTips="Press ESC to continue";
	
	public string endHead="END";
	public string endWords="Thank for playing this game";
	public string endTips="Press anykey to quit the game";



	/// <summary>
	/// Starts at 0, the fade-in, because an int field defaults to zero.
	/// </summary>
	private int status;

	//当从0开始
	//0
	//淡入阶段
	//1
	//淡出阶段
	//2
	//游戏进行阶段
	//3
	//暂停阶段Menu
	//4
	//游戏结束阶段

	private float timer;

	public float appearTime=3;
	public float disappearTime=2;
	
	private float shortLength;

	public bool ifPause;
	// Use this for initialization
	public virtual void Start () {
		firstStyle.alignment=TextAnchor.LowerCenter;
		secondStyle.alignment=TextAnchor.UpperCenter;
		leftStyle.alignment=TextAnchor.LowerLeft;
		rightStyle.alignment=TextAnchor.LowerRight;
		centerStyle.alignment=TextAnchor.LowerCenter;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// All sizes scale with the shorter screen side; at 1920x1080 it is 1080, giving font sizes
		// 108, 72 and 43.
		shortLength=Mathf.Min(Screen.width,Screen.height);
		
		firstStyle.fontSize=(int)(shortLength/10);
		secondStyle.fontSize=(int)(shortLength/15);
		leftStyle.fontSize=(int)(shortLength/25);
		rightStyle.fontSize=(int)(shortLength/25);
		centerStyle.fontSize=(int)(shortLength/25);
		
		// Only the center is set; width and height keep their default zero.
		firstHeadPosition.center=new Vector2(Screen.width/2,Screen.height/2-shortLength/15);
		
		secondHeadPosition.center=new Vector2(Screen.width/2,Screen.height/2-shortLength/15);
		
		// The top corner labels sit one small-font unit in from the side and two units down.
		leftHeadPosition.center=new Vector2(shortLength/25,2*shortLength/25);
		
		rightHeadPosition.center=new Vector2(Screen.width-shortLength/25,2*shortLength/25);


		leftBottomPosition.center=new Vector2(shortLength/25,Screen.height-shortLength/25);
		
		rightBottomPosition.center=new Vector2(Screen.width-shortLength/25,Screen.height-shortLength/25);


		restartPosition.center=new Vector2(Screen.width/2,Screen.height/2-shortLength/10);

		quitPosition.center=new Vector2(Screen.width/2,Screen.height/2);

		centerTipsPosition.center=new Vector2(Screen.width/2,Screen.height*3/4);
		




		switch(status){
	


		case 0:

			// Fade-in: timer climbs to appearTime and is clamped there, alpha is timer/appearTime;
			// with appearTime 3, alpha reaches 0.5 after 1.5 seconds.
			if(timer<appearTime){
				timer+=Time.deltaTime;
				
				if(timer>appearTime)timer=appearTime;
				
			}
			
			// first head

			Color tempColorA;
			tempColorA=firstStyle.normal.textColor;
			tempColorA.a=timer/appearTime;
			firstStyle.normal.textColor=tempColorA;



			// second head
			

			
			Color tempColorB;
			tempColorB=secondStyle.normal.textColor;
			tempColorB.a=timer/appearTime;
			secondStyle.normal.textColor=tempColorB;





			//left Bottom
			
			Color tempColorC;
			tempColorC=leftStyle.normal.textColor;
			tempColorC.a=timer/appearTime;
			leftStyle.normal.textColor=tempColorC;




			// right Bottom
			
			Color tempColorD;
			tempColorD=rightStyle.normal.textColor;
			tempColorD.a=timer/appearTime;
			rightStyle.normal.textColor=tempColorD;



			// A key only starts the fade-out once half the fade-in has passed.
			if(timer>appearTime/2){
				if(Input.anyKey){
					
					status=1;
					
					// Rescales timer so the fade-out begins at the same alpha; timer 2 of 3 (alpha
					// 0.67) becomes 1.33, and 1.33/2 is again 0.67.
					timer=timer*(disappearTime/appearTime);
					
					
				}
				
			}

			break;
		
		case 1:
			// Fade-out counts down and is clamped at 0, which lets the exact comparison with 0
			// below succeed.
			if(timer>0){
				timer-=Time.deltaTime;
				
				if(timer<0)timer=0;
				
			}
			
			// first head

			Color tempColorAa;
			tempColorAa=firstStyle.normal.textColor;
			tempColorAa.a=timer/disappearTime;
			firstStyle.normal.textColor=tempColorAa;



			// second head
			

			
			Color tempColorBb;
			tempColorBb=secondStyle.normal.textColor;
			tempColorBb.a=timer/disappearTime;
			secondStyle.normal.textColor=tempColorBb;





			//left Bottom
			
			Color tempColorCc;
			tempColorCc=leftStyle.normal.textColor;
			tempColorCc.a=timer/disappearTime;
			leftStyle.normal.textColor=tempColorCc;




			// right Bottom
			
			Color tempColorDd;
			tempColorDd=rightStyle.normal.textColor;
			tempColorDd.a=timer/disappearTime;
			rightStyle.normal.textColor=tempColorDd;




			// Alpha goes back to 1 because the same styles draw the play, pause and end labels.
			if(timer==0){
				status=2;
				
				Color tempColorE;
				tempColorE=firstStyle.normal.textColor;
				tempColorE.a=1;
				firstStyle.normal.textColor=tempColorE;
				
				
				
				Color tempColorF;
				tempColorF=secondStyle.normal.textColor;
				tempColorF.a=1;
				secondStyle.normal.textColor=tempColorF;
				
				
				
				
				
				Color tempColorG;
				tempColorG=leftStyle.normal.textColor;
				tempColorG.a=1;
				leftStyle.normal.textColor=tempColorG;
				
				
				
				
				
				
				Color tempColorH;
				tempColorH=rightStyle.normal.textColor;
				tempColorH.a=1;
				rightStyle.normal.textColor=tempColorH;


			}

			break;
		
			
		case 2:
			// Escape opens the pause menu; time is frozen only when ifPause is set.
			if(Input.GetKeyDown(KeyCode.Escape)){
				if(ifPause)Time.timeScale=0;
				status=3;
		
			}

			break;



		case 3:
			
			if(Input.GetKeyDown(KeyCode.Escape)){
				if(ifPause)Time.timeScale=1;
				status=2;
				
			}
			
			
			
			
			
			else if(Input.GetKeyDown(KeyCode.R)){

				if(ifPause)Time.timeScale=1;
				// R reloads the current level, after restoring the time scale if it was frozen.
				Application.LoadLevel(Application.loadedLevel);
			}
			
			
			
			else if(Input.GetKeyDown(KeyCode.Q)){
				// Q leads to the end screen except in the web player, where the quit label is also
				// hidden; the time scale is restored only when the status actually changed, since
				// a frozen time scale would keep the end-screen timer at zero.
				if(!Application.isWebPlayer)status=4;
				if(status==4&&ifPause)Time.timeScale=1;
				
			}
			
			
			
			
			
			break;


	
		case 4:

			// timer is still 0 from the fade-out, so a key quits only after more than one second
			// on the end screen.
			timer+=Time.deltaTime;
			if(timer>1)if(Input.anyKey)Application.Quit();

			break;
		
		default:
			
			
			
			break;

	
		}
		
		



	
	}


	public virtual void OnGUI(){
	
		switch(status){
			
			
			
		// Fade-in and fade-out draw the same four labels; only the alpha set in Update differs.
		case 0:

			GUI.Label(firstHeadPosition,firstHead,firstStyle);
			GUI.Label(secondHeadPosition,secondHead,secondStyle);	
			
			GUI.Label(leftBottomPosition,leftBottom,leftStyle);	
			GUI.Label(rightBottomPosition,rightBottom,rightStyle);	

			
		
			break;


			
		case 1:

			GUI.Label(firstHeadPosition,firstHead,firstStyle);
			GUI.Label(secondHeadPosition,secondHead,secondStyle);	
			
			GUI.Label(leftBottomPosition,leftBottom,leftStyle);	
			GUI.Label(rightBottomPosition,rightBottom,rightStyle);	
			
			

			
			break;
			
		case 2:
			
			// The left label names the running sequence from timeChooser, and the right one
			// explains whether the player is recording (playingState 1) or a recording is being
			// replayed (2).
			if( (theGameController.GetComponent(typeof(GameController))as GameController).thePlayState==1){

				if( (theGameController.GetComponent(typeof(GameController))as GameController).timeChooser==0)GUI.Label(leftHeadPosition,"第一重构时间序列进行中",leftStyle);
				else if( (theGameController.GetComponent(typeof(GameController))as GameController).timeChooser==1)GUI.Label(leftHeadPosition,"第二重构时间序列进行中",leftStyle);
				else if( (theGameController.GetComponent(typeof(GameController))as GameController).timeChooser==2)GUI.Label(leftHeadPosition,"第三重构时间序列进行中",leftStyle);

				if( (thePersonController.GetComponent(typeof(PersonHistoryRecord))as PersonHistoryRecord).playingState==1)GUI.Label(rightHeadPosition,"玩家需避免伤害,并保证其他时间序列也能避免伤害",rightStyle);
				else if( (thePersonController.GetComponent(typeof(PersonHistoryRecord))as PersonHistoryRecord).playingState==2)GUI.Label(rightHeadPosition,"模拟玩家行为,以判断之前的行为是否依旧能够满足该序列",rightStyle);
				
			}


			else if( (theGameController.GetComponent(typeof(GameController))as GameController).thePlayState==0){

				// A death (play state 0) shows a message and a prompt to restart the current
				// sequence.
				GUI.Label(restartPosition,"您挂掉了",secondStyle);

				GUI.Label(quitPosition,"请按任意键从当前序列重新开始",secondStyle);
				
			}
			else if( (theGameController.GetComponent(typeof(GameController))as GameController).thePlayState==2){

				// A win (play state 2) shows the elapsed scoreTimer in seconds.
				GUI.Label(restartPosition,"恭喜您经过"+(theGameController.GetComponent(typeof(GameController))as GameController).scoreTimer+"秒在重构的时间中实现任意穿梭",secondStyle);


				GUI.Label(quitPosition,"混乱的时间序列并没能干扰你",secondStyle);
				GUI.Label(centerTipsPosition,"按任意键再次游戏",centerStyle);
				
			}
			
			break;
			
			
			
		case 3:
			
			// The pause menu lists restart and, outside the web player, quit.
			GUI.Label(restartPosition,restartGame,secondStyle);	
			if(!Application.isWebPlayer)GUI.Label(quitPosition,quitGame,secondStyle);	
			
			
			GUI.Label(centerTipsPosition,menuTips,centerStyle);	
			
			break;
			
	
			
		case 4:
			
			// The end screen stays up until Update quits on a key press.
			GUI.Label(firstHeadPosition,endHead,firstStyle);	
			GUI.Label(secondHeadPosition,endWords,secondStyle);	
			
			
			GUI.Label(centerTipsPosition,endTips,centerStyle);	
			
			break;
			
			
			
			
			
		default:
			
			
			
			break;
			
			
			
		}
		
		
		
	}

}
