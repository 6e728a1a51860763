/*
 * Holds shared constants. Strings holds tag names, Resources-relative paths for data, prefabs and
 * render-mode assets, save keys and time-range format strings. Values holds layout, depth, scale,
 * count and price numbers, some static ints that stay 0 until assigned, and two collections built
 * during type initialization: the default position lists and four render-mode assets loaded
 * through Resources.Load. Reading a const never runs that initialization; only the static fields
 * do.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class Strings
{
#region +++++ const value +++++
	/// <summary>
	/// Because these are const, their values are copied into calling code at compile time, so
	/// changing one needs every user rebuilt.
	/// </summary>
	public const string MERCENARY		= "Mercenary";
	public const string ENEMY			= "Enemy";
	public const string NEUTRAL_GOOD	= "NeutralGood";
	public const string NEUTRAL_EVIL	= "NeutralEvil";
	public const string NOBRAIN			= "NoBrain";
	
	public const string PATH_SKILL_DATA				= "GameData/Characters/SkillData";
	public const string PATH_CHARACTER_DATA			= "GameData/Characters/CharacterData";
	/// <summary>
	/// Paths ending in a slash are folder prefixes that a name is appended to; the others name a
	/// single asset.
	/// </summary>
	public const string PATH_CHARACTER_MODULE_DATA	= "GameData/Characters/ModuleData/";
	public const string PATH_ACHIEVEMENT_DATA		= "GameData/AchievementData";
	public const string PATH_PROJECTILE_DATA		= "GameData/ProjectileData";
	public const string PATH_SOUND_DATA				= "GameData/SoundData";
	
	public const string PATH_EFFECT_DEFAULT_ATTACK	= "Prefab/Effects/DefaultAttack/";
	public const string PATH_EFFECT_SKILL_MERCENARY	= "Prefab/Effects/Skill/Mercenary/";
	public const string PATH_EFFECT_SKILL_MONSTER	= "Prefab/Effects/Skill/Monster/";
	public const string PATH_EFFECT_EMOTICON		= "Prefab/Effects/Emoticon/";
	public const string PATH_EFFECT_COMMON			= "Prefab/Effects/Common/";
	public const string PATH_EFFECT_CHANNEL			= "Prefab/Effects/Channel/EffectChannel";
	
	public const string PATH_MERCENARY				= "Prefab/Characters/Mercenaries/";
	public const string PATH_MONSTER				= "Prefab/Characters/Monsters/";
	
	public const string PATH_SKILL_PLAYER			= "Prefab/Skill/Mercenary/";
	public const string PATH_SKILL_MONSTER			= "Prefab/Skill/Monster/";
	
	public const string PATH_PROJECTILE_PREFAB		= "Prefab/Stuffs/Projectile";
	
	/// <summary>
	/// Folder prefix shared by the four render-mode asset paths below.
	/// </summary>
	public const string PATH_SHADER_RENDERMODE		= "Shader/RenderModeSetting/";
	public const string PATH_SHADER_ADDITIVE		= "Shader/RenderModeSetting/Additive";
	public const string PATH_SHADER_ALPHABLEND		= "Shader/RenderModeSetting/AlphaBlend";
	public const string PATH_SHADER_BRIGHTNESS		= "Shader/RenderModeSetting/Brightness";
	public const string PATH_SHADER_GRAYSCALE		= "Shader/RenderModeSetting/GrayScale";

	public const string PATH_UI_TOUCH_MESSAGE		= "Prefab/Prototype/TouchMessage";
	
	public const string LoadingPreAni = "LoadingPreAni";
	public const string GUICamera = "GUICamera";
	public const string LoadingScene = "LoadingScene";
	
	public const string SlotSaveKey		= "PlayerPref";
	public const string CommonSaveKey	= "CommonSaveData";

	/// <summary>
	/// Composite format strings taking two arguments: string.Format(HOUR_TIME_FORMAT, 2, 4) gives
	/// "2~4 hours".
	/// </summary>
	public const string HOUR_TIME_FORMAT = "{0}~{1} hours";
	public const string MINUTE_TIME_FORMAT = "{0}~{1} minutes";
#endregion
}

public sealed class Values
{
#region +++++ system value +++++
	
	public const int FIELD_LIMITED_AREA_OFFSET_X	= 80;
	public const int FIELD_LIMITED_AREA_OFFSET_Y	= 10;
	/// <summary>
	/// Depth band: the minimum is 267 and the maximum 467, with effects at 470 and shadows at 471,
	/// just above the character band.
	/// </summary>
	public const int CHARACTER_MIN_DEPTH	= 270 - 3;
	public const int CHARACTER_MAX_DEPTH = CHARACTER_MIN_DEPTH + 200;
	public const int EFFECT_BOTTOM_DEPTH	= CHARACTER_MIN_DEPTH + 203;
	public const int CHARACTER_SHADOW_DEPTH	= CHARACTER_MIN_DEPTH + 204;
	
	/// <summary>
	/// Static fields with no initializer, so they read 0 until assigned.
	/// </summary>
	public static int FIELD_WIDTH;
	public static int FIELD_HEIGHT_MIN;
	public static int FIELD_HEIGHT_MAX;
	
	public const float CAPSULE_COLLIDER_START_Z	= -700f;
	public const float CAPSULE_COLLIDER_END_Z	= 1400f;
	public const float FLASH_INTENSITY		= 0.4f;
	public const float SHAKEN_INTENSITY		= 4.0f;
	public const float CHARACTER_MAX_SCALE	= 0.9f;
	public const float CHARACTER_MIN_SCALE	= 0.7f;
	public const float UNIT_SCALE		= 0.0005714286f;
	/// <summary>
	/// Snap tolerance used by DefaultFlicker and SimpleMoving when a position is close enough to
	/// its target.
	/// </summary>
	public const float POSITION_GAP		= 0.1f;
	
	/// <summary>
	/// A mutable static field rather than a const, so it can be reassigned at runtime; each read
	/// yields a copy of the struct.
	/// </summary>
	public static Vector3	HIDE_POSITION		= new Vector3(-1000f, -1000f, 0f);
	
	public const int GRADATION_IMAGE_HEIGHT = 4;
	
	public const string BASIC_FONT_NAME		= "NanumMyungjo";
	
	/// <summary>
	/// Distance a touch must move from its touch-down point before DefaultFlicker treats it as a
	/// drag.
	/// </summary>
	public const int SCROLLING_START_OFFSET	= 15;
	public const int LEFT	= -1;
	public const int RIGHT	= 1;
	
	/// <summary>
	/// Nine entries, valid indices 0 to 8; the array reference is readonly but its elements can
	/// still be written.
	/// </summary>
	public static readonly int[]	UNIT_SHADOW_SIZE	= new int[] {160, 160, 160, 192, 224, 256, 256, 416, 512};
	
	public static readonly Color	TOWN_INNER_BD_BG_COLOR = new Color(0.1f,0.1f,0.1f,0.6f);
#endregion

#region +++++ game value +++++
	public const int NUMBER_OF_ENEMY		= 16;
	public const int NUMBER_OF_ENEMY_HERO	= 1;
	public const int ENEMY_START_NUM		= 200;
	public const int ENEMY_HERO_START_NUM	= 300;
	public const int UNIT_SELECT_ROUND_WIDTH = 230;
	
	public const int STAGE_CLEAR	= -1;
	public const int STAGE_FAIL		= -2;
	
	public const int MAXNUMOF_MERCENARY	= 14;
	
	public const int ITEMBAG_SIZE	= 36;
	
	/// <summary>
	/// Ratio fields with no initializer, all reading 0 until assigned.
	/// </summary>
	public static int NRPool_normalRatio;
	public static int NRPool_rareRatio;
	
	public static int NRUPool_normalRatio;
	public static int NRUPool_rareRatio;
	public static int NRUPool_uniqueRatio;
	
	public static int RULPool_rareRatio;
	public static int RULPool_uniqueRatio;
	public static int RULPool_legendRatio;

	public const int NUMOF_LOADING_TIP	= 48;
	public const int NUMOF_LOADING_STORY	= 37;

	public const int NUMOF_STAGE_NORMAL_YG	= 15;
	public const int NUMOF_STAGE_SUB5_YG	= 4;
	public const int NUMOF_STAGE_SUB12_YG	= 5;
	public const int NUMOF_STAGE_INFINIT_YG	= 1;
	
	public const int NUMOF_STAGE_NORMAL_GD	= 13;
	public const int NUMOF_STAGE_SUB12_GD	= 8;
	public const int NUMOF_STAGE_INFITIT_GD	= 1;
	
	public const int NUMOF_STAGE_NORMAL_NF	= 19;
	public const int NUMOF_STAGE_SUB2_NF	= 3;
	public const int NUMOF_STAGE_SUB7_NF	= 1;
	public const int NUMOF_STAGE_INFITIT_NF	= 2;
	
	public const int SEFIRAH_CURRENCY_RATIO = 250;
	public const int RANDOMBOX_PRICE		= 200;
	
	/// <summary>
	/// NUMOF_YG_STAGE 24 equals NUMOF_STAGE_NORMAL_YG + NUMOF_STAGE_SUB5_YG + NUMOF_STAGE_SUB12_YG
	/// (15 + 4 + 5), and likewise 13 + 8 = 21 and 19 + 3 + 1 = 23; NUMOF_ALL_STAGE is their sum,
	/// 68. They are separate literals, so changing a count means updating the totals by hand.
	/// </summary>
	public const int NUMOF_YG_STAGE		= 24;
	public const int NUMOF_GD_STAGE		= 21;
	public const int NUMOF_NF_STAGE		= 23;
	public const int NUMOF_ALL_STAGE	= 68;
	
	public const int TOTAL_SAVE_SLOT	= 3;
	
#endregion

#region ++++ control value ++++
	
	/// <summary>
	/// Filled by the static constructor: index i holds i + 1 positions, for 1 to 5 entries, so an
	/// index of 5 or more throws ArgumentOutOfRangeException.
	/// </summary>
	public static readonly List<List<Vector3>> DEFAULT_MERCENARY_POSITIONS = new List<List<Vector3>>();
	
	/// <summary>
	/// Loaded when the type initializes; if an asset is absent, Resources.Load returns null and the
	/// cast keeps it null.
	/// </summary>
	public static readonly EasyMotion2D.SpriteRenderModeSetting RenderModeAlphaBlend	= (EasyMotion2D.SpriteRenderModeSetting) Resources.Load(Strings.PATH_SHADER_ALPHABLEND, typeof(EasyMotion2D.SpriteRenderModeSetting));
	public static readonly EasyMotion2D.SpriteRenderModeSetting RenderModeAdditive		= (EasyMotion2D.SpriteRenderModeSetting) Resources.Load(Strings.PATH_SHADER_ADDITIVE, typeof(EasyMotion2D.SpriteRenderModeSetting));
	public static readonly EasyMotion2D.SpriteRenderModeSetting RenderModeBrightness	= (EasyMotion2D.SpriteRenderModeSetting) Resources.Load(Strings.PATH_SHADER_BRIGHTNESS, typeof(EasyMotion2D.SpriteRenderModeSetting));
	public static readonly EasyMotion2D.SpriteRenderModeSetting RenderModeGrayScale		= (EasyMotion2D.SpriteRenderModeSetting) Resources.Load(Strings.PATH_SHADER_GRAYSCALE, typeof(EasyMotion2D.SpriteRenderModeSetting));
#endregion
	
	/// <summary>
	/// Runs once before the first use of a static field; field initializers run first, so the list
	/// already exists when Add is called. Each Vector3 is built from x and y, so z is 0.
	/// </summary>
	static Values()
	{
		Values.DEFAULT_MERCENARY_POSITIONS.Add(	new List<Vector3>() { new Vector3(160, 300)} );	//0
		Values.DEFAULT_MERCENARY_POSITIONS.Add(	new List<Vector3>() { new Vector3(310, 280), new Vector3(200, 120)} );	//1
		Values.DEFAULT_MERCENARY_POSITIONS.Add(	new List<Vector3>() { new Vector3(440, 200), new Vector3(300, 260), new Vector3(160, 180)} );	//2
		Values.DEFAULT_MERCENARY_POSITIONS.Add(	new List<Vector3>() { new Vector3(440, 200), new Vector3(310, 280), new Vector3(290, 120), new Vector3(160, 190)} );	//3
		Values.DEFAULT_MERCENARY_POSITIONS.Add(	new List<Vector3>() { new Vector3(440, 200), new Vector3(310, 280), new Vector3(290, 120), new Vector3(160, 280), new Vector3(160, 140)} );	//4
	}
}
