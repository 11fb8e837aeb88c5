/*
 * Grid spot; Available says whether a brick may spawn there.
 */
using UnityEngine;

public class Node : MonoBehaviour
{
    public bool Available = true;
}
