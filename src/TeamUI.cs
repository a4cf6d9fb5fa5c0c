/*
 * Holds two windows. ShopUI shows the player's money, which the Money delegate keeps current. It
 * builds one card per shopDic entry from a template and gives each unsold card a buy handler. Init
 * creates a GameTimer that OnUpdate advances. onTimer refreshes the shop once the elapsed time
 * passes RecoverTime, shows the countdown and registers itself again. TeamUI only binds its close
 * button and tweens its grid.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : SingletonUI<ShopUI>
{
    /// <summary>
    /// Created in Init; OnUpdate uses ?. so frames before Init skip it.
    /// </summary>
    private GameTimer timer;

    public override string uiName
    {
        get
        {
            return UIType.ShopUI.ToString();
        }
    }

    public ShopUI()
    {
        m_sort_order = 3;
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        Find<Button>("close").onClick.AddListener(() => Close());
        
        // RemoveEvent detaches the same handler; without that pair, money changes would still
        // reach this window after its events are removed.
        RoleProperty.Instance.Money.delegateMethod += UpdateMoneyTxt;
    }

    protected override void RemoveEvent()
    {
        base.RemoveEvent();
        RoleProperty.Instance.Money.delegateMethod -= UpdateMoneyTxt;
    }

    private void UpdateMoneyTxt(int val) 
    {
        Find<Text>("bg/money/Text").text = val.ToString();
    }

    protected override void Init()
    {
        base.Init();

        // The delegate only writes the text when it fires, so the current value is set once here.
        this.Find<Text>("bg/money/Text").text = RoleProperty.Instance.Money.Value.ToString();
        //创建定时器和添加定时器
        timer = new GameTimer();
        // The timer must exist before onTimer runs, because onTimer registers itself on it.
        UpdateShopItem();
        onTimer();   
    }

    private void UpdateShopItem() 
    {
        //先清空窗口下所有子节点
        Transform temp = this.Find("bg/content").transform;
        // DestroyImmediate removes the child at once, so childCount drops each pass; a deferred
        // Destroy would leave the count unchanged and never end the loop.
        while (temp.childCount != 0)
        {
            UnityEngine.Object.DestroyImmediate(temp.GetChild(0).gameObject);
        }
        //根据商城记录创建商品界面
        foreach (var item in RoleProperty.Instance.shopDic)
        {
            var shopId = item.Key;
            var value = item.Value;

            // Each card is a clone of the bg/item template, placed under bg/content, and is
            // activated explicitly.
            GameObject itemObj = GameObject.Instantiate(this.Find("bg/item"), this.Find("bg/content").transform);

            itemObj.SetActive(true);
            var shopItem = SingleBase<GameConfig>.Instance.getShopById(shopId);
            if (shopItem != null)
            {
                //icon
                itemObj.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(shopItem["Icon"]);
                itemObj.transform.Find("buyBtn/moneyTxt").GetComponent<Text>().text = shopItem["Cost"];
                itemObj.transform.Find("nameTxt").GetComponent<Text>().text = shopItem["Name"];
                itemObj.transform.Find("desTxt").GetComponent<Text>().text = shopItem["Des"];
                // A bought entry only shows the sold-out label and gets no listener, so clicking
                // it does nothing.
                if (value)
                {
                    //如果已经购買
                    itemObj.transform.Find("buyBtn/Text").GetComponent<Text>().text = "售空";
                }
                else  //购买事件
                {
                    itemObj.transform.Find("buyBtn").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Cost is checked against Money before BuyShopById, so a purchase is only
                        // attempted when the player can afford it.
                        int cost = int.Parse(shopItem["Cost"]);
                        if (cost > RoleProperty.Instance.Money.Value)
                        {
                            Singleton<GameFacade>.Instance.UIManager.ShowTip("金币不足");
                            return;
                        }

                        // On success, all listeners are removed, so the same card cannot buy
                        // twice.
                        if (RoleProperty.Instance.BuyShopById(shopItem))
                        {
                            itemObj.transform.Find("buyBtn/Text").GetComponent<Text>().text = "售空";
                            //清除已有事件
                            itemObj.transform.Find("buyBtn").GetComponent<Button>().onClick.RemoveAllListeners();
                            Singleton<GameFacade>.Instance.UIManager.ShowTip("购买成功");
                        }
                        else
                        {
                            Singleton<GameFacade>.Instance.UIManager.ShowTip("购买失败");
                        }
                    });

                }

            }
        }

    }

    public override void OnUpdate(float dt)
    {
        base.OnUpdate(dt);
        timer?.OnUpdate(dt);
    }

    /// <summary>
    /// Example: with RecoverTime 3600 and RunTimeDiff 1000, no refresh happens, 2600 seconds remain
    /// and the label shows 00:43:20.
    /// </summary>
    private void onTimer()
    {
        //真实时间到一定时间后更新商城
        if (RoleProperty.Instance.RunTimeDiff() > RoleProperty.Instance.RecoverTime)
        {
            RoleProperty.Instance.UpdateShopData();
            //界面更新
            UpdateShopItem();
            ///跳转后记录最新记录时间
            RoleProperty.Instance.RunReTime.Value = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        }
        //显示距下次刷新的剩余时间
        TimeSpan timeSpan = new TimeSpan(0, 0, System.Convert.ToInt32(RoleProperty.Instance.RecoverTime - RoleProperty.Instance.RunTimeDiff()));
        this.Find<Text>("timeTxt/txt").text = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);

        // Registering again on each call makes the check and countdown repeat for as long as
        // OnUpdate advances the timer.
        this.timer.Register(1, onTimer);
    }

}
//队伍
public class TeamUI : SingletonUI<TeamUI>
{
    public override string uiName
    {
        get
        {
            return UIType.TeamUI.ToString();
        }
    }

    public TeamUI()
    {
        m_sort_order = 1;
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        this.Find<Button>("closeBtn").onClick.AddListener(() => { this.Close(); });
    }

    protected override void Init()
    {
        base.Init();
        //5s移动到顶部
        this.Find("grid").transform.DOLocalMoveY(0, 5);
    }
}
