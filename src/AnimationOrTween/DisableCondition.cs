namespace AnimationOrTween
{
	/// <summary>
	/// Action to take when tweening has finished.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
