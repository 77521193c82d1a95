// Stand-in for the NGUI widgets the course uses: a label's text, a texture, a slider's value, and
// a tween that turns its transform from one set of Euler angles to another.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class TweenRotation : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1f;
	float _factor;

	public void ResetToBeginning() { _factor = 0f; }
	public void PlayForward() { enabled = true; }

	void Update()
	{
		_factor = Mathf.Clamp(_factor + Time.deltaTime / duration, 0f, 1f);
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, _factor));
		if (_factor >= 1f)
		{
			enabled = false;
		}
	}
}
