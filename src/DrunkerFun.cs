/*
 * Splits a comma-separated string into an ArrayList of ints for type 0, strings for type 1 or
 * floats for type 2.
 */
using UnityEngine;
using System.Collections;
using System;

public class DrunkerFun : SingleClass<DrunkerFun> {

    public ArrayList StringToArrayList(string S, int type)
    {
        ArrayList list = new ArrayList();
        string[] sArray = S.Split(',');
        foreach (string item in sArray)
        {
            // Any other type value yields an empty list. A bad item, such as "" from "1,,2" with
            // type 0, throws FormatException.
            if (type == 0)
            {
                list.Add(int.Parse(item));
            }
            else if (type == 1)
            {
                list.Add(item);
            }
            else if (type == 2)
            {
                list.Add(float.Parse(item));
            }
        }
        return list;
    }
}
