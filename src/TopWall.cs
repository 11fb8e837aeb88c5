/*
 * Plays the top-wall impact sound at the first contact point, volume 2, on each collision.
 */
using UnityEngine;

public class TopWall : MonoBehaviour
{

    private void OnCollisionEnter2D(Collision2D coll)
    {
        Vector3 position = new Vector3(coll.contacts[0].point.x, coll.contacts[0].point.y, 0f);
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundType.TopWallImpact, position, 2f);
    }
}
