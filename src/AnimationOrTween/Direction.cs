/*
 * Shared option sets for tweens: which way to play, whether to disable the object when playback
 * finishes, and whether to enable a disabled object before it plays.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Every tween has its own direction: forward or reverse. Changing the direction makes it possible to play it backwards.
	/// </summary>

	public enum Direction
	{
		Reverse		= -1,
		/// <summary>
		/// Toggle takes the zero slot between Reverse at -1 and Forward at 1.
		/// </summary>
		Toggle		= 0,
		Forward		= 1,
	};

	/// <summary>
	/// When a tween finished playing, what should we do?
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These values mirror Direction: -1 goes with Reverse, 1 goes with Forward and 0 goes with
		/// neither.
		/// </summary>
		DisableAfterReverse		= -1,
		DoNotDisable			= 0,
		DisableAfterForward		= 1,
	};

	/// <summary>
	/// What to do with the game object if it's currently disabled when the tween gets activated?
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// If we enable the game objects now and the tween is played in reverse, some users may see 1 frame of the object.
		/// </summary>

		DoNothing		= 0,

		/// <summary>
		/// Enabling the game objects before playback and starting from the last frame will solve this issue.
		/// </summary>

		EnableThenPlay	= 1,
	};
}
