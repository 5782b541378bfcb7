namespace AnimationOrTween
{
	/// <summary>
	/// Action to take if the target game object is initially disabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}
}
