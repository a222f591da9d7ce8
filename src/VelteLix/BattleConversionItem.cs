using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// One pack in the shop grid (prefab ConversionItem); data is the pack it shows.
    /// </summary>
    public class BattleConversionItem : MonoBehaviour
    {
        public UISprite Tu_Back;
        public UISprite Tu_Item;
        public UILabel Lab_up;
        public UILabel Lab_down;
        public UILabel Lab_Taskbook;
        public ConversionItemInfo data;
    }
}
