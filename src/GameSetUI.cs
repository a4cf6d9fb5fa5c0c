/*
 * Settings screen with four tabbed content panels and bottom confirm and cancel buttons. Each tab
 * button hides all four panels and then shows its own, so exactly one panel is visible after any
 * tab click. Both bottom buttons close the screen and return to LoginUI, so neither button does
 * anything else. Its sort order is 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameSetUI : SingletonUI<GameSetUI>
{
    public override string uiName
    {
        get
        {
            return UIType.GameSetUI.ToString();
        }
    }

    public GameSetUI()
    {
        m_sort_order = 1;
    }

    protected override void AddEvents()
    {
        Register("bottom/noBtn").onClick = OnCancelBtn;
        Register("bottom/okBtn").onClick = OnSaveBtn;
        Register("top/KeyBtn").onClick = OnKeyBtn;
        Register("top/HandleBtn").onClick = OnHandleBtn;
        Register("top/SoundBtn").onClick = OnSoundBtn;
        Register("top/GraphicBtn").onClick = OnGraphicBtn;
    }

    private void OnCancelBtn(GameObject o, PointerEventData eventData)
    {
        Close();
        Singleton<GameFacade>.Instance.UIManager.ShowUI(UIType.LoginUI);
    }

    private void OnSaveBtn(GameObject o, PointerEventData eventData)
    {
        Close();
        Singleton<GameFacade>.Instance.UIManager.ShowUI(UIType.LoginUI);
    }

    private void OnKeyBtn(GameObject o, PointerEventData eventData)
    {
        // Hiding all four first, including this one, means a new tab needs adding to every
        // handler's list.
        Find("keyContent").SetActive(false);
        Find("handleContent").SetActive(false);
        Find("soundContent").SetActive(false);
        Find("graphicContent").SetActive(false);
        Find("keyContent").SetActive(true);
    }

    private void OnHandleBtn(GameObject o, PointerEventData eventData)
    {
        Find("keyContent").SetActive(false);
        Find("handleContent").SetActive(false);
        Find("soundContent").SetActive(false);
        Find("graphicContent").SetActive(false);
        Find("handleContent").SetActive(true);
    }

    private void OnSoundBtn(GameObject o, PointerEventData eventData)
    {
        Find("keyContent").SetActive(false);
        Find("handleContent").SetActive(false);
        Find("soundContent").SetActive(false);
        Find("graphicContent").SetActive(false);
        Find("soundContent").SetActive(true);

    }

    private void OnGraphicBtn(GameObject o, PointerEventData eventData)
    {
        Find("keyContent").SetActive(false);
        Find("handleContent").SetActive(false);
        Find("soundContent").SetActive(false);
        Find("graphicContent").SetActive(false);
        Find("graphicContent").SetActive(true);
    }
}
