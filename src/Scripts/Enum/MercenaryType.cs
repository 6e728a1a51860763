/*
 * Numbers character prefabs for mercenaries and monsters, each tied by a System.ComponentModel
 * Description attribute to a path under Prefab/Characters. Values fall in ranges: shared base
 * classes 0 to 6, individual mercenaries 100 to 113, normal monsters from 200 and bosses 300 to
 * 309. Inside each range, members after an explicit value count up by one, so their order decides
 * their numbers.
 */
using System.ComponentModel;

public enum MercenaryType
{
    None = -1,
    //기본(베이스)
    [Description("Prefab/Characters/Mercenaries/Swordman_N_M")]
    Swordman_N_M = 0,
    [Description("Prefab/Characters/Mercenaries/Knight_N_M")]
    Knight_N_M,
    [Description("Prefab/Characters/Mercenaries/Berserker_N_M")]
    Berserker_N_M,
    /// <summary>
    /// Archer_N_F points at the Archer_Olga_F prefab, and several other members reuse a path too,
    /// so a path does not identify a single member.
    /// </summary>
    [Description("Prefab/Characters/Mercenaries/Archer_Olga_F")]
    Archer_N_F,
    [Description("Prefab/Characters/Mercenaries/Wizard_N_F")]
    Wizard_N_F,
    [Description("Prefab/Characters/Mercenaries/Mage_N_F")]
    Mage_N_F,
    [Description("Prefab/Characters/Mercenaries/Assassin_Emily_F")]
    Assassin_N_F,

    //개별 캐릭터
    [Description("Prefab/Characters/Mercenaries/Swordman_Aaron_M")]
    Swordman_Aaron_M = 100,
    /// <summary>
    /// Individual mercenaries follow a different order than MercenaryId: Konrad is 1 there but
    /// Swordma_Konrad_M is 104 here, so adding 100 to a MercenaryId does not give the matching
    /// value.
    /// </summary>
    [Description("Prefab/Characters/Mercenaries/Mage_Angela_F")]
    Mage_Angela_F,
    [Description("Prefab/Characters/Mercenaries/Knight_N_M")]
    Knight_Harry_M,
    [Description("Prefab/Characters/Mercenaries/Berserker_Ariana_F")]
    Berserker_Ariana_F,
    [Description("Prefab/Characters/Mercenaries/Swordman_Konrad_M")]
    Swordma_Konrad_M,
    [Description("Prefab/Characters/Mercenaries/Knight_Walter_M")]
    Knight_Walter_M,
    [Description("Prefab/Characters/Mercenaries/Archer_Olga_F")]
    Archer_Olga_F,
    [Description("Prefab/Characters/Mercenaries/Archer_Hilda_F")]
    Archer_Hilda_F,
    [Description("Prefab/Characters/Mercenaries/Mage_N_F")]
    Mage_Landora_F,
    [Description("Prefab/Characters/Mercenaries/Wizard_N_F")]
    Wizard_Lisianthus_F,
    [Description("Prefab/Characters/Mercenaries/Wizard_Azra_F")]
    Wizard_Azra_F,
    [Description("Prefab/Characters/Mercenaries/Berserker_N_M")]
    Berserker_Kelvin_M,
    [Description("Prefab/Characters/Mercenaries/Assassin_Emily_F")]
    Assassin_Emily_F,
    [Description("Prefab/Characters/Mercenaries/Assassin_Axmed_F")]
    Assassin_Axmed_F,

//---------------------------------------------------
#region Normal Monster: Orc
    [Description("Prefab/Characters/Monsters/Orc/Orc_Swordman")]
    Orc_Swordman = 200,

    [Description("Prefab/Characters/Monsters/Orc/Orc_Axe")]
    Orc_Axe,

    [Description("Prefab/Characters/Monsters/Orc/Orc_Archer")]
    Orc_Archer,

    [Description("Prefab/Characters/Monsters/Orc/Orc_Mage")]
    Orc_Mage,

    [Description("Prefab/Characters/Monsters/Orc/Orc_Wizard")]
    Orc_Wizard,

    [Description("Prefab/Characters/Monsters/Orc/Orc_Warrior")]
    Orc_Warrior,

#endregion

#region Normal Monster: Troll

    /// <summary>
    /// Troll_Archer is pinned at 206, exactly one past Orc_Warrior at 205; a new Orc member added
    /// before it would also take 206, and C# accepts such duplicate enum values without error.
    /// </summary>
    [Description("Prefab/Characters/Monsters/Troll/Troll_Archer")]
    Troll_Archer = 206,

    [Description("Prefab/Characters/Monsters/Troll/Troll_Swordman")]
    Troll_Swordman,

    [Description("Prefab/Characters/Monsters/Troll/Troll_Warrior")]
    Troll_Warrior,

#endregion

#region Normal Monster: Skeleton
    /// <summary>
    /// Skeleton_Archer at 209, like Golem_Tree at 214, is set to the next free number, so no family
    /// region has spare room.
    /// </summary>
    [Description("Prefab/Characters/Monsters/Skeleton/Skeleton_Archer")]
    Skeleton_Archer = 209,

    [Description("Prefab/Characters/Monsters/Skeleton/Skeleton_Knight")]
    Skeleton_Knight,

    [Description("Prefab/Characters/Monsters/Skeleton/Skeleton_Mage")]
    Skeleton_Mage,

    [Description("Prefab/Characters/Monsters/Skeleton/Skeleton_Swordman")]
    Skeleton_Swordman,

    [Description("Prefab/Characters/Monsters/Skeleton/Skeleton_Wizard")]
    Skeleton_Wizard,

#endregion

#region Normal Monster:Etc
    [Description("Prefab/Characters/Monsters/Etc/Golem_Tree")]
    Golem_Tree = 214,
    [Description("Prefab/Characters/Monsters/Etc/Box_Goblin")]
    Box_Goblin,

#endregion

//---------------------------------------------------
#region Boss

    [Description("Prefab/Characters/Monsters/Boss/Orc_Hero")]
    Orc_Hero = 300,

    [Description("Prefab/Characters/Monsters/Boss/Bomb_Goblin")]
    Bomb_Goblin,

    [Description("Prefab/Characters/Monsters/Boss/Orc_Hero_Wizard")]
    Orc_Hero_Wizard,

    /// <summary>
    /// Ariana_Boss and Assassin_Boss sit between monster bosses; the boss range counts up from
    /// Orc_Hero at 300, making Inanna 309.
    /// </summary>
    [Description("Prefab/Characters/Monsters/Boss/Ariana_Boss")]
    Ariana_Boss,

    [Description("Prefab/Characters/Monsters/Boss/Troll_Hero")]
    Troll_Hero,

    [Description("Prefab/Characters/Monsters/Boss/Stone_Golem")]
    Stone_Golem,

    [Description("Prefab/Characters/Monsters/Boss/Assassin_Boss")]
    Assassin_Boss,

    [Description("Prefab/Characters/Monsters/Boss/Skeleton_Hero")]
    Skeleton_Hero,

    [Description("Prefab/Characters/Monsters/Boss/Oculus")]
    Oculus,

    [Description("Prefab/Characters/Monsters/Boss/Inanna")]
    Inanna,
#endregion

}
