using UnityEngine;
using EnhancedUI.EnhancedScroller;
using EnhancedScrollerDemos.SuperSimpleDemo;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
    /// <summary>
    /// This is the cell view class that was used in these demos. It keeps
    /// the data passed via the SetData function.
    /// </summary>
    public class CellView : EnhancedScrollerCellView
    {
        /// <summary>
        /// Keep a reference to our data
        /// </summary>
        protected Data _data;

        /// <summary>
        /// Stores the data object for this cell view.
        /// </summary>
        /// <param name="data">Our data object</param>
        public virtual void SetData(Data data)
        {
            // Subclasses such as the footer inherit this. An override that needs the data should
            // call base so that _data is kept.
            _data = data;
        }
    }
}
