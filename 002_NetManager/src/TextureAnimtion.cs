using UnityEngine;

//纹理贴图的uv滚动
public class TextureAnimtion : MonoBehaviour
{
    public Vector2 m_offset = new Vector2(0, 0);
    public Vector2 m_velocity = Vector3.zero;
    void Start()
    {

    }

    void Update()
    {
        m_offset += Time.deltaTime * m_velocity;
        // Drops the whole tiles once past ±1 so the offset stays small; a whole-tile step gives the
        // same look with a repeating texture.
        if (m_offset.y > 1 || m_offset.y < -1) m_offset.y %= 1;
        if (m_offset.x > 1 || m_offset.x < -1) m_offset.x %= 1;

        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", m_offset);
    }
}
