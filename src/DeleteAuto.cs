using UnityEngine;

[System.Serializable]
public class DeleteAuto : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Objects that fall below -10 are removed so dropped obstacles do not pile up.
		if(transform.position.y<-10)Destroy(gameObject);
	}
}
