/*
 * Forwards scene queries and scene changes to the Lua "SceneManager" module. It also loads the
 * "Game" level asynchronously before asking Lua to build it. A timer counts seconds, and once it
 * passes 900 the animated scene change also calls Resources.UnloadUnusedAssets.
 */
using UnityEngine;
using System.Collections;

namespace LuaFramework.Manager
{
    /// <summary>
    /// 载入和控制场景
    /// </summary>
    public class SceneManager : View
    {
        /// <summary>
        /// Seconds added up by Update. Only ChangeSceneWithAnim resets it; loading a scene does
        /// not.
        /// </summary>
        private float m_LifeTime;  //新场景的生存期

        private void Update()
        {
            m_LifeTime += Time.deltaTime;
        }

        /// <summary>
        /// 上一场景名
        /// </summary>
        public string LastScene
        {
            get
            {
                object[] values = CallMethod("GetLastScene");
                // Takes the first Lua return value, so the returned array must hold at least one
                // value or the indexing throws.
                return values[0].ToString();
            }
        }

        /// <summary>
        /// 当前场景名
        /// </summary>
        public string CurScene
        {
            get
            {
                object[] values = CallMethod("GetCurScene");
                return values[0].ToString();
            }
        }

        /// <summary>
        /// 切换场景级别
        /// </summary>
        public void LoadScene()
        {
            StartCoroutine(LoadSceneAync());
        }

        void LOADD()
        {
            StartCoroutine(LoadSceneAync());
        }

        IEnumerator LoadSceneAync()
        {
            AsyncOperation aync = Application.LoadLevelAsync("Game");
            // Polls once per frame, at the end of the frame, until the level load finishes.
            while (!aync.isDone)
            {
                yield return new WaitForEndOfFrame();
            }
            // Listeners are cleared after the new level loads and before CreateScene runs, so
            // listeners added by CreateScene are kept.
            EventDispatcher.GetInstance().RemoveAllEventListeners();
            CallMethod("CreateScene");
        }

        public void OnInit()
        {
            CallMethod("Start");
        }

        /// <summary>
        /// 切换场景
        /// </summary>
        public void ChangeScene(params object[] args)
        {
            CallMethod("ChangeScene", args);
        }

        /// <summary>
        /// 瞬间切换场景
        /// </summary>
        public void ChangeSceneImmediate(params object[] args)
        {
            CallMethod("ChangeSceneImmediate", args);
        }

        /// <summary>
        /// 动画切换场景
        /// </summary>
        public void ChangeSceneWithAnim(params object[] args)
        {
            // After more than 900 seconds, for example 901, the timer restarts at 0 and unused
            // assets are released before Lua changes the scene.
            if (m_LifeTime > 900f)
            {
                m_LifeTime = 0f;
                Resources.UnloadUnusedAssets();
            }

            CallMethod("ChangeSceneWithAnim", args);
        }

        /// <summary>
        /// 切换到上一场景
        /// </summary>
        public void ChangeLastScene()
        {
            CallMethod("ChangeLastScene");
        }

        /// <summary>
        /// 执行Lua方法
        /// </summary>
        public object[] CallMethod(string func, params object[] args)
        {
            // Every Lua call from this class targets the module name "SceneManager".
            return Util.CallMethod("SceneManager", func, args);
        }
    }
}
