// Stand-in for the iTweenPath plugin (Bob Berkebile's path editor for iTween): a small working replacement written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour {
	/// <summary>The live paths by name.</summary>
	public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable() {
		paths[pathName] = this;
	}

	/// <summary>The nodes of the named path, or null when no live path has that name.</summary>
	public static Vector3[] GetPath(string requestedName) {
		iTweenPath path;
		if (paths.TryGetValue(requestedName, out path) && path != null) {
			return path.nodes.ToArray();
		}
		Debug.Log("iTweenPath: no path named " + requestedName);
		return null;
	}
}
