using UnityEngine;

public class Player : Singleton<Player> {

    /// <summary>
    /// Our speed exposed to unity
    /// </summary>
    public int Speed;

    /// <summary>
    /// Our changing position when moving our player
    /// </summary>
    private Vector3 _changingPosition;

    private int _score;


    /// <summary>
    /// Our current position
    /// </summary>
    public Vector3 Position
    {
        get { return transform.position; }
    }

    // Use this for initialization
    void Start()
    {
        _changingPosition = Position;
    }

    // Update is called once per frame
    void Update()
    {
        // Only x changes, so the paddle stays at its start height.
        _changingPosition.x += Input.GetAxis("Horizontal") * Time.deltaTime * Speed;

        transform.position = _changingPosition;

    }

    /// <summary>
    /// Any collision plays the paddle sound.
    /// </summary>
    private void OnCollisionEnter2D()
    {

            Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundType.PaddleImpact, transform.position, 0.3f);
    }

    /// <summary>
    /// One point per elemental brick broken.
    /// </summary>
    public void IncrementScore()
    {
        _score++;
    }

    public int GetScore()
    {
        return _score;
    }
}
