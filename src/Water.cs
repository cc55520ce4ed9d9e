/*
 * Keeps the water object under the player on the horizontal plane and recolors the water material
 * and the scene fog by index. LateUpdate copies the player's x and z each frame but keeps the
 * object's own height, until Unfollow stops it. FadeColor and FadeFogColor store a chosen target
 * color and start a coroutine that applies it.
 */
using UnityEngine;
using System.Collections;

public class Water : MonoBehaviour {

	[SerializeField]
	private Transform _player;
	Material m_Material;

	Color _currentColor;
	Color _fadeColor;
	Color _color;

	Color _currentFogColor;
	Color _fadeFogColor;
	Color _fogColor;
	Renderer _renderer;


	[SerializeField] Color _targetBlue;
	[SerializeField] Color _targetGreen;
	[SerializeField] Color _targetPurle;
	[SerializeField] Color _targetPink;

	[SerializeField] Color _targetBlue2;
	[SerializeField] Color _targetGreen2;
	[SerializeField] Color _targetPurle2;
	[SerializeField] Color _targetPink2;

	[SerializeField] Color _fogBlue;
	[SerializeField] Color _fogGreen;
	[SerializeField] Color _fogPurle;
	[SerializeField] Color _fogPink;

	[SerializeField] Color _fogBlue2;
	[SerializeField] Color _fogGreen2;
	[SerializeField] Color _fogPurle2;
	[SerializeField] Color _fogPink2;

	float smoothness = 0.02f;
	Transform _transform;
	bool _follow = true;

	// Use this for initialization
	void Start ()
	{
		_transform = transform;
	}
	
	public void SetTarget (Transform target)
	{
		_player = target;
	}

	void LateUpdate ()
	{
		// Requires _player to be assigned, through the inspector or SetTarget, before the first
		// LateUpdate.
		if (_follow)
		{
			_transform.position = new Vector3 (_player.position.x, _transform.position.y, _player.position.z);
		}
	}

	public void FadeColor(int idx)
	{
		// The renderer is looked up once, on first use. LerpColor relies on it, so LerpColor is
		// only started after this assignment.
		if (_renderer == null)
		{
			_renderer = GetComponentInChildren<Renderer>();
		}

		m_Material = _renderer.material;
		_currentColor = m_Material.color;

		// Indices 0 to 6 pick specific colors. Any other value, for example 7, 12 or -1, falls
		// through to _targetPink2.
		if (idx == 0)
		{
			_fadeColor = _targetBlue;
		}

		else if (idx == 1)
		{
			_fadeColor = _targetGreen;
		}

		else if (idx == 2)
		{
			_fadeColor = _targetPurle;
		}

		else if (idx == 3)
		{
			_fadeColor = _targetPink;
		}

		else if (idx == 4)
		{
			_fadeColor = _targetBlue2;
		}

		else if (idx == 5)
		{
			_fadeColor = _targetGreen2;
		}

		else if (idx == 6)
		{
			_fadeColor = _targetPurle2;
		}

		else
		{
			_fadeColor = _targetPink2;
		}

		StartCoroutine("LerpColor");
	}

	public void FadeFogColor(int idx)
	{
		_currentFogColor = RenderSettings.fogColor;

		if (idx == 0)
		{
			_fadeFogColor = _fogBlue;
		}

		else if (idx == 1)
		{
			_fadeFogColor = _fogGreen;
		}

		else if (idx == 2)
		{
			_fadeFogColor = _fogPurle;
		}

		else if (idx == 3)
		{
			_fadeFogColor = _fogPink;
		}

		else if (idx == 4)
		{
			_fadeFogColor = _fogBlue2;
		}

		else if (idx == 5)
		{
			_fadeFogColor = _fogGreen2;
		}

		else if (idx == 6)
		{
			_fadeFogColor = _fogPurle2;
		}

		else
		{
			_fadeFogColor = _fogPink2;
		}

		StartCoroutine("LerpColorFog");
	}


	IEnumerator LerpColor()
	{
		// No interpolation happens here: the color is set and the coroutine ends. StartCoroutine
		// runs the coroutine immediately up to its first yield, so the new color is already
		// applied when FadeColor returns.
		m_Material = _renderer.material;

		m_Material.color = _fadeColor;
		_renderer.material = m_Material;

        yield break;
	}

	IEnumerator LerpColorFog()
	{
			// The fog color is likewise set at once, before FadeFogColor returns.
			RenderSettings.fogColor = _fadeFogColor;
        yield break;
	}

	public void Unfollow()
	{
		_follow = false;
	}
}
