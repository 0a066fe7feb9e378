/*
 * Runs the post-login loading screen as a queue of steps that execute one at a time. A step either
 * sends a request or does local work, and the next step starts only after the current one is
 * marked finished. Awake registers one shared handler on every server route the steps answer on,
 * then builds the queue. Start runs the first step, and Update dequeues a finished front step,
 * updates the percentage label and starts the next. The last step starts a coroutine that loads UI
 * prefabs one by one and then switches to the Story scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DataLoadController : MonoBehaviour
{
    public UILabel tipLabel;
    public UILabel progressLabel;
    public UITexture m_Background;

    /// <summary>
    /// Progress denominator: queue steps plus prefab paths. It is set once the queue is built and
    /// is lowered by one for each prefab that LoadAllResources finishes.
    /// </summary>
    private int m_MaxRequestCount;
    /// <summary>
    /// Candidate background textures. Start picks one at random, so the list needs at least one
    /// entry or indexing throws.
    /// </summary>
    public List<Texture> m_LoadingList = new List<Texture>();

    //装载数据对队列，进行循环发送请求  连带发送参数
    Queue<LoadingRequest> loadDataQueue = new Queue<LoadingRequest>();

    /// <summary>
    /// Prefab paths in "Module/Name" form, loaded in order after the last queue step runs. Each
    /// entry must contain a '/', e.g. "CurrencyShop/GoldShopPanel" splits into module
    /// "CurrencyShop" and name "GoldShopPanel".
    /// </summary>
    List<string> loadResourcesList = new List<string>();
    /// <summary>
    /// Listeners are registered before the queue is built, so a reply to any step reaches
    /// OnNetCommondData.
    /// </summary>
    void Awake()
    {
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.equipmentHandler.get", OnNetCommondData);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.soldierHandler.sendPlayerSoldier", OnNetCommondData);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.getCopiesData", OnNetCommondData);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.itemHandler.sendPlayerTreasure", OnNetCommondData);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.playerHandler.sendGuide", OnNetCommondData);

        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.getFriendData", OnNetCommondData);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.itemHandler.sendPlayerItem", OnNetCommondData);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.activityHandler.sendPlayerLoginReward", OnNetCommondData);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.lotteryHandler.getLottery", OnNetCommondData);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.soldierHandler.getCollectionData", OnNetCommondData);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.getRechargeData", OnNetCommondData);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.upgradeHandler.getTechnologyData", OnNetCommondData);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.playerHandler.getDataVersion", OnNetCommondData);
        EventDispatcher.GetInstance().RegisterNetEventListener(NetManager.CGNetConst.ROUTE_ACTIVITY_GETDATA, OnNetCommondData);

        InitLoadDataQueue();
    }


    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.equipmentHandler.get", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.taskHandler.getTaskData", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.soldierHandler.sendPlayerSoldier", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.getCopiesData", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.itemHandler.sendPlayerTreasure", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.playerHandler.sendGuide", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.getFriendData", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.itemHandler.sendPlayerItem", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.activityHandler.sendPlayerLoginReward", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.lotteryHandler.getLottery", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.soldierHandler.getCollectionData", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.getRechargeData", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.upgradeHandler.getTechnologyData", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.playerHandler.getDataVersion", OnNetCommondData);
        EventDispatcher.GetInstance().UnRegisterNetEventListener(NetManager.CGNetConst.ROUTE_ACTIVITY_GETDATA, OnNetCommondData);

    }

    void Start()
    {
        tipLabel.text = Localization.Format("Loading_DataLoadController_tip", SQLiteDataManager.GetInstance().GetRandomMessageInfo(1).Message);

        // Random.Range with int arguments excludes the upper bound, so the index stays inside the
        // list. An empty list makes Range(0,0) return 0 and the indexer throw.
        m_Background.mainTexture = m_LoadingList[UnityEngine.Random.Range(0, m_LoadingList.Count)];

        // The loading tip stays off for the whole loading screen and is turned back on in
        // LoadDataComplete just before the scene change.
        LoadingDataTip.Instance.IsEnable = false;
        // Awake has already filled the queue, so Peek finds a front step here. Only this first
        // step is started from Start; later ones are started from Update.
        LoadingRequest load = loadDataQueue.Peek();
        if (load != null)
        {
            load.OnLoadingFunc();
        }
    }


    void Update()
    {
        // Once the last step is dequeued the queue stays empty and Update does nothing; the scene
        // change then comes from LoadAllResources.
        if (loadDataQueue.Count <= 0)
        {
            return;
        }
        LoadingRequest lr = loadDataQueue.Peek(); //实际进度数据 查找


        // The front step stays in place until its Finish flag is set, either by a server reply or
        // by its own callback calling OnFinishLoadData.
        if (lr.Finish == false)
        {
            return;
        }

        loadDataQueue.Dequeue(); //删除第一个数据 
        // The denominator counts queue steps plus prefabs, e.g. 14 steps and 11 prefabs give 25;
        // the prefabs load after the queue, so none counts as done here. Once the first step is
        // dequeued, (25-13-11)*100/25 = 4%. Integer division rounds down.
        int Progress = (m_MaxRequestCount - loadDataQueue.Count - loadResourcesList.Count) * 100 / m_MaxRequestCount; //数据下载得进度
        progressLabel.text = Progress.ToString() + "%";
        if (loadDataQueue.Count <= 0)
        {

            return;
        }
        // The next step starts in the same frame the previous one is removed, so at most one step
        // is in progress at a time.
        lr = loadDataQueue.Peek();
        if (lr != null)
        {

            lr.OnLoadingFunc();
        }
    }

    private void InitLoadDataQueue()
    {
        //登录步骤  3.1 请求基础大部分数据
        loadDataQueue.Enqueue(LoadingRequest.Create("Init Equipment", EquipmentDataReq.SendRequestGetEquipmentData)); 
        loadDataQueue.Enqueue(LoadingRequest.Create("Init PlayerSoldier", NetManager.CommonDataReq.SendRequestPlayerSoldiers));         
        loadDataQueue.Enqueue(LoadingRequest.Create("Init CopiesData", NetManager.CommonDataReq.SendRequestPlayerCopiesData));       
        loadDataQueue.Enqueue(LoadingRequest.Create("Init TreasureData ", NetManager.CommonDataReq.SendRequestGetTreasureData));     
        loadDataQueue.Enqueue(LoadingRequest.Create("Init FriendData", NetManager.CommonDataReq.SendRequestGetFriendInfoData));      
        loadDataQueue.Enqueue(LoadingRequest.Create("Init MaterialApplyData", NetManager.ItemDataReq.SendRequestGetItemData));  
        loadDataQueue.Enqueue(LoadingRequest.Create("Init 7Day",NetManager.DaysRewardDataReq.SendReqeustGetDaysRewardData));      
        loadDataQueue.Enqueue(LoadingRequest.Create("Init Technology", NetManager.CommonDataReq.SendReqeustGetTechnologyData));  
        loadDataQueue.Enqueue(LoadingRequest.Create("Init ReCharge", NetManager.ReChargeReq.SendRequestReCharge));    
        loadDataQueue.Enqueue(LoadingRequest.Create("Init VersionData", NetManager.VersionReq.SendRequestVersion));     
        loadDataQueue.Enqueue(LoadingRequest.Create("Init GuideData", NetManager.CommonDataReq.SendRequestGetGuideData, false)); 

        // Local step with no server reply: it initializes fight data and then marks itself
        // finished, since it is at the front of the queue when it runs.
        loadDataQueue.Enqueue(LoadingRequest.Create("Init Fight", () =>
        {
            FightDataManager.Instance().Init();
            OnFinishLoadData();
        }, false)); 
        loadDataQueue.Enqueue(LoadingRequest.Create("Init ActivityData", NetManager.ActivityDataReq.SendRequestGetActivityData));



        loadResourcesList.Add("Lobby/LobbyPanel");
        loadResourcesList.Add("Activity/ActivityPanel");
        loadResourcesList.Add("Activity/ActivitySetPanel");
        loadResourcesList.Add("Mail/MailPanel");
        loadResourcesList.Add("Task/TaskPanel");
        loadResourcesList.Add("Shared/TeamSoldierInfo");
        loadResourcesList.Add("CurrencyShop/DiamondShopPanel");
        loadResourcesList.Add("CurrencyShop/GoldShopPanel");
        loadResourcesList.Add("CurrencyShop/PowerShopPanel");
        loadResourcesList.Add("CurrencyShop/SpecialPowerShopPanel");
        loadResourcesList.Add("Guide/GuidePanel");

        // Last step: it starts the prefab coroutine and marks itself finished right away, so
        // Update dequeues it while the prefabs are still loading.
        loadDataQueue.Enqueue(LoadingRequest.Create(string.Empty, () => //此为加载资源    加载完毕后 切换randing场景；
        {  //进入场景，显示加载资源，调用资源加载， 加载完毕后 发送 AppConfig Ready
            base.StartCoroutine(LoadAllResources());
            OnFinishLoadData();
        }));//加载全部场景资源

        m_MaxRequestCount = loadDataQueue.Count + loadResourcesList.Count;
    }

    IEnumerator LoadAllResources()
    {
        int index = -1;
        string moduleName = string.Empty;
        string name = string.Empty;

        for (int i = 0; i < loadResourcesList.Count; ++i)
        {
            index = loadResourcesList[i].IndexOf('/');
            moduleName = loadResourcesList[i].Substring(0, index);
            name = loadResourcesList[i].Substring(index + 1);

            ResourceRequest request = LuaFramework.Util.LoadModulePrefabAync(moduleName, name);
            // Each prefab must finish before the next one starts; isDone is polled once per frame.
            while (!request.isDone)
            {
                yield return new WaitForEndOfFrame();
            }

            // The label is only rewritten by Update when a queue step is dequeued, not here.
            --m_MaxRequestCount;
        }

        LoadDataComplete();
    }

    /// <summary>
    /// Marks whichever step is at the front as finished, and Update picks that up on its next
    /// frame. Queue.Peek throws on an empty queue, so this must run while a step is still queued.
    /// </summary>
    private void OnFinishLoadData()
    {

        LoadingRequest item = loadDataQueue.Peek(); //判断队列中得数据,结束一个请求
        if (item != null)
        {
            item.Finish = true;
        }
    }

    private void LoadDataComplete()
    {

        LoadingDataTip.Instance.IsEnable = true;
        ManagerHelper.GetSceneManager().ChangeSceneImmediate(new object[] { GameScene.Story });
    }

    /// <summary>
    /// A reply on any registered route completes the current front step, because the route is not
    /// matched to a step. Correct order therefore relies on each reply arriving while its step is
    /// at the front. ErrCode -1 means success; any other code shows an error box and leaves the
    /// step unfinished, so the queue does not advance.
    /// </summary>
    private void OnNetCommondData(EventCustom ev) //统一调用方法
    {
        LoadingRequest lr = loadDataQueue.Peek();
        int errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
        this.OnFinishLoadData();
    }
}
