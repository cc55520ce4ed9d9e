/*
 * Keeps a camera rig at a fixed offset from a target and widens the child camera's field of view
 * on request. SetTarget must be called first. It records the offset from the target at that
 * moment, and LateUpdate follows only while a target is set and following is enabled. Unfollow and
 * Follow toggle following without changing the offset.
 */
using UnityEngine;

public class CameraController : SingletonMonoBehaviour<CameraController>
{
    private Vector3 _offset;

    [SerializeField]
    [Range(0.01f, 1.0f)]
    private float _smooth = 0.5f;

    private Vector3 _newPosition;
    private float _currentSize;
    private float _targetSize;

    private Camera _camera;

    private Transform _player;
    private bool _follow = true;

    public void SetTarget(Transform target)
    {
        _player = target;
        // The offset is fixed at call time, so the rig must already sit where it should be
        // relative to the target.
        _offset = transform.position - _player.position;

        if (!_camera)
        {
            _camera = GetComponentInChildren<Camera>();
        }
    }

    private void LateUpdate()
    {
        if (_follow && _player)
        {
            _newPosition = _player.position + _offset;
            // Slerp with _smooth covers part of the remaining gap each frame, e.g. 0.5 halves it.
            // The easing speed therefore depends on the frame rate.
            transform.position = Vector3.Slerp(transform.position, _newPosition, _smooth);
        }
    }

    public void Zoom(float value)
    {
        if (!_camera)
        {
            _camera = GetComponentInChildren<Camera>();
        }

        _currentSize = _camera.fieldOfView;
        _targetSize = value;

        ZoomOut();
    }

    /// <summary>
    /// Adds 0.1 to the field of view and reschedules itself after one frame's deltaTime until the
    /// target is reached. It only widens, so a target below the current value does nothing.
    /// </summary>
    private void ZoomOut()
    {
        if (_camera.fieldOfView < _targetSize)
        {
            _camera.fieldOfView += 0.1f;
            Invoke("ZoomOut", Time.deltaTime);
        }
    }

    public void Unfollow()
    {
        _follow = false;
    }

    public void Follow()
    {
        _follow = true;
    }
}
