/*
 * Provides the project's tag names as string constants, so callers can use them instead of
 * literals, and gathers all of them in a read-only list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

public sealed class SRTags
{
    private const string _tsInternal = "1.2.1-Unity4";

    /// <summary>
    /// Const strings are compiled into the code that uses them, so a changed value needs that code
    /// recompiled. Car_Collider holds a tag name that contains a space.
    /// </summary>
    public const string Untagged = "Untagged";
    public const string Respawn = "Respawn";
    public const string Finish = "Finish";
    public const string EditorOnly = "EditorOnly";
    public const string MainCamera = "MainCamera";
    public const string Player = "Player";
    public const string GameController = "GameController";
    public const string RoadPoint = "RoadPoint";
    public const string Car_Collider = "Car Collider";
    public const string MissionPoint = "MissionPoint";
    public const string FinalPoint = "FinalPoint";
    public const string AnimTag = "AnimTag";
    public const string CarBody = "CarBody";
    public const string dirt = "dirt";
    public const string FxTemporaire = "FxTemporaire";
    public const string Fire = "Fire";

    /// <summary>
    /// The private constructor prevents instances; only the static members are used.
    /// </summary>
    private SRTags()
    {
    }

    /// <summary>
    /// Built from the constants above; a tag added there appears in All only if it is also listed
    /// here.
    /// </summary>
    private static IList<string> __all = new ReadOnlyCollection<string>(
        new string[]
        {
            Untagged,
            Respawn,
            Finish,
            EditorOnly,
            MainCamera,
            Player,
            GameController,
            RoadPoint,
            Car_Collider,
            MissionPoint,
            FinalPoint,
            AnimTag,
            CarBody,
            dirt,
            FxTemporaire,
            Fire
        });
    public static IList<string> All
    {
        get
        {
            return __all;
        }
    }
}
