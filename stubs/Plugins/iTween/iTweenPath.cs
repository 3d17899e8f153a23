// Stand-in for iTween's path component (iTweenPath from Pixelplacement's iTween): named node lists
// placed in a scene, looked up by name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	static readonly Dictionary<string, iTweenPath> s_Paths = new Dictionary<string, iTweenPath>();

	void OnEnable()
	{
		s_Paths[pathName.ToLower()] = this;
	}

	void OnDisable()
	{
		s_Paths.Remove(pathName.ToLower());
	}

	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		if (requestedName != null && s_Paths.TryGetValue(requestedName.ToLower(), out path))
		{
			return path.nodes.ToArray();
		}
		Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
		return null;
	}
}
