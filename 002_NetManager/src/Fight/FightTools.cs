/*
 * Static helpers for the fight scene. They instantiate a GameObject or a Resources prefab under a
 * parent with a reset local transform. They play attack, hit and background-music clips loaded
 * from numbered Resources paths, and they destroy all children of an object. One-shot sounds play
 * through an AudioSource on the object that holds the scene's AudioListener, which is added if
 * missing.
 */
using UnityEngine;

namespace Fight
{
    public class FightTools
    {
        //从资源加载prefab到物体;
        static public GameObject GetGameObject(GameObject baseObj, Vector3 offset, GameObject parent)
        {
            // Without a parent, the copy keeps the original's placement and offset is ignored.
            GameObject go = GameObject.Instantiate(baseObj);   
            if (parent != null)
            {
                go.transform.parent = parent.transform;
                go.transform.localPosition = offset;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
            }
            return go;
        }

        static public GameObject LoadPrefab(string path, Vector3 offset, GameObject parent = null)
        {
            // A missing resource returns null instead of throwing, so callers have to check the
            // result.
            Object res = Resources.Load(path);
            if (res == null)
            {
                return null;
            }
            
            GameObject go = GameObject.Instantiate(res) as GameObject;
            if (parent != null)
            {
                go.transform.parent = parent.transform;
                go.transform.localPosition = offset;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
            }
           
            return go;
        }

        static public SoldierBase GetSoldierBase(int barrackid,int Solidify, int grade)
        {
            return null;
        }

        static public void AddObject(int type, int PID, int baseID, int num)
        {
        }

        static public void PlayAttSound(int id) 
        {
            // Example: id 3 loads "Sound/Attack/AtkSound3".
            string path = "Sound/Attack/AtkSound" + id.ToString();
            AudioClip clip = Resources.Load(path) as AudioClip;
            PlaySound(clip);
        }

        static public void PlayerUnderAttSound(int id) 
        {
            string path = "Sound/UnderAttack/HitSound" + id.ToString();
            AudioClip clip = Resources.Load(path) as AudioClip;
            PlaySound(clip);
        }

        static public void PlayMusic(GameObject obj, int id, bool isLoop = true)
        {
            // Example: id 2 loads "Music/BGM2".
            string path = "Music/BGM" + id.ToString();
            AudioClip clip = Resources.Load(path) as AudioClip;
            // Asking again for the clip that is already playing does nothing, so the track does
            // not restart; a stopped source always gets the clip and plays it.
            if (obj.GetComponent<AudioSource>().isPlaying && obj.GetComponent<AudioSource>().clip.GetHashCode() == clip.GetHashCode())
            {
                return;
            }
            obj.GetComponent<AudioSource>().clip = clip;
            obj.GetComponent<AudioSource>().priority = 50;
            obj.GetComponent<AudioSource>().loop = isLoop;
            obj.GetComponent<AudioSource>().Play();
        }

        static public void PlaySound(AudioClip clip)
        {
            // Uses the first AudioListener found and adds an AudioSource to its object on first
            // use, so later calls reuse that source.
            AudioListener listener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
            AudioSource source = listener.GetComponent<AudioSource>();
            if (source == null)
            {
                source = listener.gameObject.AddComponent<AudioSource>();
            }
            source.priority = 50;
            // PlayOneShot lets several clips overlap on the same source.
            source.PlayOneShot(clip);
        }

        static public void ClearAllChild(GameObject parent)
        {
            int childCount = parent.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                // Destroy is deferred to the end of the frame, so the children keep their indices
                // during the loop and each one is reached once.
                Object.Destroy(parent.transform.GetChild(i).gameObject);
            }
        }
    }
}
