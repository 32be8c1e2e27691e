using System;
using System.Runtime.Serialization;

/// <summary>
/// Binds the types of a level that another player shared (GameLevelEditor.DownloadMap) to only what
/// GameLevelEditor.Save puts in a level: text and numbers, the picture, the sectors and the placed
/// objects, in lists and dictionaries. Any other type in the server's text stops the reading.
/// </summary>
public class LevelDataBinder : SerializationBinder
{
    private static readonly string[] Collections =
    {
        "System.Collections.Generic.List`1", "System.Collections.Generic.Dictionary`2", "System.Collections.Generic.KeyValuePair`2",
        // The dictionaries' default key comparers, which are written with them.
        "System.Collections.Generic.GenericEqualityComparer`1", "System.Collections.Generic.EnumEqualityComparer`1"
    };

    public override Type BindToType(string assemblyName, string typeName)
    {
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !IsLevelType(type))
        {
            throw new SerializationException("A shared level does not hold " + typeName);
        }
        return type;
    }

    private static bool IsLevelType(Type type)
    {
        if (type.IsArray)
        {
            return IsLevelType(type.GetElementType());
        }
        if (type.IsGenericType)
        {
            return Array.IndexOf(Collections, type.GetGenericTypeDefinition().FullName) >= 0 && Array.TrueForAll(type.GetGenericArguments(), IsLevelType);
        }
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(object)
            || type == typeof(PictureSerializer) || type == typeof(MapSector) || type == typeof(PlaceableObjectHelper);
    }
}
