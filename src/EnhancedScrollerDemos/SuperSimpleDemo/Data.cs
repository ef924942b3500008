using UnityEngine;

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    /// <summary>
    /// A very simple data class for the enhanced scroller demo
    /// </summary>
    public class Data
    {
        /// <summary>
        /// Shown as it is by CellView.SetData.
        /// </summary>
        public string someText;
    }
}
