/*
 * Overrides the weapon sprites on an EasyMotion2D character rig with frames from a weapon sprite
 * asset. SetWeaponChange maps each character type to one or two UseWPType groups. SetNowData loads
 * the WEAPONS asset and takes those groups' frames, and a per-class setter writes the chosen frame
 * into named sprite transforms of the rig. The frame index is the given weapon id, or the
 * character's WpIndexAllBasic default when the id is 0. All choices pass through instance fields,
 * so each call overwrites the state of the previous one.
 */
using UnityEngine;
using EasyMotion2D;
public class WeaponChange
    {
        /// <summary>
        /// Groups of the loaded weapon asset, indexed by UseWPType value.
        /// </summary>
        SpriteGroup[] m_SpriteGroups;
        SpriteAsset m_SpriteAsset;
        /// <summary>
        /// Frames of the main weapon group for the current character.
        /// </summary>
        Sprite[] m_Weapon;
        /// <summary>
        /// Frames of the secondary group; they are loaded only when the second type is not Noting,
        /// and otherwise keep whatever an earlier call set.
        /// </summary>
        Sprite[] m_WeaponSub;
        /// <summary>
        /// Weapon id from the caller, used directly as a frame index when non-zero.
        /// </summary>
        int m_ImageId;
        /// <summary>
        /// Default weapon for the current character, used when the id is 0.
        /// </summary>
        WpIndexAllBasic m_BasicType;
        /// <summary>
        /// Frame index the setters read from both frame arrays.
        /// </summary>
        int m_Temp;

        /// <summary>
        /// A type not listed here leaves the renderer unchanged; each listed type matches one
        /// branch, so SetNowData runs once.
        /// </summary>
        public void SetWeaponChange(SpriteRenderer SR, CharacterType Type, int WpID)
        {
            m_ImageId = WpID;//0은 기본 무기
            if (Type == CharacterType.Swordman_Aaron_M)
                SetNowData(SR, Type, UseWPType.SwordMaster, UseWPType.Noting);
            if (Type == CharacterType.Swordman_Konrad_M)
                SetNowData(SR, Type, UseWPType.SwordMaster, UseWPType.Noting);
            // Knights and archers are the types given a second group, and their setters read
            // m_WeaponSub.
            if (Type == CharacterType.Knight_Harry_M)
                SetNowData(SR, Type, UseWPType.Knight, UseWPType.Knight_Shield);
            // This knight type uses its own pair of weapon and shield groups, though it shares the
            // knight setter.
            if (Type == CharacterType.Knight_Walter_M)
                SetNowData(SR, Type, UseWPType.Knight_Craig, UseWPType.Knight_Shield_Craig);
            if (Type == CharacterType.Wizard_Lisianthus_F)
                SetNowData(SR, Type, UseWPType.Wizard, UseWPType.Noting);
            if (Type == CharacterType.Wizard_Azra_F)
                SetNowData(SR, Type, UseWPType.Wizard, UseWPType.Noting);
            if (Type == CharacterType.Mage_Landora_F)
                SetNowData(SR, Type, UseWPType.Mage, UseWPType.Noting);
            if (Type == CharacterType.Mage_Angela_F)
                SetNowData(SR, Type, UseWPType.Mage, UseWPType.Noting);
            if (Type == CharacterType.Archer_Olga_F)
                SetNowData(SR, Type, UseWPType.Archer_Bow1, UseWPType.Archer_BowM);
            if (Type == CharacterType.Archer_Hilda_F)
                SetNowData(SR, Type, UseWPType.Archer_Bow1, UseWPType.Archer_BowM);
            if (Type == CharacterType.Berserker_Kelvin_M)
                SetNowData(SR, Type, UseWPType.Berserker, UseWPType.Noting);
            if (Type == CharacterType.Berserker_Ariana_F)
                SetNowData(SR, Type, UseWPType.Berserker_Ariana, UseWPType.Noting);
            if (Type == CharacterType.Assassin_Emily_F)
                SetNowData(SR, Type, UseWPType.Assassin, UseWPType.Noting);
            if (Type == CharacterType.Assassin_Axmed_F)
                SetNowData(SR, Type, UseWPType.Assassin, UseWPType.Noting);
        }
        //초기 셋팅
        void SetNowData(EasyMotion2D.SpriteRenderer SR, CharacterType Type, UseWPType Type1, UseWPType Type2)
        {
            //원하는 캐릭터에 WEAPONS.asset 파일을 불러 온 뒤 무기 타입에 맞는 배열 칸에 무기 얻어온다.
            m_SpriteAsset = (SpriteAsset)Resources.Load("SpriteAssets/WEAPONS", typeof(SpriteAsset));
            // A group is found by using its UseWPType value as the index into spriteGroups, so
            // that enum's order must follow the asset's group order.
            m_SpriteGroups = m_SpriteAsset.spriteGroups;
            m_Weapon = m_SpriteGroups[(int)Type1].frames;
            // Noting means no secondary weapon, so m_WeaponSub is left as it is.
            if (Type2 != UseWPType.Noting)
                m_WeaponSub = m_SpriteGroups[(int)Type2].frames;
            //무기 정하여 변경하기
            if (Type == CharacterType.Swordman_Aaron_M || Type == CharacterType.Swordman_Konrad_M)
                SetSwoedMasterWerpon(SR, Type);
            if (Type == CharacterType.Knight_Harry_M || Type == CharacterType.Knight_Walter_M)
                SetKnightWerpon(SR, Type);
            if (Type == CharacterType.Wizard_Lisianthus_F || Type == CharacterType.Wizard_Azra_F)
                SetWizardWerpon(SR, Type);
            if (Type == CharacterType.Mage_Landora_F || Type == CharacterType.Mage_Angela_F)
                SetMageWerpon(SR, Type);
            if (Type == CharacterType.Archer_Olga_F || Type == CharacterType.Archer_Hilda_F)
                SetArcherWerpon(SR, Type);
            if (Type == CharacterType.Berserker_Kelvin_M || Type == CharacterType.Berserker_Ariana_F)
                SetBerserkerWerpon(SR, Type);
            if (Type == CharacterType.Assassin_Emily_F || Type == CharacterType.Assassin_Axmed_F)
                SetAssassinWerpon(SR, Type);
        }
        /// <summary>
        /// The swordman rigs differ in bone paths, so each type writes its own set of slots.
        /// </summary>
        void SetSwoedMasterWerpon(SpriteRenderer SR, CharacterType Type)
        {
            if (SR != null)
            {

                if (Type == CharacterType.Swordman_Aaron_M)
                    m_BasicType = WpIndexAllBasic.Basic_Aaron;
                if (Type == CharacterType.Swordman_Konrad_M)
                    m_BasicType = WpIndexAllBasic.Basic_Konrad;
                // With weapon id 3 frame 3 is used; with id 0 the default's WpIndexAllBasic value
                // becomes the frame index.
                if (m_ImageId != 0)
                    m_Temp = m_ImageId;
                else
                    m_Temp = (int)m_BasicType;

                // This rig nests its body under /root/A and also has a WEAPON3 slot at the root.
                if (Type == CharacterType.Swordman_Aaron_M)
                {
                    SR.GetSpriteTransform("/root/A/BODY/U_BODY/LEFTARMS/Larm3/WEAPON1").overrideSprite = m_Weapon[m_Temp];
                    SR.GetSpriteTransform("/root/A/BODY/U_BODY/LEFTARMS/Larm3/WEAPON2").overrideSprite = m_Weapon[m_Temp];
                    SR.GetSpriteTransform("/root/WEAPON3").overrideSprite = m_Weapon[m_Temp];
                };
                if (Type == CharacterType.Swordman_Konrad_M)
                {
                    SR.GetSpriteTransform("/root/BODY/U_BODY/LEFTARMS/Larm3/WEAPON1").overrideSprite = m_Weapon[m_Temp];
                    SR.GetSpriteTransform("/root/BODY/U_BODY/LEFTARMS/Larm3/WEAPON2").overrideSprite = m_Weapon[m_Temp];
                }

            }
        }
        /// <summary>
        /// Both knight types share one default and one set of bone paths.
        /// </summary>
        void SetKnightWerpon(SpriteRenderer SR, CharacterType Type)
        {
            if (SR != null)
            {
                // The default is the same for both knight types.
                m_BasicType = WpIndexAllBasic.Basic_Aaron;

                if (m_ImageId != 0)
                    m_Temp = m_ImageId;
                else
                    m_Temp = (int)m_BasicType;

                SR.GetSpriteTransform("/root/BODY/U_BODY/LEFTARMS/Larms3/WEAPON").overrideSprite = m_Weapon[m_Temp];

                // The shield takes the same frame index, but from the secondary group.
                SR.GetSpriteTransform("/root/BODY/U_BODY/RIGHTARMS/Rarms2/SHIELD").overrideSprite = m_WeaponSub[m_Temp];
            }
        }
        /// <summary>
        /// Each wizard type has its own default and its own weapon slots.
        /// </summary>
        void SetWizardWerpon(SpriteRenderer SR, CharacterType Type)
        {
            if (SR != null)
            {
                if (Type == CharacterType.Wizard_Lisianthus_F)
                    m_BasicType = WpIndexAllBasic.Basic_Aaron;
                if (Type == CharacterType.Wizard_Azra_F)
                    m_BasicType = WpIndexAllBasic.Basic_Konrad;

                if (m_ImageId != 0)
                    m_Temp = m_ImageId;
                else
                    m_Temp = (int)m_BasicType;

                // This rig has a single weapon slot at the root.
                if (Type == CharacterType.Wizard_Lisianthus_F)
                    SR.GetSpriteTransform("/root/WEAPON").overrideSprite = m_Weapon[m_Temp];

                if (Type == CharacterType.Wizard_Azra_F)
                {
                    // This rig shows the weapon in two slots, one at the root and one on the right
                    // arm.
                    SR.GetSpriteTransform("/root/WEAPON1").overrideSprite = m_Weapon[m_Temp];
                    SR.GetSpriteTransform("/root/BODY/U_BODY/RIGHTARMS/WEAPON2").overrideSprite = m_Weapon[m_Temp];
                }
            }
        }
        /// <summary>
        /// Each mage type has its own default and bone paths.
        /// </summary>
        void SetMageWerpon(SpriteRenderer SR, CharacterType Type)
        {
            if (SR != null)
            {
                
                if (Type == CharacterType.Mage_Landora_F)
                    m_BasicType = WpIndexAllBasic.Basic_Aaron;
                if (Type == CharacterType.Mage_Angela_F)
                    m_BasicType = WpIndexAllBasic.Basic_Konrad;
                if (m_ImageId != 0)
                    m_Temp = m_ImageId;
                else
                    m_Temp = (int)m_BasicType;
               
                if (Type == CharacterType.Mage_Landora_F)
                {
                    // This rig holds its weapon in a single staff slot on the right arm.
                    SR.GetSpriteTransform("/root/BODY/U_BODY/RIGHTARMS/Rarm3/Stick").overrideSprite = m_Weapon[m_Temp];
                }
                
                if (Type == CharacterType.Mage_Angela_F)
                {
                    SR.GetSpriteTransform("/root/BODY/U_BODY/RIGHTARMS/Rarms3/WEAPON1").overrideSprite = m_Weapon[m_Temp];
                    SR.GetSpriteTransform("/root/WEAPON2").overrideSprite = m_Weapon[m_Temp];
                }
            }
        }
        /// <summary>
        /// Both archer rigs share the same bone paths and differ only in the default weapon.
        /// </summary>
        void SetArcherWerpon(SpriteRenderer SR, CharacterType Type)
        {
            if (SR != null)
            {
                if (Type == CharacterType.Archer_Hilda_F)
                    m_BasicType = WpIndexAllBasic.Basic_Konrad;
                if (Type == CharacterType.Archer_Olga_F)
                    m_BasicType = WpIndexAllBasic.Basic_Aaron;

                if (m_ImageId != 0)
                    m_Temp = m_ImageId;
                else
                    m_Temp = (int)m_BasicType;

                // The bow holder takes the secondary frame and its three child bow parts the main
                // frame, all at the same index.
                SR.GetSpriteTransform("/root/BODY/U_BODY/RIGHTARM/BOW_M").overrideSprite = m_WeaponSub[m_Temp];
                SR.GetSpriteTransform("/root/BODY/U_BODY/RIGHTARM/BOW_M/BOW1").overrideSprite = m_Weapon[m_Temp];
                SR.GetSpriteTransform("/root/BODY/U_BODY/RIGHTARM/BOW_M/BOW2").overrideSprite = m_Weapon[m_Temp];
                SR.GetSpriteTransform("/root/BODY/U_BODY/RIGHTARM/BOW_M/BOW3").overrideSprite = m_Weapon[m_Temp];
            }
        }
        /// <summary>
        /// Both berserker types share one default but use different arm bone paths.
        /// </summary>
        void SetBerserkerWerpon(EasyMotion2D.SpriteRenderer SR, CharacterType Type)
        {
            if (SR != null)
            {
                // The default is the same for both berserker types.
                m_BasicType = WpIndexAllBasic.Basic_Aaron;

                if (m_ImageId != 0)
                    m_Temp = m_ImageId;
                else
                    m_Temp = (int)m_BasicType;

                if (Type == CharacterType.Berserker_Kelvin_M)
                {
                    SR.GetSpriteTransform("/root/BODY/U_BODY/LEFTARM/Larm3/WEAPON1").overrideSprite = m_Weapon[m_Temp];
                    SR.GetSpriteTransform("/root/BODY/U_BODY/RIGHTARM/Rarm3/WEAPON2").overrideSprite = m_Weapon[m_Temp];
                }

                if (Type == CharacterType.Berserker_Ariana_F)
                {
                    SR.GetSpriteTransform("/root/BODY/U_BODY/LEFTARMS/Larms3/WEAPON1").overrideSprite = m_Weapon[m_Temp];
                    SR.GetSpriteTransform("/root/BODY/U_BODY/RIGHTARMS/Ramrs3/WEAPON2").overrideSprite = m_Weapon[m_Temp];
                }
                // Both berserker rigs also get the weapon in the root slots WEAPON3 and WEAPON4.
                SR.GetSpriteTransform("/root/WEAPON3").overrideSprite = m_Weapon[m_Temp];
                SR.GetSpriteTransform("/root/WEAPON4").overrideSprite = m_Weapon[m_Temp];
            }
        }
        /// <summary>
        /// The two assassin types share the same slots and differ only in their default.
        /// </summary>
        void SetAssassinWerpon(EasyMotion2D.SpriteRenderer SR, CharacterType Type)
        {
            if (SR != null)
            {
                if (Type == CharacterType.Assassin_Emily_F)
                    m_BasicType = WpIndexAllBasic.Basic_Konrad;
                if (Type == CharacterType.Assassin_Axmed_F)
                    m_BasicType = WpIndexAllBasic.Basic_Aaron;

                if (m_ImageId != 0)
                    m_Temp = m_ImageId;
                else
                    m_Temp = (int)m_BasicType;

                // The same frame is written to three slots on the /root/A hierarchy.
                SR.GetSpriteTransform("/root/A/BODY/U_BODY/RIGHTARMS/Rarms3/WEAPON1").overrideSprite = m_Weapon[m_Temp];
                SR.GetSpriteTransform("/root/A/BODY/U_BODY/RIGHTARMS/Rarms3/WEAPON2").overrideSprite = m_Weapon[m_Temp];
                SR.GetSpriteTransform("/root/A/BODY/U_BODY/WEAPON3").overrideSprite = m_Weapon[m_Temp];
            }
        }
    }
