using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Content that keeps user definitions: named values that the file stores after the content's
/// own fields. Adding a name that is there replaces its value.
/// </summary>
[Serializable]
public abstract class SketchContent : ContentBase
{
    [JsonIgnore]
    private readonly List<UserDef> userDefs = new List<UserDef>();

    private long marchPosition;

    [JsonIgnore]
    public long MarchLength;

    /// <summary>
    /// Reads the user definitions; counted lists start with their count, others end at an empty
    /// name.
    /// </summary>
    public void ReadUserDefs(BinaryDataReader reader, bool counted)
    {
        userDefs.Clear();
        int count = counted ? ItemList<IPageSerializable>.ReadHeader(reader) : int.MaxValue;
        for (int index = 0; index < count; index++)
        {
            UserDef def = UserDef.Read(reader);
            if (!counted && def.Name.Length == 0)
            {
                break;
            }
            AddUserDef(def);
        }
    }

    public void WriteUserDefs(BinaryDataWriter writer, bool counted)
    {
        long start = writer.Position;
        if (counted)
        {
            ItemList<IPageSerializable>.WriteHeader(writer, userDefs.Count);
        }
        foreach (UserDef def in userDefs)
        {
            def.Write(writer);
        }
        if (!counted)
        {
            new UserDef("", "").Write(writer);
        }
        marchPosition += writer.Position - start;
    }

    /// <summary>
    /// The value of the named definition, or null. Taking it removes it, so the content adds it
    /// again only if it still has the value when it is written.
    /// </summary>
    public object ValueOfUserDef(string name, bool take)
    {
        int index = userDefs.FindIndex(d => d.Name == name);
        if (index < 0)
        {
            return null;
        }
        object value = userDefs[index].Value;
        if (take)
        {
            userDefs.RemoveAt(index);
        }
        return value;
    }

    public void AddUserDef(UserDef def)
    {
        userDefs.RemoveAll(d => d.Name == def.Name);
        userDefs.Add(def);
    }

    /// <summary>
    /// How many bytes of user definitions this content has written so far.
    /// </summary>
    public long GetMarchPosition()
    {
        return marchPosition;
    }

    /// <summary>
    /// Keeps the length of the user definitions written last.
    /// </summary>
    public void SetMarchLength(long length)
    {
        MarchLength = length;
    }
}
