/*
 * Starts the game once. On Start it looks for a GameObject named GameManager, and only if none
 * exists does it create one and call AppFacade.StartUp.
 */
using UnityEngine;

namespace LuaFramework {
    public class GlobalGenerator : MonoBehaviour {

        void Awake() {
        }

        // Use this for initialization
        void Start() {
            InitGameMangager();
        }

        public void InitGameMangager() {
            string name = "GameManager";
            GameObject go = GameObject.Find(name);
            if (go == null) {
                go = new GameObject(name);
                go.name = name;
                AppFacade.Instance.StartUp();
            }
        }
    }
}
