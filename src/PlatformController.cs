/*
 * Generates the sequence of platform positions. Each GetNextPosition call raises a counter and
 * asks GetRandomPosition for a 0.5-wide distance band, chosen from the current stage (read from
 * UserData) and the count of the platform being placed. It then offsets the previous position by a
 * random distance inside that band. Steps alternate between +x on even counts and +z on odd
 * counts, at a fixed height of 0.02. The previous band is stored, so the same band is never used
 * twice in a row. The first counts that draw the three widest bands are written into
 * GameController's Scale01, Scale02 and Scale03 fields while those still hold -1.
 */
using UnityEngine;
using DG.Tweening;

public class PlatformController : SingletonMonoBehaviour<PlatformController>
{
	/// <summary>
	/// Position of the most recent platform. It starts at x = -1, so the first x step is measured
	/// from there, and y is rewritten as 0.02 on every call.
	/// </summary>
	Vector3 _lastPosition = new Vector3 (-1f, 0.02f, 0f);
	/// <summary>
	/// Scratch vector filled by Set in GetNextPosition and returned by value; it is only meaningful
	/// right after that call.
	/// </summary>
	Vector3 _newPostion;

	/// <summary>
	/// Platform counter, raised before each draw. Its parity picks the step axis, and _idx - 1 is
	/// the count used for the tier lookup and for the Scale fields.
	/// </summary>
	int _idx = 1;

    /// <summary>
    /// Copy of UserData.CurrentStage taken at each draw; it is only read inside GetRandomPosition.
    /// </summary>
    private int _currentStage = 1;
    /// <summary>
    /// Band used by the previous call. Both fields start at 0, which matches no band, so the first
    /// draw is always accepted without a retry.
    /// </summary>
    private float distanceMinOld;
    private float distanceMaxOld;
    /// <summary>
    /// Current band written by GetRandomPosition. Every band spans exactly 0.5, and distanceMin is
    /// always below distanceMax.
    /// </summary>
    private float distanceMin;
    private float distanceMax;

    /// <summary>
    /// Each call builds on the position returned by the previous call, so calls must happen in
    /// platform order. Example: on the first call _idx becomes 2 (even); with band 2.0–2.5 and a
    /// draw of 2.3, the result is (-1 + 2.3, 0.02, 0) = (1.3, 0.02, 0). The second call (_idx 3,
    /// odd) then steps along z from there.
    /// </summary>
    public Vector3 GetNextPosition ()
	{
        // Generate Position
        ++_idx;
        // Draws a band, then redraws while both limits equal the previous band. Every branch below
        // offers at least four bands, so a different one comes up after a few draws. Because of
        // this, even a branch that gives one band 50% odds cannot return it twice in a row.
        GetRandomPosition();
        while (distanceMinOld == distanceMin && distanceMaxOld == distanceMax)
        {
            GetRandomPosition();
        }
        // Remembers this band for the next call's comparison; it must run after the retry loop so
        // it holds the accepted band.
        distanceMinOld = distanceMin;
        distanceMaxOld = distanceMax;

        // Exact float comparisons hold here because the fields only ever receive the literal
        // values assigned in GetRandomPosition. _idx - 1 is the same count GetRandomPosition used
        // as sizeX, so Scale01 records the first platform count that drew the 4.5–5.0 band.
        if (distanceMax == 5.0f && distanceMin == 4.5f)
        {
            if (GameController.Instance.Scale01 == -1)
            {
                GameController.Instance.Scale01 = _idx - 1;
            }
        }
        else if (distanceMax == 5.5f && distanceMin == 5.0f)
        {
            // Same rule for the 5.0–5.5 band and Scale02; the -1 check keeps the earliest count
            // once it is set.
            if (GameController.Instance.Scale02 == -1)
            {
                GameController.Instance.Scale02 = _idx - 1;
            }
        }
        else if (distanceMax == 6.0f && distanceMin == 5.5f)
        {
            // Same rule for the 5.5–6.0 band and Scale03. This band only exists in the tables from
            // stage 26 on and in the default branch.
            if (GameController.Instance.Scale03 == -1)
            {
                GameController.Instance.Scale03 = _idx - 1;
            }
        }
    
        // Even counts step along +x and odd counts along +z, so the path zigzags. The float
        // overload of Random.Range includes both ends, so the step lies in [distanceMin,
        // distanceMax]. Example: with _lastPosition (1.3, 0.02, 0), _idx 3, band 3.0–3.5 and a
        // draw of 3.2, the result is (1.3, 0.02, 3.2).
        if (_idx % 2 == 0) {
			_newPostion.Set (_lastPosition.x + Random.Range(distanceMin, distanceMax), 0.02f, _lastPosition.z);
		} else {
			_newPostion.Set (_lastPosition.x, 0.02f, _lastPosition.z + Random.Range(distanceMin, distanceMax));
		}

		// The new position becomes the base for the next call. Vector3 is a struct, so this stores
		// a copy rather than a shared reference.
		_lastPosition = _newPostion;

		return _newPostion;
	}

