using UnityEngine;

/// <summary>
/// Component with empty lifecycle methods. It holds no state and dispatches nothing.
/// </summary>
public class EventScheduler : MonoBehaviour {  
    public EventScheduler()
    {
         
    }

    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
};
