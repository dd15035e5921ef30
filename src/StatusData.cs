/*
 * Data holders for saved progress, resolution, settings and clear state, marked [Serializable]
 * with public fields so Unity's serializer can write and read them.
 */
using UnityEngine;
using System;

[Serializable]
public class StatusData
{

    public int Day;
    public int Level;
    public int Money;
    public int HPitem;
    public float Time;
    public int Progress;
}
[Serializable]
public class SettingData1
{
    public int Resolution;
}
[Serializable]
public class SettingData2
{
    public bool FirstStart;
    public bool Saveflag;
    public bool Saveflag1;
    public bool Saveflag2;
    public bool FirstLoad;
    public bool Previewflag1;
    public bool Previewflag2;

    public bool Volume0;
    public int Level;
    public int Money;

}
[Serializable]
public class ClearData
{
    public bool Clearflag1;
    public bool Clearflag2;
    public bool Clearflag3;
    /// <summary>
    /// FirstStart is an int here but a bool in SettingData2.
    /// </summary>
    public int FirstStart;
}
