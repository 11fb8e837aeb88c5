using UnityEngine;
using System.Collections.Generic;

public class GameManager : Singleton<GameManager>
{

    /// <summary>
    /// Each dropped ball takes one; at 0 the game ends.
    /// </summary>
    public int Lives = 5;

    private List<Brick> _activeElementals = new List<Brick>();


    /// <summary>
    /// Add a brick with an active element
    /// </summary>
    /// <param name="b"></param>
    public void AddActiveElement(Brick b)
    {
        _activeElementals.Add(b);
    }

    /// <summary>
    /// If the element count is all zero, then we should complete our level. Returns true when there are no more active elements in play
    /// </summary>
    /// <returns></returns>
    public bool RemoveActiveElement(Brick b)
    {
        // Returns true once the last elemental brick is gone, which triggers a new wave.
        _activeElementals.Remove(b);

        if (_activeElementals.Count > 0)
            return false;

        return true;
    }


    public void GameOver()
    {
        // Called for every dropped ball, not only the final one.
        Lives--;

        // Save the score and show the leaderboards
        if (Lives == 0)
        {
            // Hands the score to the leaderboard scene through PlayerPrefs.
            PlayerPrefs.SetInt("Score", Singleton<Player>.Instance.GetScore());

            Application.LoadLevel("Leaderboards");


            Debug.Log("Game Over");
        }
        else
        {
            Debug.Log("Dropped Ball");
        }
    }

}
