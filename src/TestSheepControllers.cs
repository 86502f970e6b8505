using UnityEngine;

/// <summary>
/// Keeps the sheep fixed and slides the ground opposite to the sheep's facing, adding five-tile
/// rows of 20-unit tiles as the ground passes thresholds that grow by 20 each time.
/// </summary>
public class TestSheepControllers : MonoBehaviour
{
    [SerializeField] Transform TestGroundPrefab;

    [SerializeField] GameObject Sheep;
    
    [SerializeField] GameObject Ground;
    
    //Makes the ground speed easily editable
    [SerializeField] float GroundSpeed;

    //Makes the Sheep speed easily editable
    [SerializeField] float SheepSpeed;

    //Used for checking if block we are standing on should spawn something
    private bool SpawnedBlock;

    //How far back the ground should check to decide if it should spawn another row of blocks behind us
    private int DistanceFromStartMinusZ = 20;

    private int DistanceFromStartPlusX = 20;
    //Used for writing down where the ground is Initially
    private Vector3 GroundStartPosition;

    //Same as above but used for finding smaller closer lower definition blocks
    private Vector3 GroundPosition;

    private Vector3 PlusGroundPosition;
    
    private GameObject Plane;

    //Different Distances for checking if block should be called should be called
    private int DistanceFromStartPlusZ;

    private int DistanceFromStartMinusX;

    //Used for checking on which Z position the blocks shoul be placed
    private int ZRowXPlacing;
    private int ZRowPlacing;
    private int ZRowPlusPlacing;

    //What Z position the MinusX blocks should be placed
    private int zRowPlusXAxisPlacing;

    //Next 3 are for debug reasons
    [SerializeField] Transform TestTile1;
    [SerializeField] Transform TestTile2;
    [SerializeField] Transform TestTile3;

