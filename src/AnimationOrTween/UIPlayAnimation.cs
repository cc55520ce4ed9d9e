using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Whether positive or negative direction will be used when the tween gets to the end of its animation.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signed so a direction can be multiplied or negated; Toggle at zero means
		/// flip.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// How a disabled target is handled when playback is requested.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}

	/// <summary>
	/// When the target gets disabled after playback.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction so a condition compares directly against the playback direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
