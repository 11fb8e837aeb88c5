/*
 * Pooled brick that takes one of five elements, tinting its material and, for any element but
 * None, looping a random clip for it. The generator spawns it onto a grid node. On any collision
 * it frees the node and plays a break sound; an elemental brick also scores and reports to the
 * game manager. It then resets to plain and goes back to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(Renderer))]
[RequireComponent(typeof(AudioSource))]
public class Brick : MonoBehaviour
{

    public enum Element
    {
        None,
        Fire,
        Ground,
        Water,
        Air
    }

    public Element MyElement;
    public List<Element> ElementSound;
    public List<AudioClip> ElementClips;

    private Renderer _renderer;
    private AudioSource _audioSource;
    /// <summary>
    /// Clips grouped by element, built once from the parallel lists ElementSound and ElementClips,
    /// matched by index; an element listed twice collects both clips.
    /// </summary>
    private Dictionary<Element, List<AudioClip>> _elementClips;

    // public methods

    public void Init()
    {
        // The null check makes Init run once, so Spawn can call it every time a pooled brick is
        // reused.
        if (_elementClips == null)
        {
            _elementClips = new Dictionary<Element, List<AudioClip>>();

            for (int i = 0; i < ElementSound.Count; i++)
            {
                if (_elementClips.ContainsKey(ElementSound[i]))
                {
                    _elementClips[ElementSound[i]].Add(ElementClips[i]);
                }
                else
                {
                    _elementClips.Add(ElementSound[i], new List<AudioClip>() { ElementClips[i] });
                }
            }

            _audioSource = GetComponent<AudioSource>();

            _renderer = GetComponent<Renderer>();
        }
    }

    public void Spawn(Element ele, Node n)
    {

        Init();

        gameObject.SetActive(true);

        transform.SetParent(n.transform);

        transform.localPosition = Vector3.zero;

        SetElement(ele);



    }



    /// <summary>
    /// Sets the element
    /// </summary>
    /// <param name="ele">The element to set</param>
    private void SetElement(Element ele)
    {
        // Setting None stops the looping clip, so a brick returned to the pool is silent and white
        // when reused.
        if (ele == Element.None)
        {
            _audioSource.clip = null;
            _audioSource.loop = true;
            _audioSource.Stop();
        }
        else
        {
            // Random.Range on ints excludes its max, so with 3 clips the index is 0, 1 or 2; an
            // element with no entry in the lists throws here.
            int amount = _elementClips[ele].Count;

            _audioSource.clip = _elementClips[ele][UnityEngine.Random.Range(0, amount)];
            _audioSource.loop = true;
            _audioSource.Play();
        }

        switch (ele)
        {
            case Element.None:
                _renderer.material.color = Color.white;
                break;
            case Element.Air:
                _renderer.material.color = Color.cyan;
                break;
            case Element.Fire:
                _renderer.material.color = Color.red;
                break;
            case Element.Ground:
                _renderer.material.color = Color.green;
                break;
            case Element.Water:
                _renderer.material.color = Color.blue;
                break;
        }

        MyElement = ele;

    }

    /// <summary>
    /// Freeing the tile must come before ReturnBrick, since FreeUpTile finds the node by comparing
    /// world positions and ReturnBrick moves the brick offscreen.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        // Free up the node to spawn another block
        Singleton<ProceduralGeneration>.Instance.FreeUpTile(this);

        // Play the impact sound if no element is present
        if (MyElement == Element.None)
        {
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundType.BrickImpact, transform.position, 2.3f);
            
        }
        else
        {
            // Play the elemental break sound
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundType.ElementalBreak, transform.position, 0.3f);

            Singleton<Player>.Instance.IncrementScore();

            // If this terminated our block level, spawn a new one
            if(Singleton<GameManager>.Instance.RemoveActiveElement(this))
            {
                // RemoveActiveElement returns true once no registered elemental brick is left, so
                // breaking the last one spawns a fresh set of blocks.
                Singleton<ProceduralGeneration>.Instance.SpawnBlocks();
            }
        }

        // Reset the block as a fresh normal block
        SetElement(Element.None);

        // Return the brick to the main pool
        Singleton<BrickPoolManager>.Instance.ReturnBrick(this);

    }

}
