using UnityEngine;

/// <summary>
/// Turns the object only about z; the per-frame angle is fixed in Start.
/// </summary>
public class AlwaysRotate : MonoBehaviour
{
    private float RotateByAngle;
    public float vSpeed = 5f;
    // Use this for initialization
    void Start()
    {
        RotateByAngle = -Time.deltaTime * vSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 rot = transform.rotation.eulerAngles;
        rot.x = 0f;
        rot.y = 0f;
        rot.z += RotateByAngle;
        transform.rotation = Quaternion.Euler(rot);
    }
}
