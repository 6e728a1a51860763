/// <summary>
/// Passive takes zero, shifting each class one above its SkillIcon100GroupType value; Max is eight.
/// </summary>
public enum SkillIcon64GroupType
{
    Passive = 0,
    Archer,
    Assassin,
    Berserker,
    Knight,
    Mage,
    SwordMan,
    Wizard,
    Max,
}
