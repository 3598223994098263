using UnityEngine;

/// <summary>
/// Base camera script; UICamera1 overrides Awake.
/// </summary>
public class CCamera : MonoBehaviour
{
	protected virtual void Awake() { }
}
