/// <summary>
/// The local axis that CraneOperator swings its arm about.
/// </summary>
public enum RevAxis
{
    X,
    Y,
    Z
}
