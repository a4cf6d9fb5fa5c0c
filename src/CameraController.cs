/*
 * Follows the target horizontally only, keeping the camera's own y and z and clamping x between
 * Min_X and Max_X. It runs in LateUpdate so it reads the target after that frame's movement.
 */
using UnityEngine;

public class CameraController : MonoBehaviour 
{
    public Transform target;
    public Vector3 offset;
    public float MoveSpeed;
    public float Max_X = 10;
    public float Min_X = -10;
    Vector3 pos;
    void Start () {
	
	}
	
	void LateUpdate () {
        if (target == null)
            return;
        Vector3 pos = target.position + offset;
        pos.y = this.transform.position.y;
        pos.z = this.transform.position.z;
        pos.x = Mathf.Clamp(pos.x, Min_X, Max_X);
        this.transform.position = pos;
	}
}
