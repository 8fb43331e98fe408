using UnityEngine;

/// <summary>
/// Destroys its GameObject on Awake unless the flag at the current RuntimePlatform's numeric value
/// is set.
/// </summary>
public class AvailableOnPlatform : MonoBehaviour {

	public bool[] available;

	void Awake()
	{
		if(!available[(int)Application.platform])
			Destroy(gameObject);
	}

}
