/*
 * One JSON entry that pairs a panel type with a prefab path; after deserialization, the type name
 * string is parsed into the enum field.
 */
using System;
using UnityEngine;


[Serializable]
public class UIPanelInfo:ISerializationCallbackReceiver
{
    [NonSerialized]
    public UIPanelType panelType;
    public string planeTypeString;
    public string path;

    public void OnAfterDeserialize()
    {
        this.panelType = (UIPanelType)Enum.Parse(typeof(UIPanelType),planeTypeString);
    }

    public void OnBeforeSerialize()
    {
        
    }
}
