using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds random terrain heights, paints two layers by height and scatters objects, recording every
/// spawned copy in everything so RegenMap can clear them.
/// </summary>
public class PlaceStuff : MonoBehaviour
{
    public Terrain terrain;
    public GameObject[] objects; //things to place in world
    public GameObject[] trees; //things to place in world
    public GameObject[] flowers; //things to place in world
    public List<GameObject> everything;

    public int numberOfEachObjectToPlace;
    float terrainWidth;
    float terrainHeight;
    float terrainX; //terrains x position
    float terrainZ; //terrains z position
    public float tileSize = 10f; 
    float perlinOffset; //random number used for purlin

    // Use this for initialization
    void Start()
    {
        everything = new List<GameObject>();
        terrain = this.gameObject.GetComponent<Terrain>(); //get the terrain

        terrainWidth = terrain.terrainData.size.x; //the terrains width 
        terrainHeight = terrain.terrainData.size.z; //terrains height

        terrainX = terrain.transform.position.x;
        terrainZ = terrain.transform.position.z;

        // One offset shifts every Perlin sample, so each build differs; the trees use the same
        // offset and tileSize as the finer hill layer.
        perlinOffset = Random.Range(0f, 10000f);

        DeformTerrain();
        PaintTerrain();
        PlaceObjects(objects,true);
        PlaceObjects(flowers,false);
        placeObjectsWithPerlin(trees);
    }

    /// <summary>
    /// Places numberOfEachObjectToPlace objects in total, each picked at random from the array, so
    /// the array must not be empty.
    /// </summary>
    void PlaceObjects(GameObject[] objectArray,bool randsize)
    {
        for (int i = 0; i < numberOfEachObjectToPlace; i++)
        {
            //random x and z
            float randX = Random.Range(terrainX, terrainX + terrain.terrainData.size.x);
            float randZ = Random.Range(terrainZ, terrainZ + terrain.terrainData.size.z);

            //sample height is the meters above terrain
            float sampleHeight = Terrain.activeTerrain.SampleHeight(new Vector3(randX,0,randZ));

            int index = Random.Range(0, objectArray.Length); //pick a random item rom teh array
            
            GameObject pickedObject = objectArray[index]; //the random item picked

            PlaceObject(pickedObject, new Vector3(randX, terrain.transform.position.y + sampleHeight, randZ),randsize); //place teh object in the world
        }

    }

    void placeObjectsWithPerlin(GameObject[] objectArray)
    {
        // Samples every fifth heightmap point and places a tree where the noise is at least 0.5.
        for (int x = 0; x < terrain.terrainData.heightmapWidth; x += 5)
        {
            for (int z = 0; z < terrain.terrainData.heightmapHeight; z += 5)
            {
                float perlin = Mathf.PerlinNoise((((float)x) / terrain.terrainData.heightmapWidth) * tileSize + perlinOffset, (((float)z) / terrain.terrainData.heightmapHeight) * tileSize + perlinOffset);
               
                if(perlin >= .5f)
                {
                    int index = Random.Range(0, objectArray.Length); //pick a random item rom teh array

                    GameObject pickedObject = objectArray[index]; //the random item picked
                    
                    float treeX = terrainX + x * terrainWidth / (terrain.terrainData.heightmapWidth - 1); //the heightmap point's world position
                    float treeZ = terrainZ + z * terrainHeight / (terrain.terrainData.heightmapHeight - 1);

                    PlaceObject(pickedObject, new Vector3(treeX, terrain.transform.position.y + Terrain.activeTerrain.SampleHeight(new Vector3(treeX, 0, treeZ)), treeZ),true); //place teh object in the world
                }
      
            }
        }
    }

    void DeformTerrain()
    {
        float[,] heights = new float[terrain.terrainData.heightmapWidth, terrain.terrainData.heightmapHeight]; //a 2d array for terrains height
        //get the perlin data...
        for (int x = 0; x < terrain.terrainData.heightmapWidth; x++)
        {
            for (int z = 0; z < terrain.terrainData.heightmapHeight; z++)
            {
                // Finer layer scaled to 0..1/20 plus broader layer to 0..1/15 keeps heights near
                // 0..0.117 of the terrain's full height.
                float perlinPLow = Mathf.PerlinNoise((((float)x) / terrain.terrainData.heightmapWidth) * tileSize  + perlinOffset, (((float)z) / terrain.terrainData.heightmapHeight) * tileSize + perlinOffset) / 20;
                float perlinPHigh = perlinPLow + Mathf.PerlinNoise((((float)x) / terrain.terrainData.heightmapWidth) * (tileSize / 2) + perlinOffset, (((float)z) / terrain.terrainData.heightmapHeight) * (tileSize / 2) + perlinOffset) / 15;
                heights[x, z] = perlinPHigh;
            }
        }
        terrain.terrainData.SetHeights(0,0,heights); //set the terrains heigh to the perlins values
    }

    //an alpha channel is another textures blend on to teh terrain
    void PaintTerrain()
    {
        // A last dimension of 2 requires the terrain to have exactly two texture layers.
        float[,,] map = new float[terrain.terrainData.alphamapHeight, terrain.terrainData.alphamapWidth, 2];//3rd parameter is the thing you are trying to blend

        //for every pixel in the blend map
        for (int z = 0; z < terrain.terrainData.alphamapHeight; z++)
        {
            for (int x = 0; x < terrain.terrainData.alphamapWidth; x++)
            {
                float height = terrain.terrainData.GetHeight(x, z); //get teh height of the terrain

                // GetHeight gives world units, so height 5 gives weights 0.25 and 0.75; from 20 up the first layer is whole.
                float weight = Mathf.Clamp(height / 20, 0, 1);
                map[z, x, 0] = weight; //alphamaps are indexed [y, x]
                map[z, x, 1] = 1 - weight;
            }
        }

        terrain.terrainData.SetAlphamaps(0, 0, map); //actuall blends terrain
    }

    void PlaceObject(GameObject thing, Vector3 position,bool randSize = false)
    {
        // Only the yaw is random, so objects stay upright.
        GameObject copy = GameObject.Instantiate(thing, position, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0))); //Create a copy of the game object
        everything.Add(copy);
        if(randSize)
        {
            // The int overload excludes its max, so the scale is a whole number from 1 to 9.
            copy.transform.localScale = Vector3.one * Random.Range(1, 10);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void RegenMap()
    {
        foreach(GameObject things in everything)
        {
            Destroy(things);
        }

        // Destroy leaves the references in the list, so it must be emptied separately.
        everything.Clear();
        perlinOffset = Random.Range(0f, 10000f);

        DeformTerrain();
        PaintTerrain();
        PlaceObjects(objects, true);
        PlaceObjects(flowers, false);
        placeObjectsWithPerlin(trees);
    }
}
