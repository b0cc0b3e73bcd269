/*
 * Maps a save type to its file under Application.persistentDataPath. Only PlayerInfo, SettingInfo
 * and PlayerRecordInfo have paths; the method is virtual, so subclasses can change the mapping.
 */
using System;
using UnityEngine;

public class SaveFactory
{
    public virtual string GetPath<T>()
    {
        if (typeof(T) == typeof(PlayerInfo))
        {
            return Application.persistentDataPath + "/playerinfo.sav";
        }
        else if(typeof(T) == typeof(SettingInfo))
        {
            return Application.persistentDataPath + "/setting.sav";
        }
        else if (typeof(T) == typeof(PlayerRecordInfo))
        {
            return Application.persistentDataPath + "/playerrecord.sav";
        }else
        {
            // Any other type throws, so a new save type needs a branch here before it can be saved
            // or loaded.
            throw new Exception("No path for this type:"+typeof(T));
        }
    }
}
