using UnityEngine;

public class TracePosition : MonoBehaviour {

    public GameObject traceObject=null;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {

        // Runs after Update, so the target's moves this frame are included.
        if(traceObject != null)
        {
            this.transform.position = traceObject.transform.position;
            this.transform.rotation = traceObject.transform.rotation;
        }
	}
}
