/*
 * Each late frame, moves target to the mouse ray's hit clamped within camRange's bounds, puts
 * dofTarget where a ray toward it meets map, and eases this camera's rotation toward target.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
    public Transform dofTarget;
    public float damping = 6.0f;
    public Collider map;
    public Collider camRange;

    private Ray ray;
    private RaycastHit dofHit = new RaycastHit();
    private RaycastHit tableHit = new RaycastHit();
    /// <summary>
    /// Kept between frames, so when the mouse ray hits nothing the last clamped point is reused.
    /// </summary>
    private Vector3 newPos = new Vector3();

    public virtual void LateUpdate()
    {
        if (target)
        {
            ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1000));
                      
            if (Physics.Raycast(ray, out tableHit, 100))
            {
                newPos = camRange.ClosestPointOnBounds(tableHit.point);
                target.position = newPos;
            }
            ray.direction = newPos - camera.transform.position;

            if (map.Raycast(ray, out dofHit, 100))
                dofTarget.position = dofHit.point;

            var rotation = Quaternion.LookRotation(target.position - transform.position);
            // t is deltaTime times damping, e.g. 0.016 × 6 ≈ 0.1 of the remaining turn per frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
        }
    }
}
