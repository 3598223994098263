using UnityEngine;

/// <summary>
/// One level: its map prefab and the score needed to pass it (Resources "Map_" + level).
/// </summary>
public class Attacks : ScriptableObject
{
	public GameObject Map;
	public int Goal_score;
}
