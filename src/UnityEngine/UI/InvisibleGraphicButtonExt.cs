/*
 * A Graphic with an empty mesh draws nothing but still receives raycasts over its rect.
 */
using UnityEngine;
using UnityEngine.UI;


namespace UnityEngine.UI
{
    /// <summary>
    /// 实现了一个不可见的Graphic控件，用于增加UI的响应面；本脚本挂接到UIButton节点下便可使得整个按钮响应区大于纹理
    /// </summary>
    public class InvisibleGraphicButtonExt : Graphic
    {

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            base.OnPopulateMesh(vh);
            // Clearing after the base fill discards its quad.
            vh.Clear();
        }
    }
}
