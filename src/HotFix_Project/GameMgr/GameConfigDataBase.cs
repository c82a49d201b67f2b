/*
 * Loads config tables by reflection and caches them. GetTable finds a static List field on a class
 * in this assembly, and ReadConfigData indexes its rows by id into a per-type cache. GetConfigData
 * fills that cache on first use, then looks up a single row. GetConfigDatas skips the cache and
 * returns the list itself.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class GameConfigDataBase
{
    public string id;

    /// <summary>
    /// Cache for each type. Once a type is cached, later fileName arguments are ignored unless
    /// ReadConfigData is called again.
    /// </summary>
    private static Dictionary<Type, Dictionary<string, GameConfigDataBase>> dataDic = new Dictionary<Type, Dictionary<string, GameConfigDataBase>>();

    //T's table: the static list xxxconfig_list of the class XxxConfig_List
    private static List<T> GetTable<T>(string fileName) where T : GameConfigDataBase
    {
        if (string.IsNullOrEmpty(fileName))
        {
            // For example, MultConfig becomes MultConfig_List, and the field read is
            // multconfig_list.
            fileName = typeof(T).Name + "_List";
        }
        // Assembly.GetType needs the full type name, so the list class must sit outside any
        // namespace. An unknown name returns null, and the next line then throws.
        Type listType = typeof(GameConfigDataBase).Assembly.GetType(fileName);
        FieldInfo field = listType.GetField(fileName.ToLowerInvariant(), BindingFlags.Public | BindingFlags.Static);
        return (List<T>)field.GetValue(null);
    }

    public static void ReadConfigData<T>(string fileName = null) where T : GameConfigDataBase
    {
        List<T> datas = GetTable<T>(fileName);
        Dictionary<string, GameConfigDataBase> dic = new Dictionary<string, GameConfigDataBase>();
        for (int i = 0; i < datas.Count; i++)
        {
            // With a repeated id, the last row wins.
            dic[datas[i].id] = datas[i];
        }
        dataDic[typeof(T)] = dic;
    }

    public static T GetConfigData<T>(string key, string fileName = null) where T : GameConfigDataBase
    {
        if (!dataDic.ContainsKey(typeof(T)))
        {
            ReadConfigData<T>(fileName);
        }
        GameConfigDataBase data;
        if (dataDic[typeof(T)].TryGetValue(key, out data))
        {
            return (T)data;
        }
        // An unknown key gives null rather than throwing.
        return null;
    }

    public static List<T> GetConfigDatas<T>() where T : GameConfigDataBase
    {
        return GetTable<T>(null);
    }
}
