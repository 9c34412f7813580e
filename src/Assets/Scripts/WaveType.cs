/// <summary>
/// Three wave levels, Low, Middle and High, with the values 0, 1 and 2.
/// </summary>
public enum WaveType
{
    Low,
    Middle,
    High
}
