/*
 * Fakes forward flight by sliding the ground backwards along the sheep's facing while the sheep
 * sinks at a fixed rate, and turns the camera and sheep from mouse input. SheepBehaviour zeroes
 * MoveSpeed and SheepDecendSpeed and sets StopCameraMovement on collisions, which freezes all of
 * this.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

    [SerializeField] private GameObject Sheep;
    [SerializeField] private GameObject Ground;
    [SerializeField] private GameObject Camera;
    public float MoveSpeed;
    public float SheepDecendSpeed;
    [SerializeField] private float SideDodgeSpeed;
    [SerializeField]private float MouseSensitivity;
    /// <summary>
    /// While true, mouse input is ignored for both camera pitch and sheep yaw.
    /// </summary>
    public bool StopCameraMovement;
	// Use this for initialization
	void Start ()
    {
        
        // Uses the same offset that Procedural_Generation gives Ground after building the grid.
        Ground.transform.position = new Vector3(-1000, 0, -1000);
	}
	
	// Update is called once per frame
	void Update ()
    {
        //Makes Ground move towards sheep
        Ground.transform.position += Sheep.transform.forward * -MoveSpeed * Time.deltaTime;
        
        //Moves sheep towards the Ground
        Sheep.transform.position +=new Vector3(0, -SheepDecendSpeed * Time.deltaTime, 0);

        //Camera angle restriction
        if (StopCameraMovement == false)
        {
            if (Camera.transform.localRotation.x < 270)
            {
                if (Camera.transform.localRotation.x > -90)
                {
                    Camera.transform.Rotate(new Vector3(Input.GetAxis("Mouse Y") * MouseSensitivity, 0, 0));
                }
            }
            // Sheep yaw uses raw Mouse X; MouseSensitivity only scales camera pitch.
            Sheep.transform.Rotate(new Vector3(0, Input.GetAxis("Mouse X"), 0));
        }
    }
}
