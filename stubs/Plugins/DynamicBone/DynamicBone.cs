// Stand-in for Dynamic Bone (Will Hong), written from the game's callers: the component is only held and
// enabled/disabled; no bone physics is simulated.
using UnityEngine;

public class DynamicBone : MonoBehaviour
{
}
