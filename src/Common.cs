/*
 * Static helpers for pointer picking, shuffling, clamping to the screen, display names and getting
 * or adding components. The 3D ray helper reuses static ray and hit fields across calls. The UI
 * helpers build a fresh pointer event and result list on each call. The screen-clamp helpers all
 * read Camera.main.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
public static class Common
{
    static Ray ray;
    static RaycastHit hit;
    /// <summary>
    /// 发射射线
    /// </summary>
    /// <param name="cam"></param>
    /// <param name="mousePos"></param>
    /// <param name="callback"></param>
    /// <param name="dis"></param>
    public static void ScreenPointToRay(Camera cam, Vector3 mousePos, System.Action<RaycastHit> callback = null, float dis = float.PositiveInfinity)
    {
        ray = cam.ScreenPointToRay(mousePos);
        // Physics.Raycast only sees 3D colliders, and the callback runs only when something is hit
        // within dis.
        if (Physics.Raycast(ray, out hit, dis))
        {
            if (callback != null)
                callback(hit);
        }
    }

    /// <summary>
    /// 发射射线
    /// </summary>
    /// <param name="eventSystem"></param>
    /// <param name="mousePos"></param>
    /// <param name="callback"></param>
    public static void ScreenPointToRay_UI(EventSystem eventSystem, Vector2 mousePos, Action<RaycastResult> callback = null)
    {
        var data = new PointerEventData(eventSystem);
        data.position = mousePos;
        var list = new List<RaycastResult>();
        eventSystem.RaycastAll(data, list);
        // EventSystem.RaycastAll sorts its results, so list[0] is the front-most UI element. With
        // no hits the callback is not called.
        if (list.Count > 0)
        {
            if (callback != null)
                callback(list[0]);
        }
    }

    /// <summary>
    /// 发射射线
    /// </summary>
    /// <param name="eventSystem"></param>
    /// <param name="mousePos"></param>
    public static List<RaycastResult> ScreenPointToRay_UI(EventSystem eventSystem, Vector2 mousePos)
    {
        var data = new PointerEventData(eventSystem);
        data.position = mousePos;
        var list = new List<RaycastResult>();
        eventSystem.RaycastAll(data, list);
        return list;
    }

    /// <summary>
    /// 洗牌算法:Knuth-Durstenfeld Random Shuffle
    /// </summary>
    /// <param name="list"></param>
    public static void KnuthDurstenfeldShuffle<T>(List<T> list)
    {
        // Each step swaps position i with a random index from 0 to i inclusive; Random.Range's int
        // upper bound is exclusive, hence i + 1. For three items, i = 2 picks from 0 to 2, and the
        // last pass, with i = 0, swaps an item with itself. An empty list skips the loop.
        for (int i = list.Count - 1; i >= 0; --i)
        {
            //从即将要摆放的位置以前随机抽取一张牌出来
            var j = UnityEngine.Random.Range(0, i + 1);
            var temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    /// <summary>
    /// 洗牌算法:Knuth-Durstenfeld Random Shuffle
    /// </summary>
    /// <param name="list"></param>
    public static void KnuthDurstenfeldShuffle<T>(T[] list)
    {
        for (int i = list.Length - 1; i >= 0; --i)
        {
            //从即将要摆放的位置以前随机抽取一张牌出来
            var j = UnityEngine.Random.Range(0, i + 1);
            var temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    /// <summary>
    /// 限制在屏幕内
    /// </summary>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static Vector3 LimitPosToScreen_X(this Transform tf)
    {
        // Only the viewport x is clamped to 0..1. The viewport z keeps the depth, so
        // ViewportToWorldPoint lands at the same distance from the camera, and the world z is then
        // forced to 0. For example, a viewport x of 1.3 becomes the right screen edge.
        var tempVec = Camera.main.WorldToViewportPoint(tf.position);
        tempVec.x = Mathf.Clamp(tempVec.x, 0, 1);
        var targetPos = Camera.main.ViewportToWorldPoint(tempVec);
        targetPos.z = 0;
        return targetPos;
    }

    /// <summary>
    /// 限制在屏幕内
    /// </summary>
    /// <param name="tf"></param>
    /// <returns></returns>
    public static Vector3 LimitPosToScreen(this Transform tf, out Vector3 viewPos)
    {
        // Works like LimitPosToScreen_X but clamps both axes, and hands the clamped viewport point
        // back through viewPos.
        viewPos = Camera.main.WorldToViewportPoint(tf.position);
        viewPos.x = Mathf.Clamp(viewPos.x, 0, 1);
        viewPos.y = Mathf.Clamp(viewPos.y, 0, 1);
        var targetPos = Camera.main.ViewportToWorldPoint(viewPos);
        targetPos.z = 0;
        return targetPos;
    }

    public static Vector3 LimitPosToScreen(this Vector3 pos)
    {
        var tempVec = Camera.main.WorldToViewportPoint(pos);
        tempVec.x = Mathf.Clamp(tempVec.x, 0, 1);
        tempVec.y = Mathf.Clamp(tempVec.y, 0, 1);
        var targetPos = Camera.main.ViewportToWorldPoint(tempVec);
        targetPos.z = 0;
        return targetPos;
    }

    public static string ToGameName(this string val)
    {
        switch (val)
        {
            case "Money":
                return "金币";
            case "Potential":
                return "潜力";
            case "Skill":
                return "技能";
        }
        // Any key other than the three listed gets an empty string.
        return "";
    }

    public static T TryGetComponent<T>(this Transform tf) where T : Component
    {
        // Returns the existing component, or adds one to the GameObject when none is found, so the
        // result is not null.
        var cp = tf.GetComponent<T>();
        if (cp == null)
        {
            cp = tf.gameObject.AddComponent<T>();
        }
        return cp;
    }
}
