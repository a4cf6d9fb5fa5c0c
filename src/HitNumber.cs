using UnityEngine;

public class HitNumber : MonoBehaviour
{
    //x方向速度
    public float MoveSpeed = 0;
    //y方向速度
    public float JumpSpeed = 0;
    //重力
    public float G = 0;
    private Vector3 pos;


    // Use this for initialization
    private void Start()
    {
        //初始化参数
        MoveSpeed = Random.Range(-1.5f, 1.5f); 
        JumpSpeed = Random.Range(1.5f, 3.5f);
        // G is added once per frame, not scaled by deltaTime. At 60 fps a JumpSpeed of 3 reaches
        // zero after 30 frames (0.5s).
        G = -0.1f; //重力设小些
                 //计时器
        Destroy(gameObject, 2.5f);
    }

    // Update is called once per frame
    private void Update()
    {

        JumpSpeed += G;
        pos = transform.position;
        pos.x += MoveSpeed * Time.deltaTime;
        pos.y += JumpSpeed * Time.deltaTime;
        transform.position = pos;

    }
}
