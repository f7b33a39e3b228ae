/*
 * Turns a press or drag into an aim angle. The pointer's direction from the arrow's screen
 * position becomes degrees from 0 to 360 for targetArrow.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShootingControl : MonoBehaviour, IDragHandler, IPointerDownHandler
{
    Vector2 downPosition;
    public TargetArrow targetArrow;

    void Start()
    {

    }

    public virtual void OnPointerDown(PointerEventData ped)
    {
        Camera cam = Camera.main;
        // The press stores the arrow's screen point as the origin and then reuses OnDrag, so a tap
        // also aims.
        downPosition = cam.WorldToScreenPoint(targetArrow.transform.position);

        OnDrag(ped);
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 dragPosition = ped.position;
        Vector2 shootingInputDirection = dragPosition - downPosition;

        float angleRad = Mathf.Atan2(shootingInputDirection.y, shootingInputDirection.x);
        float angleDeg = angleRad * Mathf.Rad2Deg;

        // Atan2 returns values from -180 to 180. Straight down, for example, gives -90, which this
        // shifts to 270.
        if (angleDeg < 0)
        {
            angleDeg += 360;
        }

        targetArrow.UpdateAngleWithInputAngle(angleDeg);
    }
}
