using UnityEngine;

/// <summary>
/// Follows a target at an offset, moving each axis only once its drift exceeds that axis's margin.
/// z never changes.
/// </summary>
public class FollowObject : MonoBehaviour
{
    [SerializeField] public GameObject objectToFollow;

    [SerializeField] float marginDistanceX = 1;
    [SerializeField] float marginDistanceY = 0.3f;

    public float xOffset = 4, yOffset = 4;

    public float followSpeed = 10;

    Vector3 myCurrentTargetPosition = new Vector3();

    public bool isFollowing = true;

    void Start()
    {
        if(objectToFollow == null) // Si la cible est non spécifiée, on prend comme référence
        // le joueur.
        {
            objectToFollow = GameObject.FindGameObjectWithTag("Player");
        }
    }

    void Update()
    {
        if(isFollowing)
        {
            // Searches again every frame while the target is missing, so a Player that appears
            // later is picked up.
            if(objectToFollow == null) // Si la cible est non spécifiée, on prend comme référence
            // le joueur.
            {
                objectToFollow = GameObject.FindGameObjectWithTag("Player");
            }

            if (objectToFollow) // Si on a un player à suivre
            {
                // With a follower x of 10, a target x of 5 and an offset of 4, diff is 1. That is
                // not above a margin of 1, so there is no move.
                float diffX = Mathf.Abs(transform.position.x - objectToFollow.transform.position.x - xOffset);

                myCurrentTargetPosition = new Vector3(transform.position.x,
                    transform.position.y, transform.position.z); // On prend notre position actuelle,
                // on met à jour que x et y

                if (diffX > marginDistanceX) // La cible à suivre est loin
                {
                    myCurrentTargetPosition.x = objectToFollow.transform.position.x + xOffset;
                }

                float diffY = Mathf.Abs(transform.position.y - objectToFollow.transform.position.y - yOffset);

                if (diffY > marginDistanceY) // La cible à suivre est loin
                {
                    myCurrentTargetPosition.y = objectToFollow.transform.position.y + yOffset;
                }

                if (diffX > marginDistanceX || diffY > marginDistanceY)
                {
                    float distance = Vector3.Distance(myCurrentTargetPosition, transform.position);
                    // Each step is gap × deltaTime × speed, a fixed fraction of the gap. At 60 fps
                    // with speed 10 it closes about a sixth per frame, easing in.
                    transform.position = Vector3.MoveTowards(transform.position, myCurrentTargetPosition,
                        distance * Time.deltaTime * followSpeed);
                }
            }
        }
    }
}
