using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Renderer))]
public class Ball : MonoBehaviour {

    // Exposed variables
    public Vector2 Speed;

	// Use this for initialization
	void Start () {

        // Position the ball above the player position
        transform.position = Singleton<Player>.Instance.Position + new Vector3(0, 1);

        // Apply a force to 'launch' 
        GetComponent<Rigidbody2D>().AddForce(Speed);

	}

    /// <summary>
    /// Hitting the bottom border costs a life but the ball is not reset or destroyed.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.transform == Singleton<ScreenBorders>.Instance.BottomBorder)
        {
            Singleton<GameManager>.Instance.GameOver();
        }

    }


}