    /// <summary>
    /// Sets distanceMin and distanceMax to one band. The stage picks a case group, sizeX picks a
    /// tier inside that group, and rand picks a band by testing cumulative thresholds in order.
    /// Within a group, higher counts shift the odds toward wider bands, and later stage groups
    /// start from wider tables.
    /// </summary>
    void GetRandomPosition()
    {
        // The stage is re-read on every draw, including the retries in GetNextPosition, so a stage
        // change takes effect on the next platform.
        _currentStage = UserData.CurrentStage;
        // The integer overload of Random.Range excludes its upper bound, so rand runs 0–99 and
        // each threshold step of 5 equals 5%.
        var rand = Random.Range(0, 100);

        // sizeX is the 1-based count of the platform being placed: the first GetNextPosition call
        // raises _idx to 2, giving 1.
        int sizeX = _idx - 1;

        switch (_currentStage)
        {
            // Stages 1–5 use four count tiers: up to 4, 5–8, 9–12, and 13 onward. Only the last
            // tier can produce the 4.5–5.0 band, so Scale01 cannot be set in these stages before
            // count 13.
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                // Counts 1–4: rand 0–9 gives 1.5–2.0 (10%), 10–59 gives 2.0–2.5 (50%), 60–79 gives
                // 2.5–3.0 (20%), and 80–99 gives 3.0–3.5 (20%). Example: rand 55 fails rand < 10
                // but passes rand < 60, so the band is 2.0–2.5. If the previous platform also used
                // 2.0–2.5, GetNextPosition draws again.
                if (sizeX <= 4)
                {
                    if (rand < 10)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 60)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 80)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                }
                else if (sizeX <= 8)
                {
                    // Counts 5–8: thresholds 5, 35 and 70 give 5%, 30%, 35% and 30% across the
                    // same four bands, moving weight from 2.0–2.5 toward 2.5–3.5.
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 35)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                }
                else if (sizeX <= 12)
                {
                    // Counts 9–12 add the 3.5–4.0 band: 5%, 20%, 20%, 25% and 30% from 1.5–2.0
                    // upward. Example: rand 70 fails rand < 70, so it reaches the else and gives
                    // 3.5–4.0.
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 25)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 45)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                }
                else
                {
                    // Counts 13 onward give 5%, 10%, 20%, 25% and 25% for 1.5–2.0 through 3.5–4.0,
                    // and 15% (rand 85–99) for 4.5–5.0, the band GetNextPosition checks for
                    // Scale01.
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 15)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 35)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 60)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 85)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                }
                break;
            // Stages 6–13 use tiers up to 5, 6–14, and 15 onward. Their first tier repeats the
            // table that stages 1–5 use for counts 9–12.
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
                // Counts 1–5: 5%, 20%, 20%, 25% and 30% from 1.5–2.0 up to 3.5–4.0, with nothing
                // wider yet.
                if (sizeX <= 5)
                {
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 25)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 45)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                }
                else if (sizeX <= 14)
                {
                    // Counts 6–14: 5%, 10%, 20%, 25% and 25% up to 3.5–4.0, then 15% for 4.5–5.0.
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 15)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 35)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 60)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 85)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                }
                else
                {
                    // Counts 15 onward add 5.0–5.5. Rand 0–4, 5–9, 10–19, 20–39, 40–64, 65–89 and
                    // 90–99 give 1.5–2.0 through 5.0–5.5, which is 5%, 5%, 10%, 20%, 25%, 25% and
                    // 10%. Example: rand 72 fails every test up to rand < 65 and passes rand < 90,
                    // giving 4.5–5.0.
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 20)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 40)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 65)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                }
                break;
            // Stages 14–25 reuse the stage 6–13 tables with the tier limits widened to 6 and 16,
            // so within a run the wider bands arrive one or two platforms later.
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
                // Counts 1–6: 5%, 20%, 20%, 25% and 30% across 1.5–2.0 to 3.5–4.0.
                if (sizeX <= 6)
                {
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 25)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 45)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                }
                else if (sizeX <= 16)
                {
                    // Counts 7–16: 5%, 10%, 20%, 25% and 25% up to 3.5–4.0, then 15% for 4.5–5.0.
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 15)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 35)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 60)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 85)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                }
                else
                {
                    // Counts 17 onward: 5%, 5%, 10%, 20%, 25%, 25% and 10% from 1.5–2.0 to
                    // 5.0–5.5.
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 20)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 40)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 65)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                }
                break;
            // Stages 26–40 start at the table that stages 6–25 use for middle counts. From count
            // 12 they switch to a table that reaches 5.5–6.0.
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
            case 35:
            case 36:
            case 37:
            case 38:
            case 39:
            case 40:
                // Counts 1–5: 5%, 10%, 20%, 25% and 25% for 1.5–2.0 to 3.5–4.0, then 15% for
                // 4.5–5.0.
                if (sizeX <= 5)
                {
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 15)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 35)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 60)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 85)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                }
                else if (sizeX <= 11)
                {
                    // Counts 6–11: 5%, 5%, 10%, 20%, 25%, 25% and 10% from 1.5–2.0 up to 5.0–5.5.
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 20)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 40)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 65)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                }
                else
                {
                    // Counts 12 onward drop 1.5–2.0 and add 5.5–6.0: 2.0–2.5 gets 5%, 2.5–3.0 10%,
                    // 3.0–3.5 15%, 3.5–4.0 20%, 4.5–5.0 20%, 5.0–5.5 20%, and 5.5–6.0 10%.
                    // Example: rand 95 fails every test and reaches the else, giving 5.5–6.0, the
                    // band GetNextPosition checks for Scale03.
                    if (rand < 5)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 15)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 30)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 50)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                break;
            // Stages 41–60 test with < rather than <=, so sizeX < 7 covers counts 1–6 and sizeX <
            // 15 covers counts 7–14.
            case 41:
            case 42:
            case 43:
            case 44:
            case 45:
            case 46:
            case 47:
            case 48:
            case 49:
            case 50:
            case 51:
            case 52:
            case 53:
            case 54:
            case 55:
            case 56:
            case 57:
            case 58:
            case 59:
            case 60:
                // Counts 1–6: 5%, 10%, 20%, 25% and 25% up to 3.5–4.0, then 15% for 4.5–5.0.
                if (sizeX < 7)
                {
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 15)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 35)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 60)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 85)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                }
                else if (sizeX < 15)
                {
                    // Counts 7–14: 5%, 5%, 10%, 20%, 25%, 25% and 10% from 1.5–2.0 to 5.0–5.5.
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 20)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 40)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 65)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                }
                else
                {
                    // Counts 15 onward: 5%, 10%, 15%, 20%, 20%, 20% and 10% from 2.0–2.5 to
                    // 5.5–6.0, so no step here is shorter than 2.0.
                    if (rand < 5)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 15)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 30)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 50)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                break;
            // Stages 61–80 have only two tiers, split at count 10. They start at the seven-band
            // table that tops out at 5.0–5.5.
            case 61:
            case 62:
            case 63:
            case 64:
            case 65:
            case 66:
            case 67:
            case 68:
            case 69:
            case 70:
            case 71:
            case 72:
            case 73:
            case 74:
            case 75:
            case 76:
            case 77:
            case 78:
            case 79:
            case 80:
                // Counts 1–10: 5%, 5%, 10%, 20%, 25%, 25% and 10% from 1.5–2.0 to 5.0–5.5.
                if (sizeX <= 10)
                {
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 20)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 40)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 65)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                }
                else
                {
                    // Counts 11 onward: 5%, 10%, 15%, 20%, 20%, 20% and 10% from 2.0–2.5 to
                    // 5.5–6.0.
                    if (rand < 5)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 15)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 30)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 50)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                break;
            // Stages 81–100 go back to three tiers, split after counts 4 and 16. The last tier
            // reuses the 2.0–6.0 bands with heavier middle odds.
            case 81:
            case 82:
            case 83:
            case 84:
            case 85:
            case 86:
            case 87:
            case 88:
            case 89:
            case 90:
            case 91:
            case 92:
            case 93:
            case 94:
            case 95:
            case 96:
            case 97:
            case 98:
            case 99:
            case 100:
                // Counts 1–4: 5%, 5%, 10%, 20%, 25%, 25% and 10% from 1.5–2.0 to 5.0–5.5.
                if (sizeX <= 4)
                {
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 20)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 40)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 65)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                }
                else if (sizeX <= 16)
                {
                    // Counts 5–16: 5%, 10%, 15%, 20%, 20%, 20% and 10% from 2.0–2.5 to 5.5–6.0.
                    if (rand < 5)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 15)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 30)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 50)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                else
                {
                    // Counts 17 onward keep the same bands, but thresholds 5, 10, 20, 45, 70 and
                    // 90 give 5%, 5%, 10%, 25%, 25%, 20% and 10%. 3.5–4.0 and 4.5–5.0 each gain 5
                    // points, taken from 2.5–3.0 and 3.0–3.5.
                    if (rand < 5)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 20)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 45)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                break;
            // Stages 101–120 use the same three tables as stages 81–100, with the tier limits
            // moved to 5 and 20.
            case 101:
            case 102:
            case 103:
            case 104:
            case 105:
            case 106:
            case 107:
            case 108:
            case 109:
            case 110:
            case 111:
            case 112:
            case 113:
            case 114:
            case 115:
            case 116:
            case 117:
            case 118:
            case 119:
            case 120:
                // Counts 1–5: 5%, 5%, 10%, 20%, 25%, 25% and 10% from 1.5–2.0 to 5.0–5.5.
                if (sizeX <= 5)
                {
                    if (rand < 5)
                    {
                        this.distanceMin = 1.5f;
                        this.distanceMax = 2.0f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 20)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 40)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 65)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                }
                else if (sizeX <= 20)
                {
                    // Counts 6–20: 5%, 10%, 15%, 20%, 20%, 20% and 10% from 2.0–2.5 to 5.5–6.0.
                    if (rand < 5)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 15)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 30)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 50)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                else
                {
                    // Counts 21 onward: 5%, 5%, 10%, 25%, 25%, 20% and 10% over the same seven
                    // bands.
                    if (rand < 5)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 20)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 45)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                break;
            // Stages 121–140 start at the 2.0–6.0 table. Beyond count 32 they switch to a six-band
            // table with nothing below 2.5.
            case 121:
            case 122:
            case 123:
            case 124:
            case 125:
            case 126:
            case 127:
            case 128:
            case 129:
            case 130:
            case 131:
            case 132:
            case 133:
            case 134:
            case 135:
            case 136:
            case 137:
            case 138:
            case 139:
            case 140:
                // Counts 1–8: 5%, 10%, 15%, 20%, 20%, 20% and 10% from 2.0–2.5 to 5.5–6.0.
                if (sizeX <= 8)
                {
                    if (rand < 5)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 15)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 30)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 50)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                else if (sizeX <= 32)
                {
                    // Counts 9–32: 5%, 5%, 10%, 25%, 25%, 20% and 10% over the same seven bands.
                    if (rand < 5)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 20)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 45)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                else
                {
                    // Counts 33 onward: 2.5–3.0 gets 5%, 3.0–3.5 5%, 3.5–4.0 20%, 4.5–5.0 25%,
                    // 5.0–5.5 25%, and 5.5–6.0 20%. Example: rand 60 fails rand < 55 and passes
                    // rand < 80, giving 5.0–5.5, the band GetNextPosition checks for Scale02.
                    if (rand < 5)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 30)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 55)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 80)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                break;
            // Every stage outside 1–140 lands here, including 0 or a negative value from UserData.
            // It uses the stage 121–140 tables with the tier limits moved to 10 and 28.
            default:
                // Counts 1–10: 5%, 10%, 15%, 20%, 20%, 20% and 10% from 2.0–2.5 to 5.5–6.0.
                if (sizeX <= 10)
                {
                    if (rand < 5)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 15)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 30)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 50)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                else if (sizeX <= 28)
                {
                    // Counts 11–28: 5%, 5%, 10%, 25%, 25%, 20% and 10% over the same seven bands.
                    if (rand < 5)
                    {
                        this.distanceMin = 2.0f;
                        this.distanceMax = 2.5f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 20)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 45)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 70)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 90)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                else
                {
                    // Counts 29 onward: 5%, 5%, 20%, 25%, 25% and 20% from 2.5–3.0 to 5.5–6.0, so
                    // every step is at least 2.5.
                    if (rand < 5)
                    {
                        this.distanceMin = 2.5f;
                        this.distanceMax = 3.0f;
                    }
                    else if (rand < 10)
                    {
                        this.distanceMin = 3.0f;
                        this.distanceMax = 3.5f;
                    }
                    else if (rand < 30)
                    {
                        this.distanceMin = 3.5f;
                        this.distanceMax = 4.0f;
                    }
                    else if (rand < 55)
                    {
                        this.distanceMin = 4.5f;
                        this.distanceMax = 5.0f;
                    }
                    else if (rand < 80)
                    {
                        this.distanceMin = 5.0f;
                        this.distanceMax = 5.5f;
                    }
                    else
                    {
                        this.distanceMin = 5.5f;
                        this.distanceMax = 6.0f;
                    }
                }
                
                break;
        }
    }
}
