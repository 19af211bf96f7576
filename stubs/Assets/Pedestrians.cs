// Stand-ins for the bought pedestrian system's node and walker components, which the game's
// scripts only look up and switch off.
using UnityEngine;

public class PedestrianNode : MonoBehaviour { }

public class PedestrianObject : MonoBehaviour { }
