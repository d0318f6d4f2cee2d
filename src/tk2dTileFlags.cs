/// <summary>
/// Flags in the top bits of an int: FlipX is bit 24, FlipY bit 25 and Rot90 bit 26.
/// </summary>
[System.Flags]
public enum tk2dTileFlags : int
{
    None = 0,
    FlipX = 16777216,
    FlipY = 33554432,
    Rot90 = 67108864,
}
