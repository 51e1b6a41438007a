using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the tween should play in by default.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The tween is sampled in reverse at the specified time (1 = beginning, 0 = end).
		/// </summary>

		Reverse = -1,

		/// <summary>
		/// The direction will be determined automatically based on whether the panel is being shown or hidden.
		/// </summary>

		Toggle = 0,

		/// <summary>
		/// The tween is sampled in the forward (0 = beginning, 1 = end) direction at the specified time.
		/// </summary>

		Forward = 1,
	}

	/// <summary>
	/// Determine when do we want to disable the panel that's being animated.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Tween will not affect the active state of the game object.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// The panel should be disabled after the tween reverses.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// The panel should be disabled after the tween plays forward.
		/// </summary>

		DisableAfterForward = 1,
	}

	/// <summary>
	/// Actions that will happen if the animation is played while the panel is hidden.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing. Ignore the forward play style. This is the default behaviour.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Enable the game object and play the tween in the forward direction.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Play the tween regardless of whether the game object is active or not.
		/// </summary>

		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// All the different scenarios that can play the tween.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Fires on a single click.
		/// </summary>
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		/// <summary>
		/// The True and False variants fire only on that state change, not on both.
		/// </summary>
		OnHoverTrue	= 3,
		OnHoverFalse= 4,
		OnPressTrue	= 5,
		OnPressFalse= 6,
		/// <summary>
		/// Fires on activation changes, either way or one state only.
		/// </summary>
		OnActivate	= 7,
		OnActivateTrue	= 8,
		OnActivateFalse = 9,
		/// <summary>
		/// Fires on a double click, separate from the single OnClick.
		/// </summary>
		OnDoubleClick = 10,
		/// <summary>
		/// Fires on selection changes, either way or one state only.
		/// </summary>
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}
}
