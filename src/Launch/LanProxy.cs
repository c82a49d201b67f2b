/*
 * Maps ids to text through the Init function, and returns the id unchanged until Init runs.
 */
using System;
using UnityEngine;

public class LanProxy : MonoBehaviour
{
    private Func<string, string> getStr;

    public void Init(Func<string, string> getStr)
    {
        this.getStr = getStr;
    }

    public string GetStr(string id)
    {
        return getStr != null ? getStr(id) : id;
    }
}
