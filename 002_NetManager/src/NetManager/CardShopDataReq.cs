/*
 * Fetches and buys goods in the limited-time card shop and handles the server's notice that the
 * shop has opened. SendRequestCardShop stores its refresh argument in the static refreshMark, and
 * OnResponseCardShop reads it to decide whether the reply's currency totals are applied. The fetch
 * and buy handlers treat errcode -1 as success, and the notice handler compares against
 * NetErrorCode.Success. Every handler reports its errcode through EventHelper.OnRespone at the
 * end.
 */
using SimpleJson;
using System.Collections.Generic;

namespace NetManager
{
    public class CardShopDataReq
    {
        private const string KEY_GUID = "GUID";
        private const string KEY_REFRESH = "REFRESH";
        private const string KEY_GOODSID = "GOODSID";
        /// <summary>
        /// Holds the refresh value of the latest shop request; it is -1 until the first request is
        /// sent.
        /// </summary>
        private static int refreshMark = -1;
        public static void SendRequestCardShop(int refresh)
        {
            refreshMark = refresh;
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            json[KEY_REFRESH] = refresh;
            ManagerHelper.GetNetManager().SendMessage("connector.shopHandler.getLimitTimeShop", json);
        }
        public static void OnResponseCardShop(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<NetCardShopDataNew>(ev.eventValue);
            if (res.errcode == -1)
            {
                ManagerHelper.GetGameDataManager().SetCardShop(res.data);
                ManagerHelper.GetGameDataManager().GetPlayerInfo().ShopCountdown = res.data.Countdown;
                // Currency is overwritten only when the reply has a CostType other than -1 and the
                // last request was sent with refresh 1; a request sent with refresh 0 leaves
                // Diamond and Gold untouched.
                if (res.data.CostType != -1 && refreshMark == 1)
                {
                    PlayerInfo pd = ManagerHelper.GetGameDataManager().GetPlayerInfo();
                    if (pd != null)
                    {
                        pd.ShopCountdown = res.data.Countdown;
                        pd.Diamond = res.data.Diamond;
                        pd.Gold = res.data.Gold;
                    }
                }
            }

            EventHelper.OnRespone("connector.shopHandler.getLimitTimeShop", res.errcode);
        }

        public static void SendRequestCardBuy(int goodId)
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            json[KEY_GOODSID] = goodId;
            ManagerHelper.GetNetManager().SendMessage("connector.shopHandler.buyLimitTimeShop", json);
        }
        public static void OnResponseCardBuy(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<NetCardBuy>(ev.eventValue);
            if (res.errcode == -1)
            {
                // The purchase is stored, each returned good is added to the player, the goods
                // list is published, and then the server's Diamond and Gold totals replace the
                // local ones.
                ManagerHelper.GetGameDataManager().SetCardItemData(new CardItemBuy(res.data));
                List<CommonItem> itemList = res.data.Goods;
                for (int i = 0; i < itemList.Count; i++)
                {
                    PublicTools.AddCommonItem(itemList[i]);
                }
                PlayerDataManager.GetInstance().CardShopData.SetValue(res.data.Goods);
                PlayerInfo pd = ManagerHelper.GetGameDataManager().GetPlayerInfo();
                if (pd != null)
                {
                    pd.Diamond = res.data.Diamond;
                    pd.Gold = res.data.Gold;
                }
            }

            EventHelper.OnRespone("connector.shopHandler.buyLimitTimeShop", res.errcode);
        }
        public static void OnNotifyCardShop(NetEventBase ev)
        {
            // The notice carries only an int, which is used as the shop countdown.
            var res = NetCommonTools.AnalysisData<int>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                ManagerHelper.GetGameDataManager().GetPlayerInfo().ShopCountdown = res.data;
                // Sets the scene-shared flag CardShopMark to 1 so other scenes can see that the
                // shop opened.
                SceneShardData.GetInstance().SetInt("CardShopMark", 1);
            }
            // Reported under the notice name rather than a request route.
            EventHelper.OnRespone("onOpenLimitTimeShop", res.errcode);
        }
    }
}
