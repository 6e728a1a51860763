/*
 * Common skill identity: the id, the sprite index and the text keys from which name and
 * description are looked up through TextManager on every access.
 */
using UnityEngine;

public abstract class BaseSkillData
{
	protected int _skillSpriteIndex;
	
	protected string _nameKey;
	
	protected string _descriptionKey;
	
	protected SkillId _skillId = SkillId.None;
	
	public SkillId skillId {
		get {
			return _skillId;
		}
		set {
			_skillId = value;
		}
	}
	
	public int skillSpriteIndex {
		get {
			return _skillSpriteIndex;
		}
	}

	public string name {
		get {
            return TextManager.GetText(_nameKey);
		}
	}
	
	public string description {
		get {
            return TextManager.GetText(_descriptionKey);
		}
	}
}
