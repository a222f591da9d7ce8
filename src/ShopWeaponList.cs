/*
 * Holds weapon IDs in the order the config row lists them.
 */
using System.Collections.Generic;

/// <summary>
/// 一个英雄在商店里可用的武器（StaticGameData.ShopWeapons[charID]）。
/// </summary>
public class ShopWeaponList
{
    public List<int> weapons = new List<int>();
}
