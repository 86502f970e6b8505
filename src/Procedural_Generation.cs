/*
 * Builds the terrain once in Start as a MapWidth by MapHeight grid of random tiles, each given a
 * random quarter-turn. The tiles are spaced 20 units apart and parented to Ground, so Movement can
 * slide them all together. Tile index 5 is treated as the barn: draws of it are swapped for other
 * tiles until BarnSpawnDelay swaps have happened. After that one barn is kept, and later draws of
 * 5 are swapped again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Procedural_Generation : MonoBehaviour {

    [SerializeField] private int MapWidth;
    [SerializeField] private int MapHeight;
    [SerializeField] public List<Transform> proceduralGenerationTiles;
    [SerializeField] private GameObject Ground;
    private int WhichTileToGenerate;
    private int TileRotation;
    private bool BarnSpawned;
    private int barnsspawned;
    /// <summary>
    /// Number of barn draws to swap out before one is kept; Random.Range with ints excludes the
    /// upper bound, so this is 100 to 199.
    /// </summary>
    private int BarnSpawnDelay;
    private int BarnSpawnDelayed;

	void Awake () {
		
	}
	
	void Start () {
        //Used to keep track of barns
        BarnSpawnDelay = Random.Range(100, 200);

        //Used to keep track of positioning of the generation
        Vector3 position = new Vector3(0, 0, 0);

        //Loop to determine amount of objects I want
        for(int i = 0; i < MapWidth; i++)
        {
            for(int j = 0; j < MapHeight; j++)
            {
                //Used to determine the prespecified rotations
                TileRotation = Random.Range(0, 4);
                switch(TileRotation)
                {
                    case 0:
                        TileRotation = 0;
                        break;
                    case 1:
                        TileRotation = 90;
                        break;
                    case 2:
                        TileRotation = 180;
                        break;
                    case 3:
                        TileRotation = 270;
                        break;
                    default:
                        TileRotation = 0;
                        break;
                }

                //Controls which rather which terrain I am destined to generate
                WhichTileToGenerate = Random.Range(0, proceduralGenerationTiles.Count);
                // Random.Range(1, Count - 1) picks from 1 to Count - 2, so replacements skip index
                // 0 and the last tile, and a repeated 5 becomes 4.
                if (WhichTileToGenerate == 5 && BarnSpawned)
                {
                    WhichTileToGenerate = Random.Range(1, proceduralGenerationTiles.Count - 1);
                    if (WhichTileToGenerate == 5)
                    {
                        WhichTileToGenerate = 4;
                    }
                }
                else if (WhichTileToGenerate == 5)
                {
                    barnsspawned++;
                    Debug.Log("Barn spawned");
                    if (BarnSpawnDelayed != BarnSpawnDelay)
                    {
                        WhichTileToGenerate = Random.Range(1, proceduralGenerationTiles.Count - 1);
                        if (WhichTileToGenerate == 5)
                        {
                            WhichTileToGenerate = 4;
                        }
                        // With BarnSpawnDelay 150, for example, the first 150 draws of 5 are
                        // swapped and the 151st keeps the barn.
                        BarnSpawnDelayed++;
                    }
                    else
                    {
                        BarnSpawned = true;
                    }
                }
                // Spawns at the grid position in world space, then overwrites the world rotation
                // with the chosen yaw; SetParent keeps the world position.
                var newObject = Instantiate(proceduralGenerationTiles[WhichTileToGenerate], position, Ground.transform.rotation);
                newObject.transform.eulerAngles = new Vector3(0, TileRotation, 0);
                newObject.SetParent(Ground.transform);
                position.x = position.x + 20;
            }
            // Ends a row: x returns to 0 and z advances one tile, so j walks along x and i along
            // z.
            position.x = 0;
            position.z = position.z + 20;
            Ground.transform.position = new Vector3(-1000, 0, -1000);
        }
	}
}
