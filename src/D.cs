/*
 * Console logging helpers: L wraps the object in a rich-text color tag and appends any extra
 * objects, and each short wrapper fixes one color.
 */
using UnityEngine;

public static class D
{
    /// <summary>
    /// The trailing text is " (a, b)". With no extra objects nothing follows the message.
    /// </summary>
    public static void L(this object obj,string color = "red",params object[] objects)
    {
        var objs = objects.Length > 0 ? " (" : "";
        for (int i = 0; i < objects.Length; i++)
        {
            objs += objects[i];
            // Each object is followed by ", " except the last, which closes the bracket; for
            // example, "hp".L("red", 3, 4) logs "<color=red>hp</color> (3, 4)".
            objs += i + 1 < objects.Length ? ", " : ")";
        } 
        
        Debug.Log("<color=" + color + ">" + obj + "</color>" + objs);
    }
    public static void LR(this object obj, params object[] objects)
    {
        obj.L("red",objects);
    }
    public static void LG(this object obj, params object[] objects)
    {
        obj.L("green", objects);
    }
    public static void LW(this object obj, params object[] objects)
    {
        obj.L("white", objects);
    }
    public static void LB(this object obj, params object[] objects)
    {
        obj.L("blue", objects);
    }
    public static void LY(this object obj, params object[] objects)
    {
        obj.L("yellow", objects);
    }
    public static void LO(this object obj, params object[] objects)
    {
        obj.L("orange", objects);
    }
}
