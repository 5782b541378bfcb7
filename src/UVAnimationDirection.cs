/// <summary>
/// UV动画方向
/// </summary>
public enum UVAnimationDirection
{
    /// <summary>
    /// The values are +1 and -1 with no zero member, so default(UVAnimationDirection) matches
    /// neither.
    /// </summary>
    forward = 1,

    backward = -1,
};
