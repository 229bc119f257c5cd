/// <summary>
/// Size of an area skill; parsed by member name from the skill's arg1.
/// </summary>
public enum AreaSkillType
{
    Small,
    Large
}
