using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps inactive bricks for reuse; if the pool runs dry, GetBrick makes a new one, so the pool
/// only grows.
/// </summary>
public class BrickPoolManager : Singleton<BrickPoolManager>
{

    public Brick BrickTemplate;

    public int PoolAmount = 10;

    private Vector3 _offscreenPosition = new Vector3(0, 10000, 0);

    /// <summary>
    /// A list containing our spare bricks to pull and push from
    /// </summary>
    private List<Brick> _brickList = new List<Brick>();


    // Use this for initialization
    void Awake()
    {
        // Initialise our pool of bricks. Set them to disabled and return them for when we need it
        for (int i = 0; i < PoolAmount; i++)
        {
            // Each pre-made brick goes straight into the pool, inactive and parked far away.
            Brick brickInstance = Instantiate(BrickTemplate);

            ReturnBrick(brickInstance);
        }
    }

    /// <summary>
    /// Returns an unused brick
    /// </summary>
    /// <returns></returns>
    public Brick GetBrick()
    {
        Brick b;
        if (_brickList.Count > 0)
        {
            // Takes from the front; Spawn activates the brick, so callers must call it.
            b = _brickList[0];
            _brickList.RemoveAt(0);
        }
        else
        {
            b = Instantiate(BrickTemplate);
        }

        return b;
    }

    /// <summary>
    /// Returns a brick to the pool and sets its position to a very far away point for cleanliness
    /// </summary>
    /// <param name="brick"></param>
    public void ReturnBrick(Brick brick)
    {
        // Reparenting undoes the node parent set by Brick.Spawn.
        brick.transform.SetParent(transform);

        brick.transform.position = _offscreenPosition;

        brick.gameObject.SetActive(false);

        _brickList.Add(brick);
    }



}
