/*
 * Static helpers that instantiate prefabs loaded by name from the Resources Effect and Model
 * folders. They can also position the new instance, destroy it after a delay, or get a component
 * from it.
 */
using UnityEngine;

/// <summary>
/// 工厂：生产物件
/// </summary>
public static class SimpleFactory
{
    public enum PathType : int
    {
        Map,
        Model,
    }

    /// <summary>
    /// 根据相对路径生成特效
    /// </summary>
    /// <param name="effectName"></param>
    /// <param name="worldPos"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    public static GameObject CreateEffect(string effectName, Vector3 worldPos, float t = 3f)
    {
        GameObject go = Resources.Load("Effect/" + effectName) as GameObject;
        GameObject effect = MonoBehaviour.Instantiate(go);

        // The round trip through screen space at depth 0, followed by forcing z to 0, puts the
        // effect on the z = 0 plane. The effect is destroyed after t seconds, 3 by default.
        Vector3 screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, worldPos);
        screenPos.z = 0;
        Vector3 lastWorldPos = Camera.main.ScreenToWorldPoint(screenPos);
        lastWorldPos.z = 0;
        effect.transform.position = lastWorldPos;
        MonoBehaviour.Destroy(effect, t);
        return effect;
    }

    /// <summary>
    /// 初始化模型到3d世界
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static GameObject CreateModel(string name)
    {
        return MonoBehaviour.Instantiate(Resources.Load("Model/" + name)) as GameObject;
    }

    /// <summary>
    /// A call with just a name and a position binds to this overload rather than the one with a
    /// default t, so these effects are placed as given and are not destroyed automatically.
    /// </summary>
    public static GameObject CreateEffect(string name, Vector3 pos)
    {
        return MonoBehaviour.Instantiate(Resources.Load("Effect/" + name), pos, Quaternion.identity) as GameObject;
    }

    /// <summary>
    /// 创建model
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static T CreateModel<T>(string name) where T : Component
    {
        GameObject go = CreateModel(name);
        var cp = go.GetComponent<T>();
        if (cp == null)
        {
            cp = go.AddComponent<T>();
        }
        return cp;
    }
}
