/*
 * On-screen controls: a drag stick or left/right buttons for movement, plus attack, jump, roll and
 * talk buttons. Movement is written into the public H and V fields, while the action buttons post
 * events through EventManager. Button positions and scales, and the chosen movement mode, come
 * from Defines; Init applies them once and onUpdateBtnCallBack reapplies the layout when
 * onUpdateBtnEvent is posted. The change button flips Defines.CtlType and swaps which movement
 * widget is shown. AddEvents and RemoveEvent add and remove the same two EventManager listeners.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ControllerUI : SingletonUI<ControllerUI>
{
    public enum ControllerType
    {
        Stick,
        Button,
    }

    /// <summary>
    /// Radius in the stick's local units that the knob is clamped to.
    /// </summary>
    private float R = 200;

    private RectTransform fillTf;
    private RectTransform contentTf;

    /// <summary>
    /// Pointer position in the stick's local space, written by onMove.
    /// </summary>
    private Vector2 pos;
    /// <summary>
    /// Horizontal input in {-1, 0, 1}: set by the stick or by the left/right buttons.
    /// </summary>
    public float H = 0;
    /// <summary>
    /// Vertical input in {-1, 0, 1}: set only by the stick. The button mode never changes it.
    /// </summary>
    public float V = 0;

    public override string uiName
    {
        get { return UIType.ControllerUI.ToString(); }
    }

    public ControllerUI()
    {
        m_sort_order = 1;
    }

    protected override void Init()
    {
        base.Init();
        fillTf = Find<RectTransform>("left/stick/fill");
        contentTf = Find<RectTransform>("left/stick");

        Find<RectTransform>("right/attackBtn").anchoredPosition = Defines.AttackBtnPos;
        Find<RectTransform>("right/attackBtn").localScale = Defines.AttackBtnScale;
        Find<RectTransform>("right/jumpBtn").anchoredPosition = Defines.JumpBtnPos;
        Find<RectTransform>("right/jumpBtn").localScale = Defines.JumpBtnScale;
        Find<RectTransform>("right/rollBtn").anchoredPosition = Defines.RollBtnPos;
        Find<RectTransform>("right/rollBtn").localScale = Defines.RollBtnScale;
        Find<RectTransform>("right/talkBtn").anchoredPosition = Defines.TalkBtnPos;
        Find<RectTransform>("right/talkBtn").localScale = Defines.TalkBtnScale;
        Find<RectTransform>("left/stick").anchoredPosition = Defines.JoystickPos;
        Find<RectTransform>("left/stick").localScale = Defines.JoystickScale;

        // The mode setup here is the same as the branches in onChangeCtlBtn, which flip the mode.
        // Keep both in step.
        switch (Defines.CtlType)
        {
            case ControllerType.Stick:
                Find<Text>("left/changeBtn/Text").text = "切换按钮移动";
                Find<RectTransform>("left/stick").gameObject.SetActive(true);
                Find<RectTransform>("left/ctl").gameObject.SetActive(false);
                // The "left" image receives the drag and press handlers registered in AddEvents.
                // In stick mode it must be a raycast target; in button mode it is switched off so
                // that only the ctl buttons respond.
                Find<Image>("left").raycastTarget = true;
                break;
            case ControllerType.Button:
                Find<Text>("left/changeBtn/Text").text = "切换遥感移动";
                Find<RectTransform>("left/stick").gameObject.SetActive(false);
                Find<RectTransform>("left/ctl").gameObject.SetActive(true);
                Find<Image>("left").raycastTarget = false;
                break;
        }
    }

    protected override void AddEvents()
    {
        Register("left/changeBtn").onClick = onChangeCtlBtn;
        Register("right/attackBtn").onDown = onAttackBtn;
        Register("right/jumpBtn").onDown = onJumpBtn;
        Register("right/rollBtn").onDown = onRollBtn;
        Register("right/talkBtn").onDown = onTalkBtn;

        // The stick handles both the press and the drag with onMove, so the knob jumps to the
        // touch point at once. Both lifting the finger and ending the drag reset it.
        Register("left").onDrag = onMove;
        Register("left").onEndDrag = onMoveEnd;
        Register("left").onDown = onMove;
        Register("left").onUp = onMoveEnd;

        Register("left/ctl/left").onDown = onLeftMoveDownBtn;
        // Enter is handled like a press and exit like a release, so a finger sliding between the
        // two buttons switches direction, and sliding off stops movement.
        Register("left/ctl/left").onEnter = onLeftMoveDownBtn;
        Register("left/ctl/left").onUp = onMoveUpBtn;
        Register("left/ctl/left").onExit = onMoveUpBtn;

        Register("left/ctl/right").onDown = onRightMoveDownBtn;
        Register("left/ctl/right").onEnter = onRightMoveDownBtn;
        Register("left/ctl/right").onUp = onMoveUpBtn;
        Register("left/ctl/right").onExit = onMoveUpBtn;

        EventManager.Instance.AddEventListener(Defines.OnSetTalkActiveEvent, setTalkBtnActiveCallBack);
        EventManager.Instance.AddEventListener(Defines.onUpdateBtnEvent, onUpdateBtnCallBack);
    }

    protected override void RemoveEvent()
    {
        EventManager.Instance.RemoveEventListener(Defines.OnSetTalkActiveEvent, setTalkBtnActiveCallBack);
        EventManager.Instance.RemoveEventListener(Defines.onUpdateBtnEvent, onUpdateBtnCallBack);
    }

    //切换按钮
    private void onChangeCtlBtn(GameObject obj, PointerEventData pData)
    {
        // The label shows the mode you would switch to, not the current one.
        switch (Defines.CtlType)
        {
            case ControllerType.Stick:
                Defines.CtlType = ControllerType.Button;
                Find<Text>("left/changeBtn/Text").text = "切换遥感移动";
                Find<RectTransform>("left/stick").gameObject.SetActive(false);
                Find<RectTransform>("left/ctl").gameObject.SetActive(true);
                Find<Image>("left").raycastTarget = false;
                break;
            case ControllerType.Button:
                Defines.CtlType = ControllerType.Stick;
                Find<Text>("left/changeBtn/Text").text = "切换按钮移动";
                Find<RectTransform>("left/stick").gameObject.SetActive(true);
                Find<RectTransform>("left/ctl").gameObject.SetActive(false);
                Find<Image>("left").raycastTarget = true;
                break;
        }
    }

    /// <summary>
    /// Reapplies only the layout, not the mode, reading the current Defines values.
    /// </summary>
    private void onUpdateBtnCallBack(object args)
    {
        Find<RectTransform>("right/attackBtn").anchoredPosition = Defines.AttackBtnPos;
        Find<RectTransform>("right/attackBtn").localScale = Defines.AttackBtnScale;
        Find<RectTransform>("right/jumpBtn").anchoredPosition = Defines.JumpBtnPos;
        Find<RectTransform>("right/jumpBtn").localScale = Defines.JumpBtnScale;
        Find<RectTransform>("right/rollBtn").anchoredPosition = Defines.RollBtnPos;
        Find<RectTransform>("right/rollBtn").localScale = Defines.RollBtnScale;
        Find<RectTransform>("right/talkBtn").anchoredPosition = Defines.TalkBtnPos;
        Find<RectTransform>("right/talkBtn").localScale = Defines.TalkBtnScale;
        Find<RectTransform>("left/stick").anchoredPosition = Defines.JoystickPos;
        Find<RectTransform>("left/stick").localScale = Defines.JoystickScale;
    }

    //按下点击移动
    private void onLeftMoveDownBtn(GameObject obj, PointerEventData pData)
    {
        H = -1;
        // Each press of a move button also posts OnWallSlideEvent, as the stick does whenever H is
        // nonzero.
        EventManager.Instance.PostEvent(Defines.OnWallSlideEvent);
    }

    //松开点击移动
    private void onMoveUpBtn(GameObject obj, PointerEventData pData)
    {
        H = 0;
    }

    //按下点击移动
    private void onRightMoveDownBtn(GameObject obj, PointerEventData pData)
    {
        H = 1;
        EventManager.Instance.PostEvent(Defines.OnWallSlideEvent);
    }

    //跳跃
    private void onJumpBtn(GameObject obj, PointerEventData pData)
    {
        // One press posts both events, jump first.
        EventManager.Instance.PostEvent(Defines.OnJumpEvent);
        EventManager.Instance.PostEvent(Defines.OnDoubleJumpEvent);
    }

    //滚动
    private void onRollBtn(GameObject obj, PointerEventData pData)
    {
        // One press posts both events, roll first.
        EventManager.Instance.PostEvent(Defines.OnRollEvent);
        EventManager.Instance.PostEvent(Defines.OnDashEvent);
    }

    //对话
    private void onTalkBtn(GameObject obj, PointerEventData pData)
    {
        EventManager.Instance.PostEvent(Defines.OnTalkEvent);
    }

    //攻击
    private void onAttackBtn(GameObject obj, PointerEventData pData)
    {
        EventManager.Instance.PostEvent(Defines.OnAttackEvent);

    }

    private void onMove(GameObject obj, PointerEventData pData)
    {
        // Converts the screen point into contentTf's local space. If the conversion fails, nothing
        // changes, not even the knob, H or V.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(contentTf, pData.position, pData.pressEventCamera,
            out pos))
        {
            // Comparing squared lengths avoids a square root. E.g. pos (300,400) has 250000 ≥
            // 40000, so the knob sits at (120,160) on the rim.
            if (pos.sqrMagnitude >= R * R)
            {
                fillTf.anchoredPosition = pos.normalized * R;
            }
            else
            {
                fillTf.anchoredPosition = pos;
            }

            // Only the sign is kept, so any tilt gives full input. (300,400) gives H=1, V=1, and
            // only a point exactly on an axis gives 0.
            H = System.Math.Sign(pos.normalized.x);
            V = System.Math.Sign(pos.normalized.y);

            if (H != 0)
            {
                EventManager.Instance.PostEvent(Defines.OnWallSlideEvent);
            }
        }
    }

    private void onMoveEnd(GameObject obj, PointerEventData pData)
    {
        fillTf.anchoredPosition = Vector2.zero;
        H = 0;
        V = 0;

    }

    private void setTalkBtnActiveCallBack(object args)
    {
        // The event argument must be an ArrayList whose first element is a bool.
        var aList = args as ArrayList;
        bool isActive = (bool)aList[0];
        Find("right/talkBtn").SetActive(isActive);
    }
}
