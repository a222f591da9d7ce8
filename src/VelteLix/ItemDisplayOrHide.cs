using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
    /// <summary>
    /// Sits on the grid of a clipped list. Each frame it shows the rows (items) that lie in the
    /// visible part of the scroll panel above the grid and hides the others, so a long ranking
    /// only keeps the rows in view active. The panel shows viewHeight units downward from its top.
    /// </summary>
    public class ItemDisplayOrHide : MonoBehaviour
    {
        public List<GameObject> items = new List<GameObject>();

        public float viewHeight = 560;

        void Update()
        {
            if (items == null)
            {
                return;
            }
            // 找到裁剪面板，并计算格子相对面板的高度
            UIPanel panel = null;
            float gridY = 0;
            for (Transform t = transform; t != null; t = t.parent)
            {
                panel = t.GetComponent<UIPanel>();
                if (panel != null)
                {
                    break;
                }
                gridY += t.localPosition.y;
            }
            if (panel == null)
            {
                return;
            }

            for (int i = 0; i < items.Count; i++)
            {
                GameObject go = items[i];
                if (go == null)
                {
                    continue;
                }
                float y = gridY + go.transform.localPosition.y - panel.clipOffset.y;
                bool display = y <= 0 && y > -viewHeight;
                if (go.activeSelf != display)
                {
                    go.SetActive(display);
                }
            }
        }
    }
}
