using UnityEngine;

public class RandomDisableOnStart : MonoBehaviour
{
    public float chanceToStay = 50f;

    // Start is called before the first frame update
    void Start()
    {
        // The int range is 0 to 99. The object stays when the roll is at most chanceToStay, so 50
        // keeps 51 rolls out of 100.
        if(Random.Range(0,100) > chanceToStay)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
