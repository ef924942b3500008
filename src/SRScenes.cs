/*
 * Lists the project's scenes as fixed TypeSafe.Scene values, each with its name and build index.
 * Each scene has its own property, and All returns them as a read-only list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

public sealed class SRScenes
{
    private const string _tsInternal = "1.2.1-Unity4";

    private SRScenes()
    {
    }

    /// <summary>
    /// The property getters read this array by index, so its order must match theirs.
    /// </summary>
    private static IList<TypeSafe.Scene> __all = new ReadOnlyCollection<TypeSafe.Scene>(
        new TypeSafe.Scene[]
        {
            new TypeSafe.Scene("Cover", 0),
            new TypeSafe.Scene("Garage", 1),
            new TypeSafe.Scene("ingame", 2),
            new TypeSafe.Scene("Loading", 3)
        });

    public static TypeSafe.Scene Cover { get { return __all[0]; } }
    public static TypeSafe.Scene Garage { get { return __all[1]; } }
    public static TypeSafe.Scene ingame { get { return __all[2]; } }
    public static TypeSafe.Scene Loading { get { return __all[3]; } }

    public static IList<TypeSafe.Scene> All
    {
        get
        {
            return __all;
        }
    }
}
