/*
 * Builds a BuffData from a string dictionary, copying the Icon and Pro entries and parsing Arg1 as
 * the integer Value.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuffData {
    public string Icon;
    public string Pro;
    public int Value;
}
public class BuffProperty {
    public BuffData buff;
    public BuffProperty(Dictionary<string,string> data) {
        buff=new BuffData();
        buff.Icon=data["Icon"];
        buff.Pro=data["Pro"];
        buff.Value=int.Parse(data["Arg1"]);
    }
}
