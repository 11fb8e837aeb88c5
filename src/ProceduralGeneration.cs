using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Procedural Generation Singleton
/// </summary>
public class ProceduralGeneration : Singleton<ProceduralGeneration>
{

    public Transform GridParent;

    public GameObject NodeTemplate;

    /// <summary>
    /// Columns by rows; the default gives 3 by 5 = 15 nodes.
    /// </summary>
    public Vector2 GridSize = new Vector2(3, 5);

    /// <summary>
    /// Capped by free nodes; extra requests are ignored.
    /// </summary>
    public int BlocksToSpawn = 20;

    public int ElementsToSpawn = 1;

    /// <summary>
    /// Restricts the spawn node to a minimum Y position on the grid
    /// </summary>
    public int MinSpawnNodeYPos = 4;

    /// <summary>
    /// Nodes
    /// </summary>
    private List<Node> _grid = new List<Node>();





    // Use this for initialization
    void Start()
    {

        Vector3 leftpos = Singleton<ScreenBorders>.Instance.LeftBorder.position;
        Vector3 bottompos = Singleton<ScreenBorders>.Instance.BottomBorder.position;
        Vector3 toppos = Singleton<ScreenBorders>.Instance.TopBorder.position;
        Vector3 rightpos = Singleton<ScreenBorders>.Instance.RightBorder.position;

        // Nodes are laid out column by column, each a fraction of the screen width and height.
        for (int x = 0; x < GridSize.x; x++)
        {
            for (int y = 0; y < GridSize.y; y++)
            {
                GameObject instance = GameObject.Instantiate(NodeTemplate);

                instance.transform.SetParent(GridParent);

                instance.name = string.Format("map_tile_{0}_{1}", x, y);

                // With symmetric borders, e.g. left -6 and right 6 over 3 columns: (-6 + 4) * 0.5
                // = -1.
                float halfOffset = (leftpos.x + (rightpos.x - leftpos.x) / GridSize.x) * 0.5f;

                instance.transform.localPosition = new Vector3(leftpos.x + x * (rightpos.x - leftpos.x) / GridSize.x - halfOffset, bottompos.y + y * (toppos.y - bottompos.y) / GridSize.y, 0);

                Debug.Log(instance.transform.localPosition);

                Node n = instance.AddComponent<Node>();

                // Rows below MinSpawnNodeYPos never take bricks; with the defaults only row 4 of 0
                // to 4 is used.
                n.Available = y>=MinSpawnNodeYPos;

                _grid.Add(n);
            }
        }

        SpawnBlocks();

    }



    /// <summary>
    /// Spawns blocks
    /// </summary>
    public void SpawnBlocks()
    {
        // Built fresh each wave from nodes not occupied by a brick.
        List<Node> spawnableTiles = TrimGrid();

        // Spawn some special blocks
        SpawnElement(ref spawnableTiles, ElementsToSpawn);

        // Lets go through the list of unoccupied bricks
        SpawnBrick(ref spawnableTiles, BlocksToSpawn);
    }

    /// <summary>
    /// Trims the grid so only viable positions are present
    /// </summary>
    /// <returns></returns>
    private List<Node> TrimGrid()
    {
        List<Node> result = new List<Node>();


        foreach (Node n in _grid)
        {


            if (n.Available)
            {

                result.Add(n);

            }

        }

        return result;
    }

    private void SpawnBrick(ref List<Node> nodeList, int amountLeftToSpawn)
    {

        // Picked before the count check; Range(0,0) returns 0, and the index is only used when the
        // list is non-empty.
        int rand = UnityEngine.Random.Range(0, nodeList.Count);

        if (amountLeftToSpawn > 0 && nodeList.Count > 0)
        {

            // Get a brick from the brick pool and set it its type and position in the scene

            Brick b = Singleton<BrickPoolManager>.Instance.GetBrick();

            b.Spawn(Brick.Element.None, nodeList[rand]);

            // Removing the used node keeps later picks from landing on the same tile.
            nodeList.RemoveAt(rand);

            // Set the position as taken
            TakeUpTile(b);

            // Remove our random selection FIRST so we don't spawn on duplicate tiles


            // Spawn the remaining bricks
            SpawnBrick(ref nodeList, amountLeftToSpawn - 1);

        }
    }

    /// <summary>
    /// Spawns a special brick which embodies the elements
    /// </summary>
    /// <param name="nodeList">The available nodes</param>
    /// <param name="amountLeftToSpawn">The number of bricks still to spawn</param>
    private void SpawnElement(ref List<Node> nodeList, int amountLeftToSpawn)
    {
        int rand = UnityEngine.Random.Range(0, nodeList.Count);

        if (amountLeftToSpawn > 0 && nodeList.Count > 0)
        {
            Brick brick = Singleton<BrickPoolManager>.Instance.GetBrick();

            // Pregister the brick to notify the game manager that this brick must be destroyed 
            
            Singleton<GameManager>.Instance.AddActiveElement(brick);

            // Integer Range excludes its max, so 5 lets Fire, Ground, Water and Air be chosen.
            int i = UnityEngine.Random.Range(1, 5);

            brick.Spawn((Brick.Element)i, nodeList[rand]);

            // Set the position as taken
            TakeUpTile(brick);

            // Remove the node option
            nodeList.RemoveAt(rand);

            SpawnElement(ref nodeList, amountLeftToSpawn - 1);
        }
    }

    public void FreeUpTile(Brick brick)
    {
        foreach (Node g in _grid)
        {
            // Exact position equality works because a spawned brick sits at its node's local
            // origin.
            if (brick.transform.position == g.transform.position)
            {
                g.Available = true;
            }
        }

    }

    public void TakeUpTile(Brick brick)
    {
        foreach (Node g in _grid)
        {
            if (brick.transform.position == g.transform.position)
            {
                g.Available = false;
            }
        }

    }

}
