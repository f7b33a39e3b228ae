/*
 * Pickup: when a Ball-tagged collider enters, it adds one ball through BallCountManager and spawns
 * a "+1 balls" text and particles.
 */
using TMPro;
using UnityEngine;

public class BonusBallCollectible : MonoBehaviour
{
    public GameObject additionalBallsTextPrefab;
    public GameObject particleEffectPrefab;

    private void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Ball"))
        {
            // Destroy waits for the end of the frame, so the lines below still run.
            Destroy(gameObject);
            BallCountManager.instance.IncreaseBallCount(1);
            GameObject additionalBallsText = Instantiate(additionalBallsTextPrefab, transform.position, Quaternion.identity);
            GameObject particleEffect = Instantiate(particleEffectPrefab, transform.position, Quaternion.identity);
            additionalBallsText.GetComponentInChildren<TextMeshPro>().text = "+1 balls";
        }
    }
}
