using UnityEngine;

[System.Serializable]
public class MouseLook : MonoBehaviour {

	//鼠标上下转过的角度
	public float rotationY;

	// Use this for initialization
	public virtual void Start () {

	}

	// Update is called once per frame
	public virtual void Update () {
		rotationY+=Input.GetAxis("Mouse Y");

		Vector3 tempAngles=transform.eulerAngles;
		tempAngles.x=-rotationY;
		transform.eulerAngles=tempAngles;
	}

	// Sets the turn back to 0, so that after BackToStart the eye stays where it was put.
	public virtual void SetXBack(){
		rotationY=0;
	}
}
