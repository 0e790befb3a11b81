/*
 * Declares an empty behaviour with no fields or messages to run.
 */
using UnityEngine;

public class BombBlast : MonoBehaviour {
}
