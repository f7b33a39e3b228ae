using UnityEngine;

public class FingerHint : MonoBehaviour
{
	public bool play180DegreeAnim;
    // Start is called before the first frame update
    void Start()
    {
        // The Animator needs a bool parameter named "180Degree".
        if(play180DegreeAnim)
		{
			GetComponent<Animator>().SetBool("180Degree", true);
		}
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
