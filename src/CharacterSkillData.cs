/// <summary>
/// 英雄已获得的技能（CharacterStoreData.obtainedSkillList 的元素）。
/// </summary>
public class CharacterSkillData
{
}
