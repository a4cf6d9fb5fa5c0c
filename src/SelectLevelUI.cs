/*
 * Shows a sideways-scrolling row of level cards built from GameConfig's level lines. A level is
 * unlocked when its Id is a key in RoleProperty.levelDic. Unlocked cards get a play button that
 * loads the level, a button that opens BossDesUI for the level's BossId, and a killed marker when
 * the dictionary value is true. Locked cards are darkened and show placeholder text. The grid is
 * tweened over half a second between maxPos_x and minPos_x in steps of one 750-unit card width.
 */
using System.Collections.Generic;

using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;


public class SelectLevelUI : SingletonUI<SelectLevelUI>
{
    public override string uiName => UIType.SelectLevelUI.ToString();

    private float movePos_x;
    private float minPos_x;
    private float maxPos_x;

    public SelectLevelUI()
    {
        m_sort_order = 1;
    }

    protected override void Init()
    {
        base.Init();

        // Both start at the same offset, so the prev button can never scroll right of the first
        // card.
        movePos_x = -965;
        maxPos_x = -965;
        InitLevelData();
    }

    void InitLevelData()
    {
        List<Dictionary<string, string>> lines = SingleBase<GameConfig>.Instance.getLevelLines();

        // Leftmost offset: the grid can move one card width left for each card beyond three, e.g.
        // 5 levels gives -965 - 2*750 = -2465.
        minPos_x = movePos_x - (lines.Count - 3) * 750;

       
        // Index of the last unlocked line in config order; each later unlocked line overwrites it.
        int lastUnlocked = -1;

        for (int i = 0; i < lines.Count; i++)
        {
            Dictionary<string, string> dic = lines[i];
            GameObject item = Object.Instantiate(Find("scroll/grid/item"), Find("scroll/grid").transform);
            item.SetActive(true);

            Image icon = item.transform.Find("content/icon").GetComponent<Image>();
            icon.sprite = Resources.Load<Sprite>(dic["Icon"]);

            string id = dic["Id"];

            // Locked card: darkened icon and placeholder labels, and no listeners are added here.
            if (!RoleProperty.Instance.levelDic.ContainsKey(id))
            {

                icon.color = Color.black;
                item.transform.Find("Text").GetComponent<Text>().text = "???";
                item.transform.Find("Button/Text").GetComponent<Text>().text = "未解锁";
                continue;
            }
            else
            {
                lastUnlocked = i;

                item.transform.Find("Text").GetComponent<Text>().text = dic["Name"];

                Button btn = item.transform.Find("Button").GetComponent<Button>();

                // dic is declared per iteration, so each closure loads its own level and boss.
                btn.onClick.AddListener(() => {
                    GameFacade.Instance.SceneManager.LoadScene(dic);
                });


                Button DesBtn = item.transform.Find("DesBtn").GetComponent<Button>();
                DesBtn.gameObject.SetActive(true);
                DesBtn.onClick.AddListener(delegate {
                    GameFacade.Instance.UIManager.ShowUI<BossDesUI>(UIType.BossDesUI, (ui) => {
                        ui.InitData(dic["BossId"]);
                    });
                });

                if (RoleProperty.Instance.levelDic[id] == true)
                {
                    item.transform.Find("content/killed").gameObject.SetActive(true);
                }
            }

        }

        // Scroll toward the last unlocked card: with lastUnlocked 1, -965 - 750 = -1715. The clamp
        // below stops the grid moving past the leftmost offset.
        movePos_x -= lastUnlocked * 750;

        if (movePos_x < minPos_x)
        {
            movePos_x = minPos_x;
        }


        Find("scroll/grid").transform.DOLocalMoveX(movePos_x, 0.5f);
    }

    protected override void AddEvents()
    {
        this.Find<Button>("preBtn").onClick.AddListener(onPreBtn);

        this.Find<Button>("nextBtn").onClick.AddListener(onNextBtn);

        Find<Button>("content/close").onClick.AddListener(() => { Close(); });

    }

    void onPreBtn()
    {
        // One card to the right, stopping at the starting offset.
        movePos_x += 750;

        if (movePos_x >= maxPos_x)
        {
            movePos_x = maxPos_x;
        }


        Find("scroll/grid").transform.DOLocalMoveX(movePos_x, 0.5f);

    }


    void onNextBtn()
    {
        movePos_x -= 750;

        if (movePos_x < minPos_x)
        {
            movePos_x = minPos_x;
        }


        Find("scroll/grid").transform.DOLocalMoveX(movePos_x, 0.5f);

    }

}