    private void Start()
    {
        //Below get the starting position of the Ground so one can keep track of distances easier
        GroundStartPosition = Ground.transform.position;
        GroundPosition = Ground.transform.localPosition;
        PlusGroundPosition = Ground.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        //Making the ground back
        Ground.transform.position -= Sheep.transform.forward * GroundSpeed * Time.deltaTime;
            

        //Here we check where the ground from it's current pos in the z.
        //PlusZ means the part of the ground that always is behind us
        //MinusZ means the part that always is under our feet
        //PlusX means the part of the ground to our right
        //MinusX is the part of the ground to our left
        if (Ground.transform.position.z < GroundStartPosition.z - ZRowXPlacing)
        {
            // Grows by 20 on every forward row, even when the sheep is not turned, so the side
            // column below stays level with the sheep's row.
            DistanceFromStartMinusX += 20;

            float SheepsRotation = Sheep.transform.eulerAngles.y;

            Debug.Log(SheepsRotation);
            // The euler y angle is read in 0..360, so this band only matches a right turn of 20 to
            // 60 degrees; a left turn reads near 300-340 and takes the else branch.
            if (SheepsRotation > 20 && SheepsRotation < 60)
            {
                Debug.Log(SheepsRotation);

                // Not taken: the offset has just grown by 20, and ZRowPlacing, which grows only on
                // diagonal rows, never exceeds it.
                if (ZRowPlacing > DistanceFromStartMinusX)
                {
                    int Subtraction = Mathf.Abs(DistanceFromStartMinusX - ZRowPlacing);
                    DistanceFromStartMinusX -= Subtraction;
                }

                // In the diagonal case the forward row is shifted sideways by
                // DistanceFromStartMinusZ, which starts at 20 and rises 20 per diagonal row.
                GenerateMinusZRow(ZRowXPlacing, DistanceFromStartMinusZ);
                // The extra side row sits one step behind the sideways offset, hence the minus 20.
                GenerateMinusXRow(DistanceFromStartMinusZ, DistanceFromStartMinusX - 20);
                ZRowPlacing += 20;
                DistanceFromStartMinusZ += 20;
                ZRowXPlacing += 20;
            }
            else
            {
                // Straight ahead the row is shifted sideways by ZRowPlacing, which only grows in
                // the diagonal branch, so it keeps the last diagonal offset.
                GenerateMinusZRow(ZRowXPlacing, ZRowPlacing);
                // Raising the threshold by one tile width makes the next row spawn only after the
                // ground has moved another 20 units.
                ZRowXPlacing += 20;
            }


        }
        else if (Ground.transform.position.z > GroundStartPosition.z + ZRowPlusPlacing)
        {
            Debug.Log(Sheep.transform.eulerAngles.y);

            // Matches a facing of 120 to 160 degrees, the band where the ground moves toward
            // positive z.
            if (Sheep.transform.eulerAngles.y > 120 && Sheep.transform.eulerAngles.y < 160)
            {
                {
                    Debug.Log("Love");
                    // This offset is raised by 20 before the row and again after it, so each
                    // diagonal row behind is shifted 40 further sideways unless clamped.
                    DistanceFromStartPlusZ += 20;

                    // The sideways offset is held to at most ZRowPlusPlacing, so each row behind
                    // is shifted 20 further sideways, with the sheep.
                    if (DistanceFromStartPlusZ > ZRowPlusPlacing)
                    {
                        int Subtraction = Mathf.Abs(DistanceFromStartPlusZ - ZRowPlusPlacing);
                        DistanceFromStartPlusZ -= Subtraction;
                    }
                    GeneratePlusZRow(ZRowPlusPlacing, DistanceFromStartPlusZ);
                    DistanceFromStartPlusZ += 20;
                    ZRowPlusPlacing += 20;
                }
            }
            else
            {
                GeneratePlusZRow(ZRowPlusPlacing, DistanceFromStartPlusZ);
                ZRowPlusPlacing += 20;
            }

        }
        else if (Ground.transform.position.x  <GroundStartPosition.x - DistanceFromStartMinusX)
        {
            GeneratePlusXRow(DistanceFromStartMinusX, zRowPlusXAxisPlacing);
        }


        //Making the Sheep
        
        //Checks to see if we are pressing left and right, then makes it adequate
        if (Input.GetButton("Right"))
        {
            // These move the sheep itself along world x, unlike the forward motion which moves the
            // ground.
            Sheep.transform.position += Vector3.right * SheepSpeed * Time.deltaTime;
        }
        if (Input.GetButton("Left"))
        {
            Sheep.transform.position -= Vector3.right * SheepSpeed * Time.deltaTime;
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            // Turns at 15 degrees per second; the turn changes which way the ground slides and
            // which row branch is taken.
            Sheep.transform.Rotate(Vector3.up * 15 * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            Sheep.transform.Rotate(-Vector3.up * 15 * Time.deltaTime);
        }

        if (Input.GetButton("Fire1"))
        {
            Debug.Log("Hello, there");
        }
        

    }




    //Make a row of blocks behind us
    void GeneratePlusZRow(int DistanceModifier, int AxisModifier)
    {
        // Tiles are placed 40 units behind the ground's origin plus the row offset, at x steps of
        // -40, -20, 0, 20 and 40 around AxisModifier.
        Transform GroundPiece = Instantiate(TestTile1, new Vector3(Ground.transform.localPosition.x + AxisModifier, Ground.transform.localPosition.y, Ground.transform.localPosition.z - 40 - DistanceModifier), Ground.transform.rotation);
        Transform GroundPiece2 = Instantiate(TestTile2, new Vector3(Ground.transform.localPosition.x -20 + AxisModifier, Ground.transform.localPosition.y, Ground.transform.localPosition.z - 40 - DistanceModifier), Ground.transform.rotation);
        Transform GroundPiece3 = Instantiate(TestTile3, new Vector3(Ground.transform.localPosition.x + 20 + AxisModifier, Ground.transform.localPosition.y, Ground.transform.localPosition.z - 40 - DistanceModifier), Ground.transform.rotation);
        Transform GroundPiece4 = Instantiate(TestTile1, new Vector3(Ground.transform.localPosition.x - 40 + AxisModifier, Ground.transform.localPosition.y, Ground.transform.localPosition.z - 40 - DistanceModifier), Ground.transform.rotation);
        Transform GroundPiece5 = Instantiate(TestTile3, new Vector3(Ground.transform.localPosition.x + 40 + AxisModifier, Ground.transform.localPosition.y, Ground.transform.localPosition.z - 40 - DistanceModifier), Ground.transform.rotation);
        // Parenting makes the new tiles move with the ground instead of staying fixed in the
        // world.
        GroundPiece.SetParent(Ground.transform);
        GroundPiece2.SetParent(Ground.transform);
        GroundPiece3.SetParent(Ground.transform);
        GroundPiece4.SetParent(Ground.transform);
        GroundPiece5.SetParent(Ground.transform);
        // DistanceModifier is a by-value copy, so this line does not change the caller's counter.
        DistanceModifier += 20;
    }

    void GenerateMinusZRow(int DistanceModifier, int AxisModifier)
    {
        // Mirror of the row behind: the row is placed 40 units plus DistanceModifier ahead on z.
        Transform GroundPiece = Instantiate(TestTile1, new Vector3(Ground.transform.localPosition.x + AxisModifier, Ground.transform.localPosition.y, Ground.transform.localPosition.z + 40 + DistanceModifier), Ground.transform.rotation);
        Transform GroundPiece2 = Instantiate(TestTile2, new Vector3(Ground.transform.localPosition.x + AxisModifier - 20, Ground.transform.localPosition.y, Ground.transform.localPosition.z + 40 + DistanceModifier), Ground.transform.rotation);
        Transform GroundPiece3 = Instantiate(TestTile3, new Vector3(Ground.transform.localPosition.x + AxisModifier + 20, Ground.transform.localPosition.y, Ground.transform.localPosition.z + 40 + DistanceModifier), Ground.transform.rotation);
        Transform GroundPiece4 = Instantiate(TestTile1, new Vector3(Ground.transform.localPosition.x + AxisModifier - 40, Ground.transform.localPosition.y, Ground.transform.localPosition.z + 40 + DistanceModifier), Ground.transform.rotation);
        Transform GroundPiece5 = Instantiate(TestTile3, new Vector3(Ground.transform.localPosition.x + AxisModifier + 40, Ground.transform.localPosition.y, Ground.transform.localPosition.z + 40 + DistanceModifier), Ground.transform.rotation);
        GroundPiece.SetParent(Ground.transform);
        GroundPiece2.SetParent(Ground.transform);
        GroundPiece3.SetParent(Ground.transform);
        GroundPiece4.SetParent(Ground.transform);
        GroundPiece5.SetParent(Ground.transform);
        DistanceModifier += 20;
    }

    void GeneratePlusXRow(int DistanceModifier, int AxisModifier)
    {
        // Ignores both parameters and reads the DistanceFromStartMinusX field for the x offset,
        // with z steps of -40 to 40.
        Transform GroundPiece = Instantiate(TestTile1, new Vector3(Ground.transform.localPosition.x + 40 + DistanceFromStartMinusX, Ground.transform.localPosition.y, Ground.transform.localPosition.z), Ground.transform.rotation);
        Transform GroundPiece2 = Instantiate(TestTile2, new Vector3(Ground.transform.localPosition.x + 40 + DistanceFromStartMinusX, Ground.transform.localPosition.y, Ground.transform.localPosition.z - 20), Ground.transform.rotation);
        Transform GroundPiece3 = Instantiate(TestTile3, new Vector3(Ground.transform.localPosition.x + 40 + DistanceFromStartMinusX, Ground.transform.localPosition.y, Ground.transform.localPosition.z + 20), Ground.transform.rotation);
        Transform GroundPiece4 = Instantiate(TestTile1, new Vector3(Ground.transform.localPosition.x + 40 + DistanceFromStartMinusX, Ground.transform.localPosition.y, Ground.transform.localPosition.z - 40), Ground.transform.rotation);
        Transform GroundPiece5 = Instantiate(TestTile3, new Vector3(Ground.transform.localPosition.x + 40 + DistanceFromStartMinusX, Ground.transform.localPosition.y, Ground.transform.localPosition.z + 40), Ground.transform.rotation);
        GroundPiece.SetParent(Ground.transform);
        GroundPiece2.SetParent(Ground.transform);
        GroundPiece3.SetParent(Ground.transform);
        GroundPiece4.SetParent(Ground.transform);
        GroundPiece5.SetParent(Ground.transform);
        // Unlike the other row methods this changes a field, so each call moves the next row 20
        // units further along x.
        DistanceFromStartMinusX += 20;
    }

    void GenerateMinusXRow(int DistanceModifier, int AxisModifier)
    {
        // Builds a column along z at x offset 40 plus DistanceModifier, centred on z offset
        // AxisModifier.
        Transform GroundPiece = Instantiate(TestTile1, new Vector3(Ground.transform.localPosition.x + 40 + DistanceModifier, Ground.transform.localPosition.y, Ground.transform.localPosition.z + AxisModifier), Ground.transform.rotation);
        Transform GroundPiece2 = Instantiate(TestTile2, new Vector3(Ground.transform.localPosition.x + 40 + DistanceModifier, Ground.transform.localPosition.y, Ground.transform.localPosition.z - 20 + AxisModifier), Ground.transform.rotation);
        Transform GroundPiece3 = Instantiate(TestTile3, new Vector3(Ground.transform.localPosition.x + 40 + DistanceModifier, Ground.transform.localPosition.y, Ground.transform.localPosition.z + 20 + AxisModifier), Ground.transform.rotation);
        Transform GroundPiece4 = Instantiate(TestTile1, new Vector3(Ground.transform.localPosition.x + 40 + DistanceModifier, Ground.transform.localPosition.y, Ground.transform.localPosition.z - 40 + AxisModifier), Ground.transform.rotation);
        Transform GroundPiece5 = Instantiate(TestTile3, new Vector3(Ground.transform.localPosition.x + 40 + DistanceModifier, Ground.transform.localPosition.y, Ground.transform.localPosition.z + 40 + AxisModifier), Ground.transform.rotation);
        GroundPiece.SetParent(Ground.transform);
        GroundPiece2.SetParent(Ground.transform);
        GroundPiece3.SetParent(Ground.transform);
        GroundPiece4.SetParent(Ground.transform);
        GroundPiece5.SetParent(Ground.transform);
        DistanceModifier += 20;
    }

}
