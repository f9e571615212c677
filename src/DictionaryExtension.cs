/*
 * Adds a lookup helper that returns the stored value for a key, or the type's default when the key
 * is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public static class DictionaryExtension//泛型扩展方法，用来查找字典中是否存在相应的键
{
    /// <summary>
    /// 如果找到输入的key则把对应值输出，失败则把value置空（null）
    /// </summary>
    public static Tvalue TryGet<Tkey, Tvalue>(this Dictionary<Tkey, Tvalue> dict, Tkey key)
    {
        Tvalue value;
        dict.TryGetValue(key, out value);
        return value;
    }
}
