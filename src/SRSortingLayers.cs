/*
 * Lists the project's sorting layers as TypeSafe.SortingLayer values, with one property per layer
 * and a read-only list of all of them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

public sealed class SRSortingLayers
{
    private const string _tsInternal = "1.2.1-Unity4";

    private SRSortingLayers()
    {
    }

    /// <summary>
    /// Each entry pairs a layer name with the number given; the properties read this array by
    /// position.
    /// </summary>
    private static IList<TypeSafe.SortingLayer> __all = new ReadOnlyCollection<TypeSafe.SortingLayer>(
        new TypeSafe.SortingLayer[]
        {
            new TypeSafe.SortingLayer("Default", 0),
            new TypeSafe.SortingLayer("New Layer", 637762035)
        });

    public static TypeSafe.SortingLayer Default { get { return __all[0]; } }
    public static TypeSafe.SortingLayer New_Layer { get { return __all[1]; } }

    public static IList<TypeSafe.SortingLayer> All
    {
        get
        {
            return __all;
        }
    }
}
