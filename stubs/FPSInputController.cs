// Stand-in for Unity's Standard Assets first-person input: the player does not move here.
using UnityEngine;

public class FPSInputController : MonoBehaviour {
}
