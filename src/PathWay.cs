using UnityEngine;

/// <summary>
/// The track nodes that wagons follow in order. On a circular path they wrap back to node 0.
/// </summary>
public class PathWay : MonoBehaviour {
	public Transform[] nodes;
	public bool isCircular;
}
