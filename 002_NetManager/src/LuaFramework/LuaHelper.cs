/*
 * Gathers static entry points that Lua calls to reach C# systems. They fetch framework managers by
 * their registered names and wrap Lua functions as C# delegates or UI listeners. They also edit
 * battle and team data held by the fight singletons, and turn second counts and strings into
 * display values. Each helper works alone, with no shared state. Callers are responsible for
 * passing non-null arguments and valid indices.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using System;
using System.Reflection;
using LuaFramework.Manager;
using SimpleJson;
using NetManager;
using System.Text;
using Fight;

namespace LuaFramework {
    /// <summary>
    /// Every member is static, so Lua calls these directly on the type without needing an instance.
    /// </summary>
    public static class LuaHelper {
        /// <summary>
        /// cjson getCSType
        /// </summary>
        /// <param name="classname"></param>
        /// <returns></returns>
        public static Type GetType(string classname) {
            // Searches only the assembly that holds this code and returns null when no type has
            // that name.
            Assembly assb = Assembly.GetExecutingAssembly();
            Type t = null;
            t = assb.GetType(classname); ;
            if (t == null) {
                t = assb.GetType(classname);
            }
            return t;
        }

        /// <summary>
        /// 取得面板管理器
        /// </summary>
        public static PanelManager GetPanelManager()
        {
            // Each manager getter asks AppFacade for the manager registered under the given
            // string. The string must match the name it was registered with.
            return AppFacade.Instance.GetManager<PanelManager>("PanelManager");
        }

        /// <summary>
        /// 取得资源管理器
        /// </summary>
        public static ResourcesManager GetResManager()
        {
            return AppFacade.Instance.GetManager<ResourcesManager>("ResourcesManager");
        }

        /// <summary>
        /// 取得网络监听器
        /// </summary>
        public static NetworkManager GetNetManager()
        {
            return AppFacade.Instance.GetManager<NetworkManager>("NetworkManager");
        }

        /// <summary>
        /// 取得音乐管理器
        /// </summary>
        public static MusicManager GetMusicManager()
        {
            return AppFacade.Instance.GetManager<MusicManager>("MusicManager");
        }

        public static DBDataManager GetDBDataManager()
        {
            return AppFacade.Instance.GetManager<DBDataManager>("DBDataManager");
        }

        public static GameDataManager GetGameDataManager()
        {
            return AppFacade.Instance.GetManager<GameDataManager>("GameDataManager");
        }

        public static LanguageManager GetLanguageManager()
        {
            return AppFacade.Instance.GetManager<LanguageManager>("LanguageManager");
        }

        /// <summary>
        /// The returned delegate keeps func alive and passes the clicked GameObject as its only
        /// argument.
        /// </summary>
        public static UIEventListener.VoidDelegate VoidDelegate(LuaFunction func)
        {
            return delegate(GameObject go)
            {
                func.Call(go);
            };
        }

        /// <summary>
        /// Wraps func as a parameterless Action and calls it with no arguments.
        /// </summary>
        public static Action Action(LuaFunction func)
        {
            return delegate()
            {
                func.Call();
            };
        }
        /// <summary>
        /// The event name serves both as the key and as the input to LoadingDataBase.Create.
        /// UnRegisterLoading must be given the same string.
        /// </summary>
        public static void RegisterLoading(string eventName)
        {
            LoadingDataTip.Instance.RegisterLoadingEvent(eventName, LoadingDataBase.Create(eventName));
        }

        public static void UnRegisterLoading(string eventName)
        {
            LoadingDataTip.Instance.UnRegisterLoadingEvent(eventName);
        }

        public static string GetBattleName()
        {
            return FightDataManager.Instance().CurrentBattle.InstanceName;
        }


        public static void LoadScene()
        {
            ManagerHelper.GetSceneManager().LoadScene();
        }

        public static int GetPowerNextTime()
        {
            return PowRecover.Instance.GetNextRecoverTime();
        }

        public static int GetSpPowerNextTime()
        {
            return ArenaPowRecover.GetPowRecover().GetNextRecoverTime();
        }

        /// <summary>
        /// Gives this animation its own instances of the skeleton data asset, its atlas and the
        /// atlas's first material. A later change to this animation's material then works on its
        /// own instances and not on the originals.
        /// </summary>
        public static void CloneSoldierAnimation(SkeletonAnimation animation)
        {
            Material material = animation.skeletonDataAsset.atlasAsset.materials[0];
            AtlasAsset atlas = animation.skeletonDataAsset.atlasAsset;
            SkeletonDataAsset dataAsset = animation.skeletonDataAsset;
            SkeletonDataAsset newDataAsset = UnityEngine.Object.Instantiate<SkeletonDataAsset>(dataAsset);
            AtlasAsset newAtlas = UnityEngine.Object.Instantiate<AtlasAsset>(atlas);
            Material newMaterial = UnityEngine.Object.Instantiate<Material>(material);
            // The new assets are wired in only if all three instances exist. Otherwise the
            // animation keeps its original assets.
            if (newDataAsset != null && newAtlas != null && newMaterial != null)
            {
                newDataAsset.atlasAsset = newAtlas;
                newAtlas.materials[0] = newMaterial;
                newAtlas.materials[0].SetColor("_TintColor", Color.white);
                animation.skeletonDataAsset = newDataAsset;
                // Reset rebuilds the Spine skeleton so that the new data asset takes effect.
                animation.Reset();
            }
        }

        /// <summary>
        /// Calls func with a single Lua string made from the raw bytes. lua_pushlstring takes the
        /// length explicitly, so zero bytes inside the buffer are kept. data must not be null,
        /// because its buffer is read before the func check.
        /// </summary>
        public static void OnCallLuaFunc(LuaStringBuffer data, LuaFunction func)
        {
            byte[] buffer = data.buffer;
            if (func != null)
            {
                LuaScriptMgr manager = AppFacade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr");
                // BeginPCall returns the stack top that PCall and EndPCall need to restore the
                // stack. EndPCall runs only when PCall reports success.
                int oldTop = func.BeginPCall();
                LuaDLL.lua_pushlstring(manager.lua.L, buffer, buffer.Length);
                if (func.PCall(oldTop, 1)) func.EndPCall(oldTop);
            }
            Debug.LogWarning("OnCallLuaFunc buffer:>>" + buffer + " lenght:>>" + buffer.Length);
        }

        /// <summary>
        /// data is read by the log before the null check on func, so it must not be null.
        /// </summary>
        public static void OnJsonCallFunc(string data, LuaFunction func)
        {
            Debug.LogWarning("OnJsonCallback data:>>" + data + " lenght:>>" + data.Length);
            if (func != null)
            {
                func.Call(data);
            }
        }

        /// <summary>
        /// Adds a new component on every call, with no check for one that is already there.
        /// </summary>
        public static LuaDragBehaviour AddLuaDragBehaviour(GameObject obj)
        {
            return obj.AddComponent<LuaDragBehaviour>();
        }

        public static void SetCameraCullingMask(string[] args)
        {
            // LayerMask.GetMask combines the named layers into one bitmask. For example, two named
            // layers give a mask with two bits set.
            UICamera.mainCamera.cullingMask = LayerMask.GetMask(args);
        }

        public static void SetCameraEventReceiverMask(string[] args)
        {
            // This mask picks the layers that receive NGUI events. The culling mask above picks
            // the layers that are drawn.
            UICamera.mainCamera.GetComponent<UICamera>().eventReceiverMask = LayerMask.GetMask(args);
        }

        /// <summary>
        /// Slots 0 to 4 of ids go to TeamAList and slot 5 onward goes to TeamBList at index minus
        /// 5. A 0 leaves that slot unchanged, -1 empties it, and any other value stores a newly
        /// created soldier. For example, {3,0,-1,0,0,7} sets A[0] from 3, keeps A[1], clears A[2]
        /// and sets B[0] from 7. Both lists must already be long enough.
        /// </summary>
        public static void SetFightPlayerSoldier(int[] ids)
        {
            LocalPlayerData localData = Fight.FightData.GetInstance().LocalPlayer;
            for(int index = 0; index < ids.Length; ++index)
            {
                if(ids[index] != 0)
                {
                    if (index < 5)
                    {
                        localData.TeamAList[index] = ids[index] == -1 ? null : PlayerSoldier.Create(-1, ids[index]);
                    }else
                        localData.TeamBList[index - 5] = ids[index] == -1 ? null : PlayerSoldier.Create(-1, ids[index]);
                }
            }
            
        }
        /// <summary>
        /// Fills the first null slot in TeamAList. If team A has no free slot, nothing happens.
        /// </summary>
        public static void AddFightSoldierToTeam(int id)
        {
            LocalPlayerData localData = Fight.FightData.GetInstance().LocalPlayer;
            for (int index = 0; index < localData.TeamAList.Count; ++index)
            {
                if(localData.TeamAList[index] == null)
                {
                    localData.TeamAList[index] = PlayerSoldier.Create(-1, id);
                    return;
                }
            }
        }

        public static void FightSoldierChangeTeam(int index)
        {
            // index is a position in the battle UI's barrack list.
            ProduceSoldierFrame produceSoldier = BattleUIController.Instance.m_BarrackList[index];
            produceSoldier.ChangePlayerSoldier(false);
        }

        public static void SetTimeScale(float scale)
        {
            // 1 is normal speed and 0 stops time-scaled updates.
            Time.timeScale = scale;
        }

        public static float GetTimeScale()
        {
            return Time.timeScale;
        }

        /// <summary>
        /// Here index is a battle soldier index passed straight to LocalPlayer, and the soldier is
        /// created with TrackLine.NONE.
        /// </summary>
        public static void ProduceSoldier(int index)
        {
            BattleSoldier soldier = LocalPlayer.Instance.GetBattleSoldier(index);
            LocalPlayer.Instance.CreateSoldier(soldier, TrackLine.NONE);
        }

        public static BattleSoldier GetBattleSoldier(int index)
        {
            // Unlike ProduceSoldier, index is a barrack slot here. The frame turns it into the
            // soldier index.
            ProduceSoldierFrame produceSoldier = BattleUIController.Instance.m_BarrackList[index];
            return LocalPlayer.Instance.GetBattleSoldier(produceSoldier.GetSoldierIndex());
        }

        public static bool isNotError(string str) {
            return SQLiteDataManager.GetInstance().GetCheckNameResult(str);
        }

        /// <summary>
        /// ASCIIEncoding turns each non-ASCII character into '?' (byte 63), which adds 2 while
        /// every other byte adds 1. For example, "ab中" gives 4. A literal '?' also counts as 2. str
        /// must not be null, because Equals is called on it.
        /// </summary>
        public static int getStringLength(string str) {
            if (str.Equals(string.Empty))
                return 0;
            int length = 0;
            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
            byte[] bytes = ascii.GetBytes(str);
            for (int i = 0; i <= bytes.Length - 1; i++) {
                if (bytes[i] == 63) {
                    length++;
                }
                length++;
            }
            return length;
        }
        public static void AddButtonLisenter(GameObject obj, LuaFunction func)
        {
        
            // An existing listener is reused. Assigning onClick replaces any earlier handler
            // instead of adding to it.
            ButtonLisenter bl = obj.GetComponent<ButtonLisenter>();
            if(bl == null)
                bl = obj.AddComponent<ButtonLisenter>();

            bl.onClick = delegate(GameObject go)
            {
                // The listener removes itself before calling Lua, so each registration handles one
                // click.
                GameObject.DestroyImmediate(bl);
                func.Call();
            };
        }

        /// <summary>
        /// Returns the id of the soldier whose keyId matches, or -1 when there is no match. The
        /// first match that belongs to any team ends the search with -1. Otherwise, among several
        /// matches the last one's id wins.
        /// </summary>
        public static int GetAwaitSoldierId(int keyId)
        {
            List<PlayerSoldier> list = PlayerDataManager.GetInstance().GetPlayerSoldiers();

            int id = -1;
            for(int index = 0; index < list.Count; ++index)
            {
                if(list[index].keyId == keyId)
                {
                    if (list[index].GetOwnTeamKeyIdList().Count > 0)
                    {
                        return -1;
                    }
                    id = list[index].id;
                }
                    
            }

            return id;
        }

        public static void ClearBattleTowerCD()
        {
            LocalPlayer.Instance.ClearTowerSkillCD();
        }

        public static void ReadyBattleFoodUpgrade()
        {
            LocalPlayer.Instance.ReadyUpgradeFood();
        }
        public static void SetPlayerFood(float food)
        {
            // Food can only rise here. With Food at 50, passing 30 keeps 50 and passing 80 sets
            // 80.
            LocalPlayer.Instance.Food = Mathf.Max(LocalPlayer.Instance.Food, food);
        }

        /// <summary>
        /// time is in seconds. 3725 gives "01:02:05", and 90061 gives "1天01:01:01" because hours
        /// hold only what is left after whole days.
        /// </summary>
        public static string TimeToString(long time)
        {
            TimeSpan ts = new TimeSpan(time * TimeSpan.TicksPerSecond);
            if(ts.Days > 0) {
                return ts.Days.ToString() + "天" + ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
            }
            return ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
        }

        public static string DateToString(long  time)
        {
            // The Unix epoch is moved into the local time zone, then time seconds are added. Only
            // the clock time is printed. With UTC+8, time 3600 gives "09:00:00".
            DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            TimeSpan toNow = new TimeSpan(time * TimeSpan.TicksPerSecond );
            return dt.Add(toNow).ToString("HH:mm:ss");
        }

    public static string GetCountDown(int time)
    {
        // Seconds are dropped and nothing is zero-padded. 90061 gives "1天1时1分".
        TimeSpan t = TimeSpan.FromSeconds(time);
        return Convert.ToString(t.Days) + "天" + Convert.ToString(t.Hours) + "时" + Convert.ToString(t.Minutes) + "分";
    }

    public static string ShieldWords(string str)
    {
       // Filtering is done by the SQLite data manager, and the string it returns is passed on
       // unchanged.
       return  SQLiteDataManager.GetInstance().ShieldWords(str);
    }


    public static void AddCommonItem(CommonItem item) {
        PublicTools.AddCommonItem(item);
    }

    /// <summary>
    /// Sets stats on the first non-null soldier whose BaseData.Id equals soldierId. attribute is read in
    /// the order HP, Atk, MoveSpeed, Dodge. A shorter array changes only the leading stats, and
    /// entries past index 3 are ignored.
    /// </summary>
    public static void ChangeSoldierAttribute(int soldierId, float[] attribute)
    {
        foreach(BattleSoldier soldier in LocalPlayer.Instance.m_SoldierList)
        {
            if(soldier != null)
            {
                if(soldier.BaseData.Id == soldierId)
                {
                    for(int index = 0; index < attribute.Length; ++index)
                    {
                        switch(index)
                        {
                            case 0:
                                soldier.HP = attribute[index];
                                break;
                            case 1:
                                soldier.Atk = attribute[index];
                                break;
                            case 2:
                                soldier.MoveSpeed = attribute[index];
                                break;
                            case 3:
                                soldier.Dodge = attribute[index];
                                break;
                        }
                    }
                    
                    break;
                }
            }
        }
    }
}
}
