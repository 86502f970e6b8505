/*
 * Decides how a flight ends from trigger contacts. Hitting something tagged Tree, Ground, Barn or
 * BarnWall plays a sound and stops the Movement script on Ground. Tree and BarnWall hits also swap
 * the woolly model for the sheared one and show a particle burst. Update then counts seconds,
 * hides the particles after 3, and after 6 loads the title scene for a crash or landing, or the
 * end scene for a barn.
 */
using UnityEngine;

public class SheepBehaviour : MonoBehaviour {


    [SerializeField]
    private GameObject WoolySheep;
    [SerializeField]
    private GameObject NakedSheep;
    [SerializeField]
    private GameObject Ground;
    [SerializeField]
    private GameObject ParticleSystem;
    private ParticleSystem Particles;
    private Movement MovementScript;
    private Rigidbody rb;
    private AudioSource Audio;
    /// <summary>
    /// Shared timer. Update adds deltaTime once for each of ParticleSystemActivated, FoundBarn and
    /// Grounded that is set, so with two flags set it runs at double speed.
    /// </summary>
    private float time;
    private bool ParticleSystemActivated;
    [SerializeField] private AudioClip TreeCrash;
    [SerializeField] private AudioClip GroundThump;
    [SerializeField] private AudioClip HappySheep;

    /// <summary>
    /// Set by both Tree and Ground hits, and it takes priority over Barn when choosing the scene.
    /// </summary>
    bool Tree = false;
    bool Barn = false;
    bool BarnWall = false;
    bool FoundBarn = false;
    bool Grounded = false;

    // Use this for initialization
    void Start () {
		MovementScript = Ground.GetComponent<Movement>();
        rb = this.gameObject.GetComponent<Rigidbody>();
        Particles = ParticleSystem.GetComponent<ParticleSystem>();       
        ParticleSystem.SetActive(false);
        NakedSheep.SetActive(false);
        Audio = GetComponent<AudioSource>();


    }

    // Update is called once per frame
    void Update () {
        
        if (ParticleSystemActivated)
        {
            time += Time.deltaTime;
        }

        if (FoundBarn)
        {
            time += Time.deltaTime;
        }
        if(Grounded)
        {
            time += Time.deltaTime;
        }

        // Hides the particle object but leaves ParticleSystemActivated set, so the timer keeps
        // running.
        if(time > 3)
        {
            ParticleSystem.SetActive(false);
        }
        if(time > 6)
        {
            if (Tree)
            {
                Application.LoadLevel("TitleScene");
                
            }
            else if (Barn)
            {
                Application.LoadLevel("EndScene");
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("You hit a tree!!!");
        if (other.gameObject.tag == "Tree")
        {
            Audio.clip = TreeCrash;
            Audio.Play();
            Tree = true;
            MovementScript.MoveSpeed = 0;
            // The woolly model is shrunk to near zero rather than deactivated, and the sheared
            // model is enlarged in its place.
            WoolySheep.transform.localScale = new Vector3(.01f, .01f, .01f);
            NakedSheep.SetActive(true);
            NakedSheep.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);            
            ParticleSystem.SetActive(true);
            MovementScript.SheepDecendSpeed = 0;
            ParticleSystemActivated = true;
            MovementScript.StopCameraMovement = true;            
        }

        if (other.gameObject.tag == "Ground")
        {
            Audio.clip = GroundThump;
            Audio.Play();
            Tree = true;
            Grounded = true;
            MovementScript.MoveSpeed = 0;
            MovementScript.SheepDecendSpeed = 0;
            MovementScript.StopCameraMovement = true;           
        }

        if (other.gameObject.tag == "Barn")
        {
            Audio.clip = HappySheep;
            Audio.Play();
            Barn = true;
            MovementScript.MoveSpeed = 0;
            MovementScript.SheepDecendSpeed = 0;
            Debug.Log("You found your barn");
            MovementScript.StopCameraMovement = true;
            FoundBarn = true;
        }
        else if (other.gameObject.tag == "BarnWall")
        {
            // Same visuals as a tree hit, but neither Barn nor Tree is set and the camera stays
            // free, so this contact alone loads no scene.
            Debug.Log("You crashed into a wall, but you still found your barn");
            MovementScript.MoveSpeed = 0;
            WoolySheep.transform.localScale = new Vector3(.01f, .01f, .01f);
            NakedSheep.SetActive(true);
            NakedSheep.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
            ParticleSystem.SetActive(true);
            MovementScript.SheepDecendSpeed = 0;
            ParticleSystemActivated = true;
        }
    }
}
