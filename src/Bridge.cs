/*
 * A bridge that grows and then judges a landing. Each ScaleUp call lengthens it along local y.
 * IsCollide then casts a line along its length to decide whether its far end reached the target
 * platform, and on success it updates GameController's Bonus streak, GameManager's score and the
 * vibration feedback. The cast runs along world x when GameController.IsRight is true and along
 * world z otherwise. GetMinWidth supplies the tolerance for accepting a hit. Start caches the
 * transform, and ScaleUp does nothing until Start has run.
 */
using UnityEngine;

public class Bridge : MonoBehaviour
{
    /// <summary>
    /// This is the growth per ScaleUp call in local scale units. The position moves by half of it,
    /// which keeps one end in place as long as the mesh is centred on its pivot.
    /// </summary>
    private const float SCALE_SPEED = 0.75f;

    [SerializeField]
    private Transform _mask;

    private Transform _myTransform;

    private Platform _parent;

    private void Start()
    {
        _myTransform = transform;
        _parent = GetComponentInParent<Platform>();
    }

    public void ScaleUp()
    {
        if (_myTransform)
        {
            // Growth stops once y is above 85. The last step starts at or below 85 and adds 0.75,
            // e.g. 84.5 becomes 85.25, so the largest reachable value is just over 85.
            if (_myTransform.localScale.y <= 85)
            {
                _myTransform.localScale = new Vector3(_myTransform.localScale.x,
                                                      _myTransform.localScale.y + SCALE_SPEED,
                                                      _myTransform.localScale.z);

                _myTransform.localPosition = new Vector3(
                    _myTransform.localPosition.x,
                    _myTransform.localPosition.y + SCALE_SPEED / 2.0f,
                    _myTransform.localPosition.z);

                // The mask moves by the full step, which is twice the bridge's position step.
                _mask.localPosition = new Vector3(_mask.localPosition.x, _mask.localPosition.y + SCALE_SPEED,
                                                  _mask.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Returns true only when a line cast along the bridge hits something and that first hit lies
    /// within GetMinWidth of the bridge's far end. On success it also recolours the current
    /// platform's ladder, adds score, shows the hit effect and increments BaseScore, so calling it
    /// twice scores twice. It returns false when the hit is too far from the far end or when
    /// nothing is hit.
    /// </summary>
    public bool IsCollide()
    {
        RaycastHit hit;

        if (SingletonMonoBehaviour<GameController>.Instance.IsRight)
        {
            // The cast spans localScale.y / 2 × 0.1 on either side of the bridge's position along
            // x. For example, a scale of 40 gives a segment from x − 2 to x + 2.
            Vector3 startPoint = new Vector3(
                _myTransform.position.x - _myTransform.localScale.y / 2.0f * 0.1f,
                _myTransform.position.y,
                                 _myTransform.position.z);

            Vector3 endPoint = new Vector3(
                _myTransform.position.x + _myTransform.localScale.y / 2.0f * 0.1f,
                _myTransform.position.y,
                               _myTransform.position.z);

            // The debug lines stay visible in the Scene view for 100 seconds and have no effect on
            // the result.
            Debug.DrawLine(startPoint, endPoint, Color.red, 100f);

            if (Physics.Linecast(startPoint, endPoint, out hit))
            {
                // This is the bridge's far end in the +x direction. The distance from the first
                // hit point to it measures how short of the end the target surface begins.
                Vector3 expectedPoint = new Vector3(
                    _myTransform.position.x + _myTransform.localScale.y / 2.0f * 0.1f,
                    _myTransform.position.y,
                    _myTransform.position.z);

                float distance = Vector3.Distance(hit.point, expectedPoint);

                Debug.DrawLine(hit.point, expectedPoint, Color.green, 100f);

                // A hit is accepted when it lies no farther from the far end than the tolerance.
                // For example, a base x scale of 2 and a collider x size of 1.5 allow up to 3
                // units.
                if (distance <= GetMinWidth())
                {
                    SingletonMonoBehaviour<GameController>.Instance.CurrentPlatform.ChangeLadderColor();

                    Bounds centralBound = SingletonMonoBehaviour<GameController>.Instance.TargetPlatform.CentralPoint
                                                                               .bounds;

                    // A perfect landing means the far end falls inside the bounds of the target
                    // platform's CentralPoint, and it raises the streak. Any other accepted
                    // landing resets the streak to 0.
                    if ((centralBound.Contains(_myTransform.position +
                        Vector3.right * (_myTransform.localScale.y / 2.0f) * 0.1f)))
                    {
                        SingletonMonoBehaviour<GameController>.Instance.Bonus++;
                        SingletonMonoBehaviour<GameController>.Instance.ShowBonusLabel(true);

                        if (UserData.Vibration)
                        {
                            if (SingletonMonoBehaviour<GameController>.Instance.Bonus > 0)
                            {
                                SingletonMonoBehaviour<CustomVibrateManager>.Instance.VibrateLight();
                            }
                            else
                            {
                                SingletonMonoBehaviour<CustomVibrateManager>.Instance.VibrateSuperLight();
                            }
                        }

                        // Streaks 1 and 2 add the stage number, e.g. stage 5 adds 5. From 3 on the
                        // gain is (Bonus − 1) × stage, e.g. Bonus 3 on stage 5 adds 10 and Bonus 4
                        // adds 15.
                        if (SingletonMonoBehaviour<GameController>.Instance.Bonus < 3)
                        {
                            SingletonMonoBehaviour<GameManager>.Instance.AddScore(UserData.CurrentStage);
                        }
                        else
                        {
                            SingletonMonoBehaviour<GameManager>.Instance.AddScore(
                                (SingletonMonoBehaviour<GameController>.Instance.Bonus - 1) * UserData.CurrentStage);
                        }
                    }
                    else
                    {
                        if (UserData.Vibration)
                        {
                            SingletonMonoBehaviour<CustomVibrateManager>.Instance.VibrateSuperLight();
                        }

                        // A landing outside the centre still scores the stage number but clears
                        // the streak, and the label is shown in its non-bonus form.
                        SingletonMonoBehaviour<GameController>.Instance.Bonus = 0;
                        SingletonMonoBehaviour<GameManager>.Instance.AddScore(UserData.CurrentStage);
                        SingletonMonoBehaviour<GameController>.Instance.ShowBonusLabel(false);
                    }

                    SingletonMonoBehaviour<GameController>.Instance.ShowHitEffect();
                    // BaseScore rises by one for every accepted landing, perfect or not.
                    SingletonMonoBehaviour<GameManager>.Instance.BaseScore++;

                    return true;
                }
                // When the hit is too far from the far end there is no score, no streak change and
                // no effect.
                return false;
            }
        }
        else
        {
            // The checks match the x branch, but the cast, the far end and the centre test run
            // along world z.
            Vector3 startPoint = new Vector3(
                _myTransform.position.x,
                _myTransform.position.y,
                                _myTransform.position.z + -_myTransform.localScale.y / 2.0f * 0.1f);

            Vector3 endPoint = new Vector3(
                _myTransform.position.x,
                _myTransform.position.y,
                               _myTransform.position.z + _myTransform.localScale.y / 2.0f * 0.1f);

            Debug.DrawLine(startPoint, endPoint, Color.red, 100f);
            if (Physics.Linecast(startPoint, endPoint, out hit))
            {
                Vector3 expectedPoint = new Vector3(
                    _myTransform.position.x,
                    _myTransform.position.y,
                    _myTransform.position.z + _myTransform.localScale.y / 2.0f * 0.1f);

                float distance = Vector3.Distance(hit.point, expectedPoint);

                Debug.DrawLine(hit.point, expectedPoint, Color.green, 100f);

                if (distance <= GetMinWidth())
                {
                    SingletonMonoBehaviour<GameController>.Instance.CurrentPlatform.ChangeLadderColor();

                    Bounds centralBound = SingletonMonoBehaviour<GameController>.Instance.TargetPlatform.CentralPoint
                                                                               .bounds;

                    if (centralBound.Contains(_myTransform.position
                                              + Vector3.forward * (_myTransform.localScale.y / 2.0f) * 0.1f))
                    {
                        SingletonMonoBehaviour<GameController>.Instance.Bonus++;
                        SingletonMonoBehaviour<GameController>.Instance.ShowBonusLabel(true);

                        if (UserData.Vibration)
                        {
                            if (SingletonMonoBehaviour<GameController>.Instance.Bonus > 0)
                            {
                                SingletonMonoBehaviour<CustomVibrateManager>.Instance.VibrateLight();
                            }
                            else
                            {
                                SingletonMonoBehaviour<CustomVibrateManager>.Instance.VibrateSuperLight();
                            }
                        }

                        if (SingletonMonoBehaviour<GameController>.Instance.Bonus < 3)
                        {
                            SingletonMonoBehaviour<GameManager>.Instance.AddScore(UserData.CurrentStage);
                        }
                        else
                        {
                            SingletonMonoBehaviour<GameManager>.Instance.AddScore(
                                (SingletonMonoBehaviour<GameController>.Instance.Bonus - 1) * UserData.CurrentStage);
                        }
                    }
                    else
                    {
                        if (UserData.Vibration)
                        {
                            SingletonMonoBehaviour<CustomVibrateManager>.Instance.VibrateSuperLight();
                        }

                        SingletonMonoBehaviour<GameController>.Instance.Bonus = 0;
                        SingletonMonoBehaviour<GameManager>.Instance.AddScore(UserData.CurrentStage);
                        SingletonMonoBehaviour<GameController>.Instance.ShowBonusLabel(false);
                    }

                    SingletonMonoBehaviour<GameController>.Instance.ShowHitEffect();
                    SingletonMonoBehaviour<GameManager>.Instance.BaseScore++;

                    return true;
                }
                return false;
            }
        }
        // This is reached only when the line cast hits nothing.
        return false;
    }

    /// <summary>
    /// The acceptance tolerance is the target platform's Base scale multiplied by its collider
    /// size, on x when IsRight is true and on z otherwise.
    /// </summary>
    private float GetMinWidth()
    {
        if (SingletonMonoBehaviour<GameController>.Instance.IsRight)
        {
            return SingletonMonoBehaviour<GameController>.Instance.TargetPlatform.Base.localScale.x
                   * SingletonMonoBehaviour<GameController>.Instance.TargetPlatform.GetColliderSize().x;
        }
        else
        {
            return SingletonMonoBehaviour<GameController>.Instance.TargetPlatform.Base.localScale.z
                   * SingletonMonoBehaviour<GameController>.Instance.TargetPlatform.GetColliderSize().z;
        }
    }
}
