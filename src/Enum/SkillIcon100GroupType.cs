/// <summary>
/// Seven class groups take 0 to 6, so Max equals seven, their count.
/// </summary>
public enum SkillIcon100GroupType
{
    Archer = 0,
    Assassin,
    Berserker,
    Knight,
    Mage,
    SwordMan,
    Wizard,
    Max,
}
