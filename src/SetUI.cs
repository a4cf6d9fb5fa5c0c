/*
 * Builds a paused settings popup with five tab panels: bag, sound, graph, control and other. Init
 * copies stored values from Defines, PlayerProperty, RoleProperty and the audio manager into the
 * widgets, and AddEvents wires every widget back to those stores. Control buttons can be dragged
 * and rescaled. Each change is written to Defines and announced with onUpdateBtnEvent. In the bag,
 * skills move between a bottom grid and an equipped grid. A slot named "item" marks an empty slot
 * in both grids. selectId and selectIndex carry the chosen bottom slot from its click listener to
 * the add button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton popup; Show pauses game time and Close resumes it, so every handler here runs while
/// time-scaled updates are stopped.
/// </summary>
public class SetUI : SingletonUI<SetUI>
{
    /// <summary>
    /// Skill id of the last clicked filled bottom-grid slot; read by onAddSkillBtn, so it is only
    /// meaningful after such a click.
    /// </summary>
    private string selectId;
    /// <summary>
    /// Child index in the bottom grid of that same clicked slot, used to empty the slot once the
    /// skill is equipped.
    /// </summary>
    private int selectIndex;
    /// <summary>
    /// The UI name is the text of the SetUI member of the UIType enum.
    /// </summary>
    public override string uiName
    {
        get
        {
            return UIType.SetUI.ToString();
        }
    }
    /// <summary>
    /// Sets the inherited sort order to 3 at construction, before Init or Show run.
    /// </summary>
    public SetUI()
    {
        m_sort_order = 3;
    }

    /// <summary>
    /// Init only reads state into the widgets; the listeners that write state back are attached in
    /// AddEvents.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        // In the login scene the fifth tab button is hidden, so the OtherSet panel with its
        // return-to-login and quit buttons cannot be opened there.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "login")
        {
            Find("content/btn4").SetActive(false);
        }

        Find<RectTransform>("content/CtlSet/right/jumpBtn").anchoredPosition = Defines.JumpBtnPos;
        Find<RectTransform>("content/CtlSet/right/jumpBtn").localScale = Defines.JumpBtnScale;
        Find<RectTransform>("content/CtlSet/right/talkBtn").anchoredPosition = Defines.TalkBtnPos;
        Find<RectTransform>("content/CtlSet/right/talkBtn").localScale = Defines.TalkBtnScale;
        Find<RectTransform>("content/CtlSet/right/rollBtn").anchoredPosition = Defines.RollBtnPos;
        Find<RectTransform>("content/CtlSet/right/rollBtn").localScale = Defines.RollBtnScale;
        Find<RectTransform>("content/CtlSet/right/attackBtn").anchoredPosition = Defines.AttackBtnPos;
        Find<RectTransform>("content/CtlSet/right/attackBtn").localScale = Defines.AttackBtnScale;
        Find<RectTransform>("content/CtlSet/left/stick").anchoredPosition = Defines.JoystickPos;
        Find<RectTransform>("content/CtlSet/left/stick").localScale = Defines.JoystickScale;

        // Sliders show only the x component because the scale handlers always set x and y to the
        // same slider value.
        Find<Slider>("content/CtlSet/stick/slider").value = Defines.JoystickScale.x;
        Find<Slider>("content/CtlSet/attack/slider").value = Defines.AttackBtnScale.x;
        Find<Slider>("content/CtlSet/jump/slider").value = Defines.JumpBtnScale.x;
        Find<Slider>("content/CtlSet/talk/slider").value = Defines.TalkBtnScale.x;
        Find<Slider>("content/CtlSet/roll/slider").value = Defines.RollBtnScale.x;

        // Stat labels are filled once here and are not refreshed while the popup stays open.
        Find<Text>("content/BagSet/left/hp/Text").text = PlayerProperty.Instance.MaxHp.Value.ToString();
        Find<Text>("content/BagSet/left/power/Text").text = PlayerProperty.Instance.MaxPower.Value.ToString();
        Find<Text>("content/BagSet/left/attack/Text").text = PlayerProperty.Instance.Attack.Value.ToString();
        Find<Text>("content/BagSet/left/kill/Text").text = PlayerProperty.Instance.Kill.Value.ToString();
        Find<Text>("content/BagSet/left/die/Text").text = PlayerProperty.Instance.Die.Value.ToString();
        InitSkillData();

        Find<Toggle>("content/soundSet/toggle").isOn = Singleton<GameFacade>.Instance.AudioManager.IsOpen;

        Find<Slider>("content/soundSet/sound").value = AudioManager.audioMultiple;
    }

    /// <summary>
    /// Fills bottom-grid child i with skill skillArr[i]; this requires the grid to have at least as
    /// many children as skillArr has entries. The child's name becomes the skill id, which is how
    /// later code tells filled slots from "item" slots.
    /// </summary>
    private void InitSkillData()
    {
        Transform gridTf = Find("content/BagSet/bottom/grid").transform;
        for (int i = 0; i < RoleProperty.Instance.skillArr.Count; ++i)
        {
            string id = RoleProperty.Instance.skillArr[i];
            Dictionary<string, string> dic = SingleBase<GameConfig>.Instance.getSkillById(id);
            gridTf.GetChild(i).Find("icon").gameObject.SetActive(true);
            gridTf.GetChild(i).Find("icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(dic["Icon"]);
            gridTf.GetChild(i).transform.name = id;
            // The loop variable i is shared by every closure made in the loop, so each listener
            // captures its own copy to remember its slot.
            int _index = i;
            // Clearing first keeps exactly one listener per slot even when this setup runs more
            // than once.
            gridTf.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
            gridTf.GetChild(i).GetComponent<Button>().onClick.AddListener(() => {
                // The name is checked at click time because onAddSkillBtn can empty this slot
                // after the listener was attached.
                if (gridTf.GetChild(_index).name == "item")
                    return;
                selectId = dic["Id"];
                selectIndex = _index;
                // Opening the description panel also exposes addBtn, which acts on the selectId
                // and selectIndex just stored.
                Find("content/BagSet/right/bg").gameObject.SetActive(true);
                Find<Text>("content/BagSet/right/bg/msgTxt").text = dic["Des"];
            });
        }

        // j walks the equipped grid in the dictionary's enumeration order, filling one child per
        // entry. For example, with two entries, children 0 and 1 show icons and drop their lock,
        // and later children are left as they are.
        int j = 0;
        Transform gridTf2 = Find("content/BagSet/zhuangbei/grid").transform;
        foreach(var v in PlayerProperty.Instance.skillDic)
        {
            Dictionary<string, string> dic = SingleBase<GameConfig>.Instance.getSkillById(v.Value);
            gridTf2.GetChild(j).Find("icon").gameObject.SetActive(true);
            gridTf2.GetChild(j).Find("lock").gameObject.SetActive(false);
            gridTf2.GetChild(j).Find("icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(dic["Icon"]);
            gridTf2.GetChild(j).name = dic["Id"];
            // Clicking an equipped slot sends it back to the bottom grid through onRemoveSkill.
            Register(gridTf2.GetChild(j).gameObject).onClick = onRemoveSkill;
            j++;
        }
    }

    /// <summary>
    /// The UI changes only after PlayerProperty.AddSkill accepts selectId. On a refusal the method
    /// just logs a message, and both grids and the description panel stay as they were.
    /// </summary>
    private void onAddSkillBtn()
    {
        if (PlayerProperty.Instance.AddSkill(selectId))
        {
            Transform gridTf = Find("content/BagSet/bottom/grid").transform;
            // Renaming the slot to "item" makes its listener return early, so the emptied slot can
            // no longer be selected.
            gridTf.GetChild(selectIndex).name = "item";
            gridTf.GetChild(selectIndex).Find("icon").gameObject.SetActive(false);
            Find("content/BagSet/right/bg").gameObject.SetActive(false);
            Transform gridTf2 = Find("content/BagSet/zhuangbei/grid").transform;
            // Only the first empty equipped slot is filled; the return stops the loop so one skill
            // never takes two slots.
            for (int i = 0; i < gridTf2.childCount; ++i)
            {
                if(gridTf2.GetChild(i).name == "item")
                {
                    gridTf2.GetChild(i).Find("icon").gameObject.SetActive(true);
                    gridTf2.GetChild(i).Find("lock").gameObject.SetActive(false);
                    // The sprite is read from the bottom slot's Image after its icon object was
                    // deactivated; deactivation leaves the sprite assigned, so it can still be
                    // copied.
                    gridTf2.GetChild(i).Find("icon").GetComponent<Image>().sprite = gridTf.GetChild(selectIndex).Find("icon").GetComponent<Image>().sprite;
                    gridTf2.GetChild(i).name = selectId;
                    Register(gridTf2.GetChild(i).gameObject).onClick = onRemoveSkill;
                    return;
                }
            }
        }
        else
        {
            Debug.Log("技能栏已经满了");
        }
    }

    /// <summary>
    /// Reverses an equip. It clears the slot's own click handler, shows the lock and renames the
    /// slot "item" so onAddSkillBtn can reuse it.
    /// </summary>
    private void onRemoveSkill(GameObject obj, PointerEventData pData)
    {
        Register(obj).onClick = null;
        obj.transform.Find("icon").gameObject.SetActive(false);
        obj.transform.Find("lock").gameObject.SetActive(true);
        // The skill id is read from the name before the name is overwritten with "item".
        string id = obj.name;
        obj.name = "item";

        Dictionary<string, string> dic = SingleBase<GameConfig>.Instance.getSkillById(id);
        Transform gridTf = Find("content/BagSet/bottom/grid").transform;
        // The skill goes into the first empty bottom slot with the same selection listener
        // InitSkillData installs, so it can be equipped again later.
        for(int i=0; i < gridTf.childCount; ++i)
        {
            if (gridTf.GetChild(i).name == "item")
            {
                gridTf.GetChild(i).Find("icon").gameObject.SetActive(true);
                gridTf.GetChild(i).Find("icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(dic["Icon"]);
                gridTf.GetChild(i).transform.name = id;
                int _index = i;
                gridTf.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
                gridTf.GetChild(i).GetComponent<Button>().onClick.AddListener(() => {
                    if (gridTf.GetChild(_index).name == "item")
                        return;
                    selectId = dic["Id"];
                    selectIndex = _index;
                    Find("content/BagSet/right/bg").gameObject.SetActive(true);
                    Find<Text>("content/BagSet/right/bg/msgTxt").text = dic["Des"];
                });
                // PlayerProperty is told about the removal only after a bottom slot has been
                // refilled, and then the loop stops.
                PlayerProperty.Instance.RemoveSkill(id);
                break;
            }
        }
    }

    /// <summary>
    /// A time scale of 0 halts time-scaled updates and animations while the popup is open.
    /// </summary>
    public override void Show()
    {
        base.Show();
        Time.timeScale = 0;
    }
    /// <summary>
    /// Time is restored before base.Close runs.
    /// </summary>
    public override void Close()
    {
        Time.timeScale = 1;
        base.Close();
    }

    /// <summary>
    /// Tab buttons switch panels. The five draggable controls get down, drag and up handlers.
    /// Sliders, the add button, the close button and the sound widgets get value listeners.
    /// </summary>
    protected override void AddEvents()
    {
        base.AddEvents();
        Register("content/btn0").onClick = onBagBtn;
        Register("content/btn1").onClick = onSoundSet;
        Register("content/btn2").onClick = onGraphSet;
        Register("content/btn3").onClick = onCtlSet;
        Register("content/btn4").onClick = onOtherSet;
        Register("content/OtherSet/returnLoginBtn").onClick = onReturnLoginUI;
        Register("content/OtherSet/quitBtn").onClick = onQuitGameBtn;
        // The down, drag and up handlers on each control must stay paired, because drag relies on
        // ctlRectTf and offset captured on down.
        Register("content/CtlSet/right/jumpBtn").onDown = onCtlDownBtn;
        Register("content/CtlSet/right/rollBtn").onDown = onCtlDownBtn;
        Register("content/CtlSet/right/attackBtn").onDown = onCtlDownBtn;
        Register("content/CtlSet/right/talkBtn").onDown = onCtlDownBtn;
        Register("content/CtlSet/left/stick").onDown = onCtlDownBtn;

        Register("content/CtlSet/right/jumpBtn").onDrag = onCtlMoveBtn;
        Register("content/CtlSet/right/rollBtn").onDrag = onCtlMoveBtn;
        Register("content/CtlSet/right/attackBtn").onDrag = onCtlMoveBtn;
        Register("content/CtlSet/right/talkBtn").onDrag = onCtlMoveBtn;
        Register("content/CtlSet/left/stick").onDrag = onCtlMoveBtn;
        Register("content/CtlSet/right/jumpBtn").onUp = onCtlUpBtn;
        Register("content/CtlSet/right/rollBtn").onUp = onCtlUpBtn;
        Register("content/CtlSet/right/attackBtn").onUp = onCtlUpBtn;
        Register("content/CtlSet/right/talkBtn").onUp = onCtlUpBtn;
        Register("content/CtlSet/left/stick").onUp = onCtlUpBtn;

        Register("content/CtlSet/resetBtn").onClick = onResetCtlBtn;

        Find<Slider>("content/CtlSet/stick/slider").onValueChanged.AddListener(onChangeStickScaleBtn);
        Find<Slider>("content/CtlSet/attack/slider").onValueChanged.AddListener(onChangeAttackScaleBtn);
        Find<Slider>("content/CtlSet/jump/slider").onValueChanged.AddListener(onChangeJumpScaleBtn);
        Find<Slider>("content/CtlSet/talk/slider").onValueChanged.AddListener(onChangeTalkScaleBtn);
        Find<Slider>("content/CtlSet/roll/slider").onValueChanged.AddListener(onChangeRollScaleBtn);

        Find<Button>("content/BagSet/right/bg/addBtn").onClick.AddListener(onAddSkillBtn);
        Find<Button>("content/close").onClick.AddListener(() => {

            Close();
        });
        Find<Toggle>("content/soundSet/toggle").onValueChanged.AddListener(onSoundToggle);
        Find<Slider>("content/soundSet/sound").onValueChanged.AddListener(onSoundChangeValue);
    }

    /// <summary>
    /// Applies the slider value as a uniform scale. For example, 1.5 gives (1.5, 1.5), which is
    /// stored, shown on the preview stick, and announced so other listeners can redraw.
    /// </summary>
    private void onChangeStickScaleBtn(float val)
    {
        Defines.JoystickScale = Vector2.one * val;
        Find<RectTransform>("content/CtlSet/left/stick").localScale = Defines.JoystickScale;
        EventManager.Instance.PostEvent(Defines.onUpdateBtnEvent);
    }

    private void onChangeAttackScaleBtn(float val)
    {
        Defines.AttackBtnScale = Vector2.one * val;
        Find<RectTransform>("content/CtlSet/right/attackBtn").localScale = Defines.AttackBtnScale;
        EventManager.Instance.PostEvent(Defines.onUpdateBtnEvent);
    }

    private void onChangeRollScaleBtn(float val)
    {
        Defines.RollBtnScale = Vector2.one * val;
        Find<RectTransform>("content/CtlSet/right/rollBtn").localScale = Defines.RollBtnScale;
        EventManager.Instance.PostEvent(Defines.onUpdateBtnEvent);
    }

    private void onChangeJumpScaleBtn(float val)
    {
        Defines.JumpBtnScale = Vector2.one * val;
        Find<RectTransform>("content/CtlSet/right/jumpBtn").localScale = Defines.JumpBtnScale;
        EventManager.Instance.PostEvent(Defines.onUpdateBtnEvent);
    }

    private void onChangeTalkScaleBtn(float val)
    {
        Defines.TalkBtnScale = Vector2.one * val;
        Find<RectTransform>("content/CtlSet/right/talkBtn").localScale = Defines.TalkBtnScale;
        EventManager.Instance.PostEvent(Defines.onUpdateBtnEvent);

    }

    /// <summary>
    /// Writes the toggle straight into the audio manager's on/off flag.
    /// </summary>
    private void onSoundToggle(bool isOn)
    {
        Singleton<GameFacade>.Instance.AudioManager.IsOpen = isOn;
    }

    /// <summary>
    /// Stores the volume multiplier, then SetBgValue applies it to background audio.
    /// </summary>
    private void onSoundChangeValue(float val)
    {
        AudioManager.audioMultiple = val;
        Singleton<GameFacade>.Instance.AudioManager.SetBgValue();
    }

    /// <summary>
    /// Each tab handler activates exactly one of the five panels and deactivates the other four.
    /// </summary>
    private void onSoundSet(GameObject obj, PointerEventData pData)
    {
        Find("content/soundSet").gameObject.SetActive(true);
        Find("content/graphSet").gameObject.SetActive(false);
        Find("content/CtlSet").gameObject.SetActive(false);
        Find("content/OtherSet").gameObject.SetActive(false);
        Find("content/BagSet").gameObject.SetActive(false);
    }
    private void onGraphSet(GameObject obj, PointerEventData pData)
    {
        Find("content/soundSet").gameObject.SetActive(false);
        Find("content/graphSet").gameObject.SetActive(true);
        Find("content/CtlSet").gameObject.SetActive(false);
        Find("content/OtherSet").gameObject.SetActive(false);
        Find("content/BagSet").gameObject.SetActive(false);
    }
    private void onCtlSet(GameObject obj, PointerEventData pData)
    {
        Find("content/soundSet").gameObject.SetActive(false);
        Find("content/graphSet").gameObject.SetActive(false);
        Find("content/CtlSet").gameObject.SetActive(true);
        Find("content/OtherSet").gameObject.SetActive(false);
        Find("content/BagSet").gameObject.SetActive(false);
    }
    private void onOtherSet(GameObject obj, PointerEventData pData)
    {
        Find("content/soundSet").gameObject.SetActive(false);
        Find("content/graphSet").gameObject.SetActive(false);
        Find("content/CtlSet").gameObject.SetActive(false);
        Find("content/OtherSet").gameObject.SetActive(true);
        Find("content/BagSet").gameObject.SetActive(false);
    }
    /// <summary>
    /// Game data is saved before the login scene is loaded.
    /// </summary>
    private void onReturnLoginUI(GameObject obj, PointerEventData pData)
    {
        Singleton<GameFacade>.Instance.SaveManager.SaveData();
        Singleton<GameFacade>.Instance.SceneManager.LoadScene("login");
    }
    private void onBagBtn(GameObject obj, PointerEventData pData)
    {
        Find("content/soundSet").gameObject.SetActive(false);
        Find("content/graphSet").gameObject.SetActive(false);
        Find("content/CtlSet").gameObject.SetActive(false);
        Find("content/OtherSet").gameObject.SetActive(false);
        Find("content/BagSet").gameObject.SetActive(true);
    }
    private void onQuitGameBtn(GameObject obj, PointerEventData pData)
    {
        Application.Quit();
    }
    /// <summary>
    /// Drag state shared by the three control handlers: the parent rect the pointer is mapped into,
    /// the grab offset, and the latest mapped pointer position.
    /// </summary>
    RectTransform ctlRectTf;
    Vector2 offset;
    Vector2 ctlPos;
    /// <summary>
    /// Maps the pointer into the parent's local space and records how far the control's anchored
    /// position lies from it. For example, a control at (100, 50) pressed at (90, 40) gives an
    /// offset of (10, 10).
    /// </summary>
    private void onCtlDownBtn(GameObject obj, PointerEventData pData)
    {
        ctlRectTf = obj.transform.parent.GetComponent<RectTransform>();
        // If the point cannot be mapped, offset keeps its value from the previous drag.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(ctlRectTf, pData.position, pData.pressEventCamera, out ctlPos))
        {
            offset = obj.GetComponent<RectTransform>().anchoredPosition - ctlPos;
        }
    }
    /// <summary>
    /// On release, the current position and scale of all five controls are written to Defines, not
    /// just the dragged one, and a single update event is posted.
    /// </summary>
    private void onCtlUpBtn(GameObject obj, PointerEventData pData)
    {
        ctlRectTf = null;
        Defines.JumpBtnPos = Find<RectTransform>("content/CtlSet/right/jumpBtn").anchoredPosition;
        Defines.JumpBtnScale = Find<RectTransform>("content/CtlSet/right/jumpBtn").localScale;
        Defines.TalkBtnPos = Find<RectTransform>("content/CtlSet/right/talkBtn").anchoredPosition;
        Defines.TalkBtnScale = Find<RectTransform>("content/CtlSet/right/talkBtn").localScale;
        Defines.RollBtnPos = Find<RectTransform>("content/CtlSet/right/rollBtn").anchoredPosition;
        Defines.RollBtnScale = Find<RectTransform>("content/CtlSet/right/rollBtn").localScale;
        Defines.AttackBtnPos = Find<RectTransform>("content/CtlSet/right/attackBtn").anchoredPosition;
        Defines.AttackBtnScale = Find<RectTransform>("content/CtlSet/right/attackBtn").localScale;
        Defines.JoystickPos = Find<RectTransform>("content/CtlSet/left/stick").anchoredPosition;
        Defines.JoystickScale = Find<RectTransform>("content/CtlSet/left/stick").localScale;

        EventManager.Instance.PostEvent(Defines.onUpdateBtnEvent);
    }
    /// <summary>
    /// Floors the mapped pointer to whole units and adds the grab offset. Continuing the example, a
    /// pointer at (120.7, 70.2) becomes (120, 70), placing the control at (130, 80).
    /// </summary>
    private void onCtlMoveBtn(GameObject obj, PointerEventData pData)
    {
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(ctlRectTf, pData.position, pData.pressEventCamera, out ctlPos))
        {
            ctlPos.x = Mathf.FloorToInt(ctlPos.x);
            ctlPos.y = Mathf.FloorToInt(ctlPos.y);
            obj.GetComponent<RectTransform>().anchoredPosition = ctlPos + offset;
        }
    }
    /// <summary>
    /// Restores the built-in default layout, applies it to the preview controls and sliders, then
    /// posts one update event.
    /// </summary>
    private void onResetCtlBtn(GameObject obj, PointerEventData pData)
    {
        Defines.JumpBtnPos = new Vector2(347, -191);
        Defines.JumpBtnScale = new Vector3(1.2f, 1.2f, 1);
        Defines.AttackBtnPos = new Vector2(16, -247);
        Defines.AttackBtnScale = Vector3.one;
        Defines.RollBtnPos = new Vector2(91, 9);
        Defines.RollBtnScale = Vector3.one;
        Defines.TalkBtnPos = new Vector2(343, 134);
        Defines.TalkBtnScale = Vector3.one;
        Defines.JoystickPos = new Vector2(-248, -256);
        Defines.JoystickScale = Vector3.one;
        Find<RectTransform>("content/CtlSet/right/jumpBtn").anchoredPosition = Defines.JumpBtnPos;
        Find<RectTransform>("content/CtlSet/right/jumpBtn").localScale = Defines.JumpBtnScale;
        Find<RectTransform>("content/CtlSet/right/talkBtn").anchoredPosition = Defines.TalkBtnPos;
        Find<RectTransform>("content/CtlSet/right/talkBtn").localScale = Defines.TalkBtnScale;
        Find<RectTransform>("content/CtlSet/right/rollBtn").anchoredPosition = Defines.RollBtnPos;
        Find<RectTransform>("content/CtlSet/right/rollBtn").localScale = Defines.RollBtnScale;
        Find<RectTransform>("content/CtlSet/right/attackBtn").anchoredPosition = Defines.AttackBtnPos;
        Find<RectTransform>("content/CtlSet/right/attackBtn").localScale = Defines.AttackBtnScale;
        Find<RectTransform>("content/CtlSet/left/stick").anchoredPosition = Defines.JoystickPos;
        Find<RectTransform>("content/CtlSet/left/stick").localScale = Defines.JoystickScale;

        // Setting a slider fires its onValueChanged listener when the value changes; that listener
        // reapplies the same uniform scale and posts its own update event.
        Find<Slider>("content/CtlSet/stick/slider").value = Defines.JoystickScale.x;
        Find<Slider>("content/CtlSet/attack/slider").value = Defines.AttackBtnScale.x;
        Find<Slider>("content/CtlSet/jump/slider").value = Defines.JumpBtnScale.x;
        Find<Slider>("content/CtlSet/talk/slider").value = Defines.TalkBtnScale.x;
        Find<Slider>("content/CtlSet/roll/slider").value = Defines.RollBtnScale.x;
        EventManager.Instance.PostEvent(Defines.onUpdateBtnEvent);

    }
}
