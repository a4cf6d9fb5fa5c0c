/*
 * Sets the orthographic size so the visible world width matches the design resolution. With a
 * 2560x1440 design on a 1024x768 screen, 5 * 1.778 / 1.333 gives about 6.67, and 2 * 6.67 * 1.333
 * equals 2 * 5 * 1.778.
 */
using UnityEngine;

//设置摄像机正交视角大小
public class CameraSet : MonoBehaviour
{
    //可以在画布canvas里设置好大小比例
    //然后把代码Start方法里的代码赋值给摄像机正交size，再加到主摄像机上
    public float initOrthoSize = 5f;//orthographicSize初始大小
    public float initWidth = 2560f;//固定宽度
    public float initHeight = 1440f;//固定高度

    private float factWidth;//实际宽度
    private float factHeight;//实际高度
    void Start()
    {
        factWidth = Screen.width;
        factHeight = Screen.height;
        GetComponent<Camera>().orthographicSize = initOrthoSize * (initWidth / initHeight) / (factWidth / factHeight);
    }
}
