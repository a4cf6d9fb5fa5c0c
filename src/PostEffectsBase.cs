using UnityEngine;

/// <summary>
///  后期特效基类
/// </summary>
[ExecuteInEditMode]  // 保证这些特效可以实时预览
[RequireComponent(typeof(Camera))]//相机组件
public class PostEffectsBase : MonoBehaviour
{
    /// <summary>
    ///  检查资源 不支持时禁用
    /// </summary>
    protected void CheckResources()
    {
        if (!CheckSupport())
        {
            NotSupported();
        }
    }

    /// <summary>
    /// 检测平台是否支持 渲染纹理和屏幕特效
    /// </summary>
    /// <returns></returns>
    protected bool CheckSupport()//是否支持
    {

        // Always true, so CheckResources never disables the component.
        return true;
    }
    /// <summary>
    ///  平台不支持时 设置后期处理组件失效
    /// </summary>
    protected void NotSupported()
    {
        enabled = false;
    }

    protected virtual void Start()
    {
        // 在开始效果之前 先 检测支持的类型
        CheckResources();
    }
    /// <summary>
    /// 检查材质球合法 和 材质是否有效 并返回材质
    /// </summary>
    /// <param name="shader">材质球</param>
    /// <param name="material">材质</param>
    /// <returns></returns>
    protected Material CheckShaderAndCreateMaterial(Shader shader, Material material)
    {
        // Returns null for a missing or unsupported shader. The passed material is reused when it
        // already uses this shader; otherwise a new one is made.
        if (shader == null)
        {
            return null;
        }

        if (shader.isSupported && material && material.shader == shader)
            return material;

        if (!shader.isSupported)
        {
            return null;
        }
        else
        {
            material = new Material(shader);
            // DontSave keeps the runtime material out of saved scenes, which matters because
            // ExecuteInEditMode also creates it in the editor.
            material.hideFlags = HideFlags.DontSave;
            if (material)
                return material;
            else return null;
        }
    }
}
