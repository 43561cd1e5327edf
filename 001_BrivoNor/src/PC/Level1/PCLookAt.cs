/*
 * Each frame, yaws this object so its back faces the target, discarding pitch and roll by keeping
 * only yaw plus 180 degrees.
 */
using UnityEngine;

namespace PC.Level1
{
    public class PCLookAt : MonoBehaviour
    {
        [SerializeField] private Transform target;
        // Update is called once per frame
        void Update()
        {
            transform.LookAt(target.position, Vector3.up);
            var eulerAngles = transform.eulerAngles;
            transform.rotation = Quaternion.Euler(0, eulerAngles.y + 180f, 0);
        }
    }
}
