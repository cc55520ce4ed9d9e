/*
 * A flower that reacts to trigger colliders. Entering a FlowerTrigger fires the Bloom animator
 * trigger, shows the particle object and fades the second material's colour toward
 * _targetMaterial's colour. Entering a FlowerDestroyTrigger hides the flower and reports it
 * through GameController.AddFlower. Start caches the renderer and animator that Bloom uses.
 */
using System.Collections;
using UnityEngine;

public class Flower : MonoBehaviour
{
    private Animator _animator;

    [SerializeField]
    private GameObject _particle;

    [SerializeField]
    private Material _targetMaterial;

    private MeshRenderer _mesh;
    private Color _currentColor;
    private Color _fadeColor;
    private Color _color;
    private float smoothness = 0.02f;

    private void Start()
    {
        _mesh = GetComponent<MeshRenderer>();
        _animator = GetComponent<Animator>();
    }

    private void Bloom()
    {
        if (_animator)
        {
            _animator.SetTrigger("Bloom");
        }

        if (_particle)
        {
            _particle.SetActive(true);
        }

        if (_targetMaterial)
        {
            // Only slot 1 is read, so the renderer needs at least two materials.
            Material[] mats = _mesh.materials;
            _currentColor = mats[1].color;
            _fadeColor = _targetMaterial.color;
            StartCoroutine("LerpColor");
        }
    }

    private IEnumerator LerpColor()
    {
        float progress = 0;
        // With smoothness 0.02, each step adds 0.016 to the progress and waits 0.02 s. The fade
        // therefore takes 63 steps, roughly 1.26 s plus frame delays.
        float increment = smoothness / 1.25f;

        Material[] _shareMaterial = _mesh.sharedMaterials;

        while (progress < 1)
        {
            _color = Color.Lerp(_currentColor, _fadeColor, progress);
            progress += increment;

            _shareMaterial[1].color = _color;
            _mesh.sharedMaterials = _shareMaterial;
            yield return new WaitForSeconds(smoothness);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("FlowerTrigger"))
        {
            Bloom();
        }
        else if (other.gameObject.CompareTag("FlowerDestroyTrigger"))
        {
            gameObject.SetActive(false);
            SingletonMonoBehaviour<GameController>.Instance.AddFlower();
        }
    }
}
