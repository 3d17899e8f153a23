/*
 * Each LateUpdate fixes the world rotation at Euler (45, 45, 0), overriding any parent rotation.
 */
using UnityEngine;

public class LookAtMainCamera : MonoBehaviour
{
    void LateUpdate()
    {
        transform.rotation = Quaternion.Euler(45, 45, 0);
    }
}
