using UnityEngine;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
    /// <summary>
    /// A footer cell view, to tell us that there are no more records
    /// </summary>
    public class CellViewFooter : CellView
    {

    }
}
