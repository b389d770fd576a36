/*
 * Each LateUpdate places this object at the target, pulls it back distance units along the
 * smoothed yaw, eases its height toward target height plus height, and then aims it at the target.
 */
using UnityEngine;


[System.Serializable]
public partial class SmoothFollow : MonoBehaviour {
  public Transform target;
  public float distance, height, heightDamping, rotationDamping;

    public SmoothFollow()
  {
    distance = 10.0f;
    height = 5.0f;
    heightDamping = 2.0f;
    rotationDamping = 3.0f;
  }
  
  public virtual void LateUpdate()
  {
    if (!target)
      return ;
    float wantedRotationAngle = target.eulerAngles.y;
    float wantedHeight = target.position.y + height;
    float currentRotationAngle = transform.eulerAngles.y;
    float currentHeight = transform.position.y;
    // The damping times deltaTime is the fraction of the remaining gap closed per frame. With 3 at
    // 0.02 s, the yaw moves 6% of the way. LerpAngle takes the shorter way around 360 degrees.
    currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
    currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
    Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
    // Only yaw and height are smoothed, so the horizontal position snaps to the target every
    // frame.
    transform.position = target.position;
    transform.position -= (currentRotation * Vector3.forward) * distance;
    transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
    transform.LookAt(target);
  }
  
  public virtual void Main()
  {
  }
}
