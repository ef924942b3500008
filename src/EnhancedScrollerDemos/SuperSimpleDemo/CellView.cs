using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    /// <summary>
    /// This cell view contains the reference to the text object for the cell.
    /// </summary>
    public class CellView : EnhancedScrollerCellView
    {
        /// <summary>
        /// This is a reference to the text for the cell
        /// </summary>
        public Text someTextText;

        /// <summary>
        /// This function updates the text for the cell using the data passed to it
        /// </summary>
        /// <param name="data">The data object associated with the cell</param>
        public void SetData(Data data)
        {
            // update the text object with the data
            someTextText.text = data.someText;
        }
    }
}
