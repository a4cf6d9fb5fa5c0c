/*
 * Camera post effect that draws every frame through the Common/MaskEffect shader. It centres the
 * mask on a target's screen position. After its dt seconds run out, it asks PostEffectManager to
 * remove it.
 */
using UnityEngine;

//这个效果是 圆形的遮罩区域 以外比较模糊 类似常见的放电影的效果 
//最终其实是2D效果 为了方便放在sence下
public class Mask : PostEffectsBase
{
    private Vector2 pos = new Vector4(0.5f, 0.5f);
    public float dt = 1.5f;
    [Range(0.01f, 10f)]
    [Tooltip("遮罩大小")]
    public float size = 10.0f;

    [Range(0.0001f, 0.1f)]
    [Tooltip("边缘模糊程度")]
    public float edgeBlurLength = 0.1f;
    public Shader myShader;
    private Material mat;
    public Transform target;
    private Vector2 screenPos;
    /// <summary>
    /// Every access calls CheckShaderAndCreateMaterial, which reuses mat while its shader matches.
    /// It yields null when the shader is missing or unsupported.
    /// </summary>
    public Material material
    {
        get
        {
            mat = CheckShaderAndCreateMaterial(myShader, mat);
            return mat;
        }
    }
    protected override void Start()
    {
        myShader = Shader.Find("Common/MaskEffect");
    }
    /// <summary>
    /// Sets the followed target, the mask size and the lifetime in seconds counted down in Update.
    /// </summary>
    public void Init(Transform target,float size,float dt)
    {
        this.target = target;
        this.size = size;
        this.dt = dt;
    }

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (material)
        {
            // Screen position is passed as 0..1 fractions, which the shader receives as _Pos.
            material.SetVector("_Pos", pos);
            material.SetFloat("_Size", size);
            material.SetFloat("_EdgeBlurLength", edgeBlurLength);
            Graphics.Blit(source, destination, material);
        }
        else
        {
            // 如果创建材质球不成功 直接把原渲染图像传递到目标渲染图像
            Graphics.Blit(source, destination);
        }
    }

    private void Update()
    {
        if (target!=null)
        {
            screenPos = Singleton<GameFacade>.Instance.PostEffectManager.cam.WorldToScreenPoint((Vector2)target.position);
            // Converts pixels to screen fractions: x 480 on a 960-wide screen gives 0.5.
            pos.x = screenPos.x / Screen.width;
            pos.y = screenPos.y / Screen.height;
            // The lifetime only counts down while a target is set; without one the effect stays.
            dt -= Time.deltaTime;
            if (dt <= 0)
            {
                Singleton<GameFacade>.Instance.PostEffectManager.RemoveEffect(this);
            }
        }

    }

}
