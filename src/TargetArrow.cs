/*
 * Aims an arrow object by setting its rotation, then passes the arrow's right vector to
 * ShootingScript.SetAngle, so every update path ends with the shooter getting the new direction.
 * Three kinds of input are accepted: a 0-to-1 value mapped from maxAngle to minAngle, a raw angle
 * shifted by 180 and clamped to the nearer bound, and a world point turned into a look direction
 * and clamped on Y. Start aims at the middle of the range.
 */
using UnityEngine;

public class TargetArrow : MonoBehaviour
{

	public ShootingScript myShootingScript;
    public GameObject targetArrow;


	public float minAngle;
    public float maxAngle = 90f;
	// Start is called before the first frame update
	void Start()
	{
        // Example: a minAngle of 0 and a maxAngle of 90 give a starting angle of 45.
        float startAngle = Mathf.Lerp(minAngle, maxAngle, 0.5f);

        Quaternion newRot = targetArrow.transform.rotation;
        newRot.eulerAngles = new Vector3(90f, 0f, startAngle);

        targetArrow.transform.rotation = newRot;



        myShootingScript.SetAngle(targetArrow.transform.right);
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void UpdateAngleWithInputAngle(float aValue)
	{

        //LOOP AROUND, but stop at bounds
        float tempValue = (aValue + 180f) % 360f;


        // Accepts values strictly inside the bounds. The second test covers a negative minAngle,
        // where a value near 360 stands for the same angle below 0. Example: minAngle -30 and
        // aValue 160 give tempValue 340, which passes because 340 > 330. C# % keeps the sign, so
        // an aValue below -180 gives a negative tempValue.
        if ((tempValue > minAngle && tempValue < maxAngle) || ((minAngle < 0) && (tempValue > minAngle) && (tempValue < 360f) && (tempValue > minAngle + 360f )))
        {
            Quaternion newRot = targetArrow.transform.rotation;
            newRot.eulerAngles = new Vector3(90f, 0f, tempValue);

            targetArrow.transform.rotation = newRot;
        }
        else
        {
            

            // Out of range: the arrow snaps to whichever bound is nearer around the circle.
            // Example: min 0, max 90 and tempValue 200 give distances 200 and 110; folding turns
            // 200 into 160, so the arrow snaps to 90.
            float distToMin = Mathf.Abs(tempValue - minAngle);
            float distToMax = Mathf.Abs(tempValue - maxAngle);

            // A distance over 180 is measured the other way round the circle. For example, 350
            // against a min of 0 gives 350, which becomes 10.
            if (distToMin > 180)
            {
                distToMin = Mathf.Abs(distToMin - 360f);
            }

            if (distToMax > 180)
            {
                distToMax = Mathf.Abs(distToMax - 360f);
            }


            Quaternion newRot = targetArrow.transform.rotation;


            // A tie goes to maxAngle.
            if (distToMin < distToMax)
            {
                newRot.eulerAngles = new Vector3(90f, 0f, minAngle);

            }
            else
            {
                newRot.eulerAngles = new Vector3(90f, 0f, maxAngle);
            }

            targetArrow.transform.rotation = newRot;
        }



            myShootingScript.SetAngle(targetArrow.transform.right);
	}

	public void UpdateAngle(float tValue)
	{
		// The Lerp runs in reverse: a tValue of 0 gives maxAngle and 1 gives minAngle, and Lerp
		// clamps tValue to the range 0 to 1.
		float newAngle = Mathf.Lerp(maxAngle, minAngle, tValue);

        Quaternion newRot = targetArrow.transform.rotation;
        newRot.eulerAngles = new Vector3(90f, 0f, newAngle);

        targetArrow.transform.rotation = newRot;


		myShootingScript.SetAngle(targetArrow.transform.right);
	}

	public void UpdateAngleVectorPoint(Vector3 vecPoint)
	{
		// Flattening the point to the arrow's height keeps the look direction level.
		vecPoint.y = targetArrow.transform.position.y;
		targetArrow.transform.LookAt(vecPoint, Vector3.down);
		targetArrow.transform.Rotate(90f, 90f, 0f);

		// eulerAngles returns values from 0 to 360, so with a negative minAngle the lower clamp
		// below is never reached.
		float yAngle = targetArrow.transform.rotation.eulerAngles.y;

		if (yAngle > maxAngle)
		{
			Debug.Log(yAngle + " larger " + minAngle);
			Quaternion tempRot = targetArrow.transform.rotation;

			// Only Y is replaced; X and Z keep the values that LookAt and Rotate produced.
			targetArrow.transform.rotation = Quaternion.Euler(tempRot.eulerAngles.x, maxAngle, tempRot.eulerAngles.z);

		}
		if (yAngle < minAngle)
		{
			Debug.Log(yAngle + " smaller " + minAngle);
			Quaternion tempRot = targetArrow.transform.rotation;

			targetArrow.transform.rotation = Quaternion.Euler(tempRot.eulerAngles.x, minAngle, tempRot.eulerAngles.z);

		}

		myShootingScript.SetAngle(targetArrow.transform.right);
	}
}
