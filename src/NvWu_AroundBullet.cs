/*
 * A bullet that orbits a target transform for seven seconds, then flies straight outward, checking
 * for player hits on each physics step. Init must run before Start, which snaps the bullet onto
 * the target and schedules its destruction after ten seconds.
 */
using UnityEngine;

public class NvWu_AroundBullet : BaseActor
{
    public Transform targetTf;
    private Vector3 pos;
    public float R = 1;
    private float angle;
    public float RotateSpeed = 100;
    private float time;
    private bool isRotate;

    private void Awake()
    {
        time = 0;
        isRotate = true;
    }

    private void Start()
    {
        transform.position = targetTf.position;
        Destroy(gameObject, 10f);
    }

    public void Init(Transform tf, float angle)
    {
        this.angle = angle;
        targetTf = tf;
    }

    private Vector3 dir;

    private void Update()
    {
        if (targetTf == null) return;
        if (!isRotate)
        {
            transform.Translate(dir * Time.deltaTime * 25);
            return;
        }
        time += Time.deltaTime;
        // At seven seconds the outward direction is fixed from the target toward the bullet, and
        // later updates translate along it at 25 units per second.
        if (time >= 7)
        {
            isRotate = false;
            dir = (transform.position - targetTf.position).normalized;
        }
        angle += Time.deltaTime * RotateSpeed;
        if (angle >= 360)
        {
            angle = 0;
        }
        // The radius oscillates between 1 and 2 with real time, and Lerp eases the bullet toward
        // the orbit point rather than snapping it there.
        R = 1f + Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup));
        pos.x = targetTf.position.x + R * Mathf.Cos(angle * Mathf.Deg2Rad);
        pos.y = targetTf.position.y + R * Mathf.Sin(angle * Mathf.Deg2Rad);
        transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * 25);
    }

    private void FixedUpdate()
    {
        AttackCheck(this, transform.position, Vector2.one * 0.2f, Defines.PlayerMask);
    }
}
