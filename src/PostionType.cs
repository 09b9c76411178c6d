/// <summary>
/// The three lanes of a level, left to right.
/// </summary>
public enum PostionType
{
    Left=0,
    Center=1,
    Right=2,
}
