/// <summary>
/// Difficulty of the maps; GameData saves the member's name, so renaming one loses the saved choice.
/// </summary>
public enum EnumLevelMap
{
    normal,
    hard,
    veryHard
}
