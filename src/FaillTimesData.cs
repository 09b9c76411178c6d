/*
 * Loads the "FaillTimes" table from CommonManager as one string per row. Each row is split into
 * name,value pairs, read into a new record's id, gkid, Times and oTimes, and appended to the list.
 * The static arrays describe four int columns whose default values are all "0". UpdateIntField
 * forwards a single field write to CommonManager under the same table name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FaillTimesData : MonoBehaviour
{
    #region 静态数据部分
    public string tableName = "FaillTimes";
    List<FaillTimesData> m_faillTimesDatasList = new List<FaillTimesData>();
    public List<FaillTimesData> FaillTimesDatasList
    {
        get { return m_faillTimesDatasList; }
    }

    public static string[] colNames = new string[] {
        "id",
        "gkid",
        "Times",
        "oTimes",
    };

    public static string[] colTypes = new string[] {
        "int", 
        "int", 
        "int", 
        "int", 
    };

    public static string[] gameDatas = new string[]{
        0.ToString(), 
        0.ToString(), 
        0.ToString(), 
        0.ToString(), 
    };
    #endregion
    #region 数据参数定义
    private int m_id;
    private int m_gkid; 
    private int m_Times; 
    private int m_oTimes; 
    private Dictionary<string, object> dicGameData;

    public int Id
    {
        get { return m_id; }
        set { m_id = value; }
    }
    public int Gkid
    {
        get { return m_gkid; }
        set { m_gkid = value; }
    }
    public int Times
    {
        get { return m_Times; }
        set { m_Times = value; }
    }
    public int oTimes
    {
        get { return m_oTimes; }
        set { m_oTimes = value; }
    }
    #endregion

    public void LoadGameData()
    {
        string[] pairs;

        foreach (var str in CommonManager.instance.LoadGameData(tableName))
        {
            
            pairs = str.Split(';');
            string[] pair = null;
            FaillTimesData tempData = new FaillTimesData();
            // The field is replaced for each row, so after loading it holds only the last row's
            // pairs.
            dicGameData = new Dictionary<string, object>();

            // Stopping at Length - 1 skips the last segment. For "id,3;gkid,1;Times,2;oTimes,0;",
            // the empty fifth segment is not read.
            for (int i = 0; i < pairs.Length - 1; i++)
            {
                pair = pairs[i].Split(',');
                // Values are stored as strings, and Dictionary.Add throws on a repeated column
                // name within a row.
                dicGameData.Add(pair[0], pair[1]);
            }

            //读取表中字段所用值并赋予变量
            tempData.m_id = DictionryUtils.GetInt(dicGameData, "id", 0);
            tempData.m_gkid = DictionryUtils.GetInt(dicGameData, "gkid", 0);
            tempData.m_Times = DictionryUtils.GetInt(dicGameData, "Times", 0);
            tempData.m_oTimes = DictionryUtils.GetInt(dicGameData, "oTimes", 0);
            // The list is never cleared, so a second call to LoadGameData appends every row again.
            m_faillTimesDatasList.Add(tempData);
        }
    }

    public void UpdateIntField(string fieldName, int value)
    {
        CommonManager.instance.UpdateIntField(tableName, fieldName, value);
    }
}
