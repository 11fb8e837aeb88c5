/*
 * Plays the side-wall impact sound at the first contact point, volume 0.6, on each collision.
 */
using UnityEngine;

public class SideWalls : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D coll)
    {
        Vector3 position = new Vector3(coll.contacts[0].point.x, coll.contacts[0].point.y, 0f);
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundType.SideWallImpact, position, 0.6f);
    }
}
