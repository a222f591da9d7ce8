/// <summary>
/// 已完成的新手引导（PlayerStoreData.guideIdentifierList）。
/// </summary>
public enum GuideIdentifier
{
    /// <summary>
    /// Saved lists hold these members, so renaming or reordering them changes what old saves mean.
    /// </summary>
    UpgradeWeapon,//升级武器
    BuySkillOperation,//购买技能
    LearnInnate,//学习天赋
}
