using UnityEngine;


/// <summary>
/// Has no fields or behaviour; adding it to an object changes nothing at runtime.
/// </summary>
public class LoadingSceneData : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
