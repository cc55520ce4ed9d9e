/*
 * Deactivates the great-grandparent object when this renderer is seen by no camera.
 */
using UnityEngine;

public class InvisibleTrigger : MonoBehaviour
{
    private Transform _transform;

    private void Start()
    {
        _transform = transform;
    }

    private void OnBecameInvisible()
    {
        // Needs three ancestor transforms, or this throws.
        _transform.parent.parent.parent.gameObject.SetActive(false);
    }
}
