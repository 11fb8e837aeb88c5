/*
 * Runs in the leaderboard scene. It reads the saved comma-separated score list and the last game's
 * score, inserts and ranks that score, and saves the list back. It then plays a game-over clip, a
 * clip for the score and, for the top three, a highscore clip, one after another, before loading
 * the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

[RequireComponent(typeof(AudioSource))]
public class LeaderBoardManager : Singleton<LeaderBoardManager>
{

    const string LEADERBOARD_KEY = "Leaderboard";

    public AudioClip GameOver;
    public AudioClip[] PointsSounds;
    public AudioClip[] HighscoreSounds;


    public int MySessionScore;
    public int MySessionPosition;

    private AudioSource _audioSource;

    private List<int> _scores = new List<int>();

    // Use this for initialization
    void Awake()
    {
        _audioSource = GetComponent<AudioSource>();


        string data = PlayerPrefs.GetString(LEADERBOARD_KEY);

        MySessionScore = PlayerPrefs.GetInt("Score");

        ParseScores(data);

        MySessionPosition = GetPosition(MySessionScore);

        Debug.LogFormat("My Score: {0} {1}th position", MySessionScore, MySessionPosition);

        PlaySounds();
    }

    /// <summary>
    /// Play the sounds. Test = Don't kill object and play only once. This is wasteful but ok.
    /// </summary>
    /// <param name="test"></param>
    public void PlaySounds(bool test = false)
    {

        // Return to the splash page
        float delayCount = 0f;

        // Each clip gets its own coroutine that waits from now, so delayCount accumulates each
        // clip's length plus 0.2 s; with a 1.5 s game-over clip the score clip starts at 1.7 s.
        PlaySoundDelayed(GameOver, delayCount);

        delayCount += GameOver.length + 0.2f;


        // Scores past the end of PointsSounds reuse the last clip; with 10 clips a score of 12
        // plays index 9.
        if (MySessionScore >= PointsSounds.Length)
        {
            PlaySoundDelayed(PointsSounds[PointsSounds.Length - 1], delayCount);

            delayCount += PointsSounds[PointsSounds.Length - 1].length + 0.2f;
        }
        else
        {
            PlaySoundDelayed(PointsSounds[MySessionScore], delayCount);

            delayCount += PointsSounds[MySessionScore].length + 0.2f;
        }


        // Positions 1 to 3 play HighscoreSounds 0 to 2.
        if (MySessionPosition <= 3)
        {
            PlaySoundDelayed(HighscoreSounds[MySessionPosition - 1], delayCount);

            delayCount += HighscoreSounds[MySessionPosition - 1].length + 0.2f;
        }

        // The scene change waits for the summed delay, so it comes after the last clip ends.
        if(!test)
            StartCoroutine(ChangeScene(delayCount));
    }


    IEnumerator ChangeScene(float delay)
    {
        yield return new WaitForSeconds(delay);

        Application.LoadLevel("Buffer");
    }

    private void PlaySoundDelayed(AudioClip clip, float delay)
    {
        StartCoroutine(PlaySound(clip, delay));
    }


    IEnumerator PlaySound(AudioClip clip, float delay)
    {

        yield return new WaitForSeconds(delay);

        _audioSource.PlayOneShot(clip);
    }


    private void ParseScores(string data)
    {
        // Entries that are empty or not integers are skipped, so an empty stored string yields no
        // scores.
        string[] split = data.Split(',');

        for (int i = 0; i < split.Length; i++)
        {
            if (!string.IsNullOrEmpty(split[i]))
            {
                int tmp = 0;
                if (Int32.TryParse(split[i], out tmp))
                {
                    _scores.Add(tmp);
                }
            }
        }
    }


    public int GetPosition(int score)
    {




        _scores.Add(score);
        // Descending sort, so position 1 is the highest score; e.g. scores 2,5,9 with new 5 give
        // 9,5,5,2 and position 3.
        _scores.Sort((a, b) => b.CompareTo(a));

        // Saving here writes the list with the new score included, so every visit to this scene
        // adds one entry.
        SaveScore();

        return _scores.FindLastIndex(p => p == score) + 1;


    }

    private void SaveScore()
    {
        StringBuilder builder = new StringBuilder();

        for (int i = 0; i < _scores.Count; i++)
        {
            builder.AppendFormat("{0},", _scores[i]);
        }

        // Drops the trailing comma; the list is never empty because GetPosition adds a score
        // before saving.
        builder.Remove(builder.Length - 1, 1);

        Debug.Log(string.Format("SB is {0}", builder.ToString()));

        PlayerPrefs.SetString(LEADERBOARD_KEY, builder.ToString());
    }
}
