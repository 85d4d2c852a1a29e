/*
 * Keeps this object behind a target at a fixed horizontal distance. It eases its yaw toward the
 * target's yaw and its height toward the target's height plus an offset, then looks at the target.
 * It runs in LateUpdate, so it uses the target's position after this frame's Update movement.
 */
using UnityEngine;


namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {

        [SerializeField] private Transform target;
        [SerializeField] private float rotationDamping;
        [SerializeField] private float heightDamping;      
        [SerializeField] private float distance = 10.0f;
        [SerializeField] private float height = 5.0f;
        

        void Start()
        {
                        
        }
        
        void LateUpdate()
        {
            if (!target)
                return;
            
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damping times deltaTime is the lerp fraction. LerpAngle takes the shorter way across
            // 0/360.
            currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

            currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

            transform.position = target.position;
            // Places the object distance units behind the target along the eased yaw only,
            // ignoring the target's pitch and roll.
            transform.position -= currentRotation * Vector3.forward * distance;

            // Replaces the height with the eased value, overriding the target's own height.
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
            
            transform.LookAt (target);
        }
    }
}
