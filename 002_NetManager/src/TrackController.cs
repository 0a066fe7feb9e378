using UnityEngine;

/// <summary>The track battle field, shown instead of the normal one for a copy with a track row.</summary>
public class TrackController : MonoBehaviour
{
    private TrackDB m_TrackDB;

    public void Init(TrackDB trackDB)
    {
        m_TrackDB = trackDB;
    }
}
