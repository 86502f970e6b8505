/*
 * Chases the sheep's position each frame with Vector3.MoveTowards, using a speed that ramps up and
 * down instead of snapping. Far from the sheep, the speed climbs by one unit per second until it
 * reaches CameraOptimalSpeed. Once the camera sits within 0.0001 units of the sheep, the speed
 * bleeds off toward zero.
 */
using UnityEngine;

public class CameraFollowSheep : MonoBehaviour {

    [SerializeField]
    private GameObject Sheep;
    /// <summary>
    /// Starts at zero, so the camera begins still and accelerates from there.
    /// </summary>
    private float CameraCurrentSpeed;
    [SerializeField]
    private float CameraOptimalSpeed;
    private Vector3 SheepPosition;
    private Quaternion SheepRotation;
    // Use this for initialization
    void Start ()
	{

		
	}
	
	// Update is called once per frame
	void Update ()
    {
        //Find position of sheep
        SheepPosition = Sheep.transform.position;

        //Find Angle of Sheep
        SheepRotation = Sheep.transform.rotation;

        //Speed up/down
        float step = CameraCurrentSpeed * Time.deltaTime;

        //Move Towards Sheep
        transform.position = Vector3.MoveTowards(transform.position, SheepPosition, step);

        //Changing speed if far away from sheep
        if(Vector3.Distance(transform.position, SheepPosition) < 0.0001f)
        {
            if (CameraCurrentSpeed > 0)
            {
                CameraCurrentSpeed -= Time.deltaTime;
            }
            else
            {
                // Clamps at zero, because a negative step would make MoveTowards move the camera
                // away from the sheep.
                CameraCurrentSpeed = 0;
            }
        }
        else if (CameraCurrentSpeed < CameraOptimalSpeed)
        {
            // Rises by deltaTime each frame, so an optimal speed of 10 is reached after about 10
            // seconds.
            CameraCurrentSpeed += Time.deltaTime;
        }        
        else if (Vector3.Distance(transform.position, SheepPosition) < 0.001f)
        {
            if (CameraCurrentSpeed > CameraOptimalSpeed / 2)
            {
                CameraCurrentSpeed -= Time.deltaTime;
            }
            else if (Vector3.Distance(transform.position, SheepPosition) < 0.0005f)
            {
                if (CameraCurrentSpeed > CameraOptimalSpeed / 4)
                {
                    CameraCurrentSpeed -= Time.deltaTime;
                }
                else
                {
                    CameraCurrentSpeed = CameraOptimalSpeed / 4;
                }

            }
            else
            {
                CameraCurrentSpeed = CameraOptimalSpeed / 2;
            }
        }
        else
        {
            // Reached only when the speed is already at or above optimal and the camera is more
            // than 0.001 units away, so any overshoot from the last increment is snapped back.
            CameraCurrentSpeed = CameraOptimalSpeed;
        }
    }
}
