using UnityEngine;

/// <summary>
/// Restricts the attached NGUI input to letters and digits; does nothing if no UIInput is present.
/// </summary>
public class UIInputCharacterLimit : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
		UIInput input = GetComponent<UIInput>();
		
		if (input != null) {
			input.validation = UIInput.Validation.Alphanumeric;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
