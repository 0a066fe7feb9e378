using UnityEngine;

/// <summary>
/// Puts a spine model in front of or behind the NGUI panels by setting its material's render queue.
/// </summary>
public class ChangeLayer : MonoBehaviour
{
    public void SetQueue(int queue)
    {
        GetComponent<Renderer>().material.renderQueue = queue;
    }
}
